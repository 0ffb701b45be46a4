/*
 * Builds the card selection screen. It adds the camera, a SoundManager, a title, and a label with
 * the room name taken from ScrollSystem4LevelUnlock.levelName. Four buttons pass counts 1 to 4 to
 * one CardSelection. Four images each carry a cardPatternShow for one WinningPatternType. A
 * MultipleCardManager gets a panel, a card prefab and two card pictures, and a button shows each
 * card. Back loads levelSelectionScene.
 */
using UnityEngine;
using UnityEngine.UI;

// The card selection: 1 to 4 cards, the winning patterns and the two-card preview.
public static partial class Scenes
{
	static void CardSelectionScene()
	{
		Ui.Camera();
		Ui.Add<SoundManager>("SoundManager", null);
		Transform canvas = Ui.Canvas();
		Ui.Label("title", canvas, "Choose your cards");
		// The text is read from the static once, while the scene is built.
		Ui.Label("room", canvas, ScrollSystem4LevelUnlock.levelName);

		var cards = Ui.Add<CardSelection>("CardSelection", canvas);
		// Each lambda captures the same cards component and passes only its own count.
		Ui.Button("card1Btn", canvas, "1 card", () => cards.OnClickCardBtn(1));
		Ui.Button("card2Btn", canvas, "2 cards", () => cards.OnClickCardBtn(2));
		Ui.Button("card3Btn", canvas, "3 cards", () => cards.OnClickCardBtn(3));
		Ui.Button("card4Btn", canvas, "4 cards", () => cards.OnClickCardBtn(4));

		Transform patterns = Ui.Node("patterns", canvas).transform;
		// The Image is created first and the cardPatternShow is added to the same object, so the
		// pattern script and its picture share the object.
		Ui.Add<Image>("horizontal", patterns).gameObject.AddComponent<cardPatternShow>().winPatternType = WinningPatternType.Horizontal;
		Ui.Add<Image>("vertical", patterns).gameObject.AddComponent<cardPatternShow>().winPatternType = WinningPatternType.Vertical;
		Ui.Add<Image>("diagoCorner", patterns).gameObject.AddComponent<cardPatternShow>().winPatternType = WinningPatternType.DiagoCorner;
		Ui.Add<Image>("other", patterns).gameObject.AddComponent<cardPatternShow>().winPatternType = WinningPatternType.other;

		var preview = Ui.Add<MultipleCardManager>("MultipleCardManager", canvas);
		preview.cardPanel = Ui.Node("cardPanel", canvas);
		preview.cardPrefab = Ui.Prefab("card");
		preview.cardPrefab.AddComponent<Image>().sprite = Ui.Sprite("card");
		preview.card1 = Ui.Picture("card1", preview.cardPanel.transform, "card").gameObject;
		preview.card2 = Ui.Picture("card2", preview.cardPanel.transform, "card").gameObject;
		Ui.Button("showCard1Btn", canvas, "Card 1", preview.OnClickBtnCard1);
		Ui.Button("showCard2Btn", canvas, "Card 2", preview.OnClickBtnCard2);

		// The same scene name is used by the leave button in the play scene and by the shop's
		// previousSceneName.
		Ui.Button("backBtn", canvas, "Back", () => Application.LoadLevel("levelSelectionScene"));
	}
}
