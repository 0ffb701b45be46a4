/*
 * Registers each scene name with PlayerLoop against a method that builds that scene in code, and
 * builds the logIn scene. LogIn first makes a camera, a sound manager and the objects holding
 * player data, login, social and story state. It then makes a canvas with the two login buttons
 * and buttons that start the simulation, show story dialogue lines and load story data. Register
 * has to run before any scene is built, because it sets storyServer, which LogIn passes to
 * storyDataHandler.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The six scenes, each built in code as the editor would lay it out: named objects, the scripts'
/// inspector fields set, and buttons wired to the scripts' public handlers.
/// </summary>
public static partial class Scenes
{
	/// <summary>Where masterSdkClass pings: this machine.</summary>
	public static string PingAddress = "127.0.0.1";

	/// <summary>Starts the story server stand-in and registers every scene by name.</summary>
	public static void Register()
	{
		// storyServer is set here, before any scene builder runs, so LogIn can hand it to
		// storyDataHandler as its address.
		storyServer = StoryServer.Start();
		PlayerLoop.RegisterScene("logIn", LogIn);
		PlayerLoop.RegisterScene("levelSelectionScene", LevelSelection);
		PlayerLoop.RegisterScene("cardSelection", CardSelectionScene);
		PlayerLoop.RegisterScene("playScene_4card", PlayScene);
		PlayerLoop.RegisterScene("summeryScene", SummaryScene);
		PlayerLoop.RegisterScene("inAppScene", InAppScene);
	}

	static string storyServer;

	static void LogIn()
	{
		Ui.Camera();
		Ui.Add<SoundManager>("SoundManager", null);

		var master = new GameObject("masterSdkClass").AddComponent<masterSdkClass>();
		master.pingAddress = PingAddress;
		new GameObject("MasterDataSaver").AddComponent<MasterDataSaver>();
		var social = new GameObject("socialMediaManager").AddComponent<socialMediaManager>();
		social.blankProfilePic = new Texture2D(128, 128) { name = "blankProfilePic" };
		var story = new GameObject("storyDataHandler").AddComponent<storyDataHandler>();
		story.storyServerAddress = storyServer;
		story.dialoguePanel1 = Ui.KeptPrefab("dialoguePanel");
		Ui.Picture("background", story.dialoguePanel1.transform, "dialogueBackground");
		Ui.Label("Text", story.dialoguePanel1.transform, string.Empty);
		// A simulatorScript is added only when FindObjectOfType finds none, so building this scene
		// again does not add a second copy.
		if (Object.FindObjectOfType<simulatorScript>() == null) new GameObject("simulatorScript").AddComponent<simulatorScript>();

		Transform canvas = Ui.Canvas();
		Ui.Label("title", canvas, "Bingo");
		var login = Ui.Add<LoginSceneController>("LoginSceneController", canvas);
		login.fbLoginBtn = Ui.Button("fbLoginBtn", canvas, "Log in with Facebook", login.OnClickFbLoginBtn);
		login.guestLoginBtn = Ui.Button("guestLoginBtn", canvas, "Play as guest", login.OnClickGuestLoginBtn);
		Ui.Button("simulatorBtn", canvas, "Start simulation", () => Object.FindObjectOfType<simulatorScript>().part1_startSimulationAsGuest());
		// The lambda captures line, so each click asks for the next line (0, then 1, then 2). The
		// count starts again at 0 only when the scene is built again.
		int line = 0;
		Ui.Button("dialogueBtn", canvas, "Story dialogue", () => storyDataHandler.univesalStoryHandlerObj.showDialoguePanelFromServerPhpLine(line++));

		var loading = Ui.Add<LoadingGuiManager>("LoadingGuiManager", canvas);
		loading.storyUi = Ui.Hidden("storyPanel", canvas);
		Ui.Label("Text", loading.storyUi.transform, string.Empty);
		Ui.Button("storyBtn", canvas, "Our story", () => loading.LoadStoryData(0));
		Ui.Button("storyBtn2", canvas, "Our story, part 2", () => loading.LoadStoryData(1));
	}
}
