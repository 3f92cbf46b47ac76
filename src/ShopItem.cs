/*
 * Runs one shop row. It builds a ShopableItem from a catalogue FoodItem, shows the row's running
 * price and quantity, and locks the row until the saved current day reaches the entry's unlock
 * day. Plus and minus change the quantity by one, recompute totalPrice as quantity times
 * pricePerUnit, and send the per-unit change to ShopHandler, so the handler's total stays the sum
 * of all rows. ResetItem sets a row back to zero after a purchase without reporting to the
 * handler, because OnClickBuy clears the handler's total itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopItem : MonoBehaviour {

	public GameObject unlockBar;
	public Text unlockAtDayTxt;
	public Text price;
	public Text quantity;
	public Image itemThumbnail;
	public ShopableItem myItemData;
	bool isLocked;
	public ShopHandler myShopHandler;

	void Awake () {
	
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}


	/// <summary>
	/// Converts the category code to TYPE; codes outside 1 to 5 stay MAINITEMS. Each new row starts
	/// at quantity 0 and total 0.
	/// </summary>
	public void InitializeShopItem(FoodItem foodItem, ShopHandler shophandler)
	{
		myShopHandler=shophandler;


		//MAINITEMS-1 DRINKS-2 DESERTS-3 SAUCES-4 FRIES-5

		TYPE type=TYPE.MAINITEMS;
		switch(foodItem.itemType)
		{
		case 1:
			type=TYPE.MAINITEMS;
			break;
		case 2:
			type=TYPE.DRINKS;
			break;
		case 3:
			type=TYPE.DESERTS;
			break;
		case 4:
			type=TYPE.SAUCES;
			break;
		case 5:
			type=TYPE.FRIES;
			break;
		}

		myItemData=new ShopableItem(type , 0 , foodItem.price , foodItem.itemIndex, 0, foodItem.unlocksAtDay);


		// Both branches show the same price, quantity and thumbnail; only the unlock bar and its
		// day text differ.
		if(foodItem.unlocksAtDay <= SaveManager.getGameData().currentDay)
		{
			isLocked=false;
			unlockBar.SetActive(false);
			price.text=myItemData.totalPrice.ToString();
			quantity.text="x" + myItemData.quantity;
			itemThumbnail.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(type,myItemData.itemIndex);
		}
		else
		{
			isLocked=true;
			unlockBar.SetActive(true);
			price.text=myItemData.totalPrice.ToString();
			quantity.text="x" + myItemData.quantity;
			itemThumbnail.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(type,myItemData.itemIndex);
			unlockAtDayTxt.text=" Unlock At Day " + foodItem.unlocksAtDay;
		}
	}

	/// <summary>
	/// Checks the same unlock rule again against the current day, so a row unlocks after
	/// IncrementCurrentDay while keeping the quantity already chosen.
	/// </summary>
	public void UpdateShopItem()
	{
		if(myItemData.unlocksAt <= SaveManager.getGameData().currentDay)
		{
			isLocked=false;
			unlockBar.SetActive(false);
			price.text=myItemData.totalPrice.ToString();
			quantity.text="x" + myItemData.quantity;
			itemThumbnail.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(myItemData.itemType,myItemData.itemIndex);
		}
		else
		{
			isLocked=true;
			unlockBar.SetActive(true);
			price.text=myItemData.totalPrice.ToString();
			quantity.text="x" + myItemData.quantity;
			itemThumbnail.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(myItemData.itemType,myItemData.itemIndex);
			unlockAtDayTxt.text=" Unlock At Day " + myItemData.unlocksAt;
		}
	}

	public void ResetItem()
	{
		myItemData.quantity=0;
		myItemData.totalPrice=myItemData.quantity*myItemData.pricePerUnit;
		price.text=myItemData.totalPrice.ToString();
		quantity.text="x" + myItemData.quantity;
	}

	/// <summary>
	/// Example: with pricePerUnit 5, going from 2 to 3 sets the total to 15 and adds 5 to the
	/// handler's total.
	/// </summary>
	public void OnClickPlus()
	{
		if(isLocked)
			return;
		myItemData.quantity+=1;
		myItemData.totalPrice=myItemData.quantity*myItemData.pricePerUnit;
		price.text=myItemData.totalPrice.ToString();
		quantity.text="x" + myItemData.quantity;
		myShopHandler.UpdateCoinsToBeDeducted(myItemData.pricePerUnit);
	}
	public void OnClickMinus()
	{
		
		// Stops at zero, so the quantity never goes negative and the handler never subtracts more
		// than the row has added.
		if(isLocked || myItemData.quantity<=0)
			return;
		myItemData.quantity-=1;
		myItemData.totalPrice=myItemData.quantity*myItemData.pricePerUnit;
		price.text=myItemData.totalPrice.ToString();
		quantity.text="x" + myItemData.quantity;
		myShopHandler.UpdateCoinsToBeDeducted(-myItemData.pricePerUnit);
	}
}

/// <summary>
/// Parameter order: type, quantity, unit price, item index, total price, unlock day.
/// </summary>
[System.Serializable]
public class ShopableItem
{
	public TYPE itemType;
	public int quantity;
	public int pricePerUnit;
	public int itemIndex;
	public int totalPrice;
	public int unlocksAt;
	//MAINITEMS-1 DRINKS-2 DESERTS-3 SAUCES-4 FRIES-5
	public ShopableItem(TYPE type, int amount , int perunitprice , int index , int totalprice , int unlockat)
	{
		itemType=type;
		quantity=amount;
		pricePerUnit=perunitprice;
		itemIndex=index;
		totalPrice=totalprice;
		unlocksAt=unlockat;
	}
}
