/*
 * Runs the powerup bar shared by all cards in a round and keeps the player's powerup inventory.
 * Proper daubs reported by the cards fill the bar in four steps. When the bar is full, the active
 * powerup can be consumed: it is applied to every card found by tag, its count is lowered, the
 * bar's off animation plays and a timed cooldown starts on the slider. When the cooldown ends, the
 * next active powerup is drawn from a session-wide random bag built from the inventory. Inventory
 * counts are static and are loaded from and written back to MasterDataSaver, and bags persisted in
 * PlayerPrefs decide which powerup a chest or purchase adds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class GamePowerupManager : MonoBehaviour 
{
	/// <summary>
	/// Created in Awake and reached statically by every card to record daubs, payouts and bingos,
	/// so it must exist before any card daubs.
	/// </summary>
	public static SummaryManager summaryManager;
	public static int doubleXp;
	
	/// <summary>
	/// True while the bar is full and waiting to be consumed; further daubs are ignored until
	/// ActivateAPowerup clears it.
	/// </summary>
	private bool isActivePowerupBar;
	/// <summary>
	/// Guards the gem-paid fill so it cannot be bought twice while its coroutine runs.
	/// </summary>
	private bool isCompletingPowerupBar;
	private int powerupCompletion;
	private PowerUp activePowerup;

	[Header("Powerup Icons")]
	public Sprite PowerUpSprite4CoinBoost;
	public Sprite PowerUpSprite4TreasureChest;
	public Sprite PowerUpSprite4SingleAndDoubleDaub;
	public Sprite PowerUpSprite4InstantBingo;
	public Sprite PowerUpSprite4Key;

	public Sprite placeHolder;
	public Sprite CoinBoostIcon;
	public Sprite TresureBoostIcon;
	public Sprite SingleBoostIcon;
	public Sprite doubleBoostIcon;

	/// <summary>
	/// The number of daubs needed to fill the bar; IncreasePwrupBar lights one of the four bar
	/// parts for each.
	/// </summary>
	private int nPowerupBarDivision=4;
	[Header("Powerup Bar")]
	public Button BarPowerupCunsumtionBtn;
	public Image powerupImage;
	public Image flashingStar;

	public Image barPartInit; 
	public Image barPartMid; 
	public Image barPartMid2;
	public Image barPartEnd;
	public Slider slider;
	public Image flushImage;
	public Image effectImage;
	
	public int instantPowerCost=2;
	public float coolDuration = 5;
	public AudioClip acConsumePowerup;

	public GameObject pwrUpPanel;
	public GameObject parentPanel4Tut;





	bool isCooling;
	/// <summary>
	/// The inventory counts are static so the purchase and chest methods can change them without an
	/// instance; SetPowerups overwrites these starting values from MasterDataSaver in Start.
	/// </summary>
	public static int singleDaub=7; 
	public static int doubleDaub=4; 
	public static int instantBingo=7; 
	public static int coinBoost=7; 
	public static int treasureChest=7; 
	List<PowerUp> powerupsList = new List<PowerUp>();

	/// <summary>
	/// A session-wide bag of digit codes for the next active powerup. The leading "0" is a marker
	/// that is never drawn, and the bag is rebuilt only when just the marker is left.
	/// </summary>
	static string powerupActSeq="0";
	float startTime;
	float endTime;
	float curTime;

	GameObject[] goCardCtrl;


	 
	// Use this for initialization
	void Awake () 
	{
		summaryManager=new SummaryManager();
		SummaryManager.isGameOver=false;
	}

	void Start()
	{
		// Counts are loaded first because drawing the first active powerup reads them.
		SetPowerups();
		ResetPowerupBarActivity();
		ActivateAPowerup();
		// The cooldown scales with the ball pace and replaces the inspector value; for example, 2
		// seconds per call gives 5.2 seconds.
		coolDuration = BallMovementManager.durationPerBallCall*2.6f;
	}

	public void IncreasePowerupBarCompletion()
	{
		CheckPowerupActivation();
	}

	void CheckPowerupActivation()
	{
		if(!isActivePowerupBar)
		{
			// The part lit is chosen by the count before it is incremented, so daubs 1 to 4 light
			// parts 0 to 3.
			IncreasePwrupBar(powerupCompletion);


			powerupCompletion++;
			if(powerupCompletion>=nPowerupBarDivision)
			{
				isActivePowerupBar=true;
				ActivatePowerupBarActivity();
				//if auto bot is on
				if(simulatorScript.isSimulating)
				{
					ConsumePowerup();
				}
			}	
		}
	}

	public void InstantPowerupCompletion()
	{
		bool isConsume=false;
		if(!isActivePowerupBar && !isCompletingPowerupBar)
		{
			// The gems are taken up front. With too few gems, the in-app purchase panel found
			// under this object is opened and loaded instead.
			if(MasterDataSaver.nGems>=instantPowerCost)
			{
				isConsume=true;
				MasterDataSaver.nGems-=instantPowerCost;
			}
			else
			{
				this.gameObject.GetComponentInChildren<BallMovementManager>().iappanel.SetActive(true);
				this.gameObject.GetComponentInChildren<BallMovementManager>().iappanel.GetComponentInChildren<InAppPurchaseManager>().loadgemInfo();
			}

		}

		if(isConsume)
		{
			isCompletingPowerupBar=true;
			StartCoroutine(CompletePowerBar(powerupCompletion));
			SummaryManager.nInstantPowerUsed++;
		}

	}

	IEnumerator CompletePowerBar(int powerComp)
	{
		// Loops from the current count up to four inclusive. Starting from 1, it makes four calls:
		// the third fills the bar and the fourth is ignored because the bar is already active.
		for(int i=powerComp;i<=nPowerupBarDivision;i++)
		{
			IncreasePowerupBarCompletion();
			yield return new WaitForSeconds(0.1f);
		}
		isCompletingPowerupBar=false;
	}

	void ActivateAPowerup()
	{
		isActivePowerupBar=false;
		powerupCompletion=0;
		activePowerup=GetAPowerup();
		SetPowerupImage(activePowerup);
		
	}

	/// <summary>
	/// DoubleXp lowers its count without counting a usage, and Key has no case, so it changes
	/// nothing.
	/// </summary>
	public void DecreasePowerup(PowerUp powerup)
	{
		switch (powerup) 
		{
		case PowerUp.SingleDaub:
			singleDaub--;
			summaryManager.IncreasePowerupUsage();
			break;
		case PowerUp.DoubleXp:
			doubleXp--;
			break;
		case PowerUp.CoinBoost:
			coinBoost--;
			summaryManager.IncreasePowerupUsage();
			break;
		case PowerUp.TreasureChest:
			treasureChest--;
			summaryManager.IncreasePowerupUsage();
			break;
		case PowerUp.DoubleDaub:
			doubleDaub--;
			summaryManager.IncreasePowerupUsage();
			break;
		case PowerUp.InstantBingo:
			instantBingo--;
			summaryManager.IncreasePowerupUsage();
			break;
		}
	}

	public static int GetTotalPowerups()
	{
		return singleDaub+doubleDaub+treasureChest+coinBoost+instantBingo;
	}

	static int GetChestOpeningPowerup()
	{
		// The bag string starts with a "0" marker. Draws start at index 1, so the marker stays and
		// an exhausted bag reads as "0" and is refilled.
		string list="0";

		if(PlayerPrefs.HasKey("chestOpeningPowerupList"))
		{
			list=PlayerPrefs.GetString("chestOpeningPowerupList","0");
		}

		if(list=="0")
		    list+="1123334445";

		// Random.Range with ints excludes the upper bound, so any index from 1 to the last can be
		// drawn. The shortened bag is saved at once, so draws carry over between sessions.
		int nextIndex=UnityEngine.Random.Range(1,list.Length);
		char selectedChar= list[nextIndex];

		list=list.Remove(nextIndex,1);

		PlayerPrefs.SetString("chestOpeningPowerupList",list);

		// The character '0' has code 48, so a digit character minus 48 gives its value; for
		// example, '3' gives 3.
		return selectedChar-48; //it converting char to int
	}

	public static void AddAPowerupByOpeningTreasureChest()
	{
		int rndPowerup=GetChestOpeningPowerup();
		switch (rndPowerup) 
		{
		case 1:
			singleDaub++;
			break;
		case 2:
			doubleDaub++;
			break;
		case 3:
			treasureChest++;
			break;
		case 4:
			coinBoost++;
			break;
		case 5:
			instantBingo++;
			break;
		}
	}

	/// <summary>
	/// Uses the same drawing scheme as the chest bag but under its own key, so purchases and chests
	/// draw from separate bags.
	/// </summary>
	static int GetPurchasingPowerup()
	{
		string list="0";
		if(PlayerPrefs.HasKey("PurchasingPowerupList"))
		{
			list=PlayerPrefs.GetString("PurchasingPowerupList","0");
		}

		if(list=="0")
			list+="1123334445";

		int nextIndex=UnityEngine.Random.Range(1,list.Length);
		char selectedChar= list[nextIndex];

		list=list.Remove(nextIndex,1);

		PlayerPrefs.SetString("PurchasingPowerupList",list);

		return selectedChar-48; //it converting char to int
	}

	public static void AddAPowerupByPurchasing(int number)
	{
		for (int i = 0; i < number; i++) 
		{
			int rndPowerup=GetPurchasingPowerup();
			switch (rndPowerup) 
			{
			case 1:
				singleDaub++;
				break;
			case 2:
				doubleDaub++;
				break;
			case 3:
				treasureChest++;
				break;
			case 4:
				coinBoost++;
				break;
			case 5:
				instantBingo++;
				break;
			}
		}
		// Purchased powerups are written back to MasterDataSaver, including the new total.
		UpdatePowerupData();
	}

	static int GetActivePowerupAsInt()
	{
		if (powerupActSeq=="0")
		{
			// More than five in stock puts two entries in the bag, so plentiful powerups come up
			// more often. For example, singleDaub 7, doubleDaub 4, coinBoost 3 and nothing else
			// gives "01124".
			if(singleDaub > 5)
				powerupActSeq+="11";
			else if(singleDaub > 0)
				powerupActSeq+="1";
			if(doubleDaub >0)
				powerupActSeq+="2";
			if(treasureChest > 5)
				powerupActSeq+="33";
			else if(treasureChest >0)
				powerupActSeq+="3";
			if(coinBoost > 5)
				powerupActSeq+="44";
			else if(coinBoost >0)
				powerupActSeq+="4";
			if(instantBingo >0)
				powerupActSeq+="5";
		}

		
		int n=0;
		// With an empty inventory, the bag stays "0" and 0 is returned, which GetAPowerup turns
		// into None.
		if(powerupActSeq.Length > 1)
		{
			int nextIndex=UnityEngine.Random.Range(1,powerupActSeq.Length);
			char selectedChar= powerupActSeq[nextIndex];
			
			powerupActSeq=powerupActSeq.Remove(nextIndex,1);
			
			n=selectedChar-48; //it converting char to int
		}

		return n;
	}

	PowerUp GetAPowerup()
	{
		// The tutorial always offers a single daub, matching the fixed tutorial cell (0, 4) that
		// the cards return.
		if(CallListGenerator.isTutorialOn)
		{
			return PowerUp.SingleDaub;
		}

		PowerUp powerup=PowerUp.None;

		int rndPowerup=GetActivePowerupAsInt();
				switch (rndPowerup) 
				{
				case 1:
					powerup=PowerUp.SingleDaub;
					break;
				case 2:
					powerup=PowerUp.DoubleDaub;
					break;
				case 3:
					powerup=PowerUp.TreasureChest;
					break;
				case 4:
					powerup=PowerUp.CoinBoost;
					break;
				case 5:
					powerup=PowerUp.InstantBingo;
					break;
				}
		return powerup;
	}
	
	public static void SetPowerups()
	{
		singleDaub=MasterDataSaver.singleDaub;
		coinBoost=MasterDataSaver.coinBoost;
		treasureChest=MasterDataSaver.treasureChest;
		doubleDaub=MasterDataSaver.doubleDaub;
		instantBingo=MasterDataSaver.instantBingo;
	}
	public static void UpdatePowerupData()
	{
		MasterDataSaver.singleDaub=singleDaub;
		MasterDataSaver.coinBoost=coinBoost;
		MasterDataSaver.treasureChest=treasureChest;
		MasterDataSaver.doubleDaub=doubleDaub;
		MasterDataSaver.instantBingo=instantBingo;
		MasterDataSaver.nPowerUps=GetTotalPowerups();	
	}

	public void ConsumePowerup()
	{
		print("active pwrup: "+activePowerup);
		// With None active, consuming does nothing and the bar stays full.
		if(activePowerup != PowerUp.None)
		{
			AudioSource.PlayClipAtPoint(acConsumePowerup,Camera.main.transform.position);

			// Cards are looked up by tag on each use, so every card present at that moment gets
			// the powerup.
			goCardCtrl=GameObject.FindGameObjectsWithTag("CardController");
			for (int i = 0; i < goCardCtrl.Length; i++) 
			{
				goCardCtrl[i].GetComponentInChildren<GamePlay>().cardPowerupManagerInst.SetAPowerup(activePowerup);
			}
			DecreasePowerup(activePowerup);
			StartCoroutine(Deactive());
			StartCooling();
		}
	}

	void IncreaseSlider()
	{
		Debug.Log(slider.value);
		// Each step adds a quarter of maxValue. After a cooldown, maxValue equals coolDuration, so
		// each step is then a quarter of that.
		slider.value += slider.maxValue/nPowerupBarDivision;
		Debug.Log(slider.value);
	}


	void IncreasePwrupBar(int pwrupCompletion)
	{
		switch (pwrupCompletion) {
		case 0:
			barPartInit.gameObject.SetActive(true);
			IncreaseSlider();
			break;
		case 1:
			barPartMid.gameObject.SetActive(true);
			IncreaseSlider();
			break;
		case 2:
			barPartMid2.gameObject.SetActive(true);
			IncreaseSlider();
			break;
		case 3:
			barPartEnd.gameObject.SetActive(true);
			IncreaseSlider();
			break;
		}
	}

	void SetPowerupImage(PowerUp powerup)
	{
		switch (powerup) {
		case PowerUp.CoinBoost:
			powerupImage.sprite = CoinBoostIcon; 
			break;
		case PowerUp.TreasureChest:
			powerupImage.sprite = TresureBoostIcon;
			break;
		case PowerUp.SingleDaub:
			powerupImage.sprite = SingleBoostIcon;
			break;
		case PowerUp.DoubleDaub:
			powerupImage.sprite = doubleBoostIcon;
			break;
		case PowerUp.InstantBingo:
			powerupImage.sprite = PowerUpSprite4InstantBingo;
			break;
		default:
			powerupImage.sprite = placeHolder;
			break;
		}
	}

	void ActivatePowerupBarActivity()
	{
		BarPowerupCunsumtionBtn.gameObject.SetActive(true);
		flashingStar.GetComponent<pwrupStarAnimationScript>().startFlashing();
	}

	void ResetPowerupBarActivity()
	{
		BarPowerupCunsumtionBtn.gameObject.SetActive(false);
		flashingStar.GetComponent<pwrupStarAnimationScript>().stopFlashing();
		barPartInit.gameObject.SetActive(false);
		barPartMid.gameObject.SetActive(false);
		barPartMid2.gameObject.SetActive(false);
		barPartEnd.gameObject.SetActive(false);
		slider.value = 0;

	}

	IEnumerator Deactive()
	{
		// Bar parts switch off in reverse fill order, 0.4 seconds apart, so each off animation
		// plays before its object is hidden.
		BarPowerupCunsumtionBtn.gameObject.SetActive (false);
		flashingStar.GetComponent<pwrupStarAnimationScript>().stopFlashing();
		barPartEnd.GetComponent<Animator> ().SetTrigger ("off");
		yield return new WaitForSeconds (0.4f);
		barPartEnd.gameObject.SetActive(false);
		barPartMid2.GetComponent<Animator> ().SetTrigger ("off");
		yield return new WaitForSeconds (0.4f);
		barPartMid2.gameObject.SetActive(false);
		barPartMid.GetComponent<Animator> ().SetTrigger ("off");
		yield return new WaitForSeconds (0.4f);
		barPartMid.gameObject.SetActive(false);
		barPartInit.GetComponent<Animator> ().SetTrigger ("off");
		yield return new WaitForSeconds (0.4f);
		barPartInit.gameObject.SetActive(false);
		yield return new WaitForSeconds (0.4f);
		flushImage.gameObject.SetActive(false);
		yield return new WaitForSeconds (0.4f);
		effectImage.gameObject.SetActive(false);
	}

	void StartCooling()
	{
		slider.gameObject.SetActive (true);
		// The slider now shows the time left: it starts at coolDuration and Update lowers it
		// toward zero.
		slider.maxValue = coolDuration;
		slider.value = coolDuration;
		startTime = curTime = Time.time;
		endTime = startTime + coolDuration;
		isCooling = true;
		powerupImage.sprite = placeHolder;

	}
	
	void StopCooling()
	{
		isCooling = false;
		slider.value = 0;
		ActivateAPowerup();
	}

	void Update()
	{
		if(isCooling)
		{
			// Once less than 0.05 seconds remain, StopCooling zeroes the slider and
			// ActivateAPowerup draws the next powerup with an empty bar.
			float timeLeft = endTime - Time.time;
			slider.value = timeLeft;
			if(timeLeft <0.05)
			{
				StopCooling();
			}
		}
	}

	


}
