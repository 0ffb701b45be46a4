/*
 * Splits a shuffled 1 to 75 into a call list of nBallCall numbers and an off-call list of the
 * rest. The lists are built once and shared through static getters that return the arrays
 * themselves.
 */
using UnityEngine;
public class CallListGenerator : MonoBehaviour
{
	
	public static int nBallCall=25;
	public static int nBallMatch=10;

	public static bool isCallListMade = false;


	
	private static int[] callList = new int[nBallCall];
	private static int[] offCallList = new int[75-nBallCall];
	private static int[] tempList = new int[75];
	

	[HeaderAttribute("Tutorial")]
	public static bool isTutOn;
	public static bool isTutorialOn;
    public static int[] tutBallCallList;

	/// <summary>
	/// Builds the lists only on the first call; later calls keep the same numbers until
	/// isCallListMade is reset.
	/// </summary>
	public static void Awake1()
	{
		if (!isCallListMade)
		{
			MakeCallList();
			isCallListMade = true;
		}
	}
	
	//------ Public function
	public static int[] GetCallList()
	{
		return callList;
	}
	public static int[] GetOffCallList()
	{
		return offCallList;
	}
	
	

	//------ Setting numbers on callList and offCallList from tempList
	private static void MakeCallList()
	{
		tempList = GenerateList(75);
		tempList = ShuffleList(tempList);
		int cnt = 0;
		for(int i=0; i<nBallCall; i++)
			callList[i] = tempList[cnt++];
		for(int i=0; i<75-nBallCall; i++)
			offCallList[i] = tempList[cnt++];
	}

	//------ Make 1 to 75 list
	private static int[] GenerateList(int max)
	{
		int[] list = new int[max];
		for(int i=0; i<max; i++)list[i]=i+1;
		return list;
	}

	//------ Shuffle numbers on the list
	private static int[] ShuffleList (int[] list)
	{			
		// Random.Range with int bounds excludes the upper one, so dest runs from 0 to i and each
		// ordering is equally likely.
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

	
}
