/*
 * Keeps the player's progress counters, currencies, power-up counts, a bonus timestamp string and
 * fifteen per-room collection strings in static fields, and moves them between PlayerPrefs and
 * PlayFab user data. One persistent instance, kept across scene loads by Awake, loads the local
 * copy in Start, clamps it with EnsurePropervalue and then calls GamePowerupManager.SetPowerups. A
 * login call then either pushes the local values to a newly created PlayFab account as three
 * separate UpdateUserData requests, or pulls all stored keys of an existing account into the
 * statics. Each login path, on success or failure, ends by leaving the logIn scene for
 * levelSelectionScene when that scene is the loaded one.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;
using System.Collections.Generic;

public class MasterDataSaver : MonoBehaviour
{
	/// <summary>
	/// Copied into PlayFabSettings.TitleId in Start and also sent inside each login request, so
	/// both places use this one value.
	/// </summary>
	public static string titleId = "YOUR_PLAYFAB_TITLE_ID";
	
	// those things should be change when new user login
	public static string PlayFabId;
	/// <summary>
	/// Set only by the login callbacks: true after a successful login and false after a failed one.
	/// SaveUserDataToPlayFab and GetUserDataFromPlayFab return without sending any request while it
	/// is false, and PlayFabId, set alongside it, is the account GetUserDataFromPlayFab reads.
	/// </summary>
	public static bool isPlayFabLoggedIn;

	// player statistical data
	public static int level = 1;
	/// <summary>
	/// These initializers are the values a fresh install starts with, because
	/// loadDataFromPlayerPref leaves a field untouched when PlayerPrefs has no key for it.
	/// </summary>
	public static int cardBingoed = 0;
	public static int daubs = 0;
	public static int cardsPlayed = 0;
	public static int boostsUsed = 0;

	// score related
	public static int nXps = 0;

	// currency something
	public static int nGems = 50;
	public static int nCoins = 2000;
	public static int nBingoTickets = 50;

	// power things
	public static int nKeys = 35; // the king of power ups
	public static int nPowerUps = 35; // total power ups

	// individual power ups
	public static int singleDaub = 7;
	public static int doubleDaub = 7;
	public static int instantBingo = 7;
	public static int coinBoost = 7;
	public static int doubleXp = 3;
	public static int treasureChest = 7;

	// time stored for bonus purpose
	public static string bonusConsumeDateTimeAsStr = "2/22/2016 2:22:22 PM";

	// collection data
	public static string room1Collections = string.Empty;
	public static string room2Collections = string.Empty;
	public static string room3Collections = string.Empty;
	public static string room4Collections = string.Empty;
	public static string room5Collections = string.Empty;
	public static string room6Collections = string.Empty;
	public static string room7Collections = string.Empty;
	public static string room8Collections = string.Empty;
	public static string room9Collections = string.Empty;
	public static string room10Collections = string.Empty;
	public static string room11Collections = string.Empty;
	public static string room12Collections = string.Empty;
	public static string room13Collections = string.Empty;
	public static string room14Collections = string.Empty;
	public static string room15Collections = string.Empty;

	// control by static object
	public static MasterDataSaver univesalMasterDataSaverObj;

	// flag
	static int noOfDataSetUploaded = 0;


	/// <summary>
	/// The first instance stores itself in univesalMasterDataSaverObj and is kept across scene
	/// loads; any later instance finds the field already set and destroys its own game object.
	/// </summary>
	void Awake()
	{
		// checking to not make any duplicate object
		if(univesalMasterDataSaverObj != null)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			univesalMasterDataSaverObj = gameObject.GetComponent<MasterDataSaver>();
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Set before the local load so the title id is already in place for any later login call.
		PlayFabSettings.TitleId = titleId;		
	
		// loading data from files if available
		loadDataFromPlayerPref();

		// be reasonable with data according to business logic
		EnsurePropervalue();
		// Runs after the clamp, so GamePowerupManager works from the loaded and corrected counts.
		GamePowerupManager.SetPowerups();
	}

	#region playFab related
	/// <summary>
	/// Logs in with the device identifier as the custom id, so one device maps to one PlayFab
	/// account, and CreateAccount makes the first login from a device create that account. The call
	/// is asynchronous: the exiting log at the end prints before either callback runs.
	/// </summary>
	public static void LoginToPlayFab()
	{
		Debug.Log("entering ...LoginToPlayFab");
		
		LoginWithCustomIDRequest request = new LoginWithCustomIDRequest{ TitleId = titleId, CreateAccount = true, CustomId = SystemInfo.deviceUniqueIdentifier};		
		PlayFabClientAPI.LoginWithCustomID(request,
			(LoginResult result) => {
				PlayFabId = result.PlayFabId;
				Debug.Log ("Got PlayFabID: " + PlayFabId);
				isPlayFabLoggedIn = true;

				// A new account has no stored data yet, so the local statics are uploaded to it;
				// an existing account is read back and its values overwrite the local ones.
				if(result.NewlyCreated)
				{
					Debug.Log("(new account)");
					SaveUserDataToPlayFab();
				}
				else
				{
					Debug.Log("(existing account)");
					GetUserDataFromPlayFab();
				}
			},
			(PlayFabError error) => {
				isPlayFabLoggedIn = false;
				Debug.Log("Error logging in player with custom ID:");
				Debug.Log(error.ErrorMessage);
				
				// On failure the statics keep the values loaded from PlayerPrefs. Only the logIn
				// scene is left; in any other scene nothing further happens.
				if(Application.loadedLevelName.Equals("logIn"))
				{
					Handheld.StopActivityIndicator();
					Application.LoadLevel("levelSelectionScene");
				}
			}
		);


		Debug.Log("exiting ...LoginToPlayFab");
		
	}

	/// <summary>
	/// Same flow as LoginToPlayFab, but authenticated with the Facebook token.
	/// AccessToken.CurrentAccessToken must already be set by a finished Facebook login, because
	/// TokenString is read from it directly and a null token throws a NullReferenceException before
	/// any request is sent.
	/// </summary>
	public static void LoginToPlayFabWithFB()
	{
		Debug.Log("entering ...LoginToPlayFab with FB");

		
		LoginWithFacebookRequest request = new LoginWithFacebookRequest{TitleId = titleId, 
																		CreateAccount = true, 
																		AccessToken = AccessToken.CurrentAccessToken.TokenString};
		PlayFabClientAPI.LoginWithFacebook(request,
			(LoginResult result) => {
				PlayFabId = result.PlayFabId;
				Debug.Log ("Got PlayFabID: " + PlayFabId);
				isPlayFabLoggedIn = true;
				
				if(result.NewlyCreated)
				{
					Debug.Log("(new account)");
					SaveUserDataToPlayFab();
				}
				else
				{
					Debug.Log("(existing account)");
					GetUserDataFromPlayFab();
				}
			},
			(PlayFabError error) => {
				isPlayFabLoggedIn = false;
				Debug.Log("Error FB logging in playFab");
				Debug.Log(error.ErrorMessage);
				
				if(Application.loadedLevelName.Equals("logIn"))
				{
					Handheld.StopActivityIndicator();
					Application.LoadLevel("levelSelectionScene");
				}
			}
		);

		Debug.Log("exiting ...LoginToPlayFab with FB");

	}

	/// <summary>
	/// Sends the statics as three UpdateUserData requests: counters with the bonus time, currencies
	/// with power-ups, and room collections. Every number is stored as its decimal string, which is
	/// the form GetUserDataFromPlayFab parses back with int.Parse. The three calls are not chained,
	/// so their callbacks can arrive in any order.
	/// </summary>
	public static void SaveUserDataToPlayFab()
	{
		Debug.Log("entering ...SaveUserDataToPlayFab");
		
		// Returning here sends nothing and leaves the upload counter untouched, so this path never
		// leaves the logIn scene by itself.
		if(!isPlayFabLoggedIn)
		{
			Debug.Log(" ----NOT logged into PlayFab----");
			return;
		}


		// ---- type A ----
		var requestA = new UpdateUserDataRequest {
			Data = new Dictionary<string, string>() {
					{"level", level.ToString()}, 
					{"cardBingoed", cardBingoed.ToString()}, 
					{"daubs", daubs.ToString()},
					{"cardsPlayed", cardsPlayed.ToString()},
					{"boostsUsed", boostsUsed.ToString()},
					{"bonusConsumeDateTimeAsStr", bonusConsumeDateTimeAsStr},
					{"nXps", nXps.ToString()}
			}
		};

		PlayFabClientAPI.UpdateUserData(requestA,
			(UpdateUserDataResult result) => {
				Debug.Log("Successfully updated --user data--");
				IncreaseNoOfDataSetUpload();
			},
			(PlayFabError error) => {
				// Counted on failure as well as on success, so a failed request still lets the
				// count of three callbacks complete.
				IncreaseNoOfDataSetUpload();
				Debug.Log("Got --error-- setting user data");
				Debug.Log(error.ErrorDetails);
			}
		);

		// ---- type B ----
		var requestB = new UpdateUserDataRequest {
			Data = new Dictionary<string, string>() {
				{"nGems", nGems.ToString()},
				{"nCoins", nCoins.ToString()},
				{"nBingoTickets", nBingoTickets.ToString()},
				{"nKeys", nKeys.ToString()},
				{"nPowerUps", nPowerUps.ToString()},
				{"singleDaub", singleDaub.ToString()},
				{"doubleDaub", doubleDaub.ToString()},
				{"instantBingo", instantBingo.ToString()},
				{"coinBoost", coinBoost.ToString()},
				{"doubleXp", doubleXp.ToString()},
				{"treasureChest", treasureChest.ToString()}
			}
		};
		
		PlayFabClientAPI.UpdateUserData(requestB,
		                                (UpdateUserDataResult result) => {
			Debug.Log("Successfully updated --score--");
			IncreaseNoOfDataSetUpload();
		},
		                                (PlayFabError error) => {
			IncreaseNoOfDataSetUpload();
			Debug.Log("Got --error-- setting user score data");
			Debug.Log(error.ErrorDetails);
		}
		);


		// ---- type C ----
		var requestC = new UpdateUserDataRequest {
			Data = new Dictionary<string, string>() {
				{"room1Collections", room1Collections},
				{"room2Collections", room2Collections},
				{"room3Collections", room3Collections},
				{"room4Collections", room4Collections},
				{"room5Collections", room5Collections},
				{"room6Collections", room6Collections},
				{"room7Collections", room7Collections},
				{"room8Collections", room8Collections},
				{"room9Collections", room9Collections},
				{"room10Collections", room10Collections},
				{"room11Collections", room11Collections},
				{"room12Collections", room12Collections},
				{"room13Collections", room13Collections},
				{"room14Collections", room14Collections},
				{"room15Collections", room15Collections}
			}
		};
		
		PlayFabClientAPI.UpdateUserData(requestC,
		                                (UpdateUserDataResult result) => {
			Debug.Log("Successfully updated --collection--");
			IncreaseNoOfDataSetUpload();
		},
		                                (PlayFabError error) => {
			IncreaseNoOfDataSetUpload();
			Debug.Log("Got --error-- saving collection");
			Debug.Log(error.ErrorDetails);
		}
		);


		Debug.Log("exiting ...SaveUserDataToPlayFab");
	}

	/// <summary>
	/// Counts finished upload callbacks from the three requests of SaveUserDataToPlayFab; the third
	/// one, whichever request it belongs to, resets the count to 0 and leaves the logIn scene.
	/// Example: B succeeds (1), A fails (2), C succeeds (3), then the count returns to 0 and
	/// levelSelectionScene loads. Callbacks from two overlapping saves share this same static
	/// count.
	/// </summary>
	static void IncreaseNoOfDataSetUpload()
	{
		noOfDataSetUploaded++;
		
		if(noOfDataSetUploaded >= 3)
		{
			noOfDataSetUploaded = 0;

			// Outside the logIn scene, reaching three only resets the count, with no scene change.
			if(Application.loadedLevelName.Equals("logIn"))
			{
				Handheld.StopActivityIndicator();
				Application.LoadLevel("levelSelectionScene");
			}
		}
	}
	
	/// <summary>
	/// Reads the user data of the logged-in account and copies each key the switch knows into its
	/// static field. Keys not listed in the switch are ignored, and a static whose key is absent
	/// from the result keeps its current value.
	/// </summary>
	static void GetUserDataFromPlayFab()
	{
		Debug.Log("entering ...GetUserDataFromPlayFab");
		if(!isPlayFabLoggedIn)
		{
			Debug.Log(" ----NOT logged into PlayFab----");
			return;
		}

		// A null Keys list asks for every stored key rather than a named subset.
		var request = new GetUserDataRequest() {
						PlayFabId = PlayFabId,
						Keys = null
		};

		// pull all data
		PlayFabClientAPI.GetUserData(request,
			(result) => {
				Debug.Log("Got user data:");
				// An account with no stored data gets the local values uploaded instead; on this
				// path the third callback of that upload is what leaves the logIn scene.
				if ((result.Data == null) || (result.Data.Count == 0))
				{
					Debug.Log("No user data available");
					SaveUserDataToPlayFab();
				}
				else
				{
					foreach (var item in result.Data)
					{
						switch(item.Key)
						{
							case "level":
						// Numbers are assigned exactly as parsed, without the EnsurePropervalue
						// clamp, so a negative stored value stays negative until the next clamp in
						// Start or saveDataToPlayerPref.
						level = int.Parse(item.Value.Value);
							break;
							case "cardBingoed":
						cardBingoed = int.Parse(item.Value.Value);
							break;
							case "daubs":
						daubs = int.Parse(item.Value.Value);
							break;
							case "cardsPlayed":
						cardsPlayed = int.Parse(item.Value.Value);
							break;
							case "boostsUsed":
						boostsUsed = int.Parse(item.Value.Value);
							break;
							case "nXps":
						nXps = int.Parse(item.Value.Value);
							break;
							case "nGems":
						nGems = int.Parse(item.Value.Value);
							break;
							case "nCoins":
						nCoins = int.Parse(item.Value.Value);
							break;
							case "nBingoTickets":
						nBingoTickets = int.Parse(item.Value.Value);
							break;
							case "nKeys":
						nKeys = int.Parse(item.Value.Value);
							break;
							case "nPowerUps":
						nPowerUps = int.Parse(item.Value.Value);
							break;
							case "singleDaub":
						singleDaub = int.Parse(item.Value.Value);
							break;
							case "doubleDaub":
						doubleDaub = int.Parse(item.Value.Value);
							break;
							case "instantBingo":
						instantBingo = int.Parse(item.Value.Value);
							break;
							case "coinBoost":
						coinBoost = int.Parse(item.Value.Value);
							break;
							case "doubleXp":
						doubleXp = int.Parse(item.Value.Value);
							break;
							case "treasureChest":
						treasureChest = int.Parse(item.Value.Value);
							break;
							case "bonusConsumeDateTimeAsStr":
								bonusConsumeDateTimeAsStr = item.Value.Value;
							break;
							// collection loading
							case "room1Collections":
						room1Collections = item.Value.Value;
							break;
							case "room2Collections":
						room2Collections = item.Value.Value;
							break;
							case "room3Collections":
						room3Collections = item.Value.Value;
							break;
							case "room4Collections":
						room4Collections = item.Value.Value;
							break;
							case "room5Collections":
						room5Collections = item.Value.Value;
							break;
							case "room6Collections":
						room6Collections = item.Value.Value;
							break;
							case "room7Collections":
						room7Collections = item.Value.Value;
							break;
							case "room8Collections":
						room8Collections = item.Value.Value;
							break;
							case "room9Collections":
						room9Collections = item.Value.Value;
							break;
							case "room10Collections":
						room10Collections = item.Value.Value;
							break;
							case "room11Collections":
						room11Collections = item.Value.Value;
							break;
							case "room12Collections":
						room12Collections = item.Value.Value;
							break;
							case "room13Collections":
						room13Collections = item.Value.Value;
							break;
							case "room14Collections":
						room14Collections = item.Value.Value;
							break;
							case "room15Collections":
						room15Collections = item.Value.Value;
							break;
						}
					}
					// Called once after the whole loop, so it works from the server values. These
					// values are not written to PlayerPrefs here; the local copy changes only when
					// saveDataToPlayerPref runs next.
					GamePowerupManager.SetPowerups();

					Debug.Log("----player data loaded from PlayFab");
					print("        level  " + level);

					print("\t\t\tcardBingoed  " + cardBingoed);
					print("\t\t\tdaubs  " + daubs);
					print("\t\t\t\tcardsPlayed  " + cardsPlayed);
					print("\t\t\tboostsUsed  " + boostsUsed);
					print("\t\t\t\tnXps  " + nXps);
					print ("\t\t\t\tnGems  " + nGems);
					print ("\t\t\t\tnCoins " + nCoins);
					print ("\t\t\t\tnBingoTickets " + nBingoTickets);
					print ("\t\t\t\tnKeys " + nKeys);
					print ("\t\t\t\tnPowerUps " + nPowerUps);
					print ("\t\t\t\tsingleDaub  " + singleDaub);
					print ("\t\t\t\tdoubleDaub  " + doubleDaub);
					print ("\t\t\t\tinstantBingo " + instantBingo);
					print ("\t\t\t\tcoinBoost  " + coinBoost);
					print ("\t\t\t\tdoubleXp  " + doubleXp);
					print ("\t\t\t\ttreasureChest " + treasureChest);
					print ("\t\t\t\tbonusConsumeDateTimeAsStr " + bonusConsumeDateTimeAsStr);
					print ("\t\troom1Collections: " + room1Collections);
					print ("\t\troom2Collections: " + room2Collections);
					print ("\t\troom3Collections: " + room3Collections);
					print ("\t\troom4Collections: " + room4Collections);
					print ("\t\troom5Collections: " + room5Collections);
					print ("\t\troom6Collections: " + room6Collections);
					print ("\t\troom7Collections: " + room7Collections);
					print ("\t\troom8Collections: " + room8Collections);
					print ("\t\troom9Collections: " + room9Collections);
					print ("\t\troom10Collections: " + room10Collections);

					if(Application.loadedLevelName.Equals("logIn"))
					{
						Handheld.StopActivityIndicator();
						Application.LoadLevel("levelSelectionScene");
					}
				}
			},
			(error) => {
				Debug.Log("Got error retrieving user data:");
				Debug.Log(error.ErrorMessage);
				
				// A failed read keeps the values from PlayerPrefs and still leaves the logIn
				// scene, just as a failed login does.
				if(Application.loadedLevelName.Equals("logIn"))
				{
					Handheld.StopActivityIndicator();
					Application.LoadLevel("levelSelectionScene");
				}
			}
		);

		Debug.Log("exiting ...GetUserDataFromPlayFab");
	}
	#endregion playFab related

	#region playerpref related
	/// <summary>
	/// Clamps the statics first, so this method never writes a level below 1, a negative count or a
	/// null collection, then writes every key, flushes, and uploads the same values. While not
	/// logged into PlayFab the upload returns at once, so only the local copy is updated.
	/// </summary>
	public static void saveDataToPlayerPref()
	{
		EnsurePropervalue();

		print ("----saveing Data To PlayerPref...");

		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("cardBingoed", cardBingoed);
		PlayerPrefs.SetInt("daubs", daubs);
		PlayerPrefs.SetInt("cardsPlayed", cardsPlayed);
		PlayerPrefs.SetInt("boostsUsed", boostsUsed);

		PlayerPrefs.SetInt("nXps", nXps);

		PlayerPrefs.SetInt("nGems", nGems);
		PlayerPrefs.SetInt("nCoins", nCoins);
		PlayerPrefs.SetInt("nBingoTickets", nBingoTickets);

		PlayerPrefs.SetInt("nKeys", nKeys);
		PlayerPrefs.SetInt("nPowerUps", nPowerUps);

		PlayerPrefs.SetInt("singleDaub", singleDaub);
		PlayerPrefs.SetInt("doubleDaub", doubleDaub);
		PlayerPrefs.SetInt("instantBingo", instantBingo);
		PlayerPrefs.SetInt("coinBoost", coinBoost);
		PlayerPrefs.SetInt("doubleXp", doubleXp);
		PlayerPrefs.SetInt("treasureChest", treasureChest);

		PlayerPrefs.SetString("bonusConsumeDateTimeAsStr", bonusConsumeDateTimeAsStr);

		PlayerPrefs.SetString("room1Collections", room1Collections);
		PlayerPrefs.SetString("room2Collections", room2Collections);
		PlayerPrefs.SetString("room3Collections", room3Collections);
		PlayerPrefs.SetString("room4Collections", room4Collections);
		PlayerPrefs.SetString("room5Collections", room5Collections);
		PlayerPrefs.SetString("room6Collections", room6Collections);
		PlayerPrefs.SetString("room7Collections", room7Collections);
		PlayerPrefs.SetString("room8Collections", room8Collections);
		PlayerPrefs.SetString("room9Collections", room9Collections);
		PlayerPrefs.SetString("room10Collections", room10Collections);
		PlayerPrefs.SetString("room11Collections", room11Collections);
		PlayerPrefs.SetString("room12Collections", room12Collections);
		PlayerPrefs.SetString("room13Collections", room13Collections);
		PlayerPrefs.SetString("room14Collections", room14Collections);
		PlayerPrefs.SetString("room15Collections", room15Collections);

		// Writes the preferences to storage now instead of waiting for the application to quit.
		PlayerPrefs.Save();

		// upload the data to playFab
		SaveUserDataToPlayFab();
	}

	/// <summary>
	/// Reads each key only when it exists, so anything never saved keeps its current value.
	/// Example: with only level = 4 and nCoins = 900 stored, those two fields change and every
	/// other field keeps its initializer.
	/// </summary>
	public static void loadDataFromPlayerPref()
	{
		// a saved level of zero means the data has to be reset
		if(PlayerPrefs.HasKey("level"))
		{
			level = PlayerPrefs.GetInt("level");
			
			// A stored level of 0 resets every static to its default and skips reading the
			// remaining keys. saveDataToPlayerPref never writes 0, because EnsurePropervalue first
			// raises level to at least 1. A negative stored level is not caught here; it loads as
			// is, and the EnsurePropervalue call in Start raises it to 1.
			if(level == 0)
			{
				resetAllDataToDefaultValue();
				return;
			}
		}

		// load rest of the data
		if(PlayerPrefs.HasKey("cardBingoed"))
			cardBingoed = PlayerPrefs.GetInt("cardBingoed");

		if(PlayerPrefs.HasKey("daubs"))
			daubs = PlayerPrefs.GetInt("daubs");

		if(PlayerPrefs.HasKey("cardsPlayed"))
			cardsPlayed = PlayerPrefs.GetInt("cardsPlayed");

		if(PlayerPrefs.HasKey("boostsUsed"))
			boostsUsed = PlayerPrefs.GetInt("boostsUsed");

		if(PlayerPrefs.HasKey("nXps"))
			nXps = PlayerPrefs.GetInt("nXps");


		//			currency something
		if(PlayerPrefs.HasKey("nGems"))
			nGems = PlayerPrefs.GetInt("nGems");

		if(PlayerPrefs.HasKey("nCoins"))
			nCoins = PlayerPrefs.GetInt("nCoins");
		
		if(PlayerPrefs.HasKey("nBingoTickets"))
			nBingoTickets = PlayerPrefs.GetInt("nBingoTickets");


		// power things
		if(PlayerPrefs.HasKey("nKeys"))
			nKeys = PlayerPrefs.GetInt("nKeys");
		
		if(PlayerPrefs.HasKey("nPowerUps"))
			nPowerUps = PlayerPrefs.GetInt("nPowerUps");

		// individual power ups
		if(PlayerPrefs.HasKey("singleDaub"))
			singleDaub = PlayerPrefs.GetInt("singleDaub");
		
		if(PlayerPrefs.HasKey("doubleDaub"))
			doubleDaub = PlayerPrefs.GetInt("doubleDaub");
		
		if(PlayerPrefs.HasKey("instantBingo"))
			instantBingo = PlayerPrefs.GetInt("instantBingo");
		
		if(PlayerPrefs.HasKey("coinBoost"))
			coinBoost = PlayerPrefs.GetInt("coinBoost");
		
		if(PlayerPrefs.HasKey("doubleXp"))
			doubleXp = PlayerPrefs.GetInt("doubleXp");

		if(PlayerPrefs.HasKey("treasureChest"))
			treasureChest = PlayerPrefs.GetInt("treasureChest");

		// load time for bonus purpose
		if(PlayerPrefs.HasKey("bonusConsumeDateTimeAsStr"))
			bonusConsumeDateTimeAsStr = PlayerPrefs.GetString("bonusConsumeDateTimeAsStr");

		// collection data
		if(PlayerPrefs.HasKey("room1Collections"))
			room1Collections = PlayerPrefs.GetString("room1Collections");

		if(PlayerPrefs.HasKey("room2Collections"))
			room2Collections = PlayerPrefs.GetString("room2Collections");
		
		if(PlayerPrefs.HasKey("room3Collections"))
			room3Collections = PlayerPrefs.GetString("room3Collections");
		
		if(PlayerPrefs.HasKey("room4Collections"))
			room4Collections = PlayerPrefs.GetString("room4Collections");
		
		if(PlayerPrefs.HasKey("room5Collections"))
			room5Collections = PlayerPrefs.GetString("room5Collections");
		
		if(PlayerPrefs.HasKey("room6Collections"))
			room6Collections = PlayerPrefs.GetString("room6Collections");
		
		if(PlayerPrefs.HasKey("room7Collections"))
			room7Collections = PlayerPrefs.GetString("room7Collections");
		
		if(PlayerPrefs.HasKey("room8Collections"))
			room8Collections = PlayerPrefs.GetString("room8Collections");
		
		if(PlayerPrefs.HasKey("room9Collections"))
			room9Collections = PlayerPrefs.GetString("room9Collections");
		
		if(PlayerPrefs.HasKey("room10Collections"))
			room10Collections = PlayerPrefs.GetString("room10Collections");

		if(PlayerPrefs.HasKey("room11Collections"))
			room11Collections = PlayerPrefs.GetString("room11Collections");
		
		if(PlayerPrefs.HasKey("room12Collections"))
			room12Collections = PlayerPrefs.GetString("room12Collections");

		if(PlayerPrefs.HasKey("room13Collections"))
			room13Collections = PlayerPrefs.GetString("room13Collections");

		if(PlayerPrefs.HasKey("room14Collections"))
			room14Collections = PlayerPrefs.GetString("room14Collections");

		if(PlayerPrefs.HasKey("room15Collections"))
			room15Collections = PlayerPrefs.GetString("room15Collections");
	}
	#endregion playerpref related

	#region help method
	/// <summary>
	/// Puts every static back to its starting value. The PlayerPrefs entries stay as they are until
	/// the next saveDataToPlayerPref writes these values over them.
	/// </summary>
	public static void resetAllDataToDefaultValue()
	{
		level = 1;
		cardBingoed = 0;
		daubs = 0;
		cardsPlayed = 0;
		boostsUsed = 0;
		
		nXps = 0;
		
		nGems = 50;
		nCoins = 2000;
		nBingoTickets = 50;
		
		nKeys = 35; // the king of power ups
		nPowerUps = 35; // total power ups
		
		// individual power ups
		singleDaub = 7;
		doubleDaub = 7;
		instantBingo = 7;
		coinBoost = 7;
		doubleXp = 0;
		treasureChest = 7;
		
		// time stored for bonus purpose
		bonusConsumeDateTimeAsStr = "2/22/2016 2:22:22 PM";
		
		// collection data
		room1Collections = string.Empty;
		room2Collections = string.Empty;
		room3Collections = string.Empty;
		room4Collections = string.Empty;
		room5Collections = string.Empty;
		room6Collections = string.Empty;
		room7Collections = string.Empty;
		room8Collections = string.Empty;
		room9Collections = string.Empty;
		room10Collections = string.Empty;
		room11Collections = string.Empty;
		room12Collections = string.Empty;
		room13Collections = string.Empty;
		room14Collections = string.Empty;
		room15Collections = string.Empty;
	}

	// Control business logic
	public static void EnsurePropervalue()
	{
		// level
		if(level < 1)
		{
			// Level has a floor of 1, while every count and currency below has a floor of 0. No
			// upper bound is checked, so large values pass through unchanged.
			level = 1;
		}

		cardBingoed = MakeNonNegative(cardBingoed);
		daubs = MakeNonNegative(daubs);
		cardsPlayed = MakeNonNegative(cardsPlayed);
		boostsUsed = MakeNonNegative(boostsUsed);
		
		nXps = MakeNonNegative(nXps);
		
		nGems = MakeNonNegative(nGems);
		nCoins = MakeNonNegative(nCoins);
		nBingoTickets = MakeNonNegative(nBingoTickets);
		
		nKeys = MakeNonNegative(nKeys);
		nPowerUps = MakeNonNegative(nPowerUps);
		
		singleDaub = MakeNonNegative(singleDaub);
		doubleDaub = MakeNonNegative(doubleDaub);
		instantBingo = MakeNonNegative(instantBingo);
		coinBoost = MakeNonNegative(coinBoost);
		
		doubleXp = MakeNonNegative(doubleXp);
		treasureChest = MakeNonNegative(treasureChest);

		// collection make proper
		MakeProperCollection();
	}

	/// <summary>
	/// Returns 0 for any negative input and the input itself otherwise: -5 gives 0, 0 gives 0, 12
	/// gives 12.
	/// </summary>
	static int MakeNonNegative(int val)
	{
		if(val < 0)
		{
			val  = 0;
		}

		return val;
	}

	/// <summary>
	/// Applies RemoveZ to all fifteen room strings, so a null becomes an empty string and one 'z'
	/// is dropped from each string that has one.
	/// </summary>
	static void MakeProperCollection()
	{
		room1Collections = RemoveZ(room1Collections);
		room2Collections = RemoveZ(room2Collections);
		room3Collections = RemoveZ(room3Collections);
		room4Collections = RemoveZ(room4Collections);
		room5Collections = RemoveZ(room5Collections);
		room6Collections = RemoveZ(room6Collections);
		room7Collections = RemoveZ(room7Collections);
		room8Collections = RemoveZ(room8Collections);
		room9Collections = RemoveZ(room9Collections);
		room10Collections = RemoveZ(room10Collections);
		room11Collections = RemoveZ(room11Collections);
		room12Collections = RemoveZ(room12Collections);
		room13Collections = RemoveZ(room13Collections);
		room14Collections = RemoveZ(room14Collections);
		room15Collections = RemoveZ(room15Collections);
	}

	/// <summary>
	/// Removes only the first lowercase 'z', matching case, on each call: "a1z2z" becomes "a12z".
	/// Because EnsurePropervalue runs in Start and on every saveDataToPlayerPref, each of those
	/// passes strips one more 'z'. A null input comes back as string.Empty, so callers always
	/// receive a non-null string.
	/// </summary>
	static string RemoveZ(string s)
	{
		if(s != null)
		{
			if(s.Contains("z"))
			{
				s = s.Remove(s.IndexOf('z'), 1);
			}
		}
		else
		{
			s = string.Empty;
		}
		
		return s;
	}
	#endregion help method

}
