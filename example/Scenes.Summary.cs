/*
 * Builds the end-of-round summary. Seven label and value pairs from Figure are handed to one
 * SummaryUI with a continue button. Three hidden panels follow: a treasure-chest panel whose chest
 * button passes itself to OnClickChestOpenBtn, a collection panel whose
 * CollectionInSummaryController gets an item prefab and a grid of 25 slots, and a level-up panel.
 * Each panel has its own continue button wired to SummaryUI.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void SummaryScene()
	{
		Ui.Camera();
		Ui.Add<SoundManager>("SoundManager", null);
		Transform canvas = Ui.Canvas();

		Transform panel = Ui.Node("summaryPanel", canvas).transform;
		var summary = Ui.Add<SummaryUI>("SummaryUI", canvas);
		// Each field receives the value Text, not the name label.
		summary.daubText = Figure(panel, "daubs");
		summary.bingoText = Figure(panel, "bingos");
		summary.coinText = Figure(panel, "coins");
		summary.chestText = Figure(panel, "chests");
		summary.keyText = Figure(panel, "keys");
		summary.xpText = Figure(panel, "xp");
		summary.levelText = Figure(panel, "level");
		Ui.Button("continueBtn", panel, "Continue", () => summary.OnClickSummaryContinueBtn());

		summary.chestPanel = Ui.Hidden("chestPanel", canvas);
		Transform chests = summary.chestPanel.transform;
		Ui.Label("title", chests, "You won treasure chests!");
		GameObject chest = Ui.Button("chestBtn", chests, "Open", null).gameObject;
		chest.GetComponent<Image>().sprite = Ui.Sprite("treasureChest");
		// The lambda captures chest, which exists only once the button is made, so the listener is
		// added here instead of being passed to Ui.Button.
		chest.GetComponent<Button>().onClick.AddListener(() => summary.OnClickChestOpenBtn(chest));
		Ui.Button("continueBtn", chests, "Continue", summary.ContinueOpenedChest);

		summary.collectionPanel = Ui.Hidden("collectionPanel", canvas);
		Transform collection = summary.collectionPanel.transform;
		Ui.Label("title", collection, "New collection items");
		var flight = summary.collectionPanel.AddComponent<CollectionInSummaryController>();
		flight.parentPanel = Ui.Node("newItems", collection);
		flight.itemPrefab = Ui.Prefab("collectionItem");
		flight.itemPrefab.AddComponent<Image>();
		Ui.Add<Image>("Image", flight.itemPrefab.transform);
		flight.itemsContainer = Ui.Node("roomGrid", collection);
		// The letters run a to y, giving 25 slots named "a" to "y".
		foreach (char letter in "abcdefghijklmnopqrstuvwxy")
			Ui.Picture(letter.ToString(), flight.itemsContainer.transform, "slot");
		// The lambda hands the collection panel to ContinueCollection.
		Ui.Button("continueBtn", collection, "Continue", () => summary.ContinueCollection(summary.collectionPanel));

		summary.levelUpPanel = Ui.Hidden("levelUpPanel", canvas);
		Ui.Label("title", summary.levelUpPanel.transform, "Level up!");
		Ui.Button("continueBtn", summary.levelUpPanel.transform, "Continue", summary.OnClickLevelUpContinueBtn);
	}

	/// <summary>
	/// For "coins" this adds "coinsLabel" showing "coins" and "coinsText" showing "0", and returns
	/// the second.
	/// </summary>
	static Text Figure(Transform panel, string name)
	{
		Ui.Label(name + "Label", panel, name);
		return Ui.Label(name + "Text", panel, "0");
	}
}
