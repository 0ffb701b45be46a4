/*
 * Keeps one persistent object that sends analytics events to GameAnalytics and Flurry and watches
 * for a network connection. The first instance survives scene loads, and any later copy destroys
 * itself in Awake. After each scene load it finds the no-internet popup on the scene's
 * "canvasMain" canvas, wires up its buttons and starts a connectivity check. The check first tests
 * device reachability, then sends a ping to pingAddress and polls it until it succeeds or times
 * out, showing or hiding the popup as it goes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

using Analytics;

public class masterSdkClass : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; any object that finds it already set destroys itself.
	/// </summary>
	public static masterSdkClass univesalMasterObj;
	public string pingAddress = "100008.8.8.8";
	private  const float waitingTime = 2.0f;
	private Ping ping;
	/// <summary>
	/// Set together with ping so the poll can measure elapsed time against waitingTime.
	/// </summary>
	private float pingStartTime;

	private GameObject	noInternetPopUp;
	private GameObject	retryBtn;
	private GameObject	quiteBtn;


	// flurry setup

	[Header("Flurry Settings")]
	[SerializeField]
	private string
		_iosApiKey = "YOUR_FLURRY_IOS_API_KEY";
	[SerializeField]
	private string
		_androidApiKey = "YOUR_FLURRY_ANDROID_API_KEY";

	/// <summary>
	/// The popup belongs to the newly loaded scene, so it is looked up again before the check runs;
	/// the event name is built from the scene, e.g. "menu" gives "menu_sceneLoadEvent".
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		setNoNetpopUpProperties ();
		startChecking4ANetworkWithPossibleInternetConnection ();

		string defaultEventName = Application.loadedLevelName + "_sceneLoadEvent";
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent (defaultEventName, -1f);


		IAnalytics flurryAPInstance= MonoSingleton<Flurry>.Instance;
		flurryAPInstance.LogEvent(defaultEventName, new Dictionary<string, string> { {"unity version dev's",  Application.unityVersion} } );

	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so destroying children inside the loop does not
	/// alter the children being iterated.
	/// </summary>
	private void destroyGameobjectWIthAllChilds(GameObject gameObject)
	{
		// NOTE: Destroy children first, then the parent component
		foreach (Transform child in gameObject.transform)
		{
			print("detroying ---> "+child.gameObject.name);
			Destroy(child.gameObject);
		}
		Destroy(gameObject);
	}


	void Awake()
	{
		// A second copy arrived with another scene; it removes itself and skips the singleton and
		// Flurry setup.
		if (univesalMasterObj != null) {
			destroyGameobjectWIthAllChilds (gameObject);
			return;

		} 
		DontDestroyOnLoad(this.transform.gameObject);
		univesalMasterObj = gameObject.GetComponent<masterSdkClass> ();

		IAnalytics flurryAPInstance= MonoSingleton<Flurry>.Instance;
		flurryAPInstance.SetLogLevel(LogLevel.All);
		flurryAPInstance.StartSession(_iosApiKey, _androidApiKey);
	}

	void Start()
	{
		hideNoInternetPopUp ();
	}



	/// <summary>
	/// The same value goes to GameAnalytics cast to float and to Flurry as a string parameter.
	/// </summary>
	public void eventWithnumericValue(string eventname, long eventvalue)
	{
		startChecking4ANetworkWithPossibleInternetConnection ();

		GameAnalyticsSDK.GameAnalytics.NewDesignEvent (eventname,(float)eventvalue);

		IAnalytics flurryAPInstance= MonoSingleton<Flurry>.Instance;
		flurryAPInstance.LogEvent(eventname, new Dictionary<string, string> { {"eventvalue",  eventvalue.ToString()} } );

	}

	/// <summary>
	/// Unlike the other event methods, this sends only to GameAnalytics and starts no connectivity
	/// check.
	/// </summary>
	public void SetCustomEvent(string eventName, float eventValue)
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent (eventName, eventValue);
	}

	public void OnBtnPressEvent(string eventname, string eventvalue)
	{
		startChecking4ANetworkWithPossibleInternetConnection ();

		GameAnalyticsSDK.GameAnalytics.NewDesignEvent (eventname, 0f);

		IAnalytics flurryAPInstance= MonoSingleton<Flurry>.Instance;
		flurryAPInstance.LogEvent(eventname, new Dictionary<string, string> { {"eventvalue",  eventvalue} } );

	} 



	/// <summary>
	/// Only the first object tagged "canvasMain" is searched; if there is none, or it has no popup
	/// child, the fields keep what they held before.
	/// </summary>
	public void setNoNetpopUpProperties()
	{
		GameObject[] gObjs = GameObject.FindGameObjectsWithTag("canvasMain");

		if (gObjs.Length > 0) {
			GameObject	mainCanvas = gObjs [0];
			if (mainCanvas) {
				Transform  noInternet = mainCanvas.transform.FindChild("internetDetectorPopUp");

				if (noInternet) {
					noInternetPopUp = noInternet.gameObject;
					// The popup must contain NoInternetPopup/retrybtn and
					// NoInternetPopup/quiteBtn, because .gameObject is read straight off the
					// lookup result.
					retryBtn = noInternetPopUp.transform.FindChild("NoInternetPopup/retrybtn").gameObject;

					// Clears listeners from earlier calls, so binding the same button on a later
					// scene load does not run the check twice per click.
					retryBtn.GetComponent<Button>().onClick.RemoveAllListeners();
					UnityEngine.Events.UnityAction act = () => {
						startChecking4ANetworkWithPossibleInternetConnection();
					};
					retryBtn.GetComponent<Button>().onClick.AddListener(act);


					quiteBtn = noInternetPopUp.transform.FindChild("NoInternetPopup/quiteBtn").gameObject;
					quiteBtn.GetComponent<Button>().onClick.RemoveAllListeners();
					UnityEngine.Events.UnityAction acp = () => {
						Application.Quit();
					};
					quiteBtn.GetComponent<Button>().onClick.AddListener(acp);

					hideNoInternetPopUp();

				}
			}
		}
	}

	private void showNoInternetPopUp()
	{
		if (noInternetPopUp != null) {
			noInternetPopUp.SetActive (true);
		}
		enableRetryBtn ();

		// Only the scene "playScene_4card" schedules pauseTheGame, one second later.
		if (Application.loadedLevelName == "playScene_4card") 
		{
			Invoke ("pauseTheGame", 1.0f);
		}
	}

	private void pauseTheGame()
	{
	}

	private void hideNoInternetPopUp()
	{
		// Restores normal time flow whenever the popup closes.
		Time.timeScale = 1;
		enableRetryBtn ();
		if (noInternetPopUp != null) {
			noInternetPopUp.SetActive (false);
		}
	}

	private void DisableRetryBtn()
	{
		if (retryBtn != null) {
			retryBtn.gameObject.SetActive (false);
		}
	}

	private void enableRetryBtn()
	{
		if (retryBtn != null) {
			retryBtn.gameObject.SetActive (true);
		}

	}


	/// <summary>
	/// Returns true only if the ping has already finished on the first poll. Results of later
	/// polls, scheduled through Invoke, are discarded and act only by hiding the popup or
	/// re-enabling the retry button.
	/// </summary>
	public bool startChecking4ANetworkWithPossibleInternetConnection()
	{
		bool checkNetPerformance = checkInternetProvider ();
		if (checkNetPerformance) 
		{
			ping = new Ping(pingAddress);
			pingStartTime = Time.time;

			bool status = startChecking4ExistanceOfInternetInConnectedNetwork();
			// Runs after the first poll, so the retry button stays hidden while later polls are
			// pending.
			DisableRetryBtn();
			return status;
		} 
		else 
		{
			Debug.Log ("No Network with Internet Available");
			showNoInternetPopUp ();
			return false;
		}
	}

	/// <summary>
	/// Polls every 0.2 s. For example, a ping still pending 2.1 s after pingStartTime exceeds
	/// waitingTime (2.0 s), so polling stops and the retry button is re-enabled without the popup
	/// being shown.
	/// </summary>
	private bool startChecking4ExistanceOfInternetInConnectedNetwork()
	{
		if (ping.isDone) 
		{
			Debug.Log ("Internet is available via " + Application.internetReachability.ToString ());
			hideNoInternetPopUp ();
			return true;
		} 
		else
		{
			if (Time.time - pingStartTime > waitingTime) 
			{
				Debug.Log ("Time out. try Again Plz ");
				enableRetryBtn ();
				return false;
			}
			// Ping is still waiting for a response from ping address. 
			Invoke ("startChecking4ExistanceOfInternetInConnectedNetwork", 0.2f);
			return false;
		}

	}

	/// <summary>
	/// Carrier data and local network both count as reachable, and anything else counts as
	/// unreachable. Reachability says nothing about actual internet access, which is why a ping
	/// follows.
	/// </summary>
	private bool checkInternetProvider()
	{
		bool status = false;
		switch (Application.internetReachability) 
		{
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			status = true;
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			status = true;
			break;
		default:
			status = false;
			break;
		}
		return status;

	}

	/// <summary>
	/// With the Conditional attribute, calls to these methods are compiled away unless UNITY_EDITOR
	/// is defined.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void Assert (bool condition, string message, UnityEngine.Object context)
	{
		if (condition) return;
		Debug.LogError (message, context);
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void AssertNotNull (object target, string message, UnityEngine.Object context)
	{
	}

}
