/*
 * Runs the shop screen. It creates one ShopItem row per catalogue entry, once, and keeps a running
 * total of the cost of the quantities chosen across all rows. The rows report every change through
 * UpdateCoinsToBeDeducted. Buy checks the saved balance, adds every chosen quantity to the
 * inventory, deducts the total and resets the rows. Done refreshes the gameplay inventory and
 * hides the shop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopHandler : MonoBehaviour {

	public Text totalCoinsTxt;
	public Text coinsToBeDeductedTxt;
	public Transform grid;
	public ShopItem shopItemPrefab;
	bool hasIntializeStoreItems;
	List<ShopItem> shopItems;
	public int totalAmountToDeduct;
	/// <summary>
	/// Unity runs Awake before this component's first OnEnable, so the rows already exist when
	/// OnEnable refreshes them.
	/// </summary>
	void Awake () {

		totalCoinsTxt.text=SaveManager.getGameData().totalCoins.ToString();
		coinsToBeDeductedTxt.text="0";
		InitializeShopItems();
	}

	void OnEnable()
	{
		UpdateShopItems();
	}
	
	void Start () {
	
	}


	/// <summary>
	/// The amount is signed: rows pass plus or minus one unit price. Example: with a balance of 10,
	/// two +6 calls bring the total to 12, which turns the label red.
	/// </summary>
	public void UpdateCoinsToBeDeducted(int amount)
	{
		totalAmountToDeduct+=amount;
		coinsToBeDeductedTxt.text=totalAmountToDeduct.ToString();
		if(SaveManager.getGameData().totalCoins < totalAmountToDeduct)
		{
			coinsToBeDeductedTxt.color=Color.red;
		}
		else
		{
			coinsToBeDeductedTxt.color=Color.white;
		}
	}

	void InitializeShopItems()
	{
		// The flag stops the rows from being created twice if this is called again.
		if(!hasIntializeStoreItems)
		{
			shopItems=new List<ShopItem>();
			for(int i=0;i< SaveManager.getGameData().gameFoodItems.Count;i++)
			{
				ShopItem si=Instantiate(shopItemPrefab,grid);
				si.InitializeShopItem(SaveManager.getGameData().gameFoodItems[i],this);
				shopItems.Add(si);
			}
			hasIntializeStoreItems=true;
		}
	}

	/// <summary>
	/// Purchases each row with a quantity above zero, which saves once per purchase, then sets
	/// every row back to zero.
	/// </summary>
	void BuyAndUpdateShopItems()
	{
		if(hasIntializeStoreItems)
		{
			foreach(ShopItem si in shopItems)
			{
				if(si.myItemData.quantity>0)
				{
					SaveManager.PurchaseFoodItem(si.myItemData.itemType,si.myItemData.itemIndex,si.myItemData.quantity);
				}
				si.ResetItem();
			}
		}
	}

	void UpdateShopItems()
	{
		if(hasIntializeStoreItems)
		{
			foreach(ShopItem si in shopItems)
			{
				si.UpdateShopItem();
			}
		}
		totalCoinsTxt.text=SaveManager.getGameData().totalCoins.ToString();
		coinsToBeDeductedTxt.text="0";
	}

	void Update () {
	
	}

	public void OnClickBuy()
	{
		//BuyStuff
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
		// Buys only when the balance covers the whole total; otherwise the selection and the total
		// stay as they are.
		if(SaveManager.getGameData().totalCoins>= totalAmountToDeduct)
		{
			// The items are added before the coins are deducted, and each of these steps saves on
			// its own.
			BuyAndUpdateShopItems();
			SaveManager.DeductCoins(totalAmountToDeduct);
			totalCoinsTxt.text=SaveManager.getGameData().totalCoins.ToString();
			totalAmountToDeduct=0;
			coinsToBeDeductedTxt.text="0";
		}
	}

	public void OnClickDone()
	{
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
		// Refreshes the gameplay side's copy of the inventory so the purchases show there before
		// the shop closes.
		GameplayHandler.getInstance.InitializePlayerFoodItems();
		this.gameObject.SetActive(false);
	}
}
