/*
 * Builds the game's scene in code, wires each handler's fields to the labels, images and buttons
 * it uses, and only then wakes it. Build must run first: it clears the engine's previous scene and
 * fills the public fields that Command reads. Command turns a line such as "main 2" or "wait 1.5"
 * into a wait or a press, using Buttons to list candidates and pressing the first one active in
 * the hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the objects that the game's scene would hold, with blank placeholder art and
/// sounds, and turns typed commands into presses of its buttons.
/// </summary>
public class GameScene
{
	public TitleHandler titleHandler;
	public GameplayHandler gameplay;
	public ShopHandler shop;
	public GameOverHandler gameOver;
	public LevelUpHandler levelUp;
	public GameObject playButton, trashButton, shopButton, buyButton, shopDone, gameOverDone, levelUpDone;

	/// <summary>
	/// Replaces the previous scene. Everything is built under an inactive root and wired before the
	/// root is activated, so each Awake finds its fields set, as in a loaded scene.
	/// </summary>
	public static GameScene Build()
	{
		// Clears the scene roots, pending coroutines and Invokes, and resets game time to zero, so
		// nothing from an earlier Build keeps running.
		Engine.NewScene();
		GameScene scene = new GameScene();
		GameObject root = new GameObject("Scene");
		// While the root is inactive, each Make marks the new object as not active in the
		// hierarchy, so AddComponent calls no Awake or OnEnable yet.
		root.SetActive(false);

		SpriteManager sprites = Make("SpriteManager", root).AddComponent<SpriteManager>();
		// Sprite counts taken by each TYPE's numeric value: the type whose value is 1 gets 11
		// sprites named after it, numbered 0 to 10. There must be an entry for every TYPE value.
		int[] spriteCounts = { 4, 11, 4, 8, 1, 4 };
		sprites.gameSpriteItems = Array.ConvertAll((TYPE[])Enum.GetValues(typeof(TYPE)), type => new SpriteItem
		{
			itemType = type,
			allItems = Enumerable.Range(0, spriteCounts[(int)type]).Select(i => new Sprite { name = type + " " + i }).ToArray(),
			allThumbs = new Sprite[0]
		});

		GameObject speaker = Make("AudioManager", root);
		AudioManager audio = speaker.AddComponent<AudioManager>();
		audio.audioSource = speaker.AddComponent<AudioSource>();
		// One clip per SOUNDEFFECT in enum order, named after it, because PlayEffect indexes
		// effects by the effect's value.
		audio.effects = Array.ConvertAll((SOUNDEFFECT[])Enum.GetValues(typeof(SOUNDEFFECT)), effect => new AudioClip { name = effect.ToString() });

		GameObject title = Make("Title", root);
		title.AddComponent<Image>().sprite = new Sprite { name = "TITLE" };
		scene.playButton = Button("play", "Play", title);
		scene.titleHandler = Make("TitleHandler", root).AddComponent<TitleHandler>();

		GameObject gamePlay = Make("GamePlay", root);
		// Kept inactive, so the gameplay behaviours beneath it stay asleep until it is shown;
		// TitleHandler is handed it as GamePlay.
		gamePlay.SetActive(false);
		GameplayHandler gameplay = scene.gameplay = gamePlay.AddComponent<GameplayHandler>();
		gameplay.startPoint = Point("start", gamePlay, -12);
		gameplay.exitPoint = Point("exit", gamePlay, 12);
		gameplay.freeSlots = new Slot[3];
		// Three slots at x = -4, 0 and 4 for i = 0, 1 and 2, between the start at -12 and the exit
		// at 12.
		for (int i = 0; i < gameplay.freeSlots.Length; i++)
		{
			gameplay.freeSlots[i] = Point("slot " + (i + 1), gamePlay, -4 + 4 * i).gameObject.AddComponent<Slot>();
			gameplay.freeSlots[i].slotIndex = i;
		}
		gameplay.customersPool = new Customer[6];
		// Each pooled customer starts inactive, so it stays hidden even once GamePlay is shown.
		// Only look and customerOrder are set here.
		for (int i = 0; i < gameplay.customersPool.Length; i++)
		{
			GameObject person = Make("customer " + (i + 1), gamePlay);
			person.SetActive(false);
			Customer customer = gameplay.customersPool[i] = person.AddComponent<Customer>();
			customer.look = person.AddComponent<Image>();
			customer.customerOrder = Plate(person.name + " order", person, gameplay);
		}
		// The player's own plate, which serve hands over; unlike the customers' order bubbles, it
		// also gets an Animator and the PLATE image.
		gameplay.orderPlate = Plate("plate", gamePlay, gameplay);
		gameplay.orderPlate.gameObject.AddComponent<Animator>();
		gameplay.orderPlate.gameObject.AddComponent<Image>().sprite = new Sprite { name = "PLATE" };
		GameObject[] plusCoins = new GameObject[3];
		for (int i = 0; i < plusCoins.Length; i++)
		{
			plusCoins[i] = Make("+coins slot " + (i + 1), gamePlay);
			plusCoins[i].AddComponent<PlusCoins>().coinsTxt = plusCoins[i].AddComponent<Text>();
		}
		gameplay.PlusCoinsSlot1 = plusCoins[0];
		gameplay.PlusCoinsSlot2 = plusCoins[1];
		gameplay.PlusCoinsSlot3 = plusCoins[2];

		GameObject ui = Make("GamePlayUI", root);
		// Inactive like GamePlay, so the item, trash and shop buttons fail Command's
		// activeInHierarchy check until it is shown.
		ui.SetActive(false);
		gameplay.dayText = Label("day", ui);
		gameplay.totalCoinsTxt = Label("coins", ui);
		// One button per thumbnail from LoadThumbs, named with the command word and its position,
		// such as "main 0".
		gameplay.mainItems = ItemButtons(TYPE.MAINITEMS, "main", sprites, ui);
		gameplay.drinksItems = ItemButtons(TYPE.DRINKS, "drink", sprites, ui);
		gameplay.desertsItems = ItemButtons(TYPE.DESERTS, "desert", sprites, ui);
		gameplay.sauceItems = ItemButtons(TYPE.SAUCES, "sauce", sprites, ui);
		gameplay.friesItems = ItemButtons(TYPE.FRIES, "fries", sprites, ui);
		scene.trashButton = Button("trash", "Trash", ui);
		scene.shopButton = Button("shop", "Shop", ui);

		// Prefabs stay under an inactive object, so they are never woken themselves.
		GameObject prefabs = Make("Prefabs", root);
		prefabs.SetActive(false);
		// Shop row prefab. Buttons finds a row's "plus" and "minus" children by name, and
		// Instantiate keeps those names and points the copied fields at the copy's own labels.
		GameObject row = Make("ShopItem", prefabs);
		ShopItem shopItem = row.AddComponent<ShopItem>();
		shopItem.itemThumbnail = Make("thumbnail", row).AddComponent<Image>();
		shopItem.price = Label("price", row);
		shopItem.quantity = Label("quantity", row);
		shopItem.unlockBar = Make("locked", row);
		shopItem.unlockAtDayTxt = Label("unlock", shopItem.unlockBar);
		Button("minus", "-", row);
		Button("plus", "+", row);
		GameObject tile = Make("UnlockItem", prefabs);
		UnlockItem unlockItem = tile.AddComponent<UnlockItem>();
		unlockItem.itemThumbnail = tile.AddComponent<Image>();

		// Each panel starts inactive under the gameplay UI, so its buttons can be pressed only
		// while both are shown.
		GameObject shopPanel = Panel("Shop", ui);
		gameplay.Shop = shopPanel;
		ShopHandler shop = scene.shop = shopPanel.AddComponent<ShopHandler>();
		shop.totalCoinsTxt = Label("shop coins", shopPanel);
		shop.coinsToBeDeductedTxt = Label("cart", shopPanel);
		shop.grid = Make("rows", shopPanel).transform;
		shop.shopItemPrefab = shopItem;
		scene.buyButton = Button("buy", "Buy", shopPanel);
		scene.shopDone = Button("done", "Done", shopPanel);

		GameObject gameOverPanel = Panel("GameOver", ui);
		// The same GameOverHandler is held by the scene, for Command, and by the gameplay handler;
		// the level-up handler below is shared the same way.
		GameOverHandler gameOver = scene.gameOver = gameplay.GameOver = gameOverPanel.AddComponent<GameOverHandler>();
		gameOver.customersServedTxt = Label("served", gameOverPanel);
		gameOver.totalEarnedTxt = Label("earned", gameOverPanel);
		gameOver.totalTipsTxt = Label("tips", gameOverPanel);
		scene.gameOverDone = Button("done", "Done", gameOverPanel);

		GameObject levelUpPanel = Panel("LevelUp", ui);
		LevelUpHandler levelUp = scene.levelUp = gameplay.LevelUp = levelUpPanel.AddComponent<LevelUpHandler>();
		levelUp.bounsTxt = Label("bonus", levelUpPanel);
		levelUp.unlockItemPrefab = unlockItem;
		levelUp.unlockItemsGrid = Make("unlocks", levelUpPanel).transform;
		scene.levelUpDone = Button("done", "Done", levelUpPanel);

		scene.titleHandler.Title = title;
		scene.titleHandler.GamePlay = gamePlay;
		scene.titleHandler.GamePlayUI = ui;
		// Refreshing from the root wakes the behaviours now active in the hierarchy, such as the
		// sprite manager, audio manager and title handler, parents before children in creation
		// order. Those under GamePlay, the UI and Prefabs stay asleep.
		root.SetActive(true);
		return scene;
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject made = new GameObject(name);
		// The new object first joins the scene roots; SetParent moves it under the parent and
		// refreshes it to the parent's activity.
		made.transform.SetParent(parent.transform);
		return made;
	}

	static GameObject Panel(string name, GameObject parent)
	{
		GameObject panel = Make(name, parent);
		panel.SetActive(false);
		return panel;
	}

	static Transform Point(string name, GameObject parent, float x)
	{
		Transform point = Make(name, parent).transform;
		point.position = new Vector3(x, 0, 0);
		return point;
	}

	static Text Label(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	/// <summary>A button shows its caption; the command of its name presses it.</summary>
	static GameObject Button(string name, string caption, GameObject parent)
	{
		Text label = Label(name, parent);
		label.text = caption;
		return label.gameObject;
	}

	static GameObject[] ItemButtons(TYPE type, string command, SpriteManager sprites, GameObject parent)
	{
		// Select's second argument is the thumbnail's position, so button i shows thumbnail i and
		// is pressed with index i.
		return sprites.LoadThumbs(type).Select((thumb, i) =>
		{
			GameObject button = Make(command + " " + i, parent);
			button.AddComponent<Image>().sprite = thumb;
			return button;
		}).ToArray();
	}

	/// <summary>A plate or order bubble: one image a food slot, and the Order that Unity's serializer would give it.</summary>
	static OrderPlate Plate(string name, GameObject parent, GameplayHandler gameplay)
	{
		OrderPlate plate = Make(name, parent).AddComponent<OrderPlate>();
		plate.gameplayHandler = gameplay;
		plate.myOrder = new Order();
		plate.mainItem = Make(name + " main", plate.gameObject).AddComponent<Image>();
		plate.drink = Make(name + " drink", plate.gameObject).AddComponent<Image>();
		plate.desert = Make(name + " desert", plate.gameObject).AddComponent<Image>();
		plate.sauce = Make(name + " sauce", plate.gameObject).AddComponent<Image>();
		plate.frenchFries = Make(name + " fries", plate.gameObject).AddComponent<Image>();
		return plate;
	}

	/// <summary>
	/// Presses the button that the command names, or lets game time pass for wait. A button that is
	/// not on screen is not pressed; false then, and for an unknown command.
	/// </summary>
	public bool Command(string line)
	{
		// Empty entries are dropped, so "  main   2 " gives the words main and 2. An empty line
		// gives no words and ends as no such button.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Parsed in the invariant culture, so 1.5 means one and a half seconds; Engine.Wait steps
		// that in frames of at most 100 ms, here 15.
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			Engine.Wait(seconds);
			return true;
		}
		int index = -1;
		// One word other than a bare wait gives index -1, and two words need an integer second
		// word. Three words, or "main x", yield no buttons. A failed int.TryParse sets index to 0,
		// but the list is empty then anyway.
		List<(GameObject button, Action press)> buttons = (words.Length == 1 && words[0] != "wait") || (words.Length == 2 && int.TryParse(words[1], out index))
			? Buttons(words[0], index)
			: new List<(GameObject button, Action press)>();
		if (buttons.Count == 0)
		{
			Console.WriteLine("No such button: " + line.Trim());
			return false;
		}
		foreach ((GameObject button, Action press) in buttons)
		{
			if (button.activeInHierarchy)
			{
				press();
				return true;
			}
		}
		Console.WriteLine("Not on screen: " + line.Trim());
		return false;
	}

	/// <summary>The buttons that a command may press, the one drawn on top first.</summary>
	List<(GameObject button, Action press)> Buttons(string name, int index)
	{
		List<(GameObject button, Action press)> buttons = new List<(GameObject button, Action press)>();
		switch (name)
		{
			case "play":
				// Play ignores the index, so "play 3" presses it too.
				buttons.Add((playButton, titleHandler.OnClickPlay));
				break;
			case "main":
				AddItem(buttons, gameplay.mainItems, index, gameplay.OnSelectMainItem);
				break;
			case "drink":
				AddItem(buttons, gameplay.drinksItems, index, gameplay.OnSelectDrinkItem);
				break;
			case "desert":
				AddItem(buttons, gameplay.desertsItems, index, gameplay.OnSelectDesertItem);
				break;
			case "sauce":
				AddItem(buttons, gameplay.sauceItems, index, gameplay.OnSelectSauceItem);
				break;
			case "fries":
				AddItem(buttons, gameplay.friesItems, index, gameplay.OnSelectFriesItem);
				break;
			case "serve":
				// The plate itself is what is handed over.
				buttons.Add((gameplay.orderPlate.gameObject, () => gameplay.DelieverPlateToMatchingCustomer(gameplay.orderPlate)));
				break;
			case "trash":
				buttons.Add((trashButton, gameplay.OnDumbCurrentOrder));
				break;
			case "shop":
				buttons.Add((shopButton, gameplay.OnClickShop));
				break;
			case "plus":
			case "minus":
				// Rows are taken by position under the shop grid, so "plus 0" is the first row. An
				// index past the rows adds nothing, and Command reports no such button.
				if (index >= 0 && index < shop.grid.childCount)
				{
					Transform row = shop.grid.GetChild(index);
					ShopItem item = row.GetComponent<ShopItem>();
					buttons.Add((row.Find(name).gameObject, name == "plus" ? item.OnClickPlus : item.OnClickMinus));
				}
				break;
			case "buy":
				buttons.Add((buyButton, shop.OnClickBuy));
				break;
			case "done":
				// Tried in this order, so if both the level-up and shop panels are showing, done
				// closes level-up.
				buttons.Add((levelUpDone, levelUp.OnClickDone));
				buttons.Add((gameOverDone, gameOver.OnClickDone));
				buttons.Add((shopDone, shop.OnClickDone));
				break;
		}
		return buttons;
	}

	static void AddItem(List<(GameObject button, Action press)> buttons, GameObject[] items, int index, Action<int> select)
	{
		// A bare "main" carries index -1 and adds nothing. The lambda keeps the index, so "drink
		// 3" calls OnSelectDrinkItem(3).
		if (index >= 0 && index < items.Length)
		{
			buttons.Add((items[index], () => select(index)));
		}
	}
}
