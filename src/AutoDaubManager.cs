using UnityEngine;

/// <summary>
/// toAutoDaub is how many of the selected cards are daubed as their numbers are called;
/// isBingoFinderActive lets a card claim its own bingo.
/// </summary>
public class AutoDaubManager : MonoBehaviour
{
	public static int toAutoDaub;
	public static bool isBingoFinderActive;
}
