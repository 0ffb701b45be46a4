/*
 * Downloads dialogue text once from a server, keeps it as numbered lines, and shows a line on
 * demand in a new panel under the main canvas. A persistent singleton runs Start, which builds the
 * URL from Application.productName and starts GetData. When the download succeeds, processData
 * fills storyLine, which showDialoguePanelFromServerPhpLine reads by index, so lines must be
 * requested only after the download finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class storyDataHandler : MonoBehaviour
{

	/// <summary>
	/// Holds at most 100 lines; slots that receive no line stay null.
	/// </summary>
	string[] storyLine = new string[100];

	public static storyDataHandler univesalStoryHandlerObj = null;

	void destroyGameobjectWIthAllChilds(GameObject gameObject){
		foreach(Transform child in gameObject.transform){
			print("detroying ---> "+child.gameObject.name);
			Destroy(child.gameObject);
		}
		Destroy(gameObject);
	}

	void Awake(){
		if(univesalStoryHandlerObj!=null){
			destroyGameobjectWIthAllChilds(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		univesalStoryHandlerObj = gameObject.GetComponent<storyDataHandler>();
	}

	public GameObject dialoguePanel1;
	public string storyServerAddress = "http://www.story-dialogues.example/";

	public static string data;
	public static bool isProcessingDone;

	void Start()
	{
		string storyUrl = storyServerAddress + "StoryDialogues.php?&appName="+Application.productName;
		print(storyUrl);
		StartCoroutine(GetData(storyUrl));
	}
	
	public IEnumerator GetData (string getter_url)
	{
		WWW www = new WWW (getter_url);
		yield return www;
		
		if (www.error != null) 
		{
			print("There was an error getting the high score: " + www.error);
			// On failure, data holds the error message and storyLine is left unchanged.
			data = www.error;
		}
		else {
			data = www.text;
			processData(data);
		}
	}

	void processData(string data){

		string tempStr = data;
		int indexOFEnter;
		string tempStr2;
		int cou=0;
		
		// Each pass takes text up to the next '\n' into one slot. For "a\nb", pass one stores "a"
		// and leaves "b"; pass two finds no newline, stores "b" and leaves "", so cou ends at 2.
		// Lines past the 100th are dropped, and a '\r' before each '\n' stays on its line.
		while (!string.IsNullOrEmpty(tempStr) && cou < storyLine.Length)
		{
			indexOFEnter = tempStr.IndexOf('\n');
			if (indexOFEnter < 0)
				indexOFEnter = tempStr.Length;
			tempStr2 = tempStr.Substring(0,indexOFEnter);
			storyLine[cou]=tempStr2;
			tempStr = indexOFEnter < tempStr.Length ? tempStr.Substring(indexOFEnter+1) : "";
			cou++;
		}
	
		for(int i=0;i<storyLine.Length;i++){

			if(storyLine[i] != null)
				print(storyLine[i]);
		}
	}
	

	public void hideThePanel(){
	
	}

	/// <summary>
	/// The index is not range-checked: 0-99 is valid, an unfilled slot shows null text, and any
	/// other index throws.
	/// </summary>
	public void showDialoguePanelFromServerPhpLine(int indexOfServerLine){


		showADialoguePanel(dialoguePanel1, storyLine[indexOfServerLine]);
		
	}

	public void showDialogueWithThisLine(string line2Show){
		showADialoguePanel(dialoguePanel1, line2Show);
		
	}



	public void showADialoguePanel(GameObject dialoguePanelPrefab,string line2Show){
		
		GameObject dialPan = (GameObject)Instantiate(dialoguePanelPrefab, new Vector3(0,0,0), Quaternion.identity);
		Text[] tempTextChildArray = dialPan.GetComponentsInChildren<Text>();

		// The line goes into the first Text found in the prefab's hierarchy, so the prefab needs
		// at least one Text.
		tempTextChildArray[0].text = line2Show;

		GameObject[] tempCanGameObjArray = GameObject.FindGameObjectsWithTag("canvasMain");
		// With no object tagged "canvasMain", the panel stays at the scene root. Passing false to
		// SetParent keeps the prefab's local layout.
		if(tempCanGameObjArray.Length > 0){
			GameObject tempCanGameObj = tempCanGameObjArray[0];
			dialPan.transform.SetParent(tempCanGameObj.transform, false);
		}

	}
	
}
