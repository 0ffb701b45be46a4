/*
 * Drives bingo rounds: buying cards, ball calls, daubing and bingo claims, auto-daub, call list
 * and board generation, the win-rate bag, line counting by `Result`, and the called-ball check.
 * Board cells are numbered 0 to 24 row by row, so cell i sits at row i / 5 and column i % 5. The
 * helpers use that numbering to reach a card's button, its sprite name and whether its number has
 * been called. `Lines` scores any set of cell numbers on a fresh `Result`, so line-counting rules
 * can be checked away from a live card.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
	/// <summary>
	/// Every cell but 12, the free centre, which the daub and call checks skip.
	/// </summary>
	static IEnumerable<int> Cells = Enumerable.Range(0, 25).Where(i => i != 12);

	static string Cell(GamePlay card, int i) { return Host.PathOf(card.generatedBtns[i / 5, i % 5].gameObject); }

	/// <summary>
	/// Returns null for an undaubed cell, "daub" for a daubed one.
	/// </summary>
	static string Sprite(GamePlay card, int i) { Sprite s = card.generatedBtns[i / 5, i % 5].image.sprite; return s == null ? null : s.name; }

	static bool Called(GamePlay card, int i) { return BallMovementManager.CheckIfBallCalled(card.onBoardList[i / 5, i % 5]); }

	static int Lines(IEnumerable<int> cells)
	{
		Result r = new Result();
		// The board is reset first so only the given cells count.
		r.ResetResultBoard();
		foreach (int c in cells) r.setValueToResult(c / 5, c % 5);
		return r.CountBingo();
	}

	[Fact]
	public void CardsPastTheUnlockedCountOrTheTicketsAreRefusedElseEachCostsATicket()
	{
		Play.Start();
		Play.Guest();
		MasterDataSaver.level = 2;
		MasterDataSaver.nBingoTickets = 3;
		Play.Click("canvasMain/playBtn");
		Play.Wait(0.1f);
		// At level 2 three cards are not unlocked, so no ticket is taken.
		Play.Click("canvasMain/card3Btn");
		Assert.Equal(3, MasterDataSaver.nBingoTickets);
		MasterDataSaver.nBingoTickets = 1;
		// Two cards need two tickets; with one the purchase is refused and the scene stays.
		Play.Click("canvasMain/card2Btn");
		Play.Wait(0.1f);
		Play.InScene("cardSelection");
		Assert.Contains("3 cards are not unlocked yet", Play.Log);
		Assert.Contains("Not enough bingo tickets for 2 cards", Play.Log);
		Assert.Equal(1, MasterDataSaver.nBingoTickets);

		MasterDataSaver.nBingoTickets = 3;
		Play.Click("canvasMain/card2Btn");
		Play.Wait(0.1f);
		Play.InScene("playScene_4card");
		// Two cards with three tickets leave one, one ticket per card.
		Assert.Equal(1, MasterDataSaver.nBingoTickets);
		Assert.Equal(2, Play.All<GamePlay>().Length);
	}

	[Fact]
	public void BallsAreCalledAndDaubsAndClaimsAreJudged()
	{
		Play.Start();
		PlayerPrefs.SetString("willBingoList", "01");
		Play.ToRound(1);
		GamePlay card = Play.All<GamePlay>()[0];
		Play.Wait(1.6f);
		// After 1.6 s two balls have been called; index 1 is the latest.
		Assert.Equal(2, BallMovementManager.ballCalledIndex);
		int n = BallMovementManager.callListInBallMove[1];
		// The ball's sprite is its BINGO letter: number n belongs to group (n − 1) / 15, e.g. 20
		// gives group 1, "I", and that group also picks the board colour below.
		Assert.Equal("BINGO".Substring((n - 1) / 15, 1), Play.Find("canvasMain/GamePowerupManager/BallMovementManager/ballPanel/" + n + " _ball").GetComponent<Image>().sprite.name);
		Assert.Contains("[sound] " + n, Play.Log);
		Assert.Equal(new[] { Color.red, Color.yellow, Color.green, Color.gray, Color.cyan }[(n - 1) / 15], GameController.allNumbers.First(o => o.name == n.ToString()).GetComponent<Image>().color);

		// Claiming before any line is daubed is a bad bingo: the loser panel shows and closes
		// again after 6 s.
		Play.Click(Host.PathOf(card.gameObject) + "/bingoBtn");
		Assert.True(card.loserPanel.activeSelf);
		Assert.Equal(1, SummaryManager.badBingoCalled);
		Play.Wait(6);
		Assert.False(card.loserPanel.activeSelf);

		Play.Wait(30);
		// A cell whose number is not called and is undaubed; clicking it toggles the daub on and
		// then off again.
		int wrong = Cells.First(i => !Called(card, i) && Sprite(card, i) == null);
		Play.Click(Cell(card, wrong));
		Assert.Equal("daub", Sprite(card, wrong));
		Play.Click(Cell(card, wrong));
		Assert.Null(Sprite(card, wrong));
		int[] right = Cells.Where(i => Called(card, i)).ToArray();
		foreach (int i in right) Play.Click(Cell(card, i));
		Assert.All(right, i => Assert.Equal("daub", Sprite(card, i)));
		Assert.Equal(right.Length, SummaryManager.nDaubs);
		Assert.False(card.winnerPanel.activeSelf);

		// After daubing every called cell, the claim succeeds and the reported bingo count matches
		// the card's own `Result`.
		Play.Click(Host.PathOf(card.gameObject) + "/bingoBtn");
		Assert.True(card.winnerPanel.activeSelf);
		Assert.Equal(1, SummaryManager.nCardBingoed);
		Assert.True(SummaryManager.nBingo > 0);
		Assert.Equal(card.resultIns.CountBingo(), SummaryManager.nBingo);
	}

	[Fact]
	public void AutoDaubDaubsEveryCardAndClaimsItsBingosAndANewRoundStartsWithoutIt()
	{
		// Runs once with one card and once with four, each with its own saved win pattern.
		foreach (int n in new[] { 1, 4 })
		{
			Play.Start();
			PlayerPrefs.SetString("willBingoList", n == 1 ? "01" : "01100");
			Play.ToRound(n);
			Play.Wait(1);
			GamePlay[] cards = Play.All<GamePlay>();
			Assert.Equal(n, cards.Length);
			// Called cells are daubed by hand first; after auto-daub they must still be daubed, so
			// auto-daub does not undo them.
			foreach (GamePlay c in cards) foreach (int i in Cells.Where(i => Called(c, i))) Play.Click(Cell(c, i));
			Play.Click("canvasMain/GamePowerupManager/BallMovementManager/autoDaubBtn");
			Play.Wait(38);
			Assert.All(cards, c => Assert.All(Cells, i => Assert.Equal(Called(c, i), Sprite(c, i) == "daub")));
			// A card shows the winner panel exactly when its result has a bingo; one card bingos
			// with one card, two with four.
			Assert.All(cards, c => Assert.Equal(c.resultIns.CheckIfBingo(), c.winnerPanel.activeSelf));
			Assert.Equal(n == 1 ? 1 : 2, SummaryManager.nCardBingoed);
		}
		Play.Click("canvasMain/leaveBtn");
		Play.Wait(0.1f);
		Play.Click("canvasMain/playBtn");
		Play.Wait(0.1f);
		Play.Click("canvasMain/card1Btn");
		Play.Wait(3);
		// A new round starts with auto-daub and the bingo finder both off.
		Assert.False(Play.All<BallMovementManager>()[0].autoDubbing);
		Assert.False(AutoDaubManager.isBingoFinderActive);
	}

	[Fact]
	public void TheCallListsSplit1To75AndEachCardKeepsItsLetterGroups()
	{
		Play.Start();
		// A fair shuffle leaves some numbers in place: number n drawn n-th, or a letter group's
		// only called number still in the first column, where it is dealt before the shuffle.
		int staysInOrder = 0, staysFirstInGroup = 0;
		for (int round = 0; round < 20; round++)
		{
			CallListGenerator.isCallListMade = false;
			CallListGenerator.Awake1();
			// 25 numbers are called and the other 50 are off the list; together they are 1 to 75
			// once each.
			Assert.Equal(25, CallListGenerator.GetCallList().Length);
			int[] order = CallListGenerator.GetCallList().Concat(CallListGenerator.GetOffCallList()).ToArray();
			Assert.Equal(Enumerable.Range(1, 75), order.OrderBy(x => x));
			staysInOrder += Enumerable.Range(0, 75).Count(i => order[i] == i + 1);
			int[,] b = new NumberGenerator().GetOnBoardList();
			// Row g of the board array holds one letter group, so b[2, x] is always in 31 to 45.
			Assert.All(Enumerable.Range(0, 25), i => Assert.Equal(i / 5, (b[i / 5, i % 5] - 1) / 15));
			// The 24 non-centre cells hold 24 different numbers from 1 to 75.
			Assert.Equal(24, Cells.Select(i => b[i / 5, i % 5]).Where(x => x >= 1 && x <= 75).Distinct().Count());
			int[] called = CallListGenerator.GetCallList();
			staysFirstInGroup += Enumerable.Range(0, 5).Count(g => Enumerable.Range(0, 5).Count(j => called.Contains(b[g, j])) == 1 && called.Contains(b[g, 0]));
		}
		Assert.True(staysInOrder > 0);
		Assert.True(staysFirstInGroup > 0);
	}

	[Fact]
	public void TheWinRateBagGivesTwoWinningCardsInEachEight()
	{
		Play.Start();
		CallListGenerator.isCallListMade = false;
		// The call list is made once, and three bags of eight boards are then dealt against it.
		CallListGenerator.Awake1();
		for (int bag = 0; bag < 3; bag++)
		{
			int wins = 0;
			for (int card = 0; card < 8; card++)
			{
				int[,] b = new NumberGenerator().GetOnBoardList();
				if (Lines(Enumerable.Range(0, 25).Where(i => CallListGenerator.GetCallList().Contains(b[i / 5, i % 5]))) > 0) wins++;
			}
			// Each bag of eight has exactly two winning boards, and after each bag the saved win
			// pattern reads "0".
			Assert.Equal(2, wins);
			Assert.Equal("0", PlayerPrefs.GetString("willBingoList"));
		}
	}

	[Fact]
	public void ResultCountsRowsColumnsDiagonalsAndCorners()
	{
		// A row or column one cell short scores nothing.
		Assert.Equal(0, Lines(new[] { 0, 1, 2, 3, 5, 10, 15 }));
		Assert.Equal(1, Lines(new[] { 0, 1, 2, 3, 4 }));
		// The centre counts as marked, so four cells finish row 2.
		Assert.Equal(1, Lines(new[] { 10, 11, 13, 14 }));
		Assert.Equal(1, Lines(new[] { 1, 6, 11, 16, 21 }));
		// Diagonals also need only their four non-centre cells.
		Assert.Equal(1, Lines(new[] { 0, 6, 18, 24 }));
		Assert.Equal(1, Lines(new[] { 4, 8, 16, 20 }));
		// The four corners together count as one line.
		Assert.Equal(1, Lines(new[] { 0, 4, 20, 24 }));
		// A full board gives 13: 5 rows + 5 columns + 2 diagonals + the corners.
		Assert.Equal(13, Lines(Enumerable.Range(0, 25)));
	}

	[Fact]
	public void OnlyBallsAlreadyDrawnCountAsCalled()
	{
		BallMovementManager.callListInBallMove = new List<int> { 7, 40 };
		// With index 1 only the first ball, 7, has been drawn; 40 is queued but not yet called,
		// and 75 is not on the list.
		BallMovementManager.ballCalledIndex = 1;
		Assert.True(BallMovementManager.CheckIfBallCalled(7));
		Assert.False(BallMovementManager.CheckIfBallCalled(40));
		Assert.False(BallMovementManager.CheckIfBallCalled(75));
	}
}
