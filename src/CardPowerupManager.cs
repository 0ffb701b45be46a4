/*
 * Keeps a 5 by 5 grid of bonus codes for one bingo card and places, shows and pays out powerups on
 * it. Cells are addressed both as (x, y) and as a flat index x*5+y. Two pools of flat indexes
 * track the cells still free for a bonus and the cells not yet daubed, and each random pick
 * removes its index from the pool. Start1 resets the grid and pools and then seeds five starting
 * powerups. Every daub, whether by the player or by a powerup, runs through ProperDaubHappen,
 * which records it and pays out any coin, chest, key or instant-bingo bonus in that cell to the
 * summary shared through GamePowerupManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardPowerupManager : MonoBehaviour
{
	public GamePowerupManager gamePowerupManager;
	public GamePlay manageOnBoardButton;
	public bool isCardBingoed =false;
	string name1;
	[SerializeField]
	/*
		-1:Sealed
		 0:nonBonus
		 1:PowerUp.SingleDaub
		 2:PowerUp.DoubleXp,
		 3:PowerUp.CoinBoost,
		 4:PowerUp.TreasureChest,
		 5:PowerUp.DoubleDaub,
		 6:PowerUp.InstantBingo,
		 7:PowerUp.Key
	 */
	private int[,] BonusSpaces=new int[5,5];

	/// <summary>
	/// Flat indexes of cells that may still receive a bonus; for example, index 13 is row 2, column
	/// 3. Index 12, the sealed centre, is left out on reset.
	/// </summary>
	private List<int> _nonBonusPosList	=new List<int>();
	/// <summary>
	/// Flat indexes of cells not yet daubed. The daub powerups draw from this pool, and every
	/// ProperDaubHappen shrinks it.
	/// </summary>
	private List<int>_nonDaubedList		=new List<int>();

	void Awake()
	{
	}

	public void Start1()
	{
		// The reset must come first, because placement draws from the pools and only writes into
		// cells whose code is 0.
		ResetPowerup();
		SetInitialPowerups();
	}

	IEnumerator SetInitPwr()
	{
		yield return new WaitForSeconds(1);
		SetInitialPowerups();
	}

	public void ConsumeBonusByDaub(int x,int y)
	{
		// Once daubed, a plain cell becomes -1 and leaves the bonus pool, so no later powerup
		// lands on an already daubed cell.
		if(BonusSpaces[x,y]==0)
		{
			BonusSpaces[x,y]=-1;
			_nonBonusPosList.Remove((x*5)+y);
			return;
		}
		switch (BonusSpaces[x,y]) 
		{
		case 3:
				GamePowerupManager.summaryManager.IncreaseCoins();
				break;
		case 4:GamePowerupManager.summaryManager.IncreaseTreasure();
			break;
		case 7://key
			GamePowerupManager.summaryManager.IncreaseKey();
			break;
		// Daubing an instant-bingo cell marks this card bingoed in the summary and notifies the
		// board; codes 1, 2 and 5 pay nothing here.
		case 6:
			CardBingoed(1);//InstantBingo
			manageOnBoardButton.onBingo();
			break;
		default:
			break;
		}
	}

	public void SetBonusSpaceSealed(int x,int y)
	{
		if(BonusSpaces[x,y]==0)
			BonusSpaces[x,y]=-1; //For sealing spaces[2][2]
	}

	public void SetBonusAtPosition(PowerUp powerup,Position position)
	{
		int x=position.x;
		int y=position.y;

		// Only an empty cell takes a powerup, so the sealed centre, daubed cells and cells already
		// holding a bonus keep their code.
		if(BonusSpaces[x,y]==0) //For sealing spaces[2][2]
		{
			switch (powerup) 
			{
			case PowerUp.SingleDaub:
				BonusSpaces[x,y]=1;
				break;
			case PowerUp.DoubleXp:
				BonusSpaces[x,y]=2;
				break;
			case PowerUp.CoinBoost:
				BonusSpaces[x,y]=3;
				break;
			case PowerUp.TreasureChest:
				BonusSpaces[x,y]=4;
				break;
			case PowerUp.DoubleDaub:
				BonusSpaces[x,y]=5;
				break;
			case PowerUp.InstantBingo:
				BonusSpaces[x,y]=6;
				break;
			case PowerUp.Key:
				BonusSpaces[x,y]=7;
				break;
			}	
		}
	}

	public PowerUp GetPowerupAtPosition(int row,int col)
	{
		PowerUp powerup = PowerUp.None;
		// Code 2 and the codes -1 and 0 all map to None.
		switch (BonusSpaces[row,col]) 
		{
		case 1:
			powerup = PowerUp.SingleDaub;
			break;
		case 3:
			powerup = PowerUp.CoinBoost;
			break;
		case 4:
			powerup = PowerUp.TreasureChest;
			break;
		case 5:
			powerup = PowerUp.DoubleDaub;
			break;
		case 7:
			powerup = PowerUp.Key;
			break;
		case 6:
			powerup = PowerUp.InstantBingo;
			break;
		default:
			break;
		}
		return powerup;
	}

	public Position GetAPositionToAddPowerup()
	{
		Position position=new Position();
		// In the tutorial, the cell (0, 4) is returned every time and the pool is left untouched.
		if(CallListGenerator.isTutorialOn)
		{
			position.x=0;
			position.y=4;
			return position;
		}
		bool posFound=false;
		while(!posFound)
		{
			//get a random position and delete it from list
			int rand=Random.Range(0,_nonBonusPosList.Count);
			int pos=_nonBonusPosList[rand];
			_nonBonusPosList.RemoveAt(rand);

			// This converts the index to a cell; for example, 17 gives x = 3, y = 2. A drawn index
			// is gone from the pool even when its cell is rejected, so each try shrinks the pool.
			int x=pos/5;
			int y=pos%5;

			//if that is not sealed position,set it
			if(BonusSpaces[x,y]==0)
			{
				position.x=x;
				position.y=y;
				posFound=true;
			}
		}
		return position;
	}

	public Position GetAPositionToDaub()
	{
		Position position=new Position();
		if(CallListGenerator.isTutorialOn)
		{
			position.x=0;
			position.y=4;
			return position;
		}
		bool posFound=false;
		while(!posFound)
		{
			//get a random position and delete it from list
			int rand=Random.Range(0,_nonDaubedList.Count);
			int pos=_nonDaubedList[rand];
			_nonDaubedList.RemoveAt(rand);

			int x=pos/5;
			int y=pos%5;

			//if that is not daubed yet,set it
			if(!manageOnBoardButton.resultIns.getValueFromResult(x,y))
			{
				position.x=x;
				position.y=y;
				posFound=true;
			}
		}
		return position;
	}

	public void SetInitialPowerups()
	{
		//initial powerups are only 2 chests & 2 coin boost & 1 key
		List<PowerUp> powerups=new List<PowerUp>();
		powerups.Add(PowerUp.TreasureChest);
		powerups.Add(PowerUp.TreasureChest);
		powerups.Add(PowerUp.Key);
		powerups.Add(PowerUp.CoinBoost);
		powerups.Add(PowerUp.CoinBoost);

		//set these powerups in random position and do the changes in card
		for (int i = 0; i < powerups.Count; i++) 
		{
			PowerUp powerup =powerups[i];
			// Each pick removes its cell from the bonus pool, so the five powerups land on five
			// different cells.
			Position position=GetAPositionToAddPowerup();
			SetBonusAtPosition(powerup,position);

			//Do the changes in card according to the position.whether it will be a powered position or other
			manageOnBoardButton.SetPowerupAtPosition(powerup,position);
		}

	}

	public void SetAPowerup(PowerUp powerup)
	{
		switch (powerup) {
		case PowerUp.SingleDaub:
			if(_nonDaubedList.Count>0)
			{
				// The daub runs before the grid write. For a plain cell, the daub sets the code to
				// -1, so the SetBonusAtPosition after it leaves the grid unchanged and only the
				// board call records the powerup.
				Position position=GetAPositionToDaub();
				ProperDaubHappen(position.x,position.y);
				manageOnBoardButton.SetPowerupAtPosition(powerup,position);
				SetBonusAtPosition(powerup,position);
			}
			break;
		case PowerUp.DoubleXp:
			break;
		case PowerUp.CoinBoost:
			
			// Coin boost and treasure chest each place up to two bonuses. Each placement is
			// guarded by the pool size because the first one may empty the pool; DoubleXp places
			// nothing.
			if(_nonBonusPosList.Count>0)
			{
				Position position=GetAPositionToAddPowerup();
				manageOnBoardButton.SetPowerupAtPosition(powerup,position);
				SetBonusAtPosition(powerup,position);
			}
			if(_nonBonusPosList.Count>0)
			{
				Position position=GetAPositionToAddPowerup();
				manageOnBoardButton.SetPowerupAtPosition(powerup,position);
				SetBonusAtPosition(powerup,position);
			}
			break;
		case PowerUp.TreasureChest:
			
			if(_nonBonusPosList.Count>0)
			{
				Position position=GetAPositionToAddPowerup();
				manageOnBoardButton.SetPowerupAtPosition(powerup,position);
				SetBonusAtPosition(powerup,position);
			}
			if(_nonBonusPosList.Count>0)
			{
				Position position=GetAPositionToAddPowerup();
				manageOnBoardButton.SetPowerupAtPosition(powerup,position);
				SetBonusAtPosition(powerup,position);
			}
			break;
		// Double daub daubs up to two random undaubed cells, each in the same way as a single
		// daub.
		case PowerUp.DoubleDaub:
			if(_nonDaubedList.Count>0)
			{
				Position position=GetAPositionToDaub();
				ProperDaubHappen(position.x,position.y);
				manageOnBoardButton.SetPowerupAtPosition(powerup,position);
				SetBonusAtPosition(powerup,position);

			}
			if(_nonDaubedList.Count>0)
			{
				Position position=GetAPositionToDaub();
				ProperDaubHappen(position.x,position.y);
				manageOnBoardButton.SetPowerupAtPosition(powerup,position);
				SetBonusAtPosition(powerup,position);
			}
			break;
		case PowerUp.InstantBingo:
			if(_nonBonusPosList.Count>0)
			{
				Position position=GetAPositionToAddPowerup();
				manageOnBoardButton.SetPowerupAtPosition(powerup,position);
				SetBonusAtPosition(powerup,position);
			}
			break;
		}
	}

	public void ResetPowerup()
	{
		ResetBonusSpace();
		ResetNonBonusDaubedList();
	}

	private void ResetBonusSpace()
	{
		for (int i = 0; i < 5; i++) 
		{
			for (int j = 0; j < 5; j++) 
			{
				BonusSpaces[i,j]=0;
			}
		}
		// The centre is sealed as -1 so it can never take a bonus.
		BonusSpaces[2,2]=-1;
	}

	private void ResetNonBonusDaubedList()
	{
		// The lists are cleared first, so each reset holds one copy of indexes 0..24.
		_nonBonusPosList.Clear();
		_nonDaubedList.Clear();
		for (int i = 0; i < 25; i++)
		{
			_nonBonusPosList.Add(i);
			_nonDaubedList.Add(i);
		}
		//Remove center as this wont be a bonus space
		_nonBonusPosList.Remove(12); 
		_nonDaubedList.Remove(12);
	}


	public void ButtonClickedProperly(int x, int y) 
	{
		// Once this card has bingoed, daubs neither count nor fill the shared powerup bar.
		if(!isCardBingoed)
		{
			ProperDaubHappen(x,y);
			gamePowerupManager.IncreasePowerupBarCompletion();
		}

	}

	/// <summary>
	/// Order matters: the daub is counted and stored in the result grid, then removed from the
	/// undaubed pool, and only then is the cell's bonus paid out, which for instant bingo ends the
	/// card.
	/// </summary>
	private void ProperDaubHappen(int x,int y)
	{
		GamePowerupManager.summaryManager.IncreaseDaubs();
		manageOnBoardButton.resultIns.setValueToResult(x, y);
		_nonDaubedList.Remove((x*5)+y);
		ConsumeBonusByDaub(x,y);
	}

	public void CardBingoed(int nBingo)
	{
		// The flag latches, so a card reports at most one bingo to the summary even if instant
		// bingo fires again.
		if(!isCardBingoed)
		{
			GamePowerupManager.summaryManager.CardBingoed(nBingo);
			isCardBingoed=true;
		}
	}
}
