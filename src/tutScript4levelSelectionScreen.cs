using UnityEngine;
using UnityEngine.UI;

public class tutScript4levelSelectionScreen : MonoBehaviour {


	public Button playBtn;
	public GameObject playBtnIndicationArrow;
	public Text playBtnIndText;

	public Button levelBtn;
	public Button leftArrow;
	public Button rightArrow;
	public GameObject levelBtnIndicationArrow;
	public Text levelIndicationText;

	// Use this for initialization
	void Start () {
		// The play button, arrow and text stay hidden until the level button is clicked.
		ShowPlayActions(false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Hides the level button, its hint arrow and text, and both scroll arrows together, and shows
	/// the play button, its arrow and text.
	/// </summary>
	public void OnClickLevelSelection(){
		ShowLevelSelectionActions(false);
		ShowPlayActions(true);
	}

	public void OnClickPlayBtn(){

	}

	void ShowPlayActions(bool isShow){
		playBtn.gameObject.SetActive(isShow);
		playBtnIndicationArrow.SetActive(isShow);
		playBtnIndText.gameObject.SetActive(isShow);
	}

	void ShowLevelSelectionActions(bool isShow){
		levelBtn.gameObject.SetActive(isShow);

		levelBtnIndicationArrow.SetActive(isShow);
		levelIndicationText.gameObject.SetActive(isShow);

		leftArrow.gameObject.SetActive(isShow);
		rightArrow.gameObject.SetActive(isShow);
	}
}
