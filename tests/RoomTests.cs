/*
 * Plays the lobby, hourly bonus and collection book through `Play`'s scene driver and checks what
 * the screens show and what `MasterDataSaver` holds afterwards. Most tests call `Play.Start`, set
 * saved fields, then enter as a guest with `Play.Guest`, so those fields are in place before the
 * lobby reads them. `GuestAt` wraps that order for tests that need only a level and a bonus age.
 * `Full` is the complete set of items in a room, and several tests seed rooms with it to build
 * finished or nearly finished rooms.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
	/// <summary>
	/// Scene path of the collection book popup, used as a prefix for its buttons and texts.
	/// </summary>
	const string Book = "canvasMain/collectionPopUp";
	/// <summary>
	/// A complete room: 24 letters, a to y without m, which matches the 24 non-centre cells and the
	/// "n/24" item counts below.
	/// </summary>
	const string Full = "abcdefghijklnopqrstuvwxy";

	/// <summary>
	/// Sets level and bonus age between `Play.Start` and `Play.Guest`, so the lobby sees them when
	/// it opens; with the default age of 0 the hourly bonus was just taken.
	/// </summary>
	static void GuestAt(int level, int minutesSinceBonus = 0)
	{
		Play.Start();
		MasterDataSaver.level = level;
		// The time is written with the invariant culture, the same format the culture test below
		// expects to read back on any device region.
		MasterDataSaver.bonusConsumeDateTimeAsStr = Convert.ToString(DateTime.Now.AddMinutes(-minutesSinceBonus), CultureInfo.InvariantCulture);
		Play.Guest();
	}

	[Fact]
	public void ALevelOnePlayerSeesTheFirstRoomOnlyAndPlaysIt()
	{
		GuestAt(1);
		Play.Wait(0.1f);
		Assert.Equal("Maplebrook", Play.Text("canvasMain/levelName"));
		Slider slider = Play.Find("canvasMain/levelProgress/slider").GetComponent<Slider>();
		// At level 1 the XP bar runs from 0 to 40.
		Assert.Equal(new[] { 0f, 40f }, new[] { slider.minValue, slider.maxValue });
		Assert.Equal("1", Play.Text("canvasMain/levelProgress/level"));
		// The play hints stay hidden until the room hint is dismissed; the loop below then checks
		// the room hints are gone and the play hints show.
		Assert.False(Play.Shown("canvasMain/tutorial/playBtn") || Play.Shown("canvasMain/tutorial/playArrow") || Play.Shown("canvasMain/tutorial/playText"));
		Play.Click("canvasMain/tutorial/levelBtn");
		foreach (string hint in new[] { "levelBtn", "leftArrow", "rightArrow", "levelArrow", "levelText" })
			Assert.False(Play.Shown("canvasMain/tutorial/" + hint));
		Assert.True(Play.Shown("canvasMain/tutorial/playBtn") && Play.Shown("canvasMain/tutorial/playArrow") && Play.Shown("canvasMain/tutorial/playText"));
		// Only one room is unlocked at level 1, so Next stays on Maplebrook.
		Play.Click("canvasMain/nextRoomBtn");
		Assert.Equal("Maplebrook", Play.Text("canvasMain/levelName"));
		Play.Click("canvasMain/playBtn");
		Play.Wait(0.1f);
		Play.InScene("cardSelection");
	}

	[Fact]
	public void RoomsUnlockOnePerLevelAndNextWrapsWithinThem()
	{
		Play.Start();
		MasterDataSaver.level = 3;
		MasterDataSaver.nXps = 200;
		Play.Guest();
		Play.Wait(0.1f);
		Slider slider = Play.Find("canvasMain/levelProgress/slider").GetComponent<Slider>();
		// With level 3 and 200 XP the bar spans 140 to 260 with the value at 200.
		Assert.Equal(new[] { 140f, 260f, 200f }, new[] { slider.minValue, slider.maxValue, slider.value });
		Assert.Equal("3", Play.Text("canvasMain/levelProgress/level"));
		// Level 3 unlocks three rooms; Next steps Tidewater, Copperhill, then wraps to Maplebrook
		// and on to Tidewater again.
		foreach (string room in new[] { "Tidewater", "Copperhill", "Maplebrook", "Tidewater" })
		{
			Play.Click("canvasMain/nextRoomBtn");
			Assert.Equal(room, Play.Text("canvasMain/levelName"));
		}
		Assert.False(ScrollSystem4LevelUnlock.IsRoomUnlocked("Fernhollow"));
		// The room count is clamped: level 0 still gives one room, and level 14 gives no more than
		// the 10 rooms.
		MasterDataSaver.level = 0;
		Assert.Equal(1, ScrollSystem4LevelUnlock.GetRoomValue());
		MasterDataSaver.level = 14;
		Assert.Equal(10, ScrollSystem4LevelUnlock.GetRoomValue());
	}

	[Fact]
	public void AnHourOldBonusOpensAtOnceAndCollectingPaysFivePlusTwoACompletedRoom()
	{
		Play.Start();
		// Room 2 is complete and room 3 lacks one item, so exactly one room counts as completed.
		MasterDataSaver.room2Collections = Full;
		MasterDataSaver.room3Collections = Full.Substring(1);
		MasterDataSaver.bonusConsumeDateTimeAsStr = Convert.ToString(DateTime.Now.AddMinutes(-60), CultureInfo.InvariantCulture);
		Play.Guest();
		Play.Wait(0.1f);
		const string Panel = "canvasMain/hourlyBonus/bonusPanel";
		Assert.True(Play.Shown(Panel));
		// Total bonus 7 = 5 + 2 × 1 completed room; collecting it takes the tickets to 57, i.e. 50
		// + 7.
		Assert.Equal("7", Play.Text(Panel + "/totalBonus"));
		Play.Click(Panel + "/bonusBtn");
		Assert.Equal(57, MasterDataSaver.nBingoTickets);
		Assert.False(Play.Shown(Panel));
		// The saved collect time must be within a minute of now, so the next bonus restarts a full
		// hour away.
		Assert.True(Math.Abs((DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("bonusConsumeDateTimeAsStr"), CultureInfo.InvariantCulture)).TotalMinutes) < 1);
		Play.Wait(0.1f);
		Assert.StartsWith("00:59:", Play.Text("canvasMain/hourlyBonus/timer"));
		Play.Click("canvasMain/addGemsBtn");
		// The add-gems button takes the gems from 50 to 60.
		Assert.Equal(60, MasterDataSaver.nGems);
	}

	[Fact]
	public void TheCollectTimeReadsBackAfterTheDevicesRegionChanges()
	{
		// The device culture is process-wide, so it is saved here and restored in `finally` to
		// keep later tests on the original culture.
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			string folder = Play.NewFolder();
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Play.Start(folder);
			Play.Guest();
			Play.Wait(0.1f);
			// The collect time is written under en-US; it is then read back under de-DE, and the
			// timer still shows about an hour left.
			Play.Click("canvasMain/hourlyBonus/bonusPanel/bonusBtn");
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Play.Start(folder);
			Play.Wait(0.1f);
			Play.Guest();
			Play.Wait(0.1f);
			Assert.StartsWith("00:59:", Play.Text("canvasMain/hourlyBonus/timer"));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void ARecentBonusCountsDownTheMinutesLeftThenOpens()
	{
		GuestAt(1, 58);
		Play.Wait(0.1f);
		// Taken 58 minutes ago leaves about two minutes, shown as 00:01 or 00:00 depending on how
		// many seconds have already passed.
		Assert.Matches("^00:0[01]:", Play.Text("canvasMain/hourlyBonus/timer"));
		Play.Wait(55);
		Assert.False(Play.Shown("canvasMain/hourlyBonus/bonusPanel"));
		// 55 + 70 = 125 seconds is past the two minutes left, so the panel opens and the timer
		// reads zero.
		Play.Wait(70);
		Assert.True(Play.Shown("canvasMain/hourlyBonus/bonusPanel"));
		Assert.Equal("00:00:00", Play.Text("canvasMain/hourlyBonus/timer"));
	}

	[Fact]
	public void TheBookShowsTheRoomsGridWrapsRoundAndPlaysOnlyUnlockedRooms()
	{
		Play.Start();
		MasterDataSaver.level = 2;
		// Room 1 holds two items and room 4 is full, giving "2/24" in the book and one completed
		// room of 10.
		MasterDataSaver.room1Collections = "ac";
		MasterDataSaver.room4Collections = Full;
		Play.Guest();
		Play.Click("canvasMain/collectionBtn");
		Play.Wait(0.1f);
		// The grid has 25 cells, one per letter a to y including the unused m.
		Assert.Equal(25, Play.Find(Book + "/grid").transform.childCount);
		Sprite Item(char c) => Play.Find(Book + "/grid/" + c + "/Image").GetComponent<Image>().sprite;
		Assert.Same(collectionPopUpScript.GetCollectedSprite("c"), Item('c'));
		// Uncollected cells show the locked sprite for their index, e.g. b at 1 and y at 24.
		Assert.Same(collectionPopUpScript.LoackedCollectionSprites[1], Item('b'));
		Assert.Same(collectionPopUpScript.LoackedCollectionSprites[24], Item('y'));
		Assert.Equal("2/24", Play.Text(Book + "/itemSummery"));
		Assert.Equal("Maplebrook Collection", Play.Text(Book + "/label"));
		Assert.Equal("1/10", Play.Text("canvasMain/completedRooms"));
		// Previous from the first room wraps to the last room, Frostmere, which is locked at level
		// 2, so Play leaves the scene unchanged.
		Play.Click(Book + "/previousRoomBtn");
		Assert.Equal("Frostmere Collection", Play.Text(Book + "/label"));
		Play.Click(Book + "/playRoomBtn");
		Play.Wait(0.1f);
		Play.InScene("levelSelectionScene");
		Play.Click(Book + "/nextRoomBtn");
		Assert.Equal("Maplebrook Collection", Play.Text(Book + "/label"));
		Play.Click(Book + "/closeBtn");
		Assert.False(Play.Shown(Book));
		Play.Click("canvasMain/collectionBtn");
		// One step past Maplebrook is Tidewater, which is unlocked at level 2 and still empty.
		Play.Click(Book + "/nextRoomBtn");
		Assert.Equal("0/24", Play.Text(Book + "/itemSummery"));
		Play.Click(Book + "/playRoomBtn");
		Play.Wait(0.1f);
		Play.InScene("cardSelection");
		Assert.Equal("Tidewater", ScrollSystem4LevelUnlock.levelName);
	}

	[Fact]
	public void DemoGivesRandomItemsAndLogsEachRoomsBingosAndResetEmptiesTheRooms()
	{
		GuestAt(1);
		Play.Click("canvasMain/collectionBtn");
		Play.Click(Book + "/demoBtn");
		// Demo writes one bingo log line for each of the 10 rooms and fills rooms 1 and 10.
		Assert.Equal(10, Play.Log.Count(l => l.Contains("bingo pattern completes in")));
		Assert.True(MasterDataSaver.room1Collections.Length > 0 && MasterDataSaver.room10Collections.Length > 0);
		// Room 11 is seeded and saved by hand so reset is seen to clear it both in memory and in
		// PlayerPrefs.
		MasterDataSaver.room11Collections = "ab";
		MasterDataSaver.saveDataToPlayerPref();
		Play.Click(Book + "/resetBtn");
		Assert.Equal(string.Empty, MasterDataSaver.room1Collections + MasterDataSaver.room5Collections + MasterDataSaver.room10Collections + MasterDataSaver.room11Collections);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("room10Collections"));
	}

	[Fact]
	public void ItemsSkipMAndCollectedLettersAndAFullRoomOf24IsCompleteAndRefusesMore()
	{
		GuestAt(1);
		collectionPopUpScript.currentCityName = "Tidewater";
		// Room 2 is full except for b, so the only item left to give is b.
		MasterDataSaver.room2Collections = Full.Remove(1, 1);
		Assert.True(collectionPopUpScript.SetACollectionItem());
		Assert.EndsWith("b", MasterDataSaver.room2Collections);
		Assert.Equal(1, collectionPopUpScript.CompletedRooms());
		// Once a room holds 24 items no more are given and its length stays 24.
		Assert.False(collectionPopUpScript.SetACollectionItem());
		Assert.Equal(24, MasterDataSaver.room2Collections.Length);

		collectionPopUpScript.currentCityName = "Copperhill";
		// An empty room needs 24 items, so after 23 it is still incomplete; sorting the full room
		// back to `Full` shows no m and no repeats.
		for (int i = 0; i < 23; i++) Assert.True(collectionPopUpScript.SetACollectionItem());
		Assert.Equal(1, collectionPopUpScript.CompletedRooms());
		Assert.True(collectionPopUpScript.SetACollectionItem());
		Assert.Equal(Full, new string(MasterDataSaver.room3Collections.OrderBy(c => c).ToArray()));
		Assert.Equal(2, collectionPopUpScript.CompletedRooms());
	}
}
