/*
 * xUnit tests that drive the log-in scene through the Play helper as a player would, then check
 * the scene reached, the lines logged and the game's static state. They cover guest login with the
 * PlayFab client API, the order of the three uploads, Facebook sign-in and sign-out, the
 * no-internet popup with its retry and quit buttons, and the story dialogue panels. Each test
 * starts with Play.Start, which resets the engine and the game's statics and loads logIn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
	/// <summary>
	/// The dictionary is read right after the request is made, so it holds the cloud values only if
	/// the success callback has already run by then; a failing request leaves it null.
	/// </summary>
	static Dictionary<string, string> CloudData()
	{
		Dictionary<string, string> data = null;
		PlayFabClientAPI.GetUserData(new GetUserDataRequest { PlayFabId = MasterDataSaver.PlayFabId }, r => data = r.Data.ToDictionary(d => d.Key, d => d.Value.Value), e => { });
		return data;
	}

	[Fact]
	public void GuestLoginUploadsANewAccountAndDownloadsAnExistingOne()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		MasterDataSaver.nGems = 123;
		MasterDataSaver.nKeys = 36;
		MasterDataSaver.doubleXp = 2;
		MasterDataSaver.room11Collections = "ab";
		Button guest = Play.Find("canvasMain/guestLoginBtn").GetComponent<Button>();
		Play.Click("canvasMain/guestLoginBtn");
		Assert.False(guest.interactable);
		Assert.Contains("[device] activity indicator started", Play.Log);
		Play.Wait(0.2f);
		Play.InScene("levelSelectionScene");
		Assert.Contains("(new account)", Play.Log);
		// 33 is the number of keys the first upload is expected to store; the values come back as
		// text, so nGems is compared with "123".
		Assert.Equal(33, CloudData().Count);
		Assert.Equal("123", CloudData()["nGems"]);

		// This is a second run over the same folder. The local values are zeroed after start-up,
		// so the values asserted below can only come from the account uploaded in the first run.
		Play.Start(folder);
		Play.Wait(0.1f);
		MasterDataSaver.nGems = 0;
		MasterDataSaver.nKeys = 0;
		MasterDataSaver.doubleXp = 0;
		MasterDataSaver.room11Collections = string.Empty;
		Play.Guest();
		Assert.Contains("(existing account)", Play.Log);
		Assert.Equal(123, MasterDataSaver.nGems);
		Assert.Equal(36, MasterDataSaver.nKeys);
		Assert.Equal(2, MasterDataSaver.doubleXp);
		Assert.Equal("ab", MasterDataSaver.room11Collections);
	}

	[Fact]
	public void LeavingLogInWaitsForAllThreeUploads()
	{
		Play.Start();
		PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "device", CreateAccount = true }, r => MasterDataSaver.PlayFabId = r.PlayFabId, e => { });
		MasterDataSaver.isPlayFabLoggedIn = true;
		MasterDataSaver.SaveUserDataToPlayFab();
		// Only the upload confirmations and the indicator stop are kept, so this checks that the
		// three uploads come in this order and that the indicator stops after all of them.
		Assert.Equal(new[] { "Successfully updated --user data--", "Successfully updated --score--", "Successfully updated --collection--", "[device] activity indicator stopped" },
			Play.Log.Where(l => l.StartsWith("Successfully updated") || l == "[device] activity indicator stopped"));
		Play.Wait(0.1f);
		Play.InScene("levelSelectionScene");

		// A save is started while logged in, then the flag is cleared and logIn is loaded. After
		// logging in again, a new save is expected to lead back to the room selection.
		MasterDataSaver.SaveUserDataToPlayFab();
		MasterDataSaver.isPlayFabLoggedIn = false;
		Application.LoadLevel("logIn");
		Play.Wait(0.1f);
		MasterDataSaver.isPlayFabLoggedIn = true;
		MasterDataSaver.SaveUserDataToPlayFab();
		Play.Wait(0.1f);
		Play.InScene("levelSelectionScene");
	}

	[Fact]
	public void FacebookSignsInTheTestUserAndLogsOutToLogIn()
	{
		Play.Start();
		// Play.Start clears this variable, so the next test clicks the same button with no test
		// user.
		Environment.SetEnvironmentVariable("FACEBOOK_TEST_USER", "Ada");
		Play.Click("canvasMain/fbLoginBtn");
		Assert.Equal("Ada", socialMediaManager.Username);
		Assert.NotSame(socialMediaManager.univesalSMMObj.blankProfilePic, socialMediaManager.UserTexture);
		Play.Wait(0.2f);
		Play.InScene("levelSelectionScene");
		Assert.True(MasterDataSaver.isPlayFabLoggedIn);
		socialMediaManager.univesalSMMObj.intitalizeFb();
		Assert.Contains("(existing account)", Play.Log);

		Play.Click("canvasMain/fbLogoutBtn");
		Play.Wait(0.2f);
		Play.InScene("logIn");
		Assert.Equal("Me", socialMediaManager.Username);
		Assert.Same(socialMediaManager.univesalSMMObj.blankProfilePic, socialMediaManager.UserTexture);
	}

	[Fact]
	public void ACancelledFacebookLoginEnablesTheButtonAgain()
	{
		Play.Start();
		Play.Click("canvasMain/fbLoginBtn");
		Play.Wait(0.2f);
		Play.InScene("logIn");
		Assert.True(Play.Find("canvasMain/fbLoginBtn").GetComponent<Button>().interactable);
		Assert.False(MasterDataSaver.isPlayFabLoggedIn);
	}

	[Fact]
	public void AnUnreachableDeviceShowsTheNoInternetPopupAndAPingWithNoAnswerTimesOut()
	{
		Play.Start();
		Application.internetReachability = NetworkReachability.NotReachable;
		Play.Guest();
		Assert.True(Play.Shown("canvasMain/internetDetectorPopUp"));
		Assert.Contains("levelSelectionScene_sceneLoadEvent", string.Join("\n", Play.Log));

		Play.Click("canvasMain/internetDetectorPopUp/NoInternetPopup/retrybtn");
		Assert.True(Play.Shown("canvasMain/internetDetectorPopUp"));
		// This machine's loopback broadcast: the echo never leaves the machine and gets no answer.
		masterSdkClass.univesalMasterObj.pingAddress = "127.255.255.255";
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Play.Click("canvasMain/internetDetectorPopUp/NoInternetPopup/retrybtn");
		// With the network reachable, retrying hides the retry button while the ping runs. 2.5 s
		// later the unanswered ping is expected to have timed out and the button to show again.
		Assert.False(Play.Shown("canvasMain/internetDetectorPopUp/NoInternetPopup/retrybtn"));
		Play.Wait(2.5f);
		Assert.Contains("Time out. try Again Plz ", Play.Log);
		Assert.True(Play.Shown("canvasMain/internetDetectorPopUp/NoInternetPopup/retrybtn"));

		Application.internetReachability = NetworkReachability.NotReachable;
		masterSdkClass.univesalMasterObj.OnBtnPressEvent("Event_test", "1");
		Assert.Contains("Event_test", string.Join("\n", Play.Log));
		Play.Click("canvasMain/internetDetectorPopUp/NoInternetPopup/quiteBtn");
		Assert.True(PlayerLoop.QuitRequested);
	}

	[Fact]
	public void TheStoryServersLinesShowInADialoguePanel()
	{
		Play.Start();
		Play.Wait(0.1f);
		string[] lines = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StoryDialogues.txt")).Split('\n');
		Play.Click("canvasMain/dialogueBtn");
		Assert.Equal(lines[0], Play.Text("canvasMain/dialoguePanel(Clone)/Text"));

		storyDataHandler.univesalStoryHandlerObj.showDialogueWithThisLine("Bingo!");
		// A second line is expected to add a second active Text under the cloned panel, not
		// replace the first.
		Assert.Equal(2, Play.All<Text>().Count(t => t.gameObject.transform.parent.name == "dialoguePanel(Clone)" && t.gameObject.activeInHierarchy));
	}

	[Fact]
	public void ServerTextIsSplitOnNewlinesKeepingInnerBlankLines()
	{
		Play.Start();
		storyDataHandler story = storyDataHandler.univesalStoryHandlerObj;
		typeof(storyDataHandler).GetMethod("processData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(story, new object[] { "a\r\n\nb\n" });
		string[] shown = Enumerable.Range(0, 3).Select(i =>
		{
			story.showDialoguePanelFromServerPhpLine(i);
			return Play.All<Text>().Last(t => t.transform.parent.name == "dialoguePanel(Clone)").text;
		}).ToArray();
		Assert.Equal(new[] { "a\r", "", "b" }, shown);
	}

	[Fact]
	public void TheStoryPanelShowsTheChosenTextThenHides()
	{
		Play.Start();
		Play.Click("canvasMain/storyBtn");
		Assert.Equal("You are now seeing our story.", Play.Text("canvasMain/storyPanel/Text"));
		// At the default 0.05 s frame step this is 32 frames. The text is expected to have changed
		// by then, and the panel to be hidden 4.2 s after the click.
		Play.Wait(1.6f);
		Assert.Equal("Remember to use the PowerUp's to get more Bingo's", Play.Text("canvasMain/storyPanel/Text"));
		Play.Wait(2.6f);
		Assert.False(Play.Shown("canvasMain/storyPanel"));
	}
}
