/*
 * Keeps a 5 by 5 daub grid with the centre preset as marked, and counts completed lines on it:
 * five rows, five columns, both diagonals and the four corners.
 */
using UnityEngine;

public class Result : MonoBehaviour {

	int BingoCount;

	public bool[,] items = new bool[5,5];

	int nRow = 5;
	int nCol = 5;
	
	// Use this for initialization
	void Start () {	
	
		ResetResultBoard ();

	}


	void Update () {
	}


	public void ResetResultBoard() {
		for(int i = 0; i < nRow; i++)
			for(int j = 0; j < nCol; j++)
				items[i, j] = false;
		items[2,2] = true;
		
	}


	public void setValueToResult(int x, int y) {
		
		items[x, y] = true;		
	}

	public bool getValueFromResult(int x, int y) {

		return items[x, y];
	}
	 

	//  LOCAL METHOD
	public Position GetNonDaubPosition() {

		// Draws random cells until it finds one that is unmarked. An index from 0 to 24 maps to x
		// = index / 5 and y = index % 5, so 13 gives (2, 3). At least one cell must be unmarked,
		// since the loop only ends on one.
		Position position = new Position ();
		bool nonDubed = false;
		
		do 
		{

			int randIdx = Random.Range(0, 25);
			
			int x = randIdx / 5;
			int y = randIdx % 5;
			
			if(!items[x,y]){
				position.x = x;
				position.y = y;
				nonDubed = true;
			}		
			
		}while (!nonDubed);

		return position;
	}

	//  LOCAL METHOD
	public bool CheckIfBingo(){
		int cnt = CountBingo();
		if(cnt > 0)
			return true;
		else
			return false;
	}
	
	//  LOCAL METHOD
	// check if user satisfy with bingo condition
	public int CountBingo()
	{
		// Each full line adds one, so a fully marked grid scores 5 + 5 + 2 + 1 = 13.
		BingoCount = 0;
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
				BingoCount++;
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
				BingoCount++;
		}
		//-- right cross
		cnt = 0;
		for(int i=0; i<nRow; i++)
		{
			if(items[i,i])cnt++;
		}
		if(cnt==5)
			BingoCount++;
		//-- left cross
		cnt = 0;
		for(int i=0; i<nRow; i++)
		{
			if(items[4-i,i])cnt++;
		}
		if(cnt==5)
			BingoCount++;
		
		//-- four corners
		cnt = 0;
		if(items[0,0])cnt++;
		if(items[0,4])cnt++;
		if(items[4,0])cnt++;
		if(items[4,4])cnt++;
		if(cnt==4)
			BingoCount++;

		return BingoCount;
	}

}
