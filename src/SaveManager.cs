/*
 * Keeps the game's one save record in static fields and loads it lazily from a fixed JSON file
 * under Application.persistentDataPath. After every change the whole record is written back to
 * that file. getGameData is the only method that loads. The inventory and money helpers read
 * myGameData directly, so getGameData must have run first. Inventory entries are matched by an int
 * category code (1 main items through 5 fries) plus an item index, and each helper converts TYPE
 * to that code. GameData's constructor supplies the starting inventory and the shop catalogue for
 * a new save.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public static class SaveManager 
{
	/// <summary>
	/// Null until the first load, then cached for the rest of the session.
	/// </summary>
	static GameData myGameData=null;
	static bool isDataLoaded=false;


	#region DATA SERIALIZATION AND DE-SERIALIZATION

	/// <summary>
	/// Serializes the whole record and overwrites the file; when the record is null it only logs
	/// and writes nothing.
	/// </summary>
	static void SaveGameData()
	{
		if(myGameData==null)
		{
			Debug.Log("Could not save data as data is null");
			return;
		}
		File.WriteAllText(Application.persistentDataPath+"/foodstreet.eldavex",JsonUtility.ToJson(myGameData));
	}

	/// <summary>
	/// A file that JsonUtility rejects with ArgumentException is treated like a missing file. In
	/// both cases a fresh GameData is created and written to disk at once, so the next launch finds
	/// a readable file.
	/// </summary>
	static void LoadGameData()
	{
		if(File.Exists(Application.persistentDataPath+"/foodstreet.eldavex"))
		{
			try
			{
				myGameData=JsonUtility.FromJson<GameData>(File.ReadAllText(Application.persistentDataPath+"/foodstreet.eldavex"));
			}
			catch(System.ArgumentException)
			{
				myGameData=null;
			}
		}

		if(myGameData==null)
		{
			Debug.Log("Initialize game data");
			myGameData=new GameData();
			File.WriteAllText(Application.persistentDataPath+"/foodstreet.eldavex",JsonUtility.ToJson(myGameData));
		}
		isDataLoaded=true;


	}
	#endregion

	#region Getter methods for the game Data
	/// <summary>
	/// Loads only on the first call or when the record is null. Later calls return the same cached
	/// object, so changes a caller makes to it are included in the next save.
	/// </summary>
	public static GameData getGameData()
	{
		if(!isDataLoaded || myGameData==null)
		{
			LoadGameData();
		}
		return myGameData;
	}
	#endregion

	#region Some Utility methods

	/// <summary>
	/// Any TYPE not listed leaves code 0, which matches no entry. Only the first matching entry
	/// loses one unit, and it is removed once it reaches zero or less. Example: entry (2,0,1) drops
	/// to 0, is removed and true is returned; with quantity 10 it becomes 9 and false is returned.
	/// When nothing matches, nothing changes, but the file is still saved and false is returned.
	/// </summary>
	public static bool RemovePlayerFoodItem(TYPE type,int index)
	{
		bool item_finished=false;
		int itemtype=0;
		switch(type)
		{
		case TYPE.MAINITEMS:
			itemtype=1;
			break;
		case TYPE.DRINKS:
			itemtype=2;
			break;
		case TYPE.DESERTS:
			itemtype=3;
			break;
		case TYPE.SAUCES:
			itemtype=4;
			break;
		case TYPE.FRIES:
			itemtype=5;
			break;
		}

		for(int j=0;j<myGameData.playerFoodItems.Count;j++)
		{
			if(myGameData.playerFoodItems[j].itemType==itemtype && myGameData.playerFoodItems[j].itemIndex==index)
			{
				myGameData.playerFoodItems[j].itemQuantity-=1;
				if(myGameData.playerFoodItems[j].itemQuantity<=0)
				{
					// After the removal, break ends the loop so the list is not walked further
					// with shifted indices.
					myGameData.playerFoodItems.Remove(myGameData.playerFoodItems[j]);
					item_finished=true;
				}
				break;
			}
		}
		SaveGameData();
		return item_finished;
	}

	#region PURCHASE REGION

	/// <summary>
	/// Adds quantity to the entry that matches the category code and index, or appends a new entry
	/// when none matches; both paths save exactly once. Example: buying 3 of drink 1 with none held
	/// appends (2,1,3), and the three-argument constructor sets its unlocksAtDay to 1.
	/// </summary>
	public static void PurchaseFoodItem(TYPE type,int index, int quantity)
	{
		int itemtype=0;
		switch(type)
		{
		case TYPE.MAINITEMS:
			itemtype=1;
			break;
		case TYPE.DRINKS:
			itemtype=2;
			break;
		case TYPE.DESERTS:
			itemtype=3;
			break;
		case TYPE.SAUCES:
			itemtype=4;
			break;
		case TYPE.FRIES:
			itemtype=5;
			break;
		}

		for(int j=0;j<myGameData.playerFoodItems.Count;j++)
		{
			if(myGameData.playerFoodItems[j].itemType==itemtype && myGameData.playerFoodItems[j].itemIndex==index)
			{
				myGameData.playerFoodItems[j].itemQuantity+=quantity;
				SaveGameData();
				return;
			}
		}

		myGameData.playerFoodItems.Add(new FoodItem(itemtype,index,quantity));
		SaveGameData();

	}
	#endregion

	#region MONEY SYSTEM
	/// <summary>
	/// Applies the amount as given and saves; the balance check happens in the caller, as
	/// ShopHandler.OnClickBuy does before it calls DeductCoins.
	/// </summary>
	public static void AddCoins(int amount)
	{
		myGameData.totalCoins+=amount;
		SaveGameData();
	}
	public static void DeductCoins(int amount)
	{
		myGameData.totalCoins-=amount;
		SaveGameData();
	}
	#endregion

	/// <summary>
	/// ShopItem compares each catalogue entry's unlock day with this counter, so raising it unlocks
	/// more shop rows.
	/// </summary>
	public static void IncrementCurrentDay()
	{
		myGameData.currentDay++;
		SaveGameData();
	}

	#endregion


}





#region DATA CLASSES

/// <summary>
/// Marked Serializable so that JsonUtility writes its public fields to the save file.
/// </summary>
[System.Serializable]
public class GameData
{
	public int currentDay;
	public int totalCoins;
	public List<FoodItem> playerFoodItems;
	public List<FoodItem> gameFoodItems;

	/// <summary>
	/// A new save starts on day 1 with 0 coins and 10 units of item 0 in each of categories 1 to 3.
	/// </summary>
	public GameData()
	{
		totalCoins=0;
		currentDay=1;
		playerFoodItems=new List<FoodItem>();
		gameFoodItems=new List<FoodItem>();

		// PLAYER FOOD ITEMS

		playerFoodItems.Add(new FoodItem(1,0,10));
		playerFoodItems.Add(new FoodItem(2,0,10));
		playerFoodItems.Add(new FoodItem(3,0,10));


		// GAME FOOD ITEMS TO PURCHASE


		//MAINITEMS
		gameFoodItems.Add(new FoodItem(1,0,0,1,5));
		// Catalogue entries use the five-argument form: category, index, quantity 0, unlock day,
		// price per unit. For example, (1,1,0,5,30) is main item 1, unlocked from day 5 and
		// costing 30 coins each.
		gameFoodItems.Add(new FoodItem(1,1,0,5,30));
		gameFoodItems.Add(new FoodItem(1,2,0,10,2));
		gameFoodItems.Add(new FoodItem(1,3,0,15,10));

		//DRINKS
		gameFoodItems.Add(new FoodItem(2,0,0,1,1));
		gameFoodItems.Add(new FoodItem(2,1,0,2,3));
		gameFoodItems.Add(new FoodItem(2,2,0,4,5));
		gameFoodItems.Add(new FoodItem(2,3,0,6,6));
		gameFoodItems.Add(new FoodItem(2,4,0,8,8));
		gameFoodItems.Add(new FoodItem(2,5,0,10,10));
		gameFoodItems.Add(new FoodItem(2,6,0,12,12));
		gameFoodItems.Add(new FoodItem(2,7,0,14,13));
		gameFoodItems.Add(new FoodItem(2,8,0,16,15));
		gameFoodItems.Add(new FoodItem(2,9,0,18,16));
		gameFoodItems.Add(new FoodItem(2,10,0,20,17));

		//DESERTS
		gameFoodItems.Add(new FoodItem(3,0,0,1,4));
		gameFoodItems.Add(new FoodItem(3,1,0,3,8));
		gameFoodItems.Add(new FoodItem(3,2,0,5,10));
		gameFoodItems.Add(new FoodItem(3,3,0,7,12));
		gameFoodItems.Add(new FoodItem(3,4,0,9,15));
		gameFoodItems.Add(new FoodItem(3,5,0,11,18));
		gameFoodItems.Add(new FoodItem(3,6,0,13,20));
		gameFoodItems.Add(new FoodItem(3,7,0,15,22));

		//SAUCES
		gameFoodItems.Add(new FoodItem(4,0,0,4,5));
		gameFoodItems.Add(new FoodItem(4,1,0,6,6));
		gameFoodItems.Add(new FoodItem(4,2,0,12,8));
		gameFoodItems.Add(new FoodItem(4,3,0,20,12));

		//FRIES
		gameFoodItems.Add(new FoodItem(5,0,0,5,2));




	}



}

/// <summary>
/// One class serves both inventory entries (type, index, quantity) and catalogue entries, which add
/// an unlock day and a price.
/// </summary>
[System.Serializable]
public class FoodItem
{

	/// <summary>
	/// Category code: 1 main items, 2 drinks, 3 deserts, 4 sauces, 5 fries, as used by
	/// SaveManager's switches.
	/// </summary>
	public int itemType;
	public int itemIndex;
	public int itemQuantity;

	//For new food items to purchase 
	public int unlocksAtDay;
	public int price;

	/// <summary>
	/// Inventory form: unlocksAtDay is set to 1 and price is left at 0.
	/// </summary>
	public FoodItem(int type, int index, int quantity)
	{
		itemType=type;
		itemIndex=index;
		itemQuantity=quantity;
		unlocksAtDay=1;
	}

	public FoodItem(int type, int index, int quantity , int unlocksat , int Price)
	{
		itemType=type;
		itemIndex=index;
		itemQuantity=quantity;
		unlocksAtDay=unlocksat;
		price=Price;
	}

}

#endregion
