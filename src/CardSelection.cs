using UnityEngine;

/// <summary>
/// The cardSelection scene: the player picks 1 to 4 cards, each costing one bingo ticket. The
/// cards unlocked are the player's level, at most 4.
/// </summary>
public class CardSelection : MonoBehaviour
{
	public static int noOfCardSelected = 1;

	public void OnClickCardBtn(int nCard)
	{
		int unlockedCards = MasterDataSaver.level < 4 ? MasterDataSaver.level : 4;
		if (nCard > unlockedCards)
		{
			print(nCard + " cards are not unlocked yet");
			return;
		}
		if (MasterDataSaver.nBingoTickets < nCard)
		{
			print("Not enough bingo tickets for " + nCard + " cards");
			return;
		}
		MasterDataSaver.nBingoTickets -= nCard;
		MasterDataSaver.saveDataToPlayerPref();

		noOfCardSelected = nCard;
		CallListGenerator.isCallListMade = false;
		CallListGenerator.Awake1();
		Application.LoadLevel("playScene_4card");
	}
}
