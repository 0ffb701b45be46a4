/*
 * Keeps one persistent component that starts the Facebook SDK, runs Facebook or guest login, and
 * stores the player's first name and picture in static fields for other scenes. A Facebook login
 * goes from doFbLogin through LogInWithReadPermissions to HandleResult, then GetPlayerInfo, whose
 * callback fetches the picture as a second Graph request. ProfileUI._isProcessing is set when a
 * login dialog opens and cleared on failure, on completion and when the picture arrives. Awake
 * must run before any login call so that FB.Init has been requested.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Facebook.Unity;

public class socialMediaManager : MonoBehaviour
{

	public Texture blankProfilePic;
	public static Texture UserTexture2;
	public static Texture UserTexture = null;
	[HideInInspector]
	public static string Username;
	bool	deletelater;
	bool isLogOutDone;
	static bool isParseConnected;
	static bool isGameSparkConnected;

	[HideInInspector]
	public string userName;
	[HideInInspector]
	public string userId;
	string facebookId;

	[HideInInspector]
	public Text userNameLabel;
	[HideInInspector]
	public Texture profilePicture;

	/// <summary>
	/// Set by the first Awake; any later copy sees it as non-null and destroys itself, so this
	/// always refers to the first instance.
	/// </summary>
	public static socialMediaManager univesalSMMObj; 

	private void Awake(){
		if(univesalSMMObj!=null){
			destroyGameobjectWIthAllChilds(gameObject);
			return;
		}
		// Keeps the first instance alive across scene loads, which is why a copy placed in a
		// reloaded scene must remove itself above.
		DontDestroyOnLoad(gameObject);
		univesalSMMObj = gameObject.GetComponent<socialMediaManager>();
			// Placeholder picture until the picture callback in GetPlayerInfoCallback replaces it.
			UserTexture = blankProfilePic;

		// SetInit runs when initialization finishes, and onHideUnity runs whenever Facebook UI
		// hides or shows the game.
		if(!FB.IsInitialized)
		{
			//initilize FB
			FB.Init(SetInit, onHideUnity);
			print("FBINIT");
		}

	}

	private void SetInit()
	{
		UnityEngine.Debug.Log("Fb init done");
		
		if (FB.IsLoggedIn)
		{
			UnityEngine.Debug.Log("Already Logged in");
		}
		else
		{
		
		}
	}
	
	
	private void onHideUnity(bool isGameShown)
	{
		// Setting timeScale to 0 freezes time-scaled updates and physics while Facebook UI covers
		// the game; 1 restores normal speed.
		if (!isGameShown)
		{
			// pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
	}



	/// <summary>
	/// The children are destroyed explicitly before the object itself; Destroy takes effect at the
	/// end of the frame, so the object stays usable until then.
	/// </summary>
	void destroyGameobjectWIthAllChilds(GameObject gameObject){
		foreach(Transform child in gameObject.transform){
			print("detroying ---> "+child.gameObject.name);
			Destroy(child.gameObject);
		}
		Destroy(gameObject);
	}


	public void doFbLogin(){
		
		// When already logged in, the dialog is skipped and profile fetching and PlayFab login
		// start at once; otherwise HandleResult receives the dialog's outcome.
		if (!FB.IsLoggedIn){
			ProfileUI._isProcessing = true;
			FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, HandleResult);
		}else{
			GetPlayerInfo();
			gameSparkLoginAsFbUser();
			MasterDataSaver.LoginToPlayFabWithFB();
		}
	}

	public void logInAsGuest(){
		StartCoroutine(LoadActivityIndicator());
		gameSparkLoginAsDeviceGuest();
		MasterDataSaver.LoginToPlayFab();
	}

	public void doFbLogOut(){
		// Logging out resets the name and picture to defaults before loading the "logIn" scene,
		// and reports the FBLogin event with 0, where a successful login reports 1.
		if (FB.IsLoggedIn){
			FB.LogOut();
			Username = "Me";
			UserTexture = blankProfilePic;
			Application.LoadLevel("logIn");
			masterSdkClass.univesalMasterObj.SetCustomEvent("FBLogin",0);
		}
	}

	protected void enebleFbBtn(){
		ProfileUI._isProcessing = false;
		LoginSceneController.LoginSceneControllerObj.fbLoginBtn.interactable = true;
	}

	public static void ResetLoginActivity() {
		LoginSceneController.LoginSceneControllerObj.fbLoginBtn.interactable = true;
		LoginSceneController.LoginSceneControllerObj.guestLoginBtn.interactable = true;
	}

	void gameSparkLoginAsFbUser(){
		
	}

	void gameSparkLoginAsDeviceGuest(){

	}

	/// <summary>
	/// Unlike Awake, this passes no hide callback, and its init callback only logs in to the
	/// backends when a Facebook session already exists.
	/// </summary>
	public void intitalizeFb(){
		if(!FB.IsInitialized)
		{
			//initilize FB
			FB.Init(tasksOnFbInit, null);
		}else{
			if (FB.IsLoggedIn){
				gameSparkLoginAsFbUser();
				MasterDataSaver.LoginToPlayFabWithFB();
			}else{
			}
		}
	}

	void tasksOnFbInit(){
		if (FB.IsLoggedIn){
			gameSparkLoginAsFbUser();
			MasterDataSaver.LoginToPlayFabWithFB();
		}else{
			
		}
	}

	/// <summary>
	/// Branches are checked in this order: null, error and cancelled each re-enable the button, a
	/// non-empty RawResult counts as success, and the processing flag is cleared in every case.
	/// </summary>
	protected void HandleResult(IResult result)
	{
		if (result == null){
			enebleFbBtn();
		}else if (!string.IsNullOrEmpty(result.Error)){
			enebleFbBtn();
			print(result.ToString());
		}else if (result.Cancelled){
			enebleFbBtn();
		}else if (!string.IsNullOrEmpty(result.RawResult)){
			GetPlayerInfo();
			MasterDataSaver.LoginToPlayFabWithFB();
			masterSdkClass.univesalMasterObj.SetCustomEvent("FBLogin",1);
		}else{
			print(result.ToString());
		}
		ProfileUI._isProcessing = false;
	}

	public void UpdateInformation()
	{
	}

	public IEnumerator getFBPicture()
	{
		WWW www = new WWW("http://graph.facebook.com/" + facebookId + "/picture?width=210&height=210");

		yield return www;
		// The 25x25 size is only a starting value; LoadImageIntoTexture resizes the texture to the
		// downloaded image.
		Texture2D tempPic = new Texture2D(25, 25);
		www.LoadImageIntoTexture(tempPic);
		
		profilePicture = tempPic;
	}

	public void GetPlayerPicture()
	{
		FB.API(GraphUtil.GetPictureQuery("me", 128, 128), HttpMethod.GET,
		       delegate(IGraphResult result) {
			Debug.Log("PlayerPictureCallback");
			if (result.Error != null){
				Debug.LogError(result.Error);
			} else{
				if (result.Texture == null){
					Debug.Log("PlayerPictureCallback: No Texture returned");
				}else{
						UserTexture = result.Texture;
				}
			}
		});
	}

	public void GetPlayerInfo()
	{
		var query = "/me?fields=id,first_name,picture.width(180).height(180)";
		FB.API(query, HttpMethod.GET, GetPlayerInfoCallback);
	}
	private void GetPlayerInfoCallback(IGraphResult result)
	{
		Debug.Log("GetPlayerInfoCallback");
		// An error is logged but processing continues, so Username changes only when the response
		// dictionary holds first_name.
		if (result.Error != null){
			ProfileUI._isProcessing = false;
			Debug.LogError(result.Error);
		}
		Debug.Log(result.RawResult);
		string firstName;
		if (Utilities.TryGetValue(result.ResultDictionary, "first_name", out firstName)){
			Username = firstName;
		}

		// This second request fetches a 128x128 picture, and the processing flag is cleared here
		// only when a texture actually arrives.
		FB.API(GraphUtil.GetPictureQuery("me", 128, 128), HttpMethod.GET,
		       delegate(IGraphResult pictureResult) {
			Debug.Log("PlayerPictureCallback");
			if (pictureResult.Error != null){
				Debug.LogError(pictureResult.Error);
			} else{
				if (pictureResult.Texture == null){
					Debug.Log("PlayerPictureCallback: No Texture returned");
				}else{
						UserTexture = pictureResult.Texture;
						ProfileUI._isProcessing = false;
				}
			}
		});

	}

	private IEnumerator LoadActivityIndicator()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}
}
