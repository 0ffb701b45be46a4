using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic; //List
using DG.Tweening;

/// <summary>
/// Cycles the sprites loaded for its pattern type onto this object's Image, one frame every
/// timeDelay seconds.
/// </summary>
public class cardPatternShow : MonoBehaviour {

	public WinningPatternType winPatternType;
	private Image cardPreview ;
	private Sprite[] patternSprites;
	public float timeDelay = 0.3f;
	private int currentIndex = -1;
	private Text bingoRemainShower;

	// Use this for initialization
	void Start () {
		cardPreview = gameObject.GetComponent<Image>();
		LoadWinPatternsFromResource();
		StartPatternSequence ();
	}

	void OnEnable()
	{
		StartPatternSequence ();
	}
	
	 public void StartPatternSequence()
	{
		StopAllCoroutines ();
		StartCoroutine (ShowNextPattern());
	}

	/// <summary>
	/// Each run waits, shows the next frame and starts a fresh copy of itself, so one loop runs
	/// until the object is disabled; StartPatternSequence stops the running loop before it starts
	/// a new one.
	/// </summary>
	IEnumerator ShowNextPattern() {
		yield return new WaitForSeconds(timeDelay);
		if (patternSprites == null)
			yield break;
		currentIndex++;
		// Wraps to the first sprite, so with 4 sprites the index goes 0,1,2,3,0.
		if (currentIndex >= patternSprites.Length) {
			currentIndex = 0;
		}
		cardPreview.sprite = patternSprites[currentIndex];
		StartCoroutine (ShowNextPattern ());
	}

	

	public void LoadWinPatternsFromResource() {
		switch (winPatternType) {
			
		case WinningPatternType.Horizontal:
			//pattern sprite loading
			patternSprites = Resources.LoadAll<Sprite>("Card_Patterns/horizontal");
			break;
		case WinningPatternType.Vertical:
			//winning pattern Vertical
			patternSprites = Resources.LoadAll<Sprite>("Card_Patterns/vertical/");
			break;
		case WinningPatternType.DiagoCorner:
			//winning pattern diagoCorner
			patternSprites = Resources.LoadAll<Sprite>("Card_Patterns/diagoCorner");
			break;
		case WinningPatternType.other:
			//winning pattern other
			patternSprites = Resources.LoadAll<Sprite>("Card_Patterns/others");
			break;
			
		// None leaves patternSprites unset, and the sequence then ends without showing a frame.
		case WinningPatternType.None:
			
			//winning pattern None
			break;
		}
	}
}
