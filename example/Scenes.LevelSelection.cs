/*
 * Builds the room selection screen. Ten named room pictures go into a ScrollSystem4LevelUnlock,
 * and the next room and play buttons drive it. Around it sit a level progress bar, a tutorial with
 * its own buttons and hints, the hourly bonus, the collection book popup, the shop and the
 * Facebook logout. ScrollSystem4LevelUnlock.levels is assigned before the completed-rooms label
 * reads its first text, and that text is read again each time the book opens or closes.
 */
using UnityEngine;
using UnityEngine.UI;

// The room selection: rooms, the level bar, the tutorial hints, the hourly bonus and the collection book.
public static partial class Scenes
{
	/// <summary>
	/// The index gives the room number: index 0 becomes "room1" with sprite "room1", and the last
	/// entry becomes "room10". The length of this array sizes scroll.rooms.
	/// </summary>
	static readonly string[] RoomNames =
	{
		"Maplebrook", "Tidewater", "Copperhill", "Fernhollow", "Saltmarsh",
		"Briarwood", "Stonebridge", "Ambervale", "Larkspur Bay", "Frostmere",
	};

	static void LevelSelection()
	{
		Ui.Camera();
		Ui.Add<SoundManager>("SoundManager", null);
		Transform canvas = Ui.Canvas();
		Ui.Label("title", canvas, "Choose a room");

		// The rooms: the scroll's content, off the screen; the room on screen is levelName's label.
		var scroll = Ui.Add<ScrollSystem4LevelUnlock>("ScrollSystem4LevelUnlock", canvas);
		Transform roomList = Ui.Hidden("rooms", canvas).transform;
		scroll.rooms = new GameObject[RoomNames.Length];
		for (int i = 0; i < RoomNames.Length; i++)
		{
			// Each room picture gets a child Text holding its name from RoomNames.
			scroll.rooms[i] = Ui.Picture("room" + (i + 1), roomList, "room" + (i + 1)).gameObject;
			Ui.Label("Text", scroll.rooms[i].transform, RoomNames[i]);
		}
		GameObject roomImage = Ui.Picture("roomImage", canvas, "roomImage").gameObject;
		roomImage.AddComponent<Animator>();
		roomImage.AddComponent<levelplaybtnAnimationScript>();
		roomImage.AddComponent<cardAnimator>();
		scroll.levelNameText = Ui.Label("levelName", canvas, string.Empty);
		Ui.Button("nextRoomBtn", canvas, "Next room", scroll.NextScreen);
		// PlayBtnFunctionality is static, so it is passed without an instance.
		Ui.Button("playBtn", canvas, "Play", ScrollSystem4LevelUnlock.PlayBtnFunctionality);

		var progress = Ui.Add<LevelProgressController>("levelProgress", canvas);
		progress.slider = Ui.Add<Slider>("slider", progress.transform);
		progress.levelText = Ui.Label("level", progress.transform, string.Empty);

		// The tutorial's own hints: Start hides the play hints; its level button hides the level hints and shows the play hints.
		var tut = Ui.Add<tutScript4levelSelectionScreen>("tutorial", canvas);
		// This playBtn has the same name as the one on the canvas, but its path includes the
		// tutorial node, so show and click can tell them apart.
		tut.playBtn = Ui.Button("playBtn", tut.transform, "Play", tut.OnClickPlayBtn);
		tut.playBtnIndicationArrow = Ui.Picture("playArrow", tut.transform, "arrow").gameObject;
		tut.playBtnIndText = Ui.Label("playText", tut.transform, "Tap play to start");
		// The level button and both arrows call the same OnClickLevelSelection.
		tut.levelBtn = Ui.Button("levelBtn", tut.transform, "Choose this room", tut.OnClickLevelSelection);
		tut.leftArrow = Ui.Button("leftArrow", tut.transform, "<", tut.OnClickLevelSelection);
		tut.rightArrow = Ui.Button("rightArrow", tut.transform, ">", tut.OnClickLevelSelection);
		tut.levelBtnIndicationArrow = Ui.Picture("levelArrow", tut.transform, "arrow").gameObject;
		tut.levelIndicationText = Ui.Label("levelText", tut.transform, "Pick a room");

		var bonus = Ui.Add<HourlyBonus>("hourlyBonus", canvas);
		bonus.clip = Ui.Clip("hourlyBonus");
		bonus.ShowTimerText = Ui.Label("timer", bonus.transform, string.Empty);
		bonus.bonusPanel = Ui.Hidden("bonusPanel", bonus.transform);
		bonus.hourlyBonusText = Ui.Label("hourlyBonus", bonus.bonusPanel.transform, string.Empty);
		bonus.collectionBonusText = Ui.Label("collectionBonus", bonus.bonusPanel.transform, string.Empty);
		bonus.totalBonusText = Ui.Label("totalBonus", bonus.bonusPanel.transform, string.Empty);
		// No click action is passed for the bonus button here.
		bonus.bonusBtn = Ui.Button("bonusBtn", bonus.bonusPanel.transform, "Collect", null);
		// This button hangs off the canvas, outside the bonus panel, so it can be pressed while
		// the panel is hidden.
		Ui.Button("addGemsBtn", canvas, "+10 gems", bonus.AddExtraGems);

		// The collection book: OnEnable builds the open room's grid.
		GameObject popUp = Ui.Hidden("collectionPopUp", canvas);
		var book = popUp.AddComponent<collectionPopUpScript>();
		book.backgroundCollectionImage = Ui.Picture("background", popUp.transform, "collectionBackground");
		book.sprite2HideBackGroundImage = Ui.Sprite("collectionBackgroundHidden");
		book.labelTxt = Ui.Label("label", popUp.transform, string.Empty);
		book.itemSummeryTxt = Ui.Label("itemSummery", popUp.transform, string.Empty);
		book.parentPanel = Ui.Node("grid", popUp.transform);
		book.itemPrefab = Ui.Prefab("collectionItem");
		book.itemPrefab.AddComponent<Image>();
		// The item prefab carries an Image itself and has a child named "Image" with a second
		// Image.
		Ui.Add<Image>("Image", book.itemPrefab.transform);
		// The book's buttons sit inside popUp. While it is inactive, Screen skips them, so show
		// doesn't list them and click can't reach them.
		Ui.Button("nextRoomBtn", popUp.transform, "Next room", book.loadNextCityCollection);
		Ui.Button("previousRoomBtn", popUp.transform, "Previous room", book.loadPreviousCityCollection);
		Ui.Button("playRoomBtn", popUp.transform, "Play this room", book.loadCardSelectionScene);
		Ui.Button("resetBtn", popUp.transform, "Reset collection", book.ResetCollection);
		Ui.Button("demoBtn", popUp.transform, "Demo collection", book.SetDemoCollection);
		// The completed-rooms text counts the levels, which the scroll's Awake sets only after the scene is built.
		ScrollSystem4LevelUnlock.levels = scroll.rooms;
		// The first text is computed here, after levels has been set on the line above.
		Text completedRooms = Ui.Label("completedRooms", canvas, collectionPopUpScript.GetRoomCompletedCollectionText());
		Ui.Button("collectionBtn", canvas, "Collection book", () =>
		{
			popUp.SetActive(true);
			// The label is recomputed on both opening and closing, so it shows any change made
			// while the book was open.
			completedRooms.text = collectionPopUpScript.GetRoomCompletedCollectionText();
		});
		Ui.Button("closeBtn", popUp.transform, "Close", () =>
		{
			popUp.SetActive(false);
			completedRooms.text = collectionPopUpScript.GetRoomCompletedCollectionText();
		});

		Ui.Button("shopBtn", canvas, "Shop", () =>
		{
			// The static is set before LoadLevel, so it already names this scene when the shop
			// scene starts.
			InAppPurchaseManager.previousSceneName = "levelSelectionScene";
			Application.LoadLevel("inAppScene");
		});
		// The lambda looks up the static univesalSMMObj at click time, not while the scene is
		// built.
		Ui.Button("fbLogoutBtn", canvas, "Log out of Facebook", () => socialMediaManager.univesalSMMObj.doFbLogOut());
	}
}
