/*
 * Drives the game through GameScene's commands and Engine's simulated clock, one job per test, and
 * checks both what the screen objects show and what SaveManager has stored. Each test starts with
 * Fresh.SaveFolder, so it begins with a fresh save: day one, no coins, and stacks of ten of the
 * first main, drink and dessert. Fresh.Playing then presses Play and waits until the first day is
 * running. Command returns false for a button that is not on screen, and several tests use that to
 * check what is offered. Stock is read after Fresh.Reload wherever a test must prove that a change
 * reached the save file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, through the scene that the start builds and the buttons it presses.</summary>
public class JobTests
{
	/// <summary>
	/// Counts pooled customers whose own objects are active, which the tests read as the number
	/// seated.
	/// </summary>
	static int Seated(GameScene scene)
	{
		return scene.gameplay.customersPool.Count(c => c.gameObject.activeSelf);
	}

	/// <summary>The saved quantity of one item, by its stored type code and index.</summary>
	static int Stock(int code, int index)
	{
		// Sums over every matching entry, so an item with no entry gives 0, as it does after the
		// last one is removed. Type codes are 1 mains, 2 drinks, 3 desserts, 4 sauces and 5 fries,
		// as the save tests show.
		return SaveManager.getGameData().playerFoodItems.Where(f => f.itemType == code && f.itemIndex == index).Sum(f => f.itemQuantity);
	}

	[Fact]
	public void PlayShowsTheGameOnlyAfterPointSevenSeconds()
	{
		Fresh.SaveFolder();
		GameScene scene = GameScene.Build();
		Assert.True(scene.Command("play"));
		// Play does not switch screens at once: at 0.6 s the title is still up and gameplay is
		// hidden, and 0.1 s more crosses the 0.7 s mark.
		Engine.Wait(0.6f);
		Assert.True(scene.titleHandler.Title.activeSelf);
		Assert.False(scene.gameplay.gameObject.activeSelf);
		Engine.Wait(0.1f);
		Assert.False(scene.titleHandler.Title.activeSelf);
		Assert.True(scene.gameplay.gameObject.activeInHierarchy);
		Assert.True(scene.titleHandler.GamePlayUI.activeInHierarchy);
		Assert.Equal("Day 1", scene.gameplay.dayText.text);
		Assert.Equal("0", scene.gameplay.totalCoinsTxt.text);
	}

	[Fact]
	public void CustomersAreSeatedOneASecondUntilTheSlotsAreFull()
	{
		Fresh.SaveFolder();
		GameScene scene = Fresh.Playing();
		// The first customer is already seated when Playing returns after 0.7 s. One more arrives
		// each second until all three slots are taken, and 3 s more adds none.
		Assert.Equal(1, Seated(scene));
		Engine.Wait(1);
		Assert.Equal(2, Seated(scene));
		Engine.Wait(1);
		Assert.Equal(3, Seated(scene));
		Engine.Wait(3);
		Assert.Equal(3, Seated(scene));
		Assert.All(scene.gameplay.freeSlots, slot => Assert.False(slot.isFree));
		// On day one every order asks for main item 0, and only the first main, drink and dessert
		// buttons show, matching the three stacks in a fresh save.
		Assert.All(scene.gameplay.orders, c => Assert.Equal(0, c.customerOrder.myOrder.mainitem));
		GameplayHandler g = scene.gameplay;
		GameObject[] shown = g.mainItems.Concat(g.drinksItems).Concat(g.desertsItems).Concat(g.sauceItems).Concat(g.friesItems).Where(b => b.activeSelf).ToArray();
		Assert.Equal(new[] { g.mainItems[0], g.drinksItems[0], g.desertsItems[0] }, shown);
	}

	[Fact]
	public void AnItemGoesOnThePlateAndItsButtonHidesWhenTheStackRunsOut()
	{
		Fresh.SaveFolder();
		GameScene scene = Fresh.Playing();
		Assert.True(scene.Command("desert 0"));
		Assert.True(scene.gameplay.orderPlate.desert.gameObject.activeSelf);
		Assert.Equal("DESERTS 0", scene.gameplay.orderPlate.desert.sprite.name);
		Assert.Equal(0, scene.gameplay.orderPlate.myOrder.deserts);
		// The plate holds the dessert's sprite, and the reload reads the stack back from the file:
		// 10 minus the one used gives 9.
		Fresh.Reload();
		Assert.Equal(9, Stock(3, 0));
		// Nine more presses take the stack to 0, so the button hides and a further press is
		// refused as not on screen.
		for (int i = 0; i < 9; i++)
		{
			Assert.True(scene.Command("desert 0"));
		}
		Assert.False(scene.gameplay.desertsItems[0].activeSelf);
		Assert.False(scene.Command("desert 0"));
		Assert.Equal(0, Stock(3, 0));
	}

	[Fact]
	public void TrashEmptiesThePlate()
	{
		Fresh.SaveFolder();
		GameScene scene = Fresh.Playing();
		scene.Command("main 0");
		scene.Command("drink 0");
		Assert.True(scene.Command("trash"));
		Order plate = scene.gameplay.orderPlate.myOrder;
		Assert.Equal(new[] { -1, -1, -1, -1, -1 }, new[] { plate.mainitem, plate.drinks, plate.deserts, plate.sauce, plate.fries });
		Assert.False(scene.gameplay.orderPlate.mainItem.gameObject.activeSelf);
		Assert.False(scene.gameplay.orderPlate.drink.gameObject.activeSelf);
		// -1 clears the main slot as it does the others.
		scene.Command("main 0");
		scene.gameplay.orderPlate.UpdateMainItem(-1);
		Assert.Equal(-1, plate.mainitem);
		Assert.False(scene.gameplay.orderPlate.mainItem.gameObject.activeSelf);
	}

	[Fact]
	public void AMatchingPlateServesItsCustomerAndOtherPlatesServeNobody()
	{
		Fresh.SaveFolder();
		SaveManager.getGameData();
		// Buying one each of main 1, drink 2 and sauce 0 before play makes those buttons
		// available, and the single customer's order is then set to that combination.
		SaveManager.PurchaseFoodItem(TYPE.MAINITEMS, 1, 1);
		SaveManager.PurchaseFoodItem(TYPE.DRINKS, 2, 1);
		SaveManager.PurchaseFoodItem(TYPE.SAUCES, 0, 1);
		GameScene scene = Fresh.Playing();
		Customer customer = scene.gameplay.orders.Single();
		customer.customerOrder.UpdateOrder(new Order { mainitem = 1, drinks = 2, sauce = 0 });

		scene.Command("main 1");
		// A plate holding only the main does not match, so serve is accepted but pays nothing and
		// the customer stays.
		Assert.True(scene.Command("serve"));
		Assert.Equal(0, SaveManager.getGameData().totalCoins);
		Assert.Equal(0, scene.gameplay.CustomersServed);
		Assert.False(customer.isServed);

		scene.Command("drink 2");
		scene.Command("sauce 0");
		scene.Command("serve");
		int coins = SaveManager.getGameData().totalCoins;
		// The saved total may be anywhere from 61 to 70 while the slot-one pop-up shows 61, so the
		// amount added is not a fixed 61.
		Assert.InRange(coins, 61, 70);
		Assert.Equal(coins.ToString(), scene.gameplay.totalCoinsTxt.text);
		Assert.Equal(1, scene.gameplay.CustomersServed);
		Assert.True(customer.isServed);
		// Serving frees slot 0, drops the customer from orders and sets the plate's animator to
		// the slot1 state.
		Assert.True(scene.gameplay.freeSlots[0].isFree);
		Assert.DoesNotContain(customer, scene.gameplay.orders);
		Assert.Equal("61", scene.gameplay.PlusCoinsSlot1.GetComponent<PlusCoins>().coinsTxt.text);
		Assert.True(scene.gameplay.PlusCoinsSlot1.activeSelf);
		Assert.Equal("slot1", scene.gameplay.orderPlate.GetComponent<Animator>().state);
		// Reloading proves that the new coin total was written to the file.
		Fresh.Reload();
		Assert.Equal(coins, SaveManager.getGameData().totalCoins);

		// After the serve, the plate is cleared 1 s later, is hidden by 2.5 s, and the served
		// customer's object is inactive by 9 s.
		Engine.Wait(1);
		Assert.Equal(-1, scene.gameplay.orderPlate.myOrder.mainitem);
		Assert.True(customer.gameObject.activeSelf);
		Engine.Wait(1.5f);
		Assert.False(scene.gameplay.orderPlate.gameObject.activeSelf);
		Engine.Wait(6.5f);
		Assert.False(customer.gameObject.activeSelf);
		// The next customer to reach a slot brings the plate back.
		Assert.True(scene.gameplay.orderPlate.gameObject.activeSelf);
		// A gameplay screen enabled again starts a new day's count.
		scene.gameplay.gameObject.SetActive(false);
		scene.gameplay.gameObject.SetActive(true);
		Assert.Equal(0, scene.gameplay.CustomersServed);
	}

	[Fact]
	public void FewerThanTwentyServedIsGameOverAndDoneReplaysTheDay()
	{
		Fresh.SaveFolder();
		GameScene scene = Fresh.Playing();
		// Playing has already waited 0.7 s, so the day has not ended at 119.7 s after Play but has
		// by 120.9 s, with nothing served or earned.
		Engine.Wait(119);
		Assert.False(scene.gameOver.gameObject.activeSelf);
		Engine.Wait(1.2f);
		Assert.True(scene.gameOver.gameObject.activeInHierarchy);
		Assert.Equal(new[] { "0", "0", "0" }, new[] { scene.gameOver.customersServedTxt.text, scene.gameOver.totalEarnedTxt.text, scene.gameOver.totalTipsTxt.text });
		Assert.False(scene.levelUp.gameObject.activeSelf);
		// Done closes game over without moving to the next day, and the replayed day ends on the
		// same timing.
		Assert.True(scene.Command("done"));
		Assert.False(scene.gameOver.gameObject.activeSelf);
		Assert.Equal("Day 1", scene.gameplay.dayText.text);
		Assert.Equal(1, SaveManager.getGameData().currentDay);
		Engine.Wait(119);
		Assert.False(scene.gameOver.gameObject.activeSelf);
		Engine.Wait(1.2f);
		Assert.True(scene.gameOver.gameObject.activeSelf);
	}

	[Fact]
	public void TwentySevenServedLevelsUpWithABonusOfSeventyAndTheNewDaysUnlocks()
	{
		Fresh.SaveFolder();
		GameScene scene = Fresh.Playing();
		// Setting the count straight to 27 skips serving. At the day's end this gives level up
		// rather than game over, adds a bonus of 70 to the saved coins and moves to day 2.
		scene.gameplay.CustomersServed = 27;
		Engine.Wait(120.2f);
		Assert.True(scene.levelUp.gameObject.activeInHierarchy);
		Assert.False(scene.gameOver.gameObject.activeSelf);
		Assert.Equal("70", scene.levelUp.bounsTxt.text);
		Assert.Equal(70, SaveManager.getGameData().totalCoins);
		Assert.Equal(2, SaveManager.getGameData().currentDay);
		// Day 2 unlocks one item, DRINKS 1, shown as one tile in the grid and one entry in
		// allunlockedItems. Done removes the tiles and starts day 2 with the count at 0.
		Transform tiles = scene.levelUp.unlockItemsGrid;
		Assert.Equal(1, tiles.childCount);
		Assert.Equal("DRINKS 1", tiles.GetChild(0).GetComponent<Image>().sprite.name);
		Assert.Equal("DRINKS 1", scene.levelUp.allunlockedItems.Single().itemThumbnail.sprite.name);

		Assert.True(scene.Command("done"));
		Assert.Equal(0, tiles.childCount);
		Assert.False(scene.levelUp.gameObject.activeSelf);
		Assert.Equal("Day 2", scene.gameplay.dayText.text);
		Assert.Equal("70", scene.gameplay.totalCoinsTxt.text);
		Assert.Equal(0, scene.gameplay.CustomersServed);
	}

	[Fact]
	public void TheShopCartBuysOnlyWhatTheCoinsCover()
	{
		Fresh.SaveFolder();
		SaveManager.getGameData();
		// Moves to day 2 and adds 10 coins before the scene is built, so the shop opens showing
		// 10.
		SaveManager.IncrementCurrentDay();
		SaveManager.AddCoins(10);
		GameScene scene = Fresh.Playing();
		// Buy is refused while the shop screen is not open.
		Assert.False(scene.Command("buy"));
		Assert.True(scene.Command("shop"));
		Text cart = scene.shop.coinsToBeDeductedTxt;
		Assert.Equal("10", scene.shop.totalCoinsTxt.text);

		// Cart trace: item 5 costs 3 and item 0 costs 5, so 3+5+5 is 13, which is above the 10
		// coins and shown red. Removing one item 0 gives 8, and the text turns white again.
		scene.Command("plus 5");
		scene.Command("plus 0");
		scene.Command("plus 0");
		Assert.Equal("13", cart.text);
		Assert.Equal(Color.red, cart.color);
		scene.Command("minus 0");
		Assert.Equal("8", cart.text);
		Assert.Equal(Color.white, cart.color);
		// Item 1 unlocks at day 5, so plus 1 adds nothing on day 2, and minus 4 with none in the
		// cart takes nothing, so the cart stays at 8.
		scene.Command("plus 1");
		scene.Command("minus 4");
		Assert.Equal("8", cart.text);
		Assert.Equal(" Unlock At Day 5", scene.shop.grid.GetChild(1).Find("locked").Find("unlock").GetComponent<Text>().text);

		// Buying charges 8 of the 10 coins, leaving 2. It adds one to main 0 (10 to 11), creates a
		// stack of one for grid item 5, stored as drink 1, and resets that item's counter to x0.
		Assert.True(scene.Command("buy"));
		Assert.Equal(2, SaveManager.getGameData().totalCoins);
		Assert.Equal("2", scene.shop.totalCoinsTxt.text);
		Assert.Equal(11, Stock(1, 0));
		Assert.Equal(1, Stock(2, 1));
		Assert.Equal("x0", scene.shop.grid.GetChild(5).Find("quantity").GetComponent<Text>().text);

		// Item 0 at 5 coins is more than the 2 left, so this buy changes neither coins nor stock.
		scene.Command("plus 0");
		scene.Command("buy");
		Assert.Equal(2, SaveManager.getGameData().totalCoins);
		Assert.Equal(11, Stock(1, 0));

		// The bought drink's button appears on the gameplay screen only once the shop is closed.
		Assert.False(scene.gameplay.drinksItems[1].activeSelf);
		Assert.True(scene.Command("done"));
		Assert.False(scene.shop.gameObject.activeSelf);
		Assert.True(scene.gameplay.drinksItems[1].activeInHierarchy);
	}

	[Fact]
	public void TheStartPlaysTypedCommandsAndRefusesButtonsThatAreNotOnScreen()
	{
		Fresh.SaveFolder();
		// Program.Main reads commands from Console.In and prints to Console.Out. Both are swapped
		// here and restored in finally, so later tests keep the real console.
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		StringWriter screen = new StringWriter();
		try
		{
			Console.SetIn(new StringReader("buy\nplay\nwait 0.7\nmain 0\nserve\nquit\nshop\n"));
			Console.SetOut(screen);
			Program.Main();
		}
		finally
		{
			Console.SetIn(input);
			Console.SetOut(output);
		}
		string printed = screen.ToString();
		// Buy before play is refused, and after play the print shows the day, the plate and the
		// first order. Quit ends the reading, so the shop line after it is never echoed.
		Assert.Contains("Not on screen: buy", printed);
		Assert.Contains("Sound: UITAP", printed);
		Assert.Contains("day: Day 1", printed);
		Assert.Contains("plate main: [MAINITEMS 0]", printed);
		Assert.Contains("customer 1 order main: [MAINITEMS 0]", printed);
		Assert.DoesNotContain("> shop", printed);
	}
}
