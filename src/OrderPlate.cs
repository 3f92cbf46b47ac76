/*
 * Shows the items on one order plate as five UI images, one per food category, and keeps the
 * matching Order record in step with them. In every category -1 means nothing is ordered and the
 * image is hidden. A non-negative value is a sprite index: it turns the image on and loads its
 * sprite from SpriteManager by category and index. UpdateOrder(Order) replaces the whole record,
 * the five-int overload writes the fields of the existing record, and each Update...Item method
 * changes a single category. DelieverOrder hides the plate after a two-second delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderPlate : MonoBehaviour {

	public GameplayHandler gameplayHandler;
	public Order myOrder;
	public Image mainItem;
	public Image drink;
	public Image frenchFries;
	public Image desert;
	public Image sauce;

	/// <summary>
	/// Marks every category empty so the record starts blank before any UpdateOrder call; the
	/// images are left as they are in the scene until an update runs.
	/// </summary>
	void Awake()
	{
		myOrder.mainitem = -1;
		myOrder.deserts=-1; 
		myOrder.drinks=-1; 
		myOrder.sauce=-1;
		myOrder.fries=-1;
	}

	/// <summary>
	/// Passing -1 for all five arguments clears every field of the record and hides all five images
	/// in one call.
	/// </summary>
	public void ResetOrderPlate()
	{

		UpdateOrder(-1,-1,-1,-1,-1);

	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Assigns newOrder to myOrder, then checks each of the five categories on its own, so any mix
	/// of filled and empty categories is drawn correctly.
	/// </summary>
	public void UpdateOrder(Order newOrder){

		myOrder=newOrder;
		if(newOrder.mainitem!=-1)
		{
			mainItem.gameObject.SetActive(true);
			mainItem.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.MAINITEMS,newOrder.mainitem);
		}
		else
		{
			mainItem.gameObject.SetActive(false);
		}
		if(newOrder.drinks!=-1)
		{
			drink.gameObject.SetActive(true);
			drink.sprite = SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.DRINKS,newOrder.drinks);
		}
		else
		{
			drink.gameObject.SetActive(false);
		}
		if(newOrder.deserts!=-1)
		{
			desert.gameObject.SetActive(true);
			desert.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.DESERTS,newOrder.deserts);
		}else
		{
			desert.gameObject.SetActive(false);
		}
		if(newOrder.fries!=-1)
		{
			frenchFries.gameObject.SetActive(true);
			frenchFries.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.FRIES,newOrder.fries);
		}
		else
		{
			frenchFries.gameObject.SetActive(false);
		}
		if(newOrder.sauce!=-1)
		{
			sauce.gameObject.SetActive(true);
			sauce.sprite= SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.SAUCES,newOrder.sauce);
		}
		else
		{
			sauce.gameObject.SetActive(false);
		}

	}
	/// <summary>
	/// The argument order is main item, drink, desert, fries, sauce, which is not the order the
	/// fields are written below. For example UpdateOrder(2,-1,-1,0,-1) shows main item 2 and fries
	/// 0 and hides the drink, desert and sauce images.
	/// </summary>
	public void UpdateOrder(int mainitem , int drink,int desert,int fries , int sauce)
	{
		myOrder.mainitem=mainitem;
		myOrder.deserts=desert;
		myOrder.fries=fries;
		myOrder.sauce=sauce;
		myOrder.drinks=drink;

		if(mainitem!=-1)
		{
			mainItem.gameObject.SetActive(true);
			mainItem.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.MAINITEMS,mainitem);
		}
		else
		{
			mainItem.gameObject.SetActive(false);
		}
		if(drink!=-1)
		{
			// The parameters share names with the image fields, so this. is needed to reach the
			// Image rather than the int.
			this.drink.gameObject.SetActive(true);
			this.drink.sprite = SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.DRINKS,drink);
		}
		else
		{
			this.drink.gameObject.SetActive(false);
		}
		if(desert!=-1)
		{
			this.desert.gameObject.SetActive(true);
			this.desert.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.DESERTS,desert);
		}
		else{

			this.desert.gameObject.SetActive(false);
		}
		if(fries!=-1)
		{
			frenchFries.gameObject.SetActive(true);
			frenchFries.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.FRIES,fries);
		}else
		{
			frenchFries.gameObject.SetActive(false);
		}
		if(sauce!=-1)
		{
			this.sauce.gameObject.SetActive(true);
			this.sauce.sprite= SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.SAUCES,sauce);
		}else
		{

			this.sauce.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the image first and shows it again only for a real index, so passing -1 both clears
	/// the record field and leaves the image hidden.
	/// </summary>
	public void UpdateMainItem(int index)
	{
		mainItem.gameObject.SetActive(false);
		myOrder.mainitem=index;
		if(index!=-1)
		{
			mainItem.gameObject.SetActive(true);
			mainItem.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.MAINITEMS,index);
		}
	}
	/// <summary>
	/// Works like UpdateMainItem but for the drink category; the else branch repeats the hide that
	/// was already done.
	/// </summary>
	public void UpdateDrinksItem(int index)
	{
		drink.gameObject.SetActive(false);
		myOrder.drinks=index;
		if(index!=-1)
		{
			drink.gameObject.SetActive(true);
			drink.sprite = SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.DRINKS,index);
		}
		else
		{
			drink.gameObject.SetActive(false);
		}
	}
	public void UpdateDesertsItem(int index)
	{
		desert.gameObject.SetActive(false);
		myOrder.deserts=index;
		if(index!=-1)
		{
			desert.gameObject.SetActive(true);
			desert.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.DESERTS,index);
		}else
		{
			desert.gameObject.SetActive(false);
		}
	}
	public void UpdateSauceItem(int index)
	{
		sauce.gameObject.SetActive(false);
		myOrder.sauce=index;
		if(index!=-1)
		{
			sauce.gameObject.SetActive(true);
			sauce.sprite= SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.SAUCES,index);
		}else
		{
			sauce.gameObject.SetActive(false);
		}
	}
	public void UpdateFriesItem(int index)
	{
		frenchFries.gameObject.SetActive(false);
		myOrder.fries=index;
		if(index!=-1)
		{
			frenchFries.gameObject.SetActive(true);
			frenchFries.sprite=SpriteManager.getInstance.LoadSpriteAtIndex(TYPE.FRIES,index);
		}else
		{
			frenchFries.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Invoke finds the method by its name string, so renaming DelieverToCustomer would not be
	/// caught by the compiler.
	/// </summary>
	public void DelieverOrder()
	{
		Invoke("DelieverToCustomer",2f);
	}

	/// <summary>
	/// Only deactivates the plate; myOrder and the sprites keep their values until ResetOrderPlate
	/// or an update changes them.
	/// </summary>
	void DelieverToCustomer()
	{
		this.gameObject.SetActive(false);
	}
}
