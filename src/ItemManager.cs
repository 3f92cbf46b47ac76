/*
 * Declares the main food item kinds and a serializable pairing of one kind with its sprite set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public enum MAINITEM
{
	PIZZA,
	BURGER,
	SANDWITCH,
	LARGESANDWICH
}

[System.Serializable]
public class TransItemSprites
{
	public MAINITEM itemName;
	public Sprite[] allSprites;
}
