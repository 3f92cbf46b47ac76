/*
 * Checks SaveManager on its own, without a scene: the fresh save, how purchases and removals
 * change the stacks, and that changes survive a reload from the save file. Each test gets an empty
 * temporary folder from Fresh.SaveFolder, and Fresh.Reload makes the next getGameData read the
 * file again.
 */
using System.IO;
using System.Linq;
using Xunit;

public class SaveTests
{
	[Fact]
	public void FreshSaveIsDayOneWithThreeStacksOfTenAndIsWritten()
	{
		string folder = Fresh.SaveFolder();
		GameData data = SaveManager.getGameData();
		Assert.Equal(1, data.currentDay);
		Assert.Equal(0, data.totalCoins);
		Assert.Equal(new[] { "1 0 10", "2 0 10", "3 0 10" }, data.playerFoodItems.Select(f => f.itemType + " " + f.itemIndex + " " + f.itemQuantity));
		// Creating fresh data also writes it at once, so the file holds currentDay 1 before
		// anything is bought.
		Assert.Contains("\"currentDay\":1", File.ReadAllText(Path.Combine(folder, "foodstreet.eldavex")));
	}

	[Fact]
	public void PurchaseAddsToTheSameStackOrAppendsOne()
	{
		Fresh.SaveFolder();
		GameData data = SaveManager.getGameData();
		// A purchase of an item already held adds to its stack (desserts 10 to 15), while a new
		// item is appended at the end as its own stack.
		SaveManager.PurchaseFoodItem(TYPE.DESERTS, 0, 5);
		SaveManager.PurchaseFoodItem(TYPE.FRIES, 0, 2);
		Assert.Equal(new[] { "1 0 10", "2 0 10", "3 0 15", "5 0 2" }, data.playerFoodItems.Select(f => f.itemType + " " + f.itemIndex + " " + f.itemQuantity));
	}

	[Fact]
	public void RemoveTakesOneAndIsTrueOnlyWhenTheStackRunsOut()
	{
		Fresh.SaveFolder();
		GameData data = SaveManager.getGameData();
		SaveManager.PurchaseFoodItem(TYPE.SAUCES, 0, 2);
		// RemovePlayerFoodItem returns true only when it takes the last one and drops the stack;
		// on a missing stack it returns false.
		Assert.False(SaveManager.RemovePlayerFoodItem(TYPE.SAUCES, 0));
		Assert.Equal(1, data.playerFoodItems.Single(f => f.itemType == 4).itemQuantity);
		Assert.True(SaveManager.RemovePlayerFoodItem(TYPE.SAUCES, 0));
		Assert.DoesNotContain(data.playerFoodItems, f => f.itemType == 4);
		Assert.False(SaveManager.RemovePlayerFoodItem(TYPE.SAUCES, 0));
	}

	[Fact]
	public void WhatWasSavedSurvivesAReloadFromTheFile()
	{
		Fresh.SaveFolder();
		SaveManager.getGameData();
		SaveManager.AddCoins(12);
		SaveManager.DeductCoins(5);
		SaveManager.IncrementCurrentDay();
		SaveManager.RemovePlayerFoodItem(TYPE.DRINKS, 0);
		Fresh.Reload();
		GameData data = SaveManager.getGameData();
		// After the reload, 12 added and 5 deducted leave 7, and the catalogue of 28 items comes
		// back too, with item 1 unlocking at day 5 for 30.
		Assert.Equal(7, data.totalCoins);
		Assert.Equal(2, data.currentDay);
		Assert.Equal(9, data.playerFoodItems.Single(f => f.itemType == 2).itemQuantity);
		Assert.Equal(28, data.gameFoodItems.Count);
		Assert.Equal(new[] { 5, 30 }, new[] { data.gameFoodItems[1].unlocksAtDay, data.gameFoodItems[1].price });
	}

	[Fact]
	public void ACorruptFileGivesFreshData()
	{
		string folder = Fresh.SaveFolder();
		File.WriteAllText(Path.Combine(folder, "foodstreet.eldavex"), "{ not json");
		// Unreadable JSON is replaced by fresh data, and the file is written over with it.
		GameData data = SaveManager.getGameData();
		Assert.Equal(1, data.currentDay);
		Assert.Equal(3, data.playerFoodItems.Count);
		Assert.Contains("\"currentDay\":1", File.ReadAllText(Path.Combine(folder, "foodstreet.eldavex")));
	}
}
