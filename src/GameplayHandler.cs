/*
 * Runs one timed serving day. Customers from a fixed pool are seated in free counter slots one per
 * second, each with a random order whose choices widen as the saved day number rises. The player
 * builds a plate from food buttons backed by saved stock. Delivering the plate finds the first
 * unserved customer in orders whose order matches it field by field, frees that slot, charges
 * coins plus a random tip and counts the serve. Update ends the day after 120 seconds: it opens
 * the game-over panel below 20 serves and the level-up panel with a bonus otherwise. OnEnable
 * wires the customer pool and calls StartGame, and getInstance exposes this shared instance to
 * other components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain data for one order or plate: each field holds an index into the matching item array of
/// GameplayHandler, and -1 means that course is absent. It is Serializable so Unity can serialize
/// it on components that hold it.
/// </summary>
[System.Serializable]
public class Order
{
    /// <summary>
    /// All five fields start at -1, so new Order() is an empty plate; ResetOrderPlate and
    /// OnDumbCurrentOrder rely on this.
    /// </summary>
    public int mainitem = -1;
    public int drinks = -1;
    public int deserts = -1;
    public int sauce = -1;
    public int fries = -1;

    /// <summary>
    /// Returns true only when all five indices are equal, so an absent course (-1) must be absent
    /// on both sides; main 0 with drink 1 does not match main 0 with drink -1. targetorder must not
    /// be null.
    /// </summary>
    public bool CheckOrderMatches(Order targetorder)
    {
        if (this.mainitem == targetorder.mainitem &&
            this.drinks == targetorder.drinks &&
            this.deserts == targetorder.deserts &&
            this.sauce == targetorder.sauce &&
            this.fries == targetorder.fries)
        {
            return true;
        }
        return false;
    }
}


public class GameplayHandler : MonoBehaviour
{
    /// <summary>
    /// Cached singleton reference; Awake overwrites it with this, so if several instances exist the
    /// last one to wake is kept.
    /// </summary>
    private static GameplayHandler _instance = null;
    /// <summary>
    /// Lazy accessor that falls back to a scene search with FindObjectOfType when no instance has
    /// woken yet; it still returns null if the scene has none.
    /// </summary>
    public static GameplayHandler getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameplayHandler>();
            }
            return _instance;
        }
    }

    public GameOverHandler GameOver;
    public LevelUpHandler LevelUp;
    /// <summary>
    /// True from StartGame or RestartGame until the 120-second limit in Update; it gates only the
    /// timer, not customer spawning.
    /// </summary>
    bool isGameRunning;
    /// <summary>
    /// Seconds elapsed in the current day, advanced by Time.deltaTime only while isGameRunning is
    /// true.
    /// </summary>
    public float currentTime;


    /// <summary>
    /// Coin popups, one per counter slot; ChargeForOrder picks one by slot index 0, 1, or anything
    /// else for the third.
    /// </summary>
    public GameObject PlusCoinsSlot1, PlusCoinsSlot2, PlusCoinsSlot3;
    public GameObject Shop;


    public Text dayText, totalCoinsTxt;

    public int currentLevel = 1;

    public Transform exitPoint, startPoint;

    /// <summary>
    /// Reusable customers; an inactive one counts as available, and InitializeCustomer reuses the
    /// first inactive one rather than creating new objects.
    /// </summary>
    public Customer[] customersPool;
    /// <summary>
    /// Counter slots; DelieverPlateToMatchingCustomer assumes entries 0, 1 and 2 line up with each
    /// slot's slotIndex.
    /// </summary>
    public Slot[] freeSlots;

    /// <summary>
    /// SpawnCustomer keeps looping for as long as this is false.
    /// </summary>
    public bool isGameOver;
    public OrderPlate orderPlate;

    /// <summary>
    /// Customers that can receive a delivered plate, searched in list order; OnCustomerServed drops
    /// the served ones.
    /// </summary>
    public List<Customer> orders;

    /// <summary>
    /// Serves so far this day; Update compares it with 20 when the timer runs out.
    /// </summary>
    public int CustomersServed;

    /// <summary>
    /// Selectable food buttons per category, indexed by the same item indices used in Order and in
    /// saved FoodItem.itemIndex.
    /// </summary>
    public GameObject[] mainItems, drinksItems, desertsItems, sauceItems, friesItems;

    private void Awake()
    {
        // Assigned here so getInstance needs no scene search once this object has woken.
        _instance = this;

        orders = new List<Customer>();

        // Coin popups start hidden; ChargeForOrder activates the one for the slot being paid.
        PlusCoinsSlot1.SetActive(false);
        PlusCoinsSlot2.SetActive(false);
        PlusCoinsSlot3.SetActive(false);
    }

    /// <summary>
    /// Runs on every enable, so re-enabling this object resets the pool and begins a new day
    /// session through StartGame.
    /// </summary>
    private void OnEnable()
    {
        GameOver.gameObject.SetActive(false);
        LevelUp.gameObject.SetActive(false);

        foreach (Customer c in customersPool)
        {
            // Gives back any slot a customer still holds from an earlier session; this is the
            // counterpart of UpdateSlot(false) in InitializeCustomer.
            if (c.mySlot != null)
            {
                c.mySlot.UpdateSlot(true);
            }
            // Every pooled customer starts hidden, which is what makes it available to
            // InitializeCustomer.
            c.gameObject.SetActive(false);
            // Route points and the back reference are wired here, so customers depend on OnEnable
            // having run before they are seated.
            c.exitPoint = exitPoint;
            c.startPoint = startPoint;
            c.gameplayHandler = this;

        }


        dayText.text = "Day " + SaveManager.getGameData().currentDay.ToString();
        totalCoinsTxt.text = SaveManager.getGameData().totalCoins.ToString();
        AdsManager.getInstance.LogCustomEvent("Gameplay");
        // Called last so the panels, pool and header text are ready before the first spawn.
        StartGame();
    }

    /// <summary>
    /// Day totals passed to GameOver; totalEarned includes tips, while totalTips counts tips only.
    /// </summary>
    int totalEarned;
    int totalTips;
    // Start is called before the first frame update
    void Start()
    {
       
    }


    /// <summary>
    /// Builds a random order for the saved current day. Each course is rolled with Random.Range(0,
    /// 100), whose upper bound is exclusive. A roll above 50 is a 49% chance, below 35 is 35%,
    /// above 25 is 74% and above 75 is 24%. Item picks such as Random.Range(0, 3) give 0 to 2. Days
    /// outside 1 to 20 match no case and return an order with every field -1.
    /// </summary>
    Order GenerateOrder()
    {
        int day = SaveManager.getGameData().currentDay;

        Order generatedOrder = new Order();

        int randomDrinks = -1;
        int randomDesert = -1;
        int randomSauce = -1;
        int randomFries = -1;
        int randomMain = -1;
        // Later days only widen item ranges and add courses; day 1 always orders main item 0, with
        // optional drink 0 and dessert 0.
        switch (day)
        {
            case 1:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                generatedOrder.mainitem = 0;
                if(randomDrinks> 50)
                {
                    generatedOrder.drinks = 0;
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = 0;
                }
                break;
            // Day 2 adds a choice of drink 0 or 1.
            case 2:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                generatedOrder.mainitem = 0;
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 2);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = 0;
                }
                break;
            case 3:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                generatedOrder.mainitem = 0;
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 2);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0,2);
                }
                break;
            // Day 4 introduces sauce 0 at a 35% chance and a third drink.
            case 4:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                generatedOrder.mainitem = 0;
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 3);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 2);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = 0;
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                break;
            // From day 5 the main item is rolled too. Only a roll of exactly 0 (1 in 100) leaves
            // it out; otherwise it is 0 or 1. Fries appear at 74%.
            case 5:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries= Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0,2);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 3);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 3);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = 0;
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 25)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;

            // From day 6 fries drop to a 24% chance (roll above 75) and sauce picks between two
            // kinds.
            case 6:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 4);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 3);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;

            case 7:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 4);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 4);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 8:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 5);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 4);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 9:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 5);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 5);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            // Day 10 adds a third main item and a sixth drink.
            case 10:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 6);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 5);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 11:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 6);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 6);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 2);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 12:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 7);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 6);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 13:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 7);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 7);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 14:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 8);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 7);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            // Day 15 adds the fourth main item. Through day 20 the highest indices are main 3,
            // drinks 10, desserts 7, sauce 3 and fries 0, and ChargeForOrder prices each of these.
            case 15:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 4);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 8);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 8);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 16:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 4);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 9);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 8);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 17:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 4);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 9);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 8);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 18:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 4);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 10);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 8);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            case 19:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 4);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 10);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 8);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 3);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
            // Day 20 is the last case: drinks reach index 10 and sauce reaches index 3.
            case 20:
                randomDesert = Random.Range(0, 100);
                randomDrinks = Random.Range(0, 100);
                randomSauce = Random.Range(0, 100);
                randomMain = Random.Range(0, 100);
                randomFries = Random.Range(0, 100);
                if (randomMain > 0)
                {
                    generatedOrder.mainitem = Random.Range(0, 4);
                }
                else
                {
                    generatedOrder.mainitem = -1;
                }
                if (randomDrinks > 50)
                {
                    generatedOrder.drinks = Random.Range(0, 11);
                }
                if (randomDesert > 50)
                {
                    generatedOrder.deserts = Random.Range(0, 8);
                }
                if (randomSauce < 35)
                {
                    generatedOrder.sauce = Random.Range(0, 4);
                }
                else
                {
                    generatedOrder.sauce = -1;
                }
                if (randomFries > 75)
                {
                    generatedOrder.fries = 0;
                }
                else
                {
                    generatedOrder.fries = -1;
                }
                break;
        }
        // Fields not set above keep the -1 default from Order.
        return generatedOrder;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer runs only while a day is in progress; once the limit passes the flag drops, so
        // the end-of-day branch fires once.
        if (isGameRunning)
        {

            currentTime += Time.deltaTime;
            // A day lasts 120 seconds of scaled game time.
            if (currentTime > 120)
            {
                isGameRunning = false;
                // Fewer than 20 serves ends the run with the day's totals.
                if (CustomersServed < 20)
                {
                    GameOver.InitializeGameOver(CustomersServed, totalEarned, totalTips);
                    GameOver.gameObject.SetActive(true);
                }
                else
                {
                    // Each serve beyond 20 is worth 10 bonus coins; 27 serves give (27 - 20) * 10
                    // = 70.
                    int bouns = CustomersServed - 20;
                    bouns = bouns * 10;
                    LevelUp.InitializeLevelUp(bouns);
                    LevelUp.gameObject.SetActive(true);
                }

            }
        }
    }

    /// <summary>
    /// Resets the day counters and the plate, starts the one-per-second spawn coroutine, and
    /// refreshes the food buttons from saved stock.
    /// </summary>
    void StartGame()
    {
        CustomersServed = 0;
        totalEarned = 0;
        totalTips = 0;
        currentTime = 0;
        isGameRunning = true;
        orderPlate.ResetOrderPlate();
        // Unity stops this coroutine when the GameObject is deactivated, and OnEnable starts a new
        // one on the next enable.
        StartCoroutine(SpawnCustomer());

        InitializePlayerFoodItems();
    }
    /// <summary>
    /// Starts another day after the level-up panel closes. Counters and the timer reset and the
    /// header and coin text are reread, while the plate, food buttons and spawn coroutine are left
    /// as they are.
    /// </summary>
    public void RestartGame()
    {
        CustomersServed = 0;
        totalEarned = 0;
        totalTips = 0;
        currentTime = 0;
        isGameRunning = true;
        dayText.text = "Day " + SaveManager.getGameData().currentDay.ToString();
        totalCoinsTxt.text = SaveManager.getGameData().totalCoins.ToString();
    }

    /// <summary>
    /// Hides every food button, then shows one for each entry in the saved player stock, so the
    /// buttons follow stock rather than whatever was visible before.
    /// </summary>
    public void InitializePlayerFoodItems()
    {
        foreach (GameObject g in mainItems)
        {
            g.SetActive(false);
        }
        foreach (GameObject g in drinksItems)
        {
            g.SetActive(false);
        }
        foreach (GameObject g in desertsItems)
        {
            g.SetActive(false);
        }

        foreach (GameObject g in sauceItems)
        {
            g.SetActive(false);
        }
        foreach (GameObject g in friesItems)
        {
            g.SetActive(false);
        }
        // itemType 1 to 5 maps to main, drinks, desserts, sauce and fries, and other types are
        // skipped. itemIndex must lie inside the chosen array or the indexing throws.
        foreach (FoodItem f in SaveManager.getGameData().playerFoodItems)
        {

            if (f.itemType == 1)
            {
                mainItems[f.itemIndex].SetActive(true);
            }
            else if (f.itemType == 2)
            {
                drinksItems[f.itemIndex].SetActive(true);
            }
            else if (f.itemType == 3)
            {
                desertsItems[f.itemIndex].SetActive(true);
            }
            else if (f.itemType == 4)
            {
                sauceItems[f.itemIndex].SetActive(true);
            }
            else if (f.itemType == 5)
            {
                friesItems[f.itemIndex].SetActive(true);
            }
        }
        totalCoinsTxt.text = SaveManager.getGameData().totalCoins.ToString();
    }

    /// <summary>
    /// Seats the first inactive pooled customer at freeslot with a fresh random order; when the
    /// whole pool is active nothing happens and the slot stays free.
    /// </summary>
    void InitializeCustomer(Slot freeslot)
    {
        foreach (Customer c in customersPool)
        {
            if (!c.gameObject.activeSelf)
            {
                // Marks the slot taken before activation; in this file it is released by
                // OnEnable's UpdateSlot(true) or by the isFree assignments in
                // DelieverPlateToMatchingCustomer.
                freeslot.UpdateSlot(false);
                c.mySlot = freeslot;
                c.isServed = false;
                c.isRandomCustomer = true;
                c.gameplayHandler = this;
                c.gameObject.SetActive(true);
                // The order is generated from the saved day at the moment of seating.
                c.customerOrder.UpdateOrder(GenerateOrder());
                break;
            }
        }
    }


    /// <summary>
    /// Each second, seats a customer in the lowest-index free slot. At most one arrives per tick,
    /// so three free slots fill at 0, 1 and 2 seconds.
    /// </summary>
    IEnumerator SpawnCustomer()
    {


        while (!isGameOver)
        {
            for (int i = 0; i < freeSlots.Length; i++)
            {

                if (freeSlots[i].isFree)
                {

                    InitializeCustomer(freeSlots[i]);
                    // This break limits each tick to one new customer.
                    break;
                }
            }

            yield return new WaitForSeconds(1);
        }
    }


    /// <summary>
    /// Shows the player's plate; a successful delivery hides it and ResetOrderPlate shows it again.
    /// </summary>
    public void UpdateCurrentOrder()
    {
        orderPlate.gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes every customer flagged isServed from orders.
    /// </summary>
    public void OnCustomerServed()
    {
        // Walks backward so removing an entry shifts only entries already checked and none is
        // skipped.
        for (int i = orders.Count - 1; i >= 0; i--)
        {
            if (orders[i].isServed)
            {
                orders.Remove(orders[i]);
            }
        }
    }

    /// <summary>
    /// Adds the item to the plate first, then takes it from saved stock. The button is hidden only
    /// when RemovePlayerFoodItem returns true, and the sound plays either way. The four methods
    /// below follow the same steps for their category.
    /// </summary>
    public void OnSelectMainItem(int index)
    {
        orderPlate.UpdateMainItem(index);
        if (SaveManager.RemovePlayerFoodItem(TYPE.MAINITEMS, index))
        {
            mainItems[index].gameObject.SetActive(false);
        }
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.FOODITEM);
    }
    public void OnSelectDrinkItem(int index)
    {
        orderPlate.UpdateDrinksItem(index);
        if (SaveManager.RemovePlayerFoodItem(TYPE.DRINKS, index))
        {
            drinksItems[index].gameObject.SetActive(false);
        }
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.FOODITEM);
    }
    public void OnSelectDesertItem(int index)
    {
        orderPlate.UpdateDesertsItem(index);
        if (SaveManager.RemovePlayerFoodItem(TYPE.DESERTS, index))
        {
            desertsItems[index].gameObject.SetActive(false);
        }
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.FOODITEM);
    }
    public void OnSelectSauceItem(int index)
    {
        orderPlate.UpdateSauceItem(index);
        if (SaveManager.RemovePlayerFoodItem(TYPE.SAUCES, index))
        {
            sauceItems[index].gameObject.SetActive(false);
        }
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.FOODITEM);
    }
    public void OnSelectFriesItem(int index)
    {
        orderPlate.UpdateFriesItem(index);
        if (SaveManager.RemovePlayerFoodItem(TYPE.FRIES, index))
        {
            friesItems[index].gameObject.SetActive(false);
        }
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.FOODITEM);
    }

    /// <summary>
    /// Delivers a plate to the first unserved customer in orders whose order matches it exactly. On
    /// a match it hides the handler's own orderPlate, animates the plate toward that slot, frees
    /// the slot, sends the customer off, charges, counts the serve, and schedules ResetOrderPlate
    /// one second later. DelieverOrder runs on the plate with or without a match, and the return
    /// value tells the caller which happened.
    /// </summary>
    public bool DelieverPlateToMatchingCustomer(OrderPlate plattobedelievered)
    {
        bool orderDelieverd = false;
        Customer matchingCustomer = null;
        for (int i = 0; i < orders.Count; i++)
        {
            // Skips customers already flagged isServed, which may still sit in orders until
            // OnCustomerServed prunes them.
            if (orders[i].customerOrder.myOrder.CheckOrderMatches(plattobedelievered.myOrder) && !orders[i].isServed)
            {
                //Customer matching found
                matchingCustomer = orders[i];
                orderDelieverd = true;
                orderPlate.gameObject.SetActive(false);
                break;
            }
        }
        if (matchingCustomer != null)
        {
            plattobedelievered.gameObject.SetActive(true);
            // The slot index picks both the animation state and which freeSlots entry to free; any
            // index other than 0 or 1 is treated as the third slot.
            if (matchingCustomer.mySlot.slotIndex == 0)
            {
                plattobedelievered.GetComponent<Animator>().Play("slot1");
                // Setting isFree lets SpawnCustomer seat a new customer here on its next tick.
                freeSlots[0].isFree = true;
            }
            else if (matchingCustomer.mySlot.slotIndex == 1)
            {
                plattobedelievered.GetComponent<Animator>().Play("slot2");
                freeSlots[1].isFree = true;
            }
            else
            {
                freeSlots[2].isFree = true;
                plattobedelievered.GetComponent<Animator>().Play("slot3");
            }
            matchingCustomer.ServedExitNow();
            // The charge uses the customer's own order, which equals the plate's because of the
            // match above.
            ChargeForOrder(matchingCustomer.customerOrder.myOrder, matchingCustomer.mySlot.slotIndex);
            CustomersServed++;
            // Invoke looks the method up by name, so ResetOrderPlate must keep that exact name for
            // this call to find it.
            Invoke("ResetOrderPlate", 1);
        }
        plattobedelievered.DelieverOrder();
        return orderDelieverd;
    }

    /// <summary>
    /// Prices an order from fixed per-index tables, shows the pre-tip amount in the slot's coin
    /// popup, then adds a random tip before crediting coins. Indices with no case, including -1,
    /// add nothing. For example, main 1 (50) + drink 2 (6) + no dessert + sauce 0 (5) + fries 0 (5)
    /// = 66 is shown; a tip of 4 credits 70, adds 70 to totalEarned and adds 4 to totalTips.
    /// </summary>
    void ChargeForOrder(Order ordertobeCharged, int slotindex)
    {
        int charge = 0;

        switch (ordertobeCharged.mainitem)
        {
            case 0:
                charge += 10;
                break;
            case 1:
                charge += 50;
                break;
            case 2:
                charge += 5;
                break;
            case 3:
                charge += 15;
                break;
        }


        // Drink index n costs 2 * (n + 1), from 2 at index 0 up to 22 at index 10.
        switch (ordertobeCharged.drinks)
        {
            case 0:
                charge += 2;
                break;
            case 1:
                charge += 4;
                break;
            case 2:
                charge += 6;
                break;
            case 3:
                charge += 8;
                break;
            case 4:
                charge += 10;
                break;
            case 5:
                charge += 12;
                break;
            case 6:
                charge += 14;
                break;
            case 7:
                charge += 16;
                break;
            case 8:
                charge += 18;
                break;
            case 9:
                charge += 20;
                break;
            case 10:
                charge += 22;
                break;
        }

        // Dessert prices rise in steps and some indices share a price: 4 and 5 both cost 20, and 6
        // and 7 both cost 25.
        switch (ordertobeCharged.deserts)
        {
            case 0:
                charge += 5;
                break;
            case 1:
                charge += 10;
                break;
            case 2:
                charge += 12;
                break;
            case 3:
                charge += 15;
                break;
            case 4:
                charge += 20;
                break;
            case 5:
                charge += 20;
                break;
            case 6:
                charge += 25;
                break;
            case 7:
                charge += 25;
                break;
        }

        switch (ordertobeCharged.sauce)
        {
            case 0:
                charge += 5;
                break;
            case 1:
                charge += 8;
                break;
            case 2:
                charge += 10;
                break;
            case 3:
                charge += 15;
                break;
        }

        // Only fries index 0 is priced, which is the only fries index GenerateOrder produces.
        switch (ordertobeCharged.fries)
        {
            case 0:
                charge += 5;
                break;


        }

        //UI fading Coins

        if(slotindex == 0)
        {
            // The popup is given the amount before it is activated, so it appears with the new
            // value.
            PlusCoinsSlot1.GetComponent<PlusCoins>().UpdateCoins(charge);
            PlusCoinsSlot1.SetActive(true);
        }
        else if(slotindex == 1)
        {
            PlusCoinsSlot2.GetComponent<PlusCoins>().UpdateCoins(charge);
            PlusCoinsSlot2.SetActive(true);
        }
        else
        {
            PlusCoinsSlot3.GetComponent<PlusCoins>().UpdateCoins(charge);
            PlusCoinsSlot3.SetActive(true);
        }

        // The upper bound is exclusive, so the tip is 0 to 9 and is left out of the popup amount.
        int tip = Random.Range(0, 10);

        charge += tip;

        totalEarned += charge;
        totalTips += tip;

        // The saved balance is updated first, then the text is reread from it.
        SaveManager.AddCoins(charge);
        totalCoinsTxt.text = SaveManager.getGameData().totalCoins.ToString();
    }



    /// <summary>
    /// Puts an empty order on the player's plate and shows it; it runs through Invoke one second
    /// after a successful delivery.
    /// </summary>
    public void ResetOrderPlate()
    {
        orderPlate.UpdateOrder(new Order());
        orderPlate.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the shop panel with a tap sound.
    /// </summary>
    public void OnClickShop()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
        Shop.SetActive(true);
    }

   /// <summary>
   /// Empties the plate; items taken from stock by the OnSelect methods are not given back.
   /// </summary>
   public void OnDumbCurrentOrder()
    {
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.TRASH);
        orderPlate.UpdateOrder(new Order());
    }

}
