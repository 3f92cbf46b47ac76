/*
 * Keeps a slot index and whether that slot is free.
 */
using UnityEngine;

public class Slot : MonoBehaviour {

	public int slotIndex;
	public bool isFree=true;

	public void UpdateSlot(bool isfree)
	{
		isFree=isfree;
	}
}
