/// <summary>
/// Counts one round. GamePowerupManager makes one at the start of each round, which resets the
/// counts; SetGameOver adds the round to the saved data once.
/// </summary>
public class SummaryManager
{
	/// <summary>
	/// Round counts are static so that SummaryUI can read them in summeryScene. Constructing a
	/// SummaryManager sets them all back to zero.
	/// </summary>
	public static int nDaubs;
	public static int nCardBingoed;
	public static int nBingo;
	public static int nCoins;
	public static int nTreasure;
	public static int nKeys;
	public static int nPowerupUsed;
	public static int nXps;

	public static bool isGameOver;
	public static bool isLevelup;
	public static int badBingoCalled;
	public static int nExtraBallTaken;
	public static int nInstantPowerUsed;
	public static int collectionItems;

	public SummaryManager()
	{
		nDaubs = 0;
		nCardBingoed = 0;
		nBingo = 0;
		nCoins = 0;
		nTreasure = 0;
		nKeys = 0;
		nPowerupUsed = 0;
		nXps = 0;
		isGameOver = false;
		isLevelup = false;
		badBingoCalled = 0;
		nExtraBallTaken = 0;
		nInstantPowerUsed = 0;
		collectionItems = 0;
		collectionPopUpScript.collThisRound = string.Empty;
	}

	public void IncreaseCoins()
	{
		// Each call is worth 50 coins.
		nCoins += 50;
	}

	public void IncreaseTreasure()
	{
		nTreasure++;
	}

	public void IncreaseKey()
	{
		nKeys++;
	}

	public void IncreaseDaubs()
	{
		nDaubs++;
	}

	public void IncreasePowerupUsage()
	{
		nPowerupUsed++;
	}

	public void CardBingoed(int nBingoLines)
	{
		nCardBingoed++;
		nBingo += nBingoLines;
	}

	public static void SetGameOver()
	{
		// This guard means a round is added to the saved totals only once. Only a new
		// SummaryManager clears isGameOver.
		if (isGameOver)
		{
			return;
		}
		isGameOver = true;

		// XP is one per daub plus ten per bingo line: 12 daubs and 2 lines give 32.
		nXps = nDaubs + 10 * nBingo;
		MasterDataSaver.daubs += nDaubs;
		MasterDataSaver.cardBingoed += nCardBingoed;
		// This adds the number of cards chosen in CardSelection, not the number of cards bingoed.
		MasterDataSaver.cardsPlayed += CardSelection.noOfCardSelected;
		MasterDataSaver.boostsUsed += nPowerupUsed;
		MasterDataSaver.nCoins += nCoins;
		MasterDataSaver.nKeys += nKeys;
		MasterDataSaver.nXps += nXps;

		isLevelup = false;
		// Several levels can be gained at once. The loop keeps raising the level while the total
		// still reaches the next threshold, and isLevelup records that at least one was gained.
		while (MasterDataSaver.nXps >= LevelProgressController.CalculateXpsForNextLevel(MasterDataSaver.level))
		{
			MasterDataSaver.level++;
			isLevelup = true;
		}

		collectionItems = 0;
		collectionPopUpScript.currentCityName = ScrollSystem4LevelUnlock.levelName;
		// There is one collection attempt per bingoed card. collectionItems counts only the
		// attempts that SetACollectionItem reports as successful.
		for (int i = 0; i < nCardBingoed; i++)
		{
			if (collectionPopUpScript.SetACollectionItem())
			{
				collectionItems++;
			}
		}

		GamePowerupManager.UpdatePowerupData();
		MasterDataSaver.saveDataToPlayerPref();
	}
}
