/*
 * Builds the play screen. A GameController gets its figures, the number board, the card-pair
 * indicators and the switch button. The GamePowerupManager bar is built next, because each of the
 * five GamePlay cards is handed it. All five cards are built and share one set of sprites, sounds
 * and effect prefabs. A BallMovementManager placed under the power-up manager then gets the game,
 * its rail points, its sounds and the cards in play, chosen from CardSelection.noOfCardSelected.
 * The extra-ball and round-over panels follow, and a shop panel from Shop is stored as
 * balls.iappanel. PlayEffect makes the particle prefabs, adding a CFX_AutoDestructShuriken only to
 * those that don't loop.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// playScene_4card: the game screen (GameController), the five cards (only the selected ones
	/// stay), the power-up bar (GamePowerupManager) with the ball rail beneath it
	/// (BallMovementManager), the extra-ball offer, the round-over panel and the shop.
	/// </summary>
	static void PlayScene()
	{
		Ui.Camera();
		Ui.Add<SoundManager>("SoundManager", null);
		Transform canvas = Ui.Canvas();

		// The game screen: the figures, the 75-number board and the card pair switch.
		var game = Ui.Add<GameController>("GameController", canvas);
		game.acFewMoreBingo = Ui.Clip("fewMoreBingo");
		game.acNoMoreBingo = Ui.Clip("noMoreBingo");

		game.showInfo = Ui.Node("showInfo", canvas);
		Ui.Label("bingoLeftTitle", game.showInfo.transform, "Bingos left");
		game.bingoLeftText = Ui.Label("bingoLeftText", game.showInfo.transform, "0");
		Ui.Label("playerTitle", game.showInfo.transform, "Players");
		game.playerText = Ui.Label("playerText", game.showInfo.transform, "0");
		Ui.Label("cardTitle", game.showInfo.transform, "Cards");
		game.cardText = Ui.Label("cardText", game.showInfo.transform, "0");

		game.showNumber = Ui.Node("showNumber", canvas);
		game.numberParentPanel = Ui.Node("numberParentPanel", game.showNumber.transform);
		// The number board gets a fixed 200 by 450 size on its RectTransform.
		game.numberParentPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 450);
		game.numberPrefab = Ui.Prefab("numberPrefab");
		game.numberPrefab.AddComponent<Image>().sprite = Ui.Sprite("boardNumber");
		// Each board number prefab has a child Text that starts at "0".
		Ui.Label("Text", game.numberPrefab.transform, "0");
		Ui.Button("toggleNumbersBtn", canvas, "All numbers", game.TogleShowingNumber);
		// Leave goes through GameController.LoadScene, not Application.LoadLevel directly.
		Ui.Button("leaveBtn", canvas, "Leave", () => game.LoadScene("levelSelectionScene"));

		game.active12image = Ui.Sprite("cards1n2Active");
		game.active34image = Ui.Sprite("cards3n4Active");
		game.cardIndicator12 = Ui.Picture("cardIndicator12", canvas, "cardIndicator1n2");
		game.cardIndicator34 = Ui.Picture("cardIndicator34", canvas, "cardIndicator3n4");
		// GameController wires the switch itself when more than two cards are in play.
		game.showcardBtn = Ui.Button("showcardBtn", canvas, "Switch cards", null);
		// The switch starts on the cards-3-and-4 sprite while card1n2 sits on screen and card3n4
		// sits off it.
		game.showcardBtn.image.sprite = game.active34image;

		// The card holders: the pair on screen, the other pair parked to the right, the single card.
		GameObject singleCardPanel = Ui.Node("singleCardPanel", canvas);
		// The single-card panel and both pair holders share y = -150. card3n4 differs only by its
		// x of 10000, far outside the view.
		singleCardPanel.transform.localPosition = new Vector3(0, -150, 0);
		game.card1n2 = Ui.Node("card1n2", canvas);
		game.card1n2.transform.localPosition = new Vector3(0, -150, 0);
		game.card3n4 = Ui.Node("card3n4", canvas);
		game.card3n4.transform.localPosition = new Vector3(10000, -150, 0);

		// The power-up bar. Made before the cards, which point at it; the ball rail beneath it comes after them.
		var powerups = Ui.Add<GamePowerupManager>("GamePowerupManager", canvas);
		powerups.PowerUpSprite4CoinBoost = Ui.Sprite("cellCoinBoost");
		powerups.PowerUpSprite4TreasureChest = Ui.Sprite("cellTreasureChest");
		powerups.PowerUpSprite4SingleAndDoubleDaub = Ui.Sprite("cellDaubPowerup");
		powerups.PowerUpSprite4InstantBingo = Ui.Sprite("cellInstantBingo");
		powerups.PowerUpSprite4Key = Ui.Sprite("cellKey");
		powerups.placeHolder = Ui.Sprite("powerupPlaceholder");
		powerups.CoinBoostIcon = Ui.Sprite("iconCoinBoost");
		powerups.TresureBoostIcon = Ui.Sprite("iconTreasureChest");
		powerups.SingleBoostIcon = Ui.Sprite("iconSingleDaub");
		powerups.doubleBoostIcon = Ui.Sprite("iconDoubleDaub");
		powerups.acConsumePowerup = Ui.Clip("consumePowerup");

		// The bar hangs under the manager's own node and is also stored as pwrUpPanel.
		Transform bar = Ui.Node("powerupBar", powerups.transform).transform;
		powerups.pwrUpPanel = bar.gameObject;
		powerups.slider = Ui.Add<Slider>("slider", bar);
		powerups.barPartInit = Ui.Picture("barPartInit", bar, "barPartInit");
		powerups.barPartInit.gameObject.AddComponent<Animator>();
		powerups.barPartMid = Ui.Picture("barPartMid", bar, "barPartMid");
		powerups.barPartMid.gameObject.AddComponent<Animator>();
		// The second middle part reuses the "barPartMid" sprite.
		powerups.barPartMid2 = Ui.Picture("barPartMid2", bar, "barPartMid");
		powerups.barPartMid2.gameObject.AddComponent<Animator>();
		powerups.barPartEnd = Ui.Picture("barPartEnd", bar, "barPartEnd");
		powerups.barPartEnd.gameObject.AddComponent<Animator>();
		powerups.powerupImage = Ui.Picture("powerupImage", bar, null);
		powerups.flashingStar = Ui.Picture("flashingStar", bar, "powerupStar");
		powerups.flashingStar.gameObject.AddComponent<Animator>();
		// The star's animation script is given the star's own Image.
		powerups.flashingStar.gameObject.AddComponent<pwrupStarAnimationScript>().starImg = powerups.flashingStar;
		powerups.flushImage = Ui.Picture("flushImage", bar, "powerupFlush");
		powerups.effectImage = Ui.Picture("effectImage", bar, "powerupEffect");
		powerups.BarPowerupCunsumtionBtn = Ui.Button("BarPowerupCunsumtionBtn", bar, "Use power-up", powerups.ConsumePowerup);
		// instantPowerCost is read once into the label here, so a later change to the field does
		// not change this text.
		Ui.Button("instantPowerupBtn", bar, "Fill the bar (" + powerups.instantPowerCost + " gems)", powerups.InstantPowerupCompletion);

		// The cards' shared art, sounds and effect prefabs.
		Sprite daubSprite = Ui.Sprite("daub");
		Sprite freeSpaceSprite = Ui.Sprite("freeSpace");
		GameObject scoreText = Ui.Prefab("scoreTextEffect");
		scoreText.AddComponent<scoreTextEffect>();
		Ui.Label("Text", scoreText.transform, string.Empty);
		// The false flag makes these effects non-looping, so PlayEffect gives them the
		// auto-destruct component. The looping ones below get none.
		GameObject badDaub = PlayEffect("badDaubEffect", false);
		GameObject properDaub = PlayEffect("properDaubEffect", false);
		GameObject coinBoost = PlayEffect("coinBoostEffect", true);
		GameObject treasureChest = PlayEffect("treasureChestEffect", true);
		GameObject key = PlayEffect("keyEffect", true);
		GameObject instantBingo = PlayEffect("instantBingoEffect", true);
		GameObject eyeEffect = PlayEffect("eyeEffect", false);
		GameObject daubFly = PlayEffect("daubFlyEffect", false);
		// One array instance is shared by every card, so replacing an element changes it for all
		// five.
		GameObject[] winEffect = { PlayEffect("winConfettiEffect", false), PlayEffect("winStarsEffect", false) };
		AudioClip bingo = Ui.Clip("bingo");
		AudioClip badBingo = Ui.Clip("badBingo");
		AudioClip badDaubClip = Ui.Clip("badDaub");
		AudioClip properDaubClip = Ui.Clip("properDaub");
		AudioClip coinBoostClip = Ui.Clip("coinBoost");
		AudioClip treasureChestClip = Ui.Clip("treasureChest");
		AudioClip keyClip = Ui.Clip("key");
		AudioClip instantBingoClip = Ui.Clip("instantBingo");
		AudioClip gameStart = Ui.Clip("gameStart");

		// The five cards: card0 is the single card, cards 1 and 2 one pair, 3 and 4 the other.
		var cards = new GamePlay[5];
		// All five cards are always built. Which of them reach the ball rail is chosen from
		// noOfCardSelected further down.
		for (int i = 0; i < 5; i++)
		{
			// i = 0 goes to the single panel, i = 1 and 2 to card1n2, and i = 3 and 4 to card3n4.
			Transform holder = i == 0 ? singleCardPanel.transform : i <= 2 ? game.card1n2.transform : game.card3n4.transform;
			GameObject go = Ui.Node("card" + i, holder);
			go.tag = "CardController";
			// x = 0 for card 0. Odd indexes (1, 3) sit at -160 on the left and even ones (2, 4) at
			// +160 on the right, so each pair puts its lower card on the left.
			go.transform.localPosition = new Vector3(i == 0 ? 0 : i % 2 == 1 ? -160 : 160, 0, 0);
			GamePlay card = go.AddComponent<GamePlay>();
			cards[i] = card;
			card.cardindex = i;
			card.gamePowerupManagerInst = powerups;
			card.background = Ui.Picture("background", go.transform, "cardBackground");

			card.parentPanel = Ui.Node("parentPanel", go.transform);
			// Every card gets 25 cells, named cell0 to cell24, under its parentPanel.
			for (int n = 0; n < 25; n++)
			{
				Button cell = Ui.Button("cell" + n, card.parentPanel.transform, string.Empty, null);
				// Alpha 0 leaves the cell's button image invisible until its colour is changed.
				cell.image.color = new Color(1, 1, 1, 0);
				cell.gameObject.AddComponent<Animator>().enabled = false;
				// This needs Ui.Button to have made a child named "Text". Otherwise Find returns
				// null and the .gameObject access throws.
				cell.transform.Find("Text").gameObject.AddComponent<Outline>().enabled = false;
			}
			// Each card's own BINGO button calls that card's checkBingo.
			Ui.Button("bingoBtn", go.transform, "BINGO!", card.checkBingo);

			card.winnerPanel = Ui.Hidden("winnerPanel", go.transform);
			Ui.Label("Text", card.winnerPanel.transform, "BINGO!");
			card.loserPanel = Ui.Hidden("loserPanel", go.transform);
			Ui.Label("Text", card.loserPanel.transform, "Not a bingo!");
			// The countdown text is a child of the loser panel and is handed to the timer added to
			// that panel.
			card.loserPanel.AddComponent<countDownTimer4LoserPanel>().countDownTxt = Ui.Label("countDownTxt", card.loserPanel.transform, string.Empty);
			card.leftEyeBall = Ui.Picture("leftEyeBall", card.loserPanel.transform, "eyeBall").gameObject;
			// The two eyeballs sit 20 units left and right of centre, 40 units up, inside the
			// loser panel.
			card.leftEyeBall.transform.localPosition = new Vector3(-20, 40, 0);
			card.rightEyeBall = Ui.Picture("rightEyeBall", card.loserPanel.transform, "eyeBall").gameObject;
			card.rightEyeBall.transform.localPosition = new Vector3(20, 40, 0);

			card.spriteToSetOnClick = daubSprite;
			card.spriteToSetOnMiddleBtn = freeSpaceSprite;
			card.scoreTextEffectPrefab = scoreText;
			card.particleEffect4BadDaub = badDaub;
			card.particleEffect4ProperDaub = properDaub;
			card.particleEffect4CoinBoostEffect = coinBoost;
			card.particleEffect4TresasureChestPowerUp = treasureChest;
			card.particleEffect4keyPowerUp = key;
			card.particleEffect4InstantBingoEffect = instantBingo;
			card.eyeEffect = eyeEffect;
			card.daubFly = daubFly;
			card.winEffect = winEffect;
			card.SoundClip4Bingo = bingo;
			card.SoundClip4BadBingo = badBingo;
			card.effectSoundClip4BadDaub = badDaubClip;
			card.effectSoundClip4ProperDaub = properDaubClip;
			card.effectSoundClip4CoinBoostEffect = coinBoostClip;
			card.effectSoundClip4TresasureChestPowerUp = treasureChestClip;
			card.effectSoundClip4keyPowerUp = keyClip;
			card.effectSoundClip4InstantBingoEffect = instantBingoClip;
			card.gameStartClip = gameStart;
		}

		// The ball rail, beneath the power-up bar (GamePowerupManager finds it in its children).
		var balls = Ui.Add<BallMovementManager>("BallMovementManager", powerups.transform);
		// The rail keeps a direct reference to the GameController.
		balls.gameControllerInst = game;
		balls.parentPanel = Ui.Node("ballPanel", balls.transform);
		balls.goSpawnPoint = Ui.Node("goSpawnPoint", balls.parentPanel.transform);
		// Along x: the spawn point is at -150, the first position at 0 and the last at 400.
		balls.goSpawnPoint.transform.localPosition = new Vector3(-150, 0, 0);
		balls.goAtFirstPosition = Ui.Node("goAtFirstPosition", balls.parentPanel.transform);
		balls.goAtFirstPosition.transform.localPosition = new Vector3(0, 0, 0);
		balls.goAtlastPos = Ui.Node("goAtlastPos", balls.parentPanel.transform);
		balls.goAtlastPos.transform.localPosition = new Vector3(400, 0, 0);
		balls.ballPrefab = Ui.Prefab("ballPrefab");
		balls.ballPrefab.AddComponent<Image>();
		Ui.Label("Text", balls.ballPrefab.transform, string.Empty);
		balls.acBadBingo = Ui.Clip("badBingoVoice");
		balls.acOneBingo = Ui.Clip("oneBingo");
		balls.acTwoBingo = Ui.Clip("twoBingo");
		balls.acThreeBingo = Ui.Clip("threeBingo");
		balls.acRoundOver = Ui.Clip("roundOver");
		// The cards in play in cardindex order: the single card alone, else cards 1..noOfCardSelected.
		int inPlay = CardSelection.noOfCardSelected;
		// noOfCardSelected is expected in 1 to 4. A value of 0 leaves balls.cards empty, and 5
		// would reach cards[5], past the end.
		balls.cards = new GameObject[inPlay];
		// Worked cases: 1 gives cards[0] only; 3 gives cards[1], cards[2] and cards[3]; 4 gives
		// cards 1 to 4.
		for (int i = 0; i < inPlay; i++) balls.cards[i] = cards[inPlay == 1 ? 0 : i + 1].gameObject;
		Ui.Button("autoDaubBtn", balls.transform, "Auto-daub", balls.toggleAutoDubbing);

		balls.extraBallPanel = Ui.Hidden("extraBallPanel", canvas);
		// extraBallCost is read into the offer text once, here.
		Ui.Label("Text", balls.extraBallPanel.transform, "5 more balls for " + balls.extraBallCost + " gems?");
		balls.ExtraBallCountDwnTmrTxt = Ui.Label("ExtraBallCountDwnTmrTxt", balls.extraBallPanel.transform, string.Empty);
		Ui.Button("continueBtn", balls.extraBallPanel.transform, "Continue", balls.ContinueWithExtraBall);
		Ui.Button("skipBtn", balls.extraBallPanel.transform, "Skip", balls.SkipExtraBall);

		balls.roundOverPanel = Ui.Hidden("roundOverPanel", canvas);
		Ui.Label("Text", balls.roundOverPanel.transform, "Round over");

		// The shop panel is built inside this canvas, and only its GameObject is kept.
		balls.iappanel = Shop(canvas).gameObject;
	}

	/// <summary>A particle effect prefab; one that does not loop destroys itself once its system has died.</summary>
	static GameObject PlayEffect(string name, bool loop)
	{
		GameObject effect = Ui.Prefab(name);
		// The loop flag is set on the new system. Only non-looping effects get the auto-destruct
		// component.
		effect.AddComponent<ParticleSystem>().loop = loop;
		if (!loop) effect.AddComponent<CFX_AutoDestructShuriken>();
		return effect;
	}
}
