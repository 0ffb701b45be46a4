/*
 * Counts down whole seconds from startingNumber since StartCountDown, showing "00:03" after 2 of 5
 * seconds, and deactivates its GameObject at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class countDownTimer4LoserPanel : MonoBehaviour {
	private int seconds,startTime,playTime;
	public int startingNumber = 5;
	public Text countDownTxt;

	public void StartCountDown()
	{
		countDownTxt.text = string.Empty;
		startTime = (int)Time.time;
	}
		

		void Update()
		{
			playTime = (int)(Time.time - startTime);
			seconds = playTime % 60;
			int countDownNumber = startingNumber - seconds;

			if (countDownNumber > 0) {
				countDownTxt.text = "00:0" + countDownNumber.ToString ();
			} else {
				gameObject.SetActive(false);
			}
		}
	}
