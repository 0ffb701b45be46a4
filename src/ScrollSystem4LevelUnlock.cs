/*
 * Chooses the room the player will play in levelSelectionScene. Awake copies the inspector's rooms
 * into static arrays and reads each name from the room's first Text child, inactive ones included,
 * so the static methods work only after an instance has woken. A kept levelName that is not in the
 * list falls back to the first room. The unlocked rooms are the first N, where N is the level
 * clamped to the range from 1 to the room count.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The room selection of levelSelectionScene. Rooms unlock one per player level; levelName is the
/// room on screen and is kept across scenes.
/// </summary>
public class ScrollSystem4LevelUnlock : MonoBehaviour
{
	public GameObject[] rooms;
	public Text levelNameText;

	public static GameObject[] levels;
	public static string[] levelsNames4use;
	public static string levelName;

	void Awake()
	{
		levels = rooms;
		levelsNames4use = new string[levels.Length];
		for (int i = 0; i < levels.Length; i++)
		{
			levelsNames4use[i] = levels[i].GetComponentInChildren<Text>(true).text;
		}
		if (GetRoomIndex(levelName) < 0)
		{
			levelName = levelsNames4use[0];
		}
		ShowLevelName();
	}

	public static int GetRoomValue()
	{
		int unlocked = MasterDataSaver.level;
		if (unlocked > levels.Length)
		{
			unlocked = levels.Length;
		}
		if (unlocked < 1)
		{
			unlocked = 1;
		}
		return unlocked;
	}

	public static int GetRoomIndex(string roomName)
	{
		if (levelsNames4use != null)
		{
			for (int i = 0; i < levelsNames4use.Length; i++)
			{
				if (levelsNames4use[i] == roomName)
				{
					return i;
				}
			}
		}
		return -1;
	}

	public static bool IsRoomUnlocked(string roomName)
	{
		int index = GetRoomIndex(roomName);
		return index >= 0 && index < GetRoomValue();
	}

	public void NextScreen()
	{
		int index = GetRoomIndex(levelName) + 1;
		// This cycles only through unlocked rooms: with 3 unlocked, index 2 wraps to 0. An unknown
		// levelName gives -1 + 1, which is 0.
		if (index >= GetRoomValue())
		{
			index = 0;
		}
		levelName = levelsNames4use[index];
		ShowLevelName();
	}

	public static void PlayBtnFunctionality()
	{
		if (IsRoomUnlocked(levelName))
		{
			Application.LoadLevel("cardSelection");
		}
		else
		{
			print(levelName + " is locked");
		}
	}

	void ShowLevelName()
	{
		if (levelNameText)
		{
			levelNameText.text = levelName;
		}
	}
}
