/*
 * Shows the round counts kept in SummaryManager, then takes the player through up to three panels
 * before returning to levelSelectionScene. The continue button opens the chest panel when chests
 * were won. The chest panel's continue and the collection panel's continue both call GoOn. GoOn
 * shows the collection panel once when items were won, otherwise the level-up panel when a level
 * was gained, and otherwise loads the scene. isChestOpened and isCollectionShown keep the chest
 * and collection panels from showing twice.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The summeryScene: shows the round's figures, then the chests won, the collection items won
/// and a level up, each in its own panel, before going back to levelSelectionScene.
/// </summary>
public class SummaryUI : MonoBehaviour
{
	public Text daubText;
	public Text bingoText;
	public Text coinText;
	public Text keyText;
	public Text chestText;
	public Text xpText;
	public Text levelText;

	public GameObject chestPanel;
	public GameObject collectionPanel;
	public GameObject levelUpPanel;

	bool isChestOpened;
	bool isCollectionShown;

	void Start()
	{
		daubText.text = SummaryManager.nDaubs.ToString();
		bingoText.text = SummaryManager.nCardBingoed.ToString();
		coinText.text = SummaryManager.nCoins.ToString();
		keyText.text = SummaryManager.nKeys.ToString();
		chestText.text = SummaryManager.nTreasure.ToString();
		xpText.text = SummaryManager.nXps.ToString();
		levelText.text = MasterDataSaver.level.ToString();
	}

	public bool OnClickSummaryContinueBtn()
	{
		// Returns true when the chest panel was shown instead of moving on.
		if (SummaryManager.nTreasure > 0 && !isChestOpened)
		{
			chestPanel.SetActive(true);
			return true;
		}
		GoOn();
		return false;
	}

	public void OnClickChestOpenBtn(GameObject chest)
	{
		if (isChestOpened)
		{
			return;
		}
		isChestOpened = true;
		// Each chest gives one power-up, and saving happens once after all of them are added.
		for (int i = 0; i < SummaryManager.nTreasure; i++)
		{
			GamePowerupManager.AddAPowerupByOpeningTreasureChest();
		}
		GamePowerupManager.UpdatePowerupData();
		MasterDataSaver.saveDataToPlayerPref();
		print(SummaryManager.nTreasure + " chests opened, power-ups: " + MasterDataSaver.nPowerUps);
		if (chest != null)
		{
			chest.SetActive(false);
		}
	}

	public void ContinueOpenedChest()
	{
		chestPanel.SetActive(false);
		GoOn();
	}

	public void ContinueCollection(GameObject panel)
	{
		if (panel == null)
		{
			panel = collectionPanel;
		}
		panel.SetActive(false);
		GoOn();
	}

	public void OnClickLevelUpContinueBtn()
	{
		Application.LoadLevel("levelSelectionScene");
	}

	void GoOn()
	{
		if (SummaryManager.collectionItems > 0 && !isCollectionShown)
		{
			isCollectionShown = true;
			collectionPanel.SetActive(true);
		}
		else if (SummaryManager.isLevelup)
		{
			levelUpPanel.SetActive(true);
		}
		else
		{
			Application.LoadLevel("levelSelectionScene");
		}
	}
}
