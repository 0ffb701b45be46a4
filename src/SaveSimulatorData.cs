using UnityEngine;
using System.IO;

/// <summary>
/// Keeps the simulator's runs: each call appends one line of the player's figures to
/// simulatorScores.txt under Application.persistentDataPath.
/// </summary>
public class SaveSimulatorData
{
	const string fileName = "simulatorScores.txt";

	public static void AddScoresToFile()
	{
		string line = "level " + MasterDataSaver.level
			+ ", xps " + MasterDataSaver.nXps
			+ ", daubs " + MasterDataSaver.daubs
			+ ", cardBingoed " + MasterDataSaver.cardBingoed
			+ ", cardsPlayed " + MasterDataSaver.cardsPlayed
			+ ", boostsUsed " + MasterDataSaver.boostsUsed
			+ ", gems " + MasterDataSaver.nGems
			+ ", coins " + MasterDataSaver.nCoins
			+ ", bingoTickets " + MasterDataSaver.nBingoTickets
			+ ", keys " + MasterDataSaver.nKeys
			+ ", powerUps " + MasterDataSaver.nPowerUps;
		string path = Path.Combine(Application.persistentDataPath, fileName);
		File.AppendAllText(path, line + "\n");
		Debug.Log("scores added to " + path + ": " + line);
	}
}
