using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starts the program afresh over its own saved-data folder and plays it as a player would.</summary>
public static class Play
{
	public static readonly List<string> Log = new List<string>();
	static bool listening;

	public static string NewFolder() { return Directory.CreateTempSubdirectory("bingo").FullName; }

	/// <summary>A new run of the program: the engine, the game's statics and the servers as a fresh start finds them.</summary>
	public static void Start(string folder = null)
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder ?? NewFolder());
		Environment.SetEnvironmentVariable("FACEBOOK_TEST_USER", null);
		PlayerLoop.Reset();
		UnityEngine.Random.InitState(7);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		MasterDataSaver.resetAllDataToDefaultValue();
		MasterDataSaver.isPlayFabLoggedIn = false;
		if (FB.IsLoggedIn) FB.LogOut();
		FB.Canvas.AnswerPaid = false;
		UnionAssets.FLE.UM_InAppPurchaseManager.AnswerPaid = false;
		simulatorScript.isSimulating = false;
		ScrollSystem4LevelUnlock.levelName = null;
		CallListGenerator.isTutOn = false;
		typeof(GamePowerupManager).GetField("powerupActSeq", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, "0");
		Log.Clear();
		if (!listening) Application.logMessageReceived += (line, stack, type) => Log.Add(line);
		listening = true;
		Scenes.Register();
		PlayerLoop.LoadScene("logIn");
	}

	public static void Wait(float seconds) { PlayerLoop.Run(seconds); }

	public static void Click(string path) { Assert.True(Host.Click(path), "no active button at " + path); }

	public static GameObject Find(string path)
	{
		return PlayerLoop.AllGameObjects.FirstOrDefault(o => Host.PathOf(o) == path);
	}

	public static string Text(string path) { return Find(path).GetComponent<Text>().text; }

	public static bool Shown(string path)
	{
		GameObject go = Find(path);
		return go != null && go.activeInHierarchy;
	}

	public static T[] All<T>() { return PlayerLoop.AllGameObjects.SelectMany(o => o.GetComponents<T>()).ToArray(); }

	public static void InScene(string scene) { Assert.Equal(scene, Application.loadedLevelName); }

	/// <summary>Logs in as a guest and reaches the room selection.</summary>
	public static void Guest()
	{
		Click("canvasMain/guestLoginBtn");
		Wait(0.2f);
		InScene("levelSelectionScene");
	}

	/// <summary>Logs in as a guest at that level, plays the first room with that many cards and waits for the first ball.</summary>
	public static void ToRound(int cards, int level = 4)
	{
		Guest();
		MasterDataSaver.level = level;
		Click("canvasMain/playBtn");
		Wait(0.1f);
		InScene("cardSelection");
		Click("canvasMain/card" + cards + "Btn");
		Wait(0.3f);
		InScene("playScene_4card");
	}
}
