/*
 * Runs an automatic play-through loop across scenes. After part1 sets the static flag and logs in
 * as a guest, each scene load starts a step for that scene's name one second later: sliding
 * through the unlocked rooms and pressing play, picking a random card, turning on auto play for
 * the ball manager, and clicking through the summary screens. The object is kept across scene
 * loads, so its coroutines, iteration count and room index carry over between scenes. The static
 * flag gates both the GUI and the scene dispatch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class simulatorScript : MonoBehaviour
{

    public int simulator_iterationNumber = 0;

    GUIStyle style;
    GUIStyle style2;

    public static bool isSimulating = false;



    void Awake()
    {
        // Without this the simulator would be destroyed on the first scene change, and
        // OnLevelWasLoaded would not run for the later scenes.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        simulator_iterationNumber = 0;
    }

    void InitStyles()
    {
        style = new GUIStyle();
        style.normal.textColor = Color.white;
        style.fontSize = 16;
        style.fontStyle = FontStyle.BoldAndItalic;
        style.alignment = TextAnchor.UpperLeft;
        style.wordWrap = true;

        style2 = new GUIStyle();
        style2.normal.textColor = Color.white;
        style2.fontSize = 12;
        style2.fontStyle = FontStyle.Italic;
        style2.alignment = TextAnchor.UpperLeft;
        style2.wordWrap = true;
    }





    void OnGUI()
    {
        if (isSimulating == false)
        {
            return;

        }

        // Stopping clears the flag, so later scene loads dispatch nothing. It also turns off
        // autoDubbing so the current match stops playing itself.
        if (GUI.Button(new Rect(2, 5, 250, 50), "stop Simulation"))
        {
            isSimulating = false;
            if (FindObjectOfType<BallMovementManager>() != null)
            {
                FindObjectOfType<BallMovementManager>().autoDubbing = false;
            }
        }
        // The button serves only as a label. Its click result is ignored.
        GUI.Button(new Rect(5, 60, 250, 50), "iteration " + simulator_iterationNumber);
    }



    void destroyGameobjectWIthAllChilds(GameObject gameObject)
    {
        foreach(Transform child in gameObject.transform)
        {
            print("detroying ---> "+ child.gameObject.name);
            Destroy(child.gameObject);
        }
        Destroy(gameObject);
    }





    void OnLevelWasLoaded()
    {
        if (isSimulating == false)
        {
            return;

        }

        // Invoke looks up each step by its method-name string, so renaming a part method silently
        // breaks the dispatch.
        if (Application.loadedLevelName == "levelSelectionScene")
        {
            Invoke("part2_OnlevelSelectionScene", 1);

        }
        if (Application.loadedLevelName == "cardSelection")
        {
            Invoke("part3_OncardSelection", 1);

        }
        if (Application.loadedLevelName == "playScene_4card")
        {
            Invoke("part4_OnPlayScene_4card", 1);

        }
        if (Application.loadedLevelName == "summeryScene")
        {
            Invoke("part5_summeryScene", 1);

        }





    }

    public void part1_startSimulationAsGuest()
    {
        isSimulating = true;
        socialMediaManager.univesalSMMObj.logInAsGuest();
    }
    public void part2_OnlevelSelectionScene()
    {
        SlideUnlockedRooms();

    }

    IEnumerator part2_OnlevelSelectionScene2()
    {
        yield return new WaitForSeconds(1);
        ScrollSystem4LevelUnlock.PlayBtnFunctionality();

    }
    public void part3_OncardSelection()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("canvasMain");
        // If no object carries the canvasMain tag, no card is chosen and the loop does not
        // advance.
        if (gos.Length > 0)
        {
            GameObject canvasMain = gos[0];
            CardSelection cs = canvasMain.GetComponentInChildren<CardSelection>();
            cs.OnClickCardBtn(GetRandomUnlockedCards());

        }
        


    }

    /// <summary>
    /// playScene_4card
    /// </summary>
    private void part4_OnPlayScene_4card()
    {

        FindObjectOfType<BallMovementManager>().autoDubbing = true;
    }


    private void part5_summeryScene()
    {
        StartCoroutine(part5_summeryScene2());
    }

    IEnumerator part5_summeryScene2()
    {
        yield return new WaitForSeconds(1);
        SummaryUI sui = FindObjectOfType<SummaryUI>();

        // The return value says whether a chest screen appeared, and the chest is opened and
        // continued only in that case.
        bool isChestShown = sui.OnClickSummaryContinueBtn();

        if (isChestShown)
        {
            yield return new WaitForSeconds(1);
            sui.OnClickChestOpenBtn(null);

            yield return new WaitForSeconds(3);
            sui.ContinueOpenedChest();
        }


        if(SummaryManager.collectionItems > 0)
        {
            yield return new WaitForSeconds(2);
            sui.ContinueCollection(null);
        }

        // Scores are saved and level selection is reloaded only on a level-up. On every other path
        // this coroutine loads no scene.
        if (SummaryManager.isLevelup)
        {
            SaveSimulatorData.AddScoresToFile();

            yield return new WaitForSeconds(2);
            Application.LoadLevel("levelSelectionScene");
        }

        // The count goes up after all the waits, whichever branches ran.
        simulator_iterationNumber = simulator_iterationNumber + 1;


    }


    /// <summary>
    /// Returns a random card count between 1 and min(level, 4). For example, level 2 gives Range(1,
    /// 3), which returns 1 or 2, and level 7 returns a value from 1 to 4.
    /// </summary>
    public static int GetRandomUnlockedCards()
    {
        int maxCard = 1;
        if (MasterDataSaver.level >= 4)
        {
            maxCard = 4;
        }
        else
        {
            maxCard = MasterDataSaver.level;
        }


            int randomValue = UnityEngine.Random.Range(1, maxCard + 1);

        return randomValue;
    }

    /// <summary>
    /// gets a random unlocked room
    /// </summary>
    /// <returns></returns>
    public string GetAUnlockedRoom()
    {
        int unlockedRooms = ScrollSystem4LevelUnlock.GetRoomValue();

        // The integer Range excludes its upper bound, so the index runs from 0 to unlockedRooms -
        // 1.
        int randomValue = UnityEngine.Random.Range(0,unlockedRooms);

        string room_toReturn = ScrollSystem4LevelUnlock.levels[randomValue].GetComponentInChildren<UnityEngine.UI.Text>().text;

        return room_toReturn;
    }


    


    public void SlideUnlockedRooms()
    {
        int unlockedRooms = ScrollSystem4LevelUnlock.GetRoomValue();

        StartCoroutine(SlideRooms(unlockedRooms));

    }

    /// <summary>
    /// This index is static, so it persists across iterations. With 3 rooms unlocked, the first
    /// visit calls NextScreen three times. A later visit that still has 3 rooms slides zero times
    /// and presses play after 1.5 seconds.
    /// </summary>
    static int curRoomIdx = 0;
    IEnumerator SlideRooms(int roomIndex)
    {
        ScrollSystem4LevelUnlock ss = FindObjectOfType<ScrollSystem4LevelUnlock>();

        for (int i = curRoomIdx; i < roomIndex; i++)
        {
            yield return new WaitForSeconds(1);
            ss.NextScreen();
            curRoomIdx++;
            

        }
        yield return new WaitForSeconds(1.5f);
        ScrollSystem4LevelUnlock.PlayBtnFunctionality();


    }

}
