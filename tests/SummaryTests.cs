/*
 * Ends bingo rounds and checks the summary scene: its counts and XP, chests, new collection items,
 * level-ups, what is saved for the next start, and how saved values are clamped. `EndRound` skips
 * the extra ball and waits for the summary scene, so each test sets up daubs, bingos or treasure
 * before calling it. The continue buttons are then followed to the panel or scene that comes next.
 */
using UnityEngine;
using Xunit;

public class SummaryTests
{
	static void EndRound()
	{
		// Skipping the extra ball ends the round; 2.2 s is given for the summary scene to load.
		Object.FindObjectOfType<BallMovementManager>().SkipExtraBall();
		Play.Wait(2.2f);
		Play.InScene("summeryScene");
	}

	[Fact]
	public void ASummaryOpensTheChestsThenFliesTheNewItemsIntoTheRoom()
	{
		Play.Start();
		Play.ToRound(1);
		for (int i = 0; i < 5; i++) GamePowerupManager.summaryManager.IncreaseDaubs();
		GamePowerupManager.summaryManager.IncreaseTreasure();
		// One bingoed card earns one item for room 1, the room played.
		Object.FindObjectOfType<GamePlay>().cardPowerupManagerInst.CardBingoed(1);
		int stock = GamePowerupManager.GetTotalPowerups();
		EndRound();
		Play.Wait(0.1f);
		Assert.Equal("5", Play.Text("canvasMain/summaryPanel/daubsText"));
		Assert.Equal("15", Play.Text("canvasMain/summaryPanel/xpText"));
		Assert.Equal(15, MasterDataSaver.nXps);
		Assert.Equal(1, MasterDataSaver.room1Collections.Length);

		Play.Click("canvasMain/summaryPanel/continueBtn");
		Play.Click("canvasMain/chestPanel/chestBtn");
		// Opening the chest adds one power-up, saved as well.
		Assert.Equal(stock + 1, MasterDataSaver.nPowerUps);
		Assert.Equal(stock + 1, PlayerPrefs.GetInt("nPowerUps"));
		Play.Click("canvasMain/chestPanel/continueBtn");
		Assert.True(Play.Shown("canvasMain/collectionPanel"));
		string item = MasterDataSaver.room1Collections;
		Assert.True(Play.Shown("canvasMain/collectionPanel/newItems/" + item + "/Image"));
		// After 3.5 s the new item has flown into the room, so this round's list is empty and its
		// image hidden.
		Play.Wait(3.5f);
		Assert.Equal(string.Empty, collectionPopUpScript.collThisRound);
		Assert.False(Play.Shown("canvasMain/collectionPanel/newItems/" + item + "/Image"));
		Play.Click("canvasMain/collectionPanel/continueBtn");
		Play.Wait(0.1f);
		Play.InScene("levelSelectionScene");
	}

	[Fact]
	public void WhatARoundSpentIsThereWhenTheProgramStartsAgain()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		Play.ToRound(2);
		Play.Start(folder);
		Play.Wait(0.1f);
		// Two cards cost two tickets, and the 48 left are there after a restart.
		Assert.Equal(48, MasterDataSaver.nBingoTickets);
	}

	[Fact]
	public void ManyXpLevelUpMoreThanOnceAndTheLevelUpPanelLeadsBack()
	{
		Play.Start();
		Play.ToRound(1, 1);
		// 150 daubs give enough XP to go from level 1 to 3, two level-ups.
		for (int i = 0; i < 150; i++) GamePowerupManager.summaryManager.IncreaseDaubs();
		EndRound();
		Assert.Equal(3, MasterDataSaver.level);
		Assert.True(SummaryManager.isLevelup);
		Play.Click("canvasMain/summaryPanel/continueBtn");
		Assert.True(Play.Shown("canvasMain/levelUpPanel"));
		Play.Click("canvasMain/levelUpPanel/continueBtn");
		Play.Wait(0.1f);
		Play.InScene("levelSelectionScene");
	}

	[Fact]
	public void EachBingoedCardGivesOneItemOfTheRoomPlayed()
	{
		Play.Start();
		Play.Guest();
		MasterDataSaver.level = 4;
		// At level 4 Next moves from Maplebrook to Tidewater, whose items go into room 2.
		Play.Click("canvasMain/nextRoomBtn");
		Play.Click("canvasMain/playBtn");
		Play.Wait(0.1f);
		Play.Click("canvasMain/card2Btn");
		Play.Wait(0.3f);
		foreach (GamePlay card in Play.All<GamePlay>()) card.cardPowerupManagerInst.CardBingoed(2);
		EndRound();
		// Two bingoed cards give two Tidewater items and none to room 1.
		Assert.Equal(2, SummaryManager.collectionItems);
		Assert.Equal(2, MasterDataSaver.room2Collections.Length);
		Assert.Equal(MasterDataSaver.room2Collections, collectionPopUpScript.collThisRound);
		Assert.Equal(string.Empty, MasterDataSaver.room1Collections);
		Play.Click("canvasMain/summaryPanel/continueBtn");
		Assert.True(Play.Shown("canvasMain/collectionPanel"));
	}

	[Fact]
	public void ANothingRoundGoesStraightBack()
	{
		Play.Start();
		Play.ToRound(1);
		// With nothing won the summary goes straight back to level selection.
		EndRound();
		Play.Click("canvasMain/summaryPanel/continueBtn");
		Play.Wait(0.1f);
		Play.InScene("levelSelectionScene");
	}

	[Fact]
	public void ASavedLevelZeroResetsEverythingAndValuesAreClamped()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		PlayerPrefs.SetInt("level", 0);
		PlayerPrefs.SetInt("nGems", 5);
		PlayerPrefs.SetString("room1Collections", "ab");
		PlayerPrefs.Save();
		MasterDataSaver.nGems = 5;
		MasterDataSaver.room1Collections = "ab";
		// A saved level of 0 resets the data: level 1, 50 gems and empty rooms.
		MasterDataSaver.loadDataFromPlayerPref();
		Assert.Equal(1, MasterDataSaver.level);
		Assert.Equal(50, MasterDataSaver.nGems);
		Assert.Equal(string.Empty, MasterDataSaver.room1Collections);

		MasterDataSaver.nCoins = -5;
		MasterDataSaver.level = -1;
		MasterDataSaver.room2Collections = "azbz";
		MasterDataSaver.room11Collections = "az";
		// Negative coins become 0 and level −1 becomes 1; room 2's "azbz" becomes "abz", while
		// room 11 keeps only "a".
		MasterDataSaver.EnsurePropervalue();
		Assert.Equal(0, MasterDataSaver.nCoins);
		Assert.Equal(1, MasterDataSaver.level);
		Assert.Equal("abz", MasterDataSaver.room2Collections);
		Assert.Equal("a", MasterDataSaver.room11Collections);
	}
}
