/*
 * Shows and changes per-room collections, where each room's progress is a string of letters
 * 'a'–'y' kept in the MasterDataSaver.roomNCollections fields for rooms 1 to 15. generateBtns
 * builds a 5x5 grid with one cell per letter, shows the locked sprites, then swaps in collected
 * sprites for the letters the room holds. The next/previous methods step currentCityIndex through
 * the level names and rebuild the grid. The static helpers award a random missing letter to the
 * room named by currentCityName, appending it to both the room string and collThisRound, and count
 * rooms holding 24 letters. ResetCollection clears all rooms and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic; //List

public class collectionPopUpScript : MonoBehaviour {

	/// <summary>
	/// labelTxt shows "&lt;room&gt; Collection" and itemSummeryTxt shows "&lt;letters held&gt;/24".
	/// </summary>
	public Text labelTxt,itemSummeryTxt;
	public GameObject itemPrefab;
	/// <summary>
	/// A 1-based counter over the grid in generateBtns; onIndex - 1 picks the letter, the locked
	/// sprite and the collectionitems slot for each cell.
	/// </summary>
	int onIndex;
	public GameObject parentPanel;
	/// <summary>
	/// Loaded once from Resources "Collection/Locked" when first needed and indexed by grid
	/// position 0 to 24; being static, it is shared by every instance.
	/// </summary>
	public static  Sprite[] LoackedCollectionSprites;

	/// <summary>
	/// Filled once by GetCollectedSprite and searched by sprite name, which must equal the item's
	/// letter.
	/// </summary>
	public static Sprite[] collectedSprites;
	/// <summary>
	/// Letters awarded since it was last cleared: SetACollectionItem appends to it, and
	/// CollectionInSummaryController reads it and then sets it empty.
	/// </summary>
	public static string collThisRound;
	/// <summary>
	/// Set only in Start; the next/previous methods and SetDemoCollection index into it.
	/// </summary>
	string[] levelsNames4Collection;


	/// <summary>
	/// A room counts as complete at 24 letters, one fewer than the 25 grid cells, because the
	/// letter pool in Get2havCollItem leaves out 'm'.
	/// </summary>
	static int totalCollItemsPerRoom =24;

	/// <summary>
	/// Static, so SetACollectionItem, which is static, reads it to choose which room receives a
	/// letter.
	/// </summary>
	public static string currentCityName;
	/// <summary>
	/// Index into levelsNames4Collection; OnEnable sets it from the room name.
	/// </summary>
	int currentCityIndex;
	public Sprite sprite2HideBackGroundImage;
	public Image backgroundCollectionImage;

	public int itemCount = 25;                   // the total amount of GUI items that are displayed
	/// <summary>
	/// columnCount and rowCount size the cells; their product must not exceed 25, the length of
	/// collectionitems and of the letter set in generateBtns.
	/// </summary>
	public int columnCount = 5;                  // the number of columns
	public int rowCount = 5;                     // the number of rows

	/// <summary>
	/// One slot per letter position 0 to 24; each generateBtns call overwrites all slots it reaches
	/// with the new grid's items.
	/// </summary>
	public static GameObject[] collectionitems = new GameObject[25];



	/// <summary>
	/// Does nothing for a locked room; otherwise it makes this room the current level before
	/// calling PlayBtnFunctionality.
	/// </summary>
	public void loadCardSelectionScene()
	{
		
		if (ScrollSystem4LevelUnlock.IsRoomUnlocked (currentCityName)) {
			ScrollSystem4LevelUnlock.levelName = currentCityName;
			ScrollSystem4LevelUnlock.PlayBtnFunctionality ();
		}
	}

	/// <summary>
	/// Unity calls OnEnable before Start on first activation, so generateBtns runs from both;
	/// levelsNames4Collection is filled only here.
	/// </summary>
	void Start () {
		levelsNames4Collection = ScrollSystem4LevelUnlock.levelsNames4use;
		currentCityName = ScrollSystem4LevelUnlock.levelName;
		print("currentCityName: "+currentCityName);
		generateBtns ();
	}

	void OnEnable()
	{
		print ("script was enabled");
		currentCityName = ScrollSystem4LevelUnlock.levelName;
		print("currentCityName: "+currentCityName);
		currentCityIndex = ScrollSystem4LevelUnlock.GetRoomIndex (currentCityName);
		generateBtns ();
	}

	/// <summary>
	/// Wraps past the end, so with 15 names index 14 becomes 15 and then 0.
	/// </summary>
	public void loadNextCityCollection()
	{
		currentCityIndex = currentCityIndex + 1;
		if (currentCityIndex >= levelsNames4Collection.Length) 
		{
			currentCityIndex = 0;

		}

		currentCityName = levelsNames4Collection[currentCityIndex];
		generateBtns ();


	}

	/// <summary>
	/// Wraps below zero, so index 0 becomes -1 and then Length - 1, which is 14 with 15 names.
	/// </summary>
	public void loadPreviousCityCollection()
	{
		currentCityIndex = currentCityIndex - 1;
		if (currentCityIndex < 0) 
		{
			currentCityIndex = levelsNames4Collection.Length-1;
		}

		currentCityName = levelsNames4Collection[currentCityIndex];

		generateBtns ();


	}




	/// <summary>
	/// Finds the loaded sprite whose name equals spriteName by a linear search. A null name returns
	/// a new Sprite, and a name that matches no sprite returns null, so callers may receive null.
	/// </summary>
	public static Sprite GetCollectedSprite(string spriteName)
	{
		if (spriteName == null) 
		{
			print (spriteName);
			return new Sprite ();
		}
		if (collectedSprites == null)
			collectedSprites = Resources.LoadAll<Sprite>("Collection/Collected");
		int index = -1;
		for (int i = 0; i < collectedSprites.Length; i++) 
		{
					if ( collectedSprites[i]!=null &&string.Compare(collectedSprites[i].name ,spriteName)==0) 
					{
						index = i;
						break;

					}
				
			
		}
		// After the loop, index is -1 only when nothing matched; a found index is always inside
		// the array.
		if (index > -1 && index < collectedSprites.Length)
			return collectedSprites [index];
		else 
		{
			print(spriteName +"  Still not collected");
			return null;
		}

	}

	/// <summary>
	/// Replaces the panel's items with 25 item buttons, shows the locked sprite on each, then swaps in the
	/// collected sprite for every letter this room has.
	/// </summary>
	public void generateBtns()
	{
		// Destroy takes effect at the end of the frame, so the old items are gone once this frame
		// ends even though the loop does not change them at once.
		foreach (Transform oldItem in parentPanel.transform)
			Destroy(oldItem.gameObject);
		if (LoackedCollectionSprites == null)
			LoackedCollectionSprites = Resources.LoadAll<Sprite>("Collection/Locked");
		labelTxt.text = currentCityName +" Collection";
		RectTransform prefabRectTransform = itemPrefab.GetComponent<RectTransform>();
		
		// The prefab's own RectTransform is resized, so every instance is made at the cell size,
		// parent width / columnCount by parent height / rowCount.
		RectTransform parentRectTransform = parentPanel.gameObject.GetComponent<RectTransform>();
		//row size
		prefabRectTransform.sizeDelta = new Vector2(parentRectTransform.rect.width / columnCount, parentRectTransform.rect.height / rowCount);

		// For example, a 500 x 500 parent with 5 columns and 5 rows gives 100 x 100 cells.
		float wPrefab = prefabRectTransform.rect.width;
		float hPrefab = prefabRectTransform.rect.height;

		onIndex=1;
		
		
		List <GameObject> matchingItems = new List<GameObject>();
		// Holds 25 letters, one per cell, in grid order.
		string collectionLettersSet = "abcdefghijklmnopqrstuvwxy";
		// i picks the column (x grows with i) and k the row from the top (y falls with k), so
		// letters fill column by column: a–e down the first column, f–j down the second.
		for (int i = 0; i < rowCount; i++)
		{
			for (int k = 0; k < columnCount; k++)
			{
				GameObject item = Instantiate(itemPrefab)as GameObject ;
				
				item.transform.SetParent(parentPanel.gameObject.transform);
				
				item.name = collectionLettersSet[onIndex - 1].ToString();
				item.transform.FindChild("Image").GetComponentInChildren<Image> ().sprite = LoackedCollectionSprites [onIndex - 1];
				collectionitems [onIndex - 1] = item;
				onIndex ++;
				
				RectTransform rectTransform = item.GetComponent<RectTransform>();
				// With the anchors at the parent's centre, this is the cell's lower-left corner:
				// for parent 500, cell 100, i = 2 and k = 0, x = -250 + 200 = -50 and y = 250 -
				// 100 = 150.
				float x = -parentRectTransform.rect.width  / 2+ (wPrefab * i);
				float y = parentRectTransform.rect.height / 2-(hPrefab* (k+1)); 
				rectTransform.offsetMin = new Vector2(x, y);
				// The upper-right corner is the lower-left corner plus one cell, so the example
				// cell spans (-50, 150) to (50, 250).
				x = rectTransform.offsetMin.x + wPrefab;
				y = rectTransform.offsetMin.y  + hPrefab;
				rectTransform.offsetMax = new Vector2(x, y) ;
				rectTransform.localScale = new Vector3(1f,1f,1f);
				
			}
		}

		
		string collectedItems =string.Empty;
		
		// GetRoomIndex is 0-based, so cityId + 1 selects roomN; a room outside 1 to 15 matches no
		// case.
		int cityId = ScrollSystem4LevelUnlock.GetRoomIndex(currentCityName);
		// Rooms 1 to 15 are read here; any other room keeps the empty string and shows 0 items.
		switch (cityId + 1) {
		case 1:
			collectedItems = MasterDataSaver.room1Collections;
			break;
		case 2:
			collectedItems = MasterDataSaver.room2Collections;
			break;
		case 3:
			collectedItems = MasterDataSaver.room3Collections;
			break;
		case 4:
			collectedItems = MasterDataSaver.room4Collections;
			break;
		case 5:
			collectedItems = MasterDataSaver.room5Collections;
			break;
		case 6:
			collectedItems = MasterDataSaver.room6Collections;
			break;
		case 7:
			collectedItems = MasterDataSaver.room7Collections;
			break;
		case 8:
			collectedItems = MasterDataSaver.room8Collections;
			break;
		case 9:
			collectedItems = MasterDataSaver.room9Collections;
			break;
		case 10:
			collectedItems = MasterDataSaver.room10Collections;
			break;
		case 11:
			collectedItems = MasterDataSaver.room11Collections;
			break;
		case 12:
			collectedItems = MasterDataSaver.room12Collections;
			break;
		case 13:
			collectedItems = MasterDataSaver.room13Collections;
			break;
		case 14:
			collectedItems = MasterDataSaver.room14Collections;
			break;
		case 15:
			collectedItems = MasterDataSaver.room15Collections;
			break;
		
		}

		// For example, a room string "acd" shows "3/24", and a null string shows "0/24".
		if (collectedItems != null) {
			itemSummeryTxt.text = collectedItems.Length + "/" +totalCollItemsPerRoom;

		} else 
		{
			itemSummeryTxt.text = "0/" +totalCollItemsPerRoom;
		}




		// A cell whose letter appears in the room string gets the collected sprite on both its own
		// Image and the child "Image"; GetCollectedSprite returns null when no sprite has that
		// name.
		for (int i = 0; i < collectionitems.Length; i++) {
			if (collectedItems != null && collectedItems.Contains (collectionitems [i].name)) {
				collectionitems [i].GetComponent<Image> ().sprite = GetCollectedSprite (collectionitems [i].name);
				collectionitems [i].transform.FindChild("Image").GetComponentInChildren<Image> ().sprite = GetCollectedSprite (collectionitems [i].name);
					
			}

		}
	}


	/// <summary>
	/// Returns completed rooms over all levels, for example "2/15".
	/// </summary>
	public static string GetRoomCompletedCollectionText()
	{
		int cRooms = CompletedRooms ();

		int total = ScrollSystem4LevelUnlock.levels.Length;

		return cRooms+"/"+total;

	}

	/// <summary>
	/// A room counts only when its string length equals 24 exactly; each pass sets collectedItems
	/// again, so nothing carries over from the previous room.
	/// </summary>
	public static int CompletedRooms()
	{
		int CompletedRoomsCount = 0;
		string collectedItems = string.Empty;
		int rooms = ScrollSystem4LevelUnlock.levels.Length;

		// Rooms past the fifteenth are read as empty and so never count as complete.
		for (int roomI = 0; roomI < rooms; roomI++) {
			switch (roomI + 1) {
			case 1:
				collectedItems = MasterDataSaver.room1Collections;
				break;
			case 2:
				collectedItems = MasterDataSaver.room2Collections;
				break;
			case 3:
				collectedItems = MasterDataSaver.room3Collections;
				break;
			case 4:
				collectedItems = MasterDataSaver.room4Collections;
				break;
			case 5:
				collectedItems = MasterDataSaver.room5Collections;
				break;
			case 6:
				collectedItems = MasterDataSaver.room6Collections;
				break;
			case 7:
				collectedItems = MasterDataSaver.room7Collections;
				break;
			case 8:
				collectedItems = MasterDataSaver.room8Collections;
				break;
			case 9:
				collectedItems = MasterDataSaver.room9Collections;
				break;
			case 10:
				collectedItems = MasterDataSaver.room10Collections;
				break;
			case 11:
				collectedItems = MasterDataSaver.room11Collections;
				break;
			case 12:
				collectedItems = MasterDataSaver.room12Collections;
				break;
			case 13:
				collectedItems = MasterDataSaver.room13Collections;
				break;
			case 14:
				collectedItems = MasterDataSaver.room14Collections;
				break;
			case 15:
				collectedItems = MasterDataSaver.room15Collections;
				break;
			default:
				collectedItems = string.Empty;
				break;

			}

			if (collectedItems != null) {
				if (collectedItems.Length == totalCollItemsPerRoom) {
					CompletedRoomsCount++;
				}
			}

		}

		return CompletedRoomsCount;
	}


	/// <summary>
	/// Sets all 15 room strings to empty, then saves once after the loop.
	/// </summary>
	public void ResetCollection()
	{
		// The loop runs 15 times, once for each room.
		for (int i = 0; i < 15; i++) {
			switch (i+1) {
			case 1:
				MasterDataSaver.room1Collections = string.Empty;
				break;
			case 2:
				MasterDataSaver.room2Collections = string.Empty;
				break;
			case 3:
				MasterDataSaver.room3Collections = string.Empty;
				break;
			case 4:
				MasterDataSaver.room4Collections = string.Empty;
				break;
			case 5:
				MasterDataSaver.room5Collections = string.Empty;
				break;
			case 6:
				MasterDataSaver.room6Collections = string.Empty;
				break;
			case 7:
				MasterDataSaver.room7Collections = string.Empty;
				break;
			case 8:
				MasterDataSaver.room8Collections = string.Empty;
				break;
			case 9:
				MasterDataSaver.room9Collections = string.Empty;
				break;
			case 10:
				MasterDataSaver.room10Collections= string.Empty;
				break;
			case 11:
				MasterDataSaver.room11Collections= string.Empty;
				break;
			case 12:
				MasterDataSaver.room12Collections= string.Empty;
				break;
			case 13:
				MasterDataSaver.room13Collections= string.Empty;
				break;
			case 14:
				MasterDataSaver.room14Collections= string.Empty;
				break;
			case 15:
				MasterDataSaver.room15Collections= string.Empty;
				break;
				
			default:  break;
				
			}
		}

		MasterDataSaver.saveDataToPlayerPref ();
	}


	/// <summary>
	/// Makes 224 attempts, each choosing a random room by setting the static currentCityName and
	/// then calling SetACollectionItem. It counts the successes, then prints the bingo count for
	/// every room. It needs Start to have filled levelsNames4Collection, and it leaves
	/// currentCityName at the last room.
	/// </summary>
	public void SetDemoCollection()
	{
		int countRandomCollectionGiven = 0;
		for (int i = 1; i <=224; i++) {
			// Random.Range with int bounds excludes the maximum, so the index is always valid.
			currentCityName = levelsNames4Collection[Random.Range(0,levelsNames4Collection.Length)];
				bool success = SetACollectionItem ();
			if (success) {
				countRandomCollectionGiven++;
			}
			}
			


		print ("total collection set: " + countRandomCollectionGiven);
		for (int i = 0; i < levelsNames4Collection.Length; i++) {
			currentCityName = levelsNames4Collection[i];
			FindBingosInCollection (currentCityName);
		}
	}

	/// <summary>
	/// Turns the item number from GetACollectionNo into a letter and appends it to collThisRound,
	/// for example 3 becomes 'd'. It returns false for 26, the value GetACollectionNo gives for a
	/// full room or a room outside 1 to 15.
	/// </summary>
	public static bool SetACollectionItem()
	{
		int itemNumber = -1;

		itemNumber = GetACollectionNo (currentCityName);

		if (itemNumber > -1 && itemNumber < 25) {
				char c = (char)(itemNumber + 'a');
				collThisRound += c.ToString();

			return true;

		}
		return false;
	}

	/// <summary>
	/// For rooms 1 to 15 with fewer than 24 letters, it picks a random letter from those still
	/// missing, appends it to the room string and returns its 0-based position. In any other case
	/// it returns 26.
	/// </summary>
	static int GetACollectionNo(string roomName)
	{
		string collectedItems = "z";
		// 26 is the value returned when no letter is added; SetACollectionItem rejects any value
		// of 25 or more.
		int itemNo = 26;
		int currentCityIndex = ScrollSystem4LevelUnlock.GetRoomIndex (roomName );
		char newCharAdded ='-';

		string possibleLettersFromCI ; // items to be collected
		int possibleLettersFromCILength ; // items to be collected
		int randNoFromPLCL;

		// Every case repeats the same steps on its own room field; only rooms 1 to 3 print a
		// message when full.
		switch (currentCityIndex + 1) {
		case 1:
				collectedItems = MasterDataSaver.room1Collections;
			if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					// For example, room string "ab" leaves 22 letters "cdefghijklnopqrstuvwxy"; a
					// draw of 0 gives 'c', so the method returns 2.
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					 newCharAdded = possibleLettersFromCI[randNoFromPLCL];
					MasterDataSaver.room1Collections += newCharAdded.ToString();
					itemNo = newCharAdded - 'a';
			}
			else 
			{
				print ("You have colleted all Collection items------------------------congratulation----"+roomName);
			}
				break;
		case 2:
				collectedItems = MasterDataSaver.room2Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room2Collections += newCharAdded.ToString ();
					itemNo = newCharAdded - 'a';
				} else 
				{
					print ("You have colleted all Collection items------------------------congratulation----"+roomName);

				}
				break;
		case 3:
				collectedItems = MasterDataSaver.room3Collections;

			if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI[randNoFromPLCL];
					MasterDataSaver.room3Collections += newCharAdded.ToString();
				itemNo = newCharAdded - 'a';
			} 
			else 
			{
				print ("You have colleted all Collection items------------------------congratulation----"+roomName);
					
				
			}
				break;
		case 4:
				collectedItems = MasterDataSaver.room4Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					 newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room4Collections += newCharAdded.ToString ();
					itemNo = newCharAdded - 'a';
				}
				break;
		case 5:
				collectedItems = MasterDataSaver.room5Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room5Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				
				}
				break;
		case 6:
				collectedItems = MasterDataSaver.room6Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room6Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		case 7:
				collectedItems = MasterDataSaver.room7Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					 newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room7Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		case 8:
				collectedItems = MasterDataSaver.room8Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					 newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room8Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		case 9:
				collectedItems = MasterDataSaver.room9Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room9Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		case 10:
				collectedItems = MasterDataSaver.room10Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room10Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		case 11:
				collectedItems = MasterDataSaver.room11Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room11Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		case 12:
				collectedItems = MasterDataSaver.room12Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room12Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		case 13:
				collectedItems = MasterDataSaver.room13Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room13Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		case 14:
				collectedItems = MasterDataSaver.room14Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room14Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		case 15:
				collectedItems = MasterDataSaver.room15Collections;
				if (collectedItems.Length < totalCollItemsPerRoom) {
					possibleLettersFromCI = Get2havCollItem(collectedItems );
					possibleLettersFromCILength = possibleLettersFromCI.Length;
					randNoFromPLCL = Random.Range(0,possibleLettersFromCILength);
					 newCharAdded = possibleLettersFromCI [randNoFromPLCL];
					MasterDataSaver.room15Collections += newCharAdded.ToString ();
				itemNo = newCharAdded - 'a';
				}
				break;
		
			default:
				break;
		}
		return itemNo;

	}

	/// <summary>
	/// Starts from the 24-letter pool, which has no 'm', and removes each letter of collectedStr
	/// once. Letters not in the pool, and repeats of a letter already removed, change nothing, so
	/// "aca" leaves 22 letters.
	/// </summary>
	static string Get2havCollItem(string collectedStr)
	{
		string possibleToBeCollected = "abcdefghijklnopqrstuvwxy";
		for (int i = 0; i < collectedStr.Length; i++) {
			if (possibleToBeCollected.Contains (collectedStr [i].ToString())) {
				int indexToRemove = possibleToBeCollected.IndexOf (collectedStr [i]);
				possibleToBeCollected = possibleToBeCollected.Remove (indexToRemove, 1);
			}
		}
		return possibleToBeCollected;

	}
	/// <summary>
	/// Marks a 5x5 Result board at [itemNo / 5, itemNo % 5] for each letter held, the same column
	/// and row as its grid cell, and returns what CountBingo reports for that board. For example,
	/// 'g' is 6 and marks [1, 1].
	/// </summary>
	int FindBingosInCollection(string roomName)
	{
		string collectedItems = string.Empty;
		int currentCityIndex = ScrollSystem4LevelUnlock.GetRoomIndex (roomName);

		switch (currentCityIndex + 1) {
		case 1:
			collectedItems = MasterDataSaver.room1Collections;
			// Only room 1 returns 0 early when it holds fewer than 4 letters; the other rooms
			// always build a board.
			if (collectedItems.Length < 4) {
				return  0;
			}
			break;
		case 2:
			collectedItems = MasterDataSaver.room2Collections ;
			break;
		case 3:
			collectedItems = MasterDataSaver.room3Collections ;
			break;
		case 4:
			collectedItems = MasterDataSaver.room4Collections ;
			break;
		case 5:
			collectedItems = MasterDataSaver.room5Collections ;
			break;
		case 6:
			collectedItems = MasterDataSaver.room6Collections ;
			break;
		case 7:
			collectedItems = MasterDataSaver.room7Collections ;
			break;
		case 8:
			collectedItems = MasterDataSaver.room8Collections ;
			break;
		case 9:
			collectedItems = MasterDataSaver.room9Collections ;
			break;
		case 10:
			collectedItems = MasterDataSaver.room10Collections ;
			break;
		case 11:
			collectedItems = MasterDataSaver.room11Collections ;
			break;
		case 12:
			collectedItems = MasterDataSaver.room12Collections ;
			break;
		case 13:
			collectedItems = MasterDataSaver.room13Collections ;
			break;
		case 14:
			collectedItems = MasterDataSaver.room14Collections ;
			break;
		case 15:
			collectedItems = MasterDataSaver.room15Collections ;
			break;

		}

		Result resultItemData = new Result (); 
		resultItemData.ResetResultBoard();
		int itemNo;

		for (int i = 0; i <collectedItems.Length; i++) {
			itemNo = collectedItems[i] - 'a';
			resultItemData.items [Mathf.FloorToInt(itemNo/5), itemNo % 5]= true;
		}
		int bingoCount =resultItemData.CountBingo ();
		print ("---------------------------You have "+bingoCount +" bingo pattern completes in "+ roomName+" ");
		return bingoCount;
	
	}

}
