/*
 * xUnit tests of the in-round powerups and bonuses, driven through Play. A round is reached with
 * Play.ToRound, balls are left to fall with Play.Wait, and called cells are daubed by clicking
 * their buttons. The helpers read a card's 5×5 grids in row-major order, so index i is row i / 5,
 * column i % 5, and index 12 is the centre cell. Private static methods of GamePowerupManager are
 * reached by reflection to check how the powerup pool is drawn.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerupTests
{
	const string Bar = "canvasMain/GamePowerupManager/powerupBar";
	const string Extra = "canvasMain/extraBallPanel";
	const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;


	/// <summary>
	/// This uses the same order as SetStock's arguments, so a stock array compares directly with
	/// the values set.
	/// </summary>
	static int[] Stock() { return new[] { GamePowerupManager.singleDaub, GamePowerupManager.doubleDaub, GamePowerupManager.treasureChest, GamePowerupManager.coinBoost, GamePowerupManager.instantBingo }; }

	static void SetStock(int single, int dbl, int chest, int coin, int instant)
	{
		GamePowerupManager.singleDaub = single;
		GamePowerupManager.doubleDaub = dbl;
		GamePowerupManager.treasureChest = chest;
		GamePowerupManager.coinBoost = coin;
		GamePowerupManager.instantBingo = instant;
	}

	static PowerUp[] Codes(GamePlay card) { return Enumerable.Range(0, 25).Select(i => card.cardPowerupManagerInst.GetPowerupAtPosition(i / 5, i % 5)).ToArray(); }

	/// <summary>
	/// Index 12 (row 2, column 2) is left out. The rest are the cells whose number has already been
	/// called, which are the ones these tests click.
	/// </summary>
	static int[] CalledCells(GamePlay card) { return Enumerable.Range(0, 25).Where(i => i != 12 && BallMovementManager.CheckIfBallCalled(card.onBoardList[i / 5, i % 5])).ToArray(); }

	static string Cell(GamePlay card, int i) { return Host.PathOf(card.generatedBtns[i / 5, i % 5].gameObject); }

	[Fact]
	public void FourRightDaubsFillTheBarAndTheConsumedPowerupReachesEveryCard()
	{
		Play.Start();
		MasterDataSaver.singleDaub = MasterDataSaver.treasureChest = MasterDataSaver.coinBoost = MasterDataSaver.instantBingo = 0;
		MasterDataSaver.doubleDaub = 1;
		Play.ToRound(2);
		Assert.Equal("iconDoubleDaub", Play.Find(Bar + "/powerupImage").GetComponent<Image>().sprite.name);
		Play.Wait(20);
		GamePlay[] cards = Play.All<GamePlay>();
		// These are the first four called cells across both cards. The consume button must stay
		// hidden until the fourth daub fills the bar.
		foreach (string cell in cards.SelectMany(c => CalledCells(c).Select(i => Cell(c, i))).Take(4))
		{
			Assert.False(Play.Shown(Bar + "/BarPowerupCunsumtionBtn"));
			Play.Click(cell);
		}
		Animator star = Play.Find(Bar + "/flashingStar").GetComponent<Animator>();
		Assert.Equal(1, star.GetInteger("pwrAnimFlag"));
		Play.Click(Bar + "/BarPowerupCunsumtionBtn");
		Assert.Equal(0, star.GetInteger("pwrAnimFlag"));
		// The double daub is expected to daub two cells on each of the two cards, so nDaubs is the
		// four clicks plus 2 × 2 = 8.
		Assert.All(cards, c => Assert.Equal(2, c.generatedBtns.Cast<Button>().Count(b => b.image.sprite != null && b.image.sprite.name == "cellDaubPowerup")));
		Assert.Equal(8, SummaryManager.nDaubs);
		Assert.Equal(1, SummaryManager.nPowerupUsed);
		Assert.Equal(0, GamePowerupManager.doubleDaub);
		Play.Wait(4);
		Assert.Equal("powerupPlaceholder", Play.Find(Bar + "/powerupImage").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void FillingTheBarTakesTwoGemsAndTooFewOpenTheGemShop()
	{
		Play.Start();
		Play.ToRound(1);
		MasterDataSaver.nGems = 1;
		// One gem is too few, so the gem shop opens and the bar stays unfilled. With three gems
		// the fill costs two, leaving one.
		Play.Click(Bar + "/instantPowerupBtn");
		Assert.True(Play.Shown("canvasMain/shop"));
		Assert.Equal("20 gem", Play.Text("canvasMain/shop/products/productBuyBtn1/AmountTxt"));
		Assert.False(Play.Shown(Bar + "/BarPowerupCunsumtionBtn"));

		MasterDataSaver.nGems = 3;
		Play.Click(Bar + "/instantPowerupBtn");
		Play.Wait(0.5f);
		Assert.True(Play.Shown(Bar + "/BarPowerupCunsumtionBtn"));
		Assert.Equal(1, MasterDataSaver.nGems);
		Assert.Equal(1, SummaryManager.nInstantPowerUsed);
	}

	[Fact]
	public void ExtraBallsAreBoughtForGemsAndSkippingEndsTheRound()
	{
		Play.Start();
		Play.ToRound(1);
		// At the default 0.05 s frame, 40.5 s is 810 frames. By then 25 balls are expected to have
		// been called and the extra-ball offer to be shown.
		Play.Wait(40.5f);
		Assert.Equal(25, BallMovementManager.ballCalledIndex);
		Assert.True(Play.Shown(Extra));
		MasterDataSaver.nGems = 9;
		Play.Click(Extra + "/continueBtn");
		Assert.True(Play.Shown("canvasMain/shop"));
		Assert.Equal("20 gem", Play.Text("canvasMain/shop/products/productBuyBtn1/AmountTxt"));
		Assert.Equal(25, BallMovementManager.callListInBallMove.Count);

		MasterDataSaver.nGems = 10;
		// Ten gems buy the offer (nine were too few) and leave none. The balls added after the
		// first 25 must come from the numbers not yet called.
		Play.Click(Extra + "/continueBtn");
		Assert.False(Play.Shown(Extra));
		Assert.Equal(0, MasterDataSaver.nGems);
		Assert.Equal(1, SummaryManager.nExtraBallTaken);
		Assert.Subset(CallListGenerator.GetOffCallList().ToHashSet(), BallMovementManager.callListInBallMove.Skip(25).ToHashSet());
		// Five more balls are expected before the offer returns. Letting it lapse ends the round,
		// and the summary scene follows.
		Play.Wait(11);
		Assert.True(Play.Shown(Extra));
		Assert.Equal(30, BallMovementManager.ballCalledIndex);
		Play.Wait(6.5f);
		Assert.True(Play.Shown("canvasMain/roundOverPanel"));
		Assert.True(SummaryManager.isGameOver);
		Play.Wait(2);
		Play.InScene("summeryScene");
	}

	[Fact]
	public void ThePoolIsDrawnFromTheStockDoubledAboveFiveAndNoneWhenEmpty()
	{
		Func<int> draw = () => (int)typeof(GamePowerupManager).GetMethod("GetActivePowerupAsInt", Private).Invoke(null, null);
		Play.Start();
		SetStock(6, 0, 5, 9, 1);
		// From stocks 6, 0, 5, 9 and 1, six draws must give code 1 twice, 3 once, 4 twice and 5
		// once. A stock above five counts twice, a stock from one to five counts once, and an
		// empty one not at all.
		Assert.Equal(new[] { 1, 1, 3, 4, 4, 5 }, Enumerable.Range(0, 6).Select(i => draw()).OrderBy(x => x));
		SetStock(0, 0, 0, 0, 0);
		Assert.Equal(0, draw());
	}

	[Fact]
	public void ChestAndPurchaseBagsGiveEachPowerupItsShareOfTen()
	{
		Play.Start();
		SetStock(0, 0, 0, 0, 0);
		// Ten chests, or ten one-item purchases, from an empty stock are expected to add 2, 1, 3,
		// 3 and 1, shares that sum to ten.
		for (int i = 0; i < 10; i++) GamePowerupManager.AddAPowerupByOpeningTreasureChest();
		Assert.Equal(new[] { 2, 1, 3, 3, 1 }, Stock());
		SetStock(0, 0, 0, 0, 0);
		for (int i = 0; i < 10; i++) GamePowerupManager.AddAPowerupByPurchasing(1);
		Assert.Equal(new[] { 2, 1, 3, 3, 1 }, Stock());
	}

	[Fact]
	public void BonusesGoOnlyOnFreeCellsAndADaubedCellIsSealed()
	{
		Play.Start();
		Play.ToRound(1);
		GamePlay card = Play.All<GamePlay>()[0];
		Assert.All(Codes(card), p => Assert.Equal(PowerUp.None, p));
		Play.Wait(10f);
		PowerUp[] before = Codes(card);
		// After 10 s the card is expected to hold exactly two coin boosts, two chests and one key.
		Assert.Equal(new[] { PowerUp.CoinBoost, PowerUp.CoinBoost, PowerUp.TreasureChest, PowerUp.TreasureChest, PowerUp.Key }, before.Where(p => p != PowerUp.None).OrderBy(p => p));
		int daubed = CalledCells(card).First(i => before[i] == PowerUp.None);
		Play.Click(Cell(card, daubed));

		// A bonus must not land on the daubed cell. The 25 cells, less the centre, the daubed cell
		// and the five held bonuses, leave 18 for instant bingos, and the five bonuses stay where
		// they were.
		card.cardPowerupManagerInst.SetBonusAtPosition(PowerUp.Key, new Position { x = daubed / 5, y = daubed % 5 });
		for (int i = 0; i < 25; i++) card.cardPowerupManagerInst.SetAPowerup(PowerUp.InstantBingo);
		PowerUp[] after = Codes(card);
		Assert.Equal(PowerUp.None, after[12]);
		Assert.Equal(PowerUp.None, after[daubed]);
		Assert.Equal(before.Where(p => p != PowerUp.None), after.Where((p, i) => before[i] != PowerUp.None));
		Assert.Equal(18, after.Count(p => p == PowerUp.InstantBingo));
	}

	[Fact]
	public void DaubedCoinChestAndKeySquaresPayIntoTheSummary()
	{
		Play.Start();
		Play.ToRound(1);
		GamePlay card = Play.All<GamePlay>()[0];
		Play.Wait(20);
		int[] cells = CalledCells(card).Where(i => Codes(card)[i] == PowerUp.None).Take(3).ToArray();
		PowerUp[] bonuses = { PowerUp.CoinBoost, PowerUp.TreasureChest, PowerUp.Key };
		for (int k = 0; k < 3; k++)
		{
			card.cardPowerupManagerInst.SetBonusAtPosition(bonuses[k], new Position { x = cells[k] / 5, y = cells[k] % 5 });
			Play.Click(Cell(card, cells[k]));
		}
		// This ends the round at once. The summary is expected to show 50 coins, one chest and one
		// key from the three daubed bonus cells.
		UnityEngine.Object.FindObjectOfType<BallMovementManager>().SkipExtraBall();
		Play.Wait(2.2f);
		Play.InScene("summeryScene");
		Assert.Equal("50", Play.Text("canvasMain/summaryPanel/coinsText"));
		Assert.Equal("1", Play.Text("canvasMain/summaryPanel/chestsText"));
		Assert.Equal("1", Play.Text("canvasMain/summaryPanel/keysText"));
	}
}
