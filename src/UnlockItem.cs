/*
 * Sets a thumbnail to the sprite for a food category and index. The category is given either as
 * TYPE or as the save file's int code.
 */
using UnityEngine;
using UnityEngine.UI;
public class UnlockItem : MonoBehaviour {

	public Image itemThumbnail;
	void Awake () {
	
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void UpdateUnlockItem(TYPE type, int index)
	{
		itemThumbnail.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(type,index);
	}

	/// <summary>
	/// Codes 1 to 5 map to TYPE the same way ShopItem maps them; any other code falls back to
	/// MAINITEMS.
	/// </summary>
	public void UpdateUnlockItem(int type,int index)
	{
		TYPE newType=TYPE.MAINITEMS;
		switch(type)
		{
		case 1:
			newType=TYPE.MAINITEMS;
			break;
		case 2:
			newType=TYPE.DRINKS;
			break;
		case 3:
			newType=TYPE.DESERTS;
			break;
		case 4:
			newType=TYPE.SAUCES;
			break;
		case 5:
			newType=TYPE.FRIES;
			break;
		}
		itemThumbnail.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(newType,index);
	}
}
