/*
 * Writes a coin amount into a text label and can deactivate its own object.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlusCoins : MonoBehaviour {

	public Text coinsTxt;
	void Start () {
	
	}

	void Update () {
	
	}

	public void UpdateCoins(int coins)
	{
		coinsTxt.text=""+coins;
	}

	public void DisableMe()
	{
		this.gameObject.SetActive(false);
	}

}
