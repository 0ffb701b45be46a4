/*
 * Controls an hourly ticket bonus. On start, it compares the saved collection time with the
 * current time and either shows the bonus panel or runs a minutes-and-seconds countdown to it. The
 * countdown ticks in Update, taking off one minute per 60 seconds of game time, and opens the
 * panel when the minutes run out. Collecting adds the bonus to the ticket count, saves the current
 * time and restarts a full countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class HourlyBonus : MonoBehaviour 
{
	public GameObject 	bonusPanel;
	public Button 		bonusBtn;
	public Text 		ShowTimerText;
	public Text 		hourlyBonusText;
	public Text 		collectionBonusText;
	public Text 		totalBonusText;
	int 				hourlyBonus;
	int 				collBonus;
	int 				totalBonus;

	public AudioClip clip;
	public float countDownDuration = 3600;

	bool isPrev;
	bool isCoutDownRunning;
	bool isHourlyBonusActive;
	float secCountStart;
	float secCountEnd;
	static float minRemaining;
	static float secRemaining;
	string hourStr 			= "00";
	string minStr			= "00";


	// Use this for initialization
	void Start () 
	{
		if(CanActivateBonusNow())
		{
			SetupBonus();
			print("Bonus Stop countDown. Hourly bonus is Active now");
			StopCountDown();
		}
		else
		{
			print("Bonus Start countDown....");
			// isPrev tells StartCountDown to keep the remaining time computed from the saved time
			// instead of the full countDownDuration.
			isPrev = true;
			StartCountDown();
		}
	}

	void SetupBonus()
	{
		// The bonus is five tickets plus two per completed room; for example, three rooms give 5 +
		// 6 = 11.
		int bonusPerRoom		=2;
		int nCollectedRooms 	=collectionPopUpScript.CompletedRooms();
		hourlyBonus				= 5;
		collBonus				= bonusPerRoom*nCollectedRooms;
		totalBonus				= hourlyBonus+collBonus;
		if(hourlyBonusText)
		{
		hourlyBonusText.text	= hourlyBonus.ToString();
		}
		if(collectionBonusText)
		{
		collectionBonusText.text= collBonus.ToString();
		}
		if(totalBonusText)
		{
		totalBonusText.text		= totalBonus.ToString();
		}
	}

	bool CanActivateBonusNow()
	{
		string strDate =MasterDataSaver.bonusConsumeDateTimeAsStr;
		// The saved time is parsed with the invariant culture, as written by Convert.ToString when
		// the bonus is collected, so a change of the device's region still reads it.
		System.DateTime oldDate = System.Convert.ToDateTime(strDate, System.Globalization.CultureInfo.InvariantCulture);
		System.DateTime newDate = System.DateTime.Now;
		
		System.TimeSpan difference = newDate - oldDate;
		if (difference.TotalMinutes >= 60)
		{
			return true;
		}
		// The remaining time is 59 minus each elapsed part; for example, 630 seconds elapsed gives
		// 49 minutes and 29 seconds.
		int remain = (int)difference.TotalSeconds;
		if(remain > countDownDuration) 
		{
			return true;
		}
		minRemaining = Mathf.FloorToInt (remain/60);
		minRemaining = 59 - minRemaining;
		secRemaining = remain%60;
		secRemaining = 59 - secRemaining;
		return false;
	}
	
	public void ConsumeHourlyBonus()
	{
		try{
		// Listeners are removed first so the one added on each activation does not pile up and
		// fire more than once.
		bonusBtn.onClick.RemoveAllListeners();
		bonusPanel.SetActive(false);
		StartCountDown();
		MasterDataSaver.nBingoTickets    +=totalBonus;
		MasterDataSaver.bonusConsumeDateTimeAsStr = System.Convert.ToString(System.DateTime.Now, System.Globalization.CultureInfo.InvariantCulture);
		MasterDataSaver.saveDataToPlayerPref();
		Debug.Log("saving......");
		masterSdkClass.univesalMasterObj.OnBtnPressEvent("Event_OnDailybonusBtn_Press_2design", totalBonus.ToString());
		}catch(System.Exception ex){
			Debug.Log(ex.Message);
		}
	}
	
	void ActivateHourlyBonus()
	{
		try{
		ShowTimerText.text = "00:00:00";
		bonusPanel.SetActive(true);
		SoundManager.Instance.PlayAudioSfx(clip);
		UnityEngine.Events.UnityAction onClickAction = delegate 
		{
			ConsumeHourlyBonus();
		};
		bonusBtn.onClick.AddListener(onClickAction);
		}catch(System.Exception ex){
			Debug.Log(ex.Message);
		}
	}

	void Update()
	{
		if(isCoutDownRunning)
		{
			ShowTimerText.text = "00:"+minStr+":"+Mathf.FloorToInt(secRemaining);
			// Seconds are measured against secCountEnd, and when they pass zero a minute is taken
			// off and another 60 seconds start.
			secRemaining = secCountEnd - Time.time;
			if(secRemaining < 0)
			{
				OnMinutePass ();
			}

		}
	}

	void OnMinutePass()
	{
		minRemaining--;
		// Below zero minutes, the bonus is set up and the panel shown, and the lines after this
		// still run.
		if(minRemaining <0) 
		{
			SetupBonus();
			StopCountDown();
		}
			
		if(minRemaining < 10)
			minStr = "0"+minRemaining;
		else
			minStr = minRemaining.ToString();
		
		
		secCountEnd = Time.time +60;
	}

	void StartCountDown()
	{
		if(isPrev) 
		{
			isPrev = false;
		} 
		else 
		{
			// A fresh countdown splits countDownDuration into minutes and seconds; for example,
			// 3600 seconds gives 60 minutes and 0 seconds.
			minRemaining = (int)(countDownDuration/60);
			secRemaining = (int)countDownDuration%60;
		}

		if(minRemaining < 10)
			minStr = "0"+minRemaining;
		else
			minStr = minRemaining.ToString();

		secCountEnd 		= Time.time + secRemaining;
		isCoutDownRunning	= true;
	}

	void StopCountDown()
	{
		isCoutDownRunning = false;
		ActivateHourlyBonus();
	}

	public void AddExtraGems()
	{
		MasterDataSaver.nGems  += 10;
	}
	
	
}
