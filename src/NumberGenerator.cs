using UnityEngine;

/// <summary>
/// Deals one 5x5 card. Whether the card will win is decided beforehand, and boards are rebuilt
/// until the card matches that outcome.
/// </summary>
public class NumberGenerator : MonoBehaviour
{
	int nBingo;
	int nBallCall = CallListGenerator.nBallCall;
	int nBallMatch = CallListGenerator.nBallMatch;
	int[] callList = new int[CallListGenerator.nBallCall];
	int[] offCallList = new int[75-CallListGenerator.nBallCall];
	public int[,] onBoardList = new int[5,5];
	int[] matchNumList = new int[CallListGenerator.nBallMatch];
	int nRow = 5;
	int nCol = 5;
	bool[,] items = new bool[5,5];
	
	//------ onBoard List Public Function
	public int[,] GetOnBoardList()
	{
		if(CallListGenerator.isTutOn){
			SetTutNumber();
			return onBoardList;
		}
		callList = CallListGenerator.GetCallList();					
		callList = ShuffleList(callList);
		offCallList = CallListGenerator.GetOffCallList();		
		offCallList = ShuffleList(offCallList);
		bool isWillBingo = WillBeBingo();		
		MakeProperList();		
		// Boards are rebuilt until the win state from the called numbers equals the decided
		// outcome.
		for(bool isNowBingo = CheckIfBingo(); isNowBingo != isWillBingo; isNowBingo = CheckIfBingo())
		{
			MakeProperList();
		}		
		return onBoardList;
	}

	/// <summary>
	/// Builds a fixed tutorial layout with no randomness.
	/// </summary>
	void SetTutNumber()
	{
		for(int i=0;i<5;i++){
			int temp = 15*i+1;
			if(temp%2!=0)temp++;
			for(int j=0;j<5;j++){
				onBoardList[i,j] = temp;
				temp +=2;
			}
		}		
		onBoardList[0,4] = 15;
		onBoardList[1,3] = 25;
		onBoardList[2,2] = 45;
		onBoardList[3,1] = 55;
		onBoardList[4,0] = 65;
		onBoardList[0,0] = 5;
	}

	//------ Ramdomly set bingo or not. This function is for controlling win-rate.
	bool WillBeBingo()
	{		
		return GetWillBingo();
	}

	bool GetWillBingo()
	{
		// The stored string is a bag of '0'/'1' outcomes. Index 0 is a placeholder that is never
		// drawn.
		string willBingoList = "0";
		if(PlayerPrefs.HasKey("willBingoList")){            
			willBingoList = PlayerPrefs.GetString("willBingoList", "0");
		}
		if(willBingoList=="0")
			willBingoList += "10001000";
		// One outcome is drawn without replacement, and the rest is saved for the next card.
		int willBingoIndex = Random.Range(1, willBingoList.Length);
		char bingoSwitch = willBingoList[willBingoIndex];
		willBingoList = willBingoList.Remove(willBingoIndex, 1);
		
		PlayerPrefs.SetString("willBingoList", willBingoList);
		PlayerPrefs.Save();
		if(bingoSwitch=='0')return false;
		else return true;
	}
	
	//------ Check if it is bingo or not. If there is no bingo, re-arange the numbers on the board.
	bool CheckIfBingo()
	{
		resetResult();						
		for(int i=0; i<matchNumList.Length; i++){
			for(int x=0; x<5; x++){
				for(int y=0; y<5; y++){
					if(matchNumList[i]==onBoardList[x, y]){
						items[x, y] = true;
					}
				}
			}
		}
		if(CountBingo()>0)
			return true;
		else
			return false;
	}
	
	//------ Control Method. Controll the oder of functions.
	void MakeProperList()
	{
		bool result = false;		
		MakeOnBoardList();
		result = CheckOnBoard();
		// Both number sets are placed again until all 25 cells are filled.
		for(;!result ; result = CheckOnBoard()){
			MakeOnBoardList();
		}		
		// Numbers are shuffled within each letter group only, so every number keeps its column
		// range.
		for(int i = 0; i<5; i++){
			for(int j=0; j<5; j++){
				int dest = Random.Range(0, j + 1);
				int temp = onBoardList[i,j];
				onBoardList[i,j] = onBoardList[i, dest];
				onBoardList[i, dest] = temp;
			}
		}	
	}
	
	//------ Check if numbers are empty. If there is some empties, re-arrange the numbers.
	bool CheckOnBoard()
	{				
		for(int i=0; i<5; i++){
			for(int j=0; j<5; j++){
				if(onBoardList[i,j]==0)
					return false;
			}
		}
		return true;		
	}
	
	//------ Erase all data on onBoardList. And re-input number from the callList and offCallList.
	void MakeOnBoardList()
	{
		for(int i=0; i<5; i++)
			for(int j=0; j<5; j++)
				onBoardList[i,j] = 0;
		// Called numbers are placed first, so up to 10 called numbers land on the card before
		// uncalled ones fill the gaps.
		matchNumList = GetMatchNumFromCallList();
		SetOnBoard(matchNumList);
		SetOnBoard(offCallList);
	}
	
	//------ Get Match number.
	int[] GetMatchNumFromCallList()
	{
		int[] tempList = new int[nBallCall];
		int[] resultList = new int[nBallMatch];
		//-- Change int[25] to int[10]
		for(int i=0; i<nBallCall; i++)
			tempList[i] = callList[i];		
		tempList = ShuffleList(tempList);	
		for(int i=0; i<nBallMatch; i++)
			resultList[i] = tempList[i];
		return resultList;
	}
	
	//------ It sets onBoardList from list. These number's row order are decided by num/15. 
	void SetOnBoard(int[] list)
	{
		for(int i=0; i<list.Length; i++){
			// The letter group is (n-1)/15. For example, 47 gives 3, which is G. A group that is
			// already full drops the number.
			int dest = (list[i]-1) / 15; 
			for(int j=0; j<5; j++){
				if(onBoardList[dest, j]==0)
				{
					onBoardList[dest, j] = list[i];
					break;
				}
			}
		}
	}
	
	//------ Shuffle array
	int[] ShuffleList (int[] list)
	{			
		int count = list.Length;
		int dest;
		int temp;
		for (int i = 0; i < count; i++)
		{
			dest = Random.Range(0, i + 1);			
			temp = list[i];
			list[i] = list[dest];
			list[dest] = temp;				
		}	
		return list;
	}
	
	//------second part of CheckIfBingo()

	void resetResult()
	{		
		for(int i = 0; i < nRow; i++)
			for(int j = 0; j < nCol; j++)
				items[i, j] = false;
		// The centre counts as marked from the start.
		items[2,2] = true;
	}
	
	/// <summary>
	/// Counts 5 rows, 5 columns, 2 diagonals and the four corners, for at most 13 bingos.
	/// </summary>
	int CountBingo()
	{
		nBingo = 0;		
		int cnt;
		//-- vertical
		for(int i=0; i<nRow; i++)
		{
			cnt = 0;
			for(int j=0; j<nCol; j++)
			{
				if(items[i,j])cnt++;
			}			
			if(cnt==5)
				nBingo++;
		}		
		//-- horizontal
		for(int i=0; i<nRow; i++)
		{
			cnt = 0;
			for(int j=0; j<nCol; j++)
			{
				if(items[j,i])cnt++;
			}			
			if(cnt==5)
				nBingo++;
		}		
		//-- right cross
		cnt = 0;
		for(int i=0; i<nRow; i++)
		{
			if(items[i,i])cnt++;
		}
		if(cnt==5)
			nBingo++;		
		//-- left cross
		cnt = 0;
		for(int i=0; i<nRow; i++)
		{
			if(items[4-i,i])cnt++;
		}
		if(cnt==5)
			nBingo++;		
		//-- four corners
		cnt = 0;
		if(items[0,0])cnt++;
		if(items[0,4])cnt++;
		if(items[4,0])cnt++;
		if(items[4,4])cnt++;
		if(cnt==4)
			nBingo++;
		return nBingo;
	}	
}
