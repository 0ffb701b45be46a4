/*
 * Drives the ball-calling loop of a bingo round. Each Update, once the call interval has passed,
 * it takes the next number from the shared call list and spawns a ball prefab coloured by its
 * column letter. It also marks the number on the board panel, queues its voice clip and, when auto
 * daub is on, daubs matching cells on the selected cards. Each new ball shrinks and slides into a
 * six-slot row while older balls shift one slot along and the oldest is destroyed. When the list
 * runs out it offers five extra balls for gems with a countdown; otherwise it shows the round-over
 * panel and loads the summary scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BallMovementManager : MonoBehaviour
{
    public GameObject iappanel;
    public GameObject roundOverPanel;
    public GameObject extraBallPanel;

    public GameObject parentPanel;
    public GameObject ballPrefab;
    public GameObject goSpawnPoint;
    public GameObject goAtFirstPosition;
    public GameObject goAtlastPos;

    public float makeBallSmallByPercent = 0.3f;

    float distanceBetweenBalls;
    public GameObject comeEffect;

    private List<GameObject> ballMoveList = new List<GameObject>();

    /// <summary>
    /// Seconds between two ball calls. The move and resize times below are derived from it when the
    /// instance is constructed, so with 1.5 the move takes 0.75 s and the shrink 0.3 s. Changing
    /// this static later does not update those two fields.
    /// </summary>
    public static float durationPerBallCall = 1.5f;
    float timeDurationOfMoving = durationPerBallCall / 2f;
    float timeDurationOfResizing = durationPerBallCall * 0.2f;
    public static int onIndex = 0;
    private GameObject ball;
    private List<GameObject> emptyGOList = new List<GameObject>();
    private Vector3 spownPosition;

    private bool isMoveLerping;
    private float startTimeOfMoving;

    private bool isSizeLerping;
    private float startTimeOfResizing;
    private Vector3 startSize;
    private Vector3 endSize;

    /// <summary>
    /// Time of the last call; Update calls a ball once Time.time exceeds this plus
    /// durationPerBallCall.
    /// </summary>
    private float waitingTimeStartAtForBallCall;

    [SerializeField]
    Sprite[] ballImages;

    /// <summary>
    /// Index of the next number to call in callListInBallMove. Entries before it are the numbers
    /// already called, which CheckIfBallCalled scans.
    /// </summary>
    public static int ballCalledIndex = 0;
    public bool autoDubbing = false;
    public static int ballCount = 0;
    public static bool isTimeToLoadSummary = false;


    int[] callList;
    /// <summary>
    /// Numbers to call this round, in order: a copy of the generator's call list, extended by five
    /// off-call numbers for each extra ball bought.
    /// </summary>
    public static List<int> callListInBallMove = new List<int>();

    string aplphabet = string.Empty;

    /// <summary>
    /// Gates the calling branch of Update; while it is false, Update runs the extra-ball countdown
    /// instead.
    /// </summary>
    public static bool isBallCalling = true;
    /// <summary>
    /// Read position in _extraBallList; it advances by five for each extra ball bought.
    /// </summary>
    private int _extraBallIndex;
    List<int> _extraBallList=new List<int>();
    public GameController gameControllerInst;
    /// <summary>
    /// Number most recently called; doAutoDubCheckOnCard compares card labels against it.
    /// </summary>
    int numbetTogenerate = -1;

    public int extraBallCost = 10;
    public void toggleAutoDubbing()
    {
        autoDubbing = !autoDubbing;
    }

    void Start()
    {
        // Sprites and clips are static, so only the first instance loads them from Resources and
        // later instances reuse them.
        if (ballSprites == null)
            ballSprites = Resources.LoadAll<Sprite>("Balls");
        if (numberSound == null)
            numberSound = Resources.LoadAll<AudioClip>("Sounds/Numbers");
        if (aplphabetSound == null)
            aplphabetSound = Resources.LoadAll<AudioClip>("Sounds/Letters");

        // PlayBingoSound is static and cannot read these inspector fields, so the clips are copied
        // into static fields here.
        acBadBingoS = acBadBingo;
        acOneBingoS = acOneBingo;
        acTwoBingoS = acTwoBingo;
        acThreeBingoS = acThreeBingo;

        callList = CallListGenerator.GetCallList();
        ballCalledIndex = 0;

        // The static list outlives the scene, so it is cleared before the call list is copied in;
        // otherwise a new round would append to the previous one.
        callListInBallMove.Clear();
        callListInBallMove.AddRange(CallListGenerator.GetCallList());

        RectTransform ballPrefabTransform = ballPrefab.GetComponent<RectTransform>();
        width = ballPrefabTransform.rect.width;
        ratio = width / ballPrefabTransform.rect.width;
        height = ballPrefabTransform.rect.height;

        // Backdating the wait start by 0.9 of the interval makes the first call come about 0.15 s
        // after Start with the default 1.5 s, instead of after a full interval.
        waitingTimeStartAtForBallCall = Time.time - durationPerBallCall * 0.9f;

        spownPosition = goSpawnPoint.transform.localPosition;

        float distance = (goAtlastPos.transform.position.x) - (goAtFirstPosition.transform.position.x);

        // Slot spacing is a quarter of the first-to-last span, so the six slots created below
        // reach one spacing beyond goAtlastPos.
        distanceBetweenBalls = distance / 4;

        // Slots are built from offset 5 down to 0, so index 0 holds the farthest slot and index 5
        // sits on goAtFirstPosition, where each new ball lands. ballMoveList starts with six
        // placeholder copies at the same spots, so the first calls have objects to shift and
        // destroy.
        for (int i = 5; i >= 0; i--)
        {
            emptyGOList.Add((GameObject)Instantiate(goAtFirstPosition, new Vector3(goAtFirstPosition.transform.position.x + i * distanceBetweenBalls, goAtFirstPosition.transform.position.y, goAtFirstPosition.transform.position.z), parentPanel.transform.rotation));

            ballMoveList.Add((GameObject)Instantiate(goAtFirstPosition, new Vector3(goAtFirstPosition.transform.position.x + i * distanceBetweenBalls, goAtFirstPosition.transform.position.y, goAtFirstPosition.transform.position.z), parentPanel.transform.rotation));
        }

        // Extra balls are drawn from the generator's off-call numbers, the part of the shuffled 1
        // to 75 that was not placed in the call list.
        _extraBallList.AddRange(CallListGenerator.GetOffCallList());
        _extraBallIndex = 0;

        isBallCalling = true;
    }

    /// <summary>
    /// Scans every button on the card for a label equal to the last called number and daubs that
    /// cell through the card's click handler. Button names carry the cell position as digits at
    /// characters 0 and 2, so a name such as "3_1" gives cell (3, 1). The centre cell (2, 2) is
    /// never daubed here. Empty labels are skipped and labels that fail to parse are logged.
    /// </summary>
    void doAutoDubCheckOnCard(GamePlay card)
    {
        Button[] btns = card.parentPanel.GetComponentsInChildren<Button>();
        if (btns.Length > 0)
        {
            foreach (Button btn in btns)
            {
                Text label = btn.gameObject.GetComponentsInChildren<Text>()[0];
                if (label.text == string.Empty)
                {
                    continue;
                }
                int parseResult;
                if (!int.TryParse(label.text, out parseResult))
                {
                    Debug.LogError("failed to parse  " + label.text);
                }
                else
                {
                    if (parseResult == numbetTogenerate)
                    {

                        int idxX = int.Parse(btn.name.Substring(0, 1));
                        int idxY = int.Parse(btn.name.Substring(2, 1));

                        if ((idxX!=2)||(idxY!=2))
                        {
                            card.commandToCallOnClick(btn, idxX, idxY, true);
                        }
                        //#### IGNORE THE MIDDLE CELL BEING DAUBED BY AUTO DAUB  #####
                    }
                }
            }
        }
        else
        {
            print("no btn generated yet !!!!!!!!!!!!!! ");
        }
    }
    string globalVarForPlayNumberSound = string.Empty;
    /// <summary>
    /// Runs through Invoke after Update stores the called number as a string. It finds the clip
    /// whose name equals that string, plays it at the camera only when voice is enabled, then
    /// clears the string so a repeated invoke plays nothing.
    /// </summary>
    void playNumberSound()
    {
        if (globalVarForPlayNumberSound == string.Empty)
        {
            return;
        }
        for (int i = 0; i < numberSound.Length; i++)
        {
            string soundName = numberSound[i].name;

            if (soundName == globalVarForPlayNumberSound)
            {
                if (gameAudioMangement.playVoice)
                {
                    AudioSource.PlayClipAtPoint(numberSound[i], Camera.main.transform.position);
                }
                break;
            }
        }
        globalVarForPlayNumberSound = string.Empty;
    }

    /// <summary>
    /// Colours the board cell whose object name equals the number: 1-15 red, 16-30 yellow, 31-45
    /// green, 46-60 gray, 61-75 cyan, while a number above 75 keeps black. Only the first 75
    /// entries of GameController.allNumbers are searched, and the first name match wins.
    /// </summary>
    void markTheNumberInShowNumberPanel(string number)
    {
        int answerIndex;
        Color colorToFill = Color.black;
        if (!int.TryParse(number, out answerIndex))
        {
            Debug.LogError("failed to load answerIndex from numberToMark" + answerIndex);
        }
        else
        {
            if (answerIndex <= 15)
            {
                colorToFill = Color.red;
            }
            else if (answerIndex <= 30)
            {
                colorToFill = Color.yellow;
            }
            else if (answerIndex <= 45)
            {
                colorToFill = Color.green;
            }
            else if (answerIndex <= 60)
            {
                colorToFill = Color.gray;
            }
            else if (answerIndex <= 75)
            {
                colorToFill = Color.cyan;
            }

            for (int i = 0; i < 75; i++)
            {
                string cellName = GameController.allNumbers[i].name;

                if (cellName == number)
                {
                    GameController.allNumbers[i].GetComponent<Image>().color = colorToFill;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Maps the number to its column letter using the same 15-wide bands, then plays the clip named
    /// with that letter when voice is enabled.
    /// </summary>
    void playAlphabetSound(string number)
    {
        string alphaToPlay = string.Empty;
        int answerIndex = -1;

        if (!int.TryParse(number, out answerIndex))
        {
            Debug.LogError("failed to load answerIndex from a.name" + number);
        }
        else
        {
            if (answerIndex <= 15)
            {
                alphaToPlay = "B";
            }
            else if (answerIndex <= 30)
            {
                alphaToPlay = "I";
            }
            else if (answerIndex <= 45)
            {
                alphaToPlay = "N";
            }
            else if (answerIndex <= 60)
            {
                alphaToPlay = "G";
            }
            else if (answerIndex <= 75)
            {
                alphaToPlay = "O";
            }

            for (int j = 0; j < aplphabetSound.Length; j++)
            {
                string soundName = aplphabetSound[j].name;

                if (soundName == alphaToPlay)
                {
                    if (gameAudioMangement.playVoice)
                    {
                        AudioSource.PlayClipAtPoint(aplphabetSound[j], Camera.main.transform.position);
                    }
                    break;
                }
            }
        }
    }

    public static void StopBallCalling()
    {
        isBallCalling = false;
    }
    /// <summary>
    /// Spawns the ball at the spawn point under parentPanel and starts both animations. The ball is
    /// also kept in the ball field, which Update animates until the next call replaces it.
    /// </summary>
    public GameObject BallCalled(int number)
    {
        /*show ball start*/
        ball = (GameObject)Instantiate(ballPrefab, spownPosition, parentPanel.transform.rotation);
        ball.transform.SetParent(parentPanel.transform, false);
        
        StartSizeLerping();
        StartMoveLerping();
        return ball;
    }


    /// <summary>
    /// Sets a shrink from the current scale to one with makeBallSmallByPercent subtracted from x
    /// and y, so a scale of 1 with 0.3 ends at 0.7. The timer it resets, startTimeOfMoving, is
    /// shared with the move.
    /// </summary>
    void StartSizeLerping()
    {
        isSizeLerping = true;
        startTimeOfMoving = Time.time;
        startSize = ball.transform.localScale;
        endSize = new Vector3(ball.transform.localScale.x - makeBallSmallByPercent, ball.transform.localScale.y - makeBallSmallByPercent, ball.transform.localScale.z);

        
    }

    void StartSizeLerping1()
    {
        isSizeLerping = true;
        startTimeOfMoving = Time.time;
        startSize = ball.transform.localScale;
        endSize = new Vector3(ball.transform.localScale.x - makeBallSmallByPercent, ball.transform.localScale.y - makeBallSmallByPercent, ball.transform.localScale.z);
    }

    Vector3 landPos = new Vector3();
    /// <summary>
    /// Records the spawn world position as the start of the slide to goAtFirstPosition and restarts
    /// the shared timer.
    /// </summary>
    void StartMoveLerping()
    {
        startTimeOfMoving = Time.time;
        landPos = ball.transform.position;
        isMoveLerping = true;
    }

    /// <summary>
    /// Buys five more calls. It needs at least extraBallCost gems and more than five unused
    /// off-call numbers; it then appends five of them to the call list and resumes calling, so
    /// Update calls them next from the current index. Without enough gems it opens the purchase
    /// panel and leaves the offer open. With too few numbers left it skips to round over. The
    /// processing flag set first stops the countdown from skipping in the meantime.
    /// </summary>
    public void ContinueWithExtraBall()
    {
        _isExtraBallProcessing=true;
        if (MasterDataSaver.nGems >= extraBallCost)
        {
            print("Adf");
            if (_extraBallIndex + 5 < _extraBallList.Count)
            {
                for (int i = 0; i < 5; i++)
                {
                    callListInBallMove.Add(_extraBallList[_extraBallIndex++]);
                }
                isBallCalling = true;
                extraBallPanel.SetActive(false);
                MasterDataSaver.nGems -= extraBallCost;
                SummaryManager.nExtraBallTaken++;
            }
            else
            {
                SkipExtraBall();
            }
        }
        else
        {
            
            iappanel.SetActive(true);
            iappanel.GetComponentInChildren<InAppPurchaseManager>().loadgemInfo(); 

        }
    }
    /// <summary>
    /// Marks the offer as handled and shows the round-over panel after 0.1 s.
    /// </summary>
    public void SkipExtraBall()
    {
        _isExtraBallProcessing = true;
        Invoke("ShowRoundOver", 0.1f);
    }
    /// <summary>
    /// Offers extra balls only while more than five off-call numbers remain; with 50 numbers, an
    /// offer needs the index below 45. It restarts the seven-step countdown and clears the
    /// processing flag so that a timeout can skip.
    /// </summary>
    void ShowExtraBallPanel()
    {
        if (_extraBallIndex + 5 < _extraBallList.Count)
        {
            extraBallCountDwnTime = 7;
            _isExtraBallProcessing = false;
            extraBallPanel.SetActive(true);
        }
        else
        {
            SkipExtraBall();
        }
    }
    /// <summary>
    /// Shows the panel, records game over, and loads the summary scene two seconds later.
    /// </summary>
    void ShowRoundOver()
    {
        roundOverPanel.SetActive(true);
        SummaryManager.SetGameOver();
        Invoke("LoadSummeryScene", 2f);
    }
    void LoadSummeryScene()
    {
        Application.LoadLevel("summeryScene");
    }
    /// <summary>
    /// Value shown on the extra-ball countdown; Update decrements it once per second while calling
    /// is stopped.
    /// </summary>
    public  int extraBallCountDwnTime = 7;
    /// <summary>
    /// Time at which the next countdown step is due.
    /// </summary>
    float _secCountEnd=1f;
    void Update()
    {
        // The flag is consumed at once, and the summary scene loads one call interval later.
        if (isTimeToLoadSummary)
        {
            isTimeToLoadSummary = false;
            Invoke("LoadSummeryScene", durationPerBallCall);
        }



        // Calling branch, which runs at most once per interval. When the list is exhausted,
        // calling stops and, unless the round is already over, the extra-ball offer appears after
        // 1.5 s with the default interval, or after half the interval once it reaches 2 s or more.
        if (isBallCalling && waitingTimeStartAtForBallCall + durationPerBallCall < Time.time)
        {
            waitingTimeStartAtForBallCall = Time.time;
            gameControllerInst.UpdateBallLeft();
            if (ballCalledIndex >= callListInBallMove.Count)
            {
                isBallCalling = false;
                if (!SummaryManager.isGameOver)
                {
                    print("ball ses");
                    Invoke("ShowExtraBallPanel", durationPerBallCall < 2 ? durationPerBallCall : durationPerBallCall / 2);
                }
                return;
            }
            // Takes the next number and advances the index, so ballCalledIndex equals the count of
            // numbers called.
            numbetTogenerate = callListInBallMove[ballCalledIndex++];
            GameObject ball = BallCalled(numbetTogenerate);

            // Column letter by 15-wide bands; the ball sprite is looked up by a name equal to this
            // letter.
            if (numbetTogenerate <= 15)
            {
                aplphabet = "B";
            }
            else if (numbetTogenerate <= 30)
            {
                aplphabet = "I";
            }
            else if (numbetTogenerate <= 45)
            {
                aplphabet = "N";
            }
            else if (numbetTogenerate <= 60)
            {
                aplphabet = "G";
            }
            else if (numbetTogenerate <= 75)
            {
                aplphabet = "O";
            }

            for (int i = 0; i < ballSprites.Length; i++)
            {
                string spriteName = ballSprites[i].name;

                if (spriteName == aplphabet)
                {
                    ball.name = numbetTogenerate.ToString() + " _ball";
                    Text theText = ball.GetComponentInChildren<Text>();
                    if(theText)
                        theText.text = numbetTogenerate.ToString();

                    Image theImage = ball.GetComponentInChildren<Image>();
                    if(theImage)
                        theImage.sprite = ballSprites[i];
                    break;

                }
            }

            /* SI SHOW BALLS T0 PANEL #### */
            markTheNumberInShowNumberPanel(numbetTogenerate.ToString());

            globalVarForPlayNumberSound = numbetTogenerate.ToString();
            Invoke("playNumberSound", 0);

            // With auto daub on, every selected card is checked. cards[--count] walks from index
            // noOfCardSelected - 1 down to 0, so the first noOfCardSelected entries of cards must
            // be the selected ones.
            AutoDaubManager.toAutoDaub = autoDubbing ? CardSelection.noOfCardSelected : 0;
            AutoDaubManager.isBingoFinderActive = autoDubbing;
            if (AutoDaubManager.toAutoDaub > 0)
            {
                int count = CardSelection.noOfCardSelected;
                for (int i = 0; i < AutoDaubManager.toAutoDaub; i++)
                {
                    GamePlay card = cards[--count].gameObject.GetComponent<GamePlay>();
                    doAutoDubCheckOnCard(card);
                }
            }
        }
        else if(!isBallCalling && (_secCountEnd - Time.time) < 0)
        {
            // Once per second while calling is stopped, the step shows the current value and then
            // decrements it. Starting from 7, the text shows 7 down to 1, and the seventh step
            // reaches 0.
            _secCountEnd = Time.time + 1;
            ExtraBallCountDwnTmrTxt.text = extraBallCountDwnTime.ToString();
            extraBallCountDwnTime--;
            if (extraBallCountDwnTime <= 0)
            {
                extraBallCountDwnTime = 0;
                // Timeout skips only if the player has not pressed continue or skip on this offer.
                // A continue in progress is left to finish until the next offer.
                if (!_isExtraBallProcessing)
                {
                    SkipExtraBall();
                }
            }
        }

        #region theBallResizing

        // Both animations time from startTimeOfMoving, so with the default interval the shrink
        // ends 0.3 s and the slide 0.75 s after the call. On the last frame the fraction goes past
        // 1, and Lerp clamps it.
        if (isSizeLerping)
        {
            float distCovered = Time.time - startTimeOfMoving;
            float fractionOfAnimCompleted = distCovered / timeDurationOfResizing;

            ball.transform.localScale = Vector3.Lerp(startSize, endSize, fractionOfAnimCompleted);


            if (fractionOfAnimCompleted >= 1f)
            {
                isSizeLerping = false;
            }
        }
        #endregion
        #region theMovementOfBall
        if (isMoveLerping)
        {
            //Work out the distance covered in that time
            float distCovered = Time.time - startTimeOfMoving;

            //Get the fraction of the distance covered by dividing 
            //distance covered by the distance between points.
            float fractionOfAnimCompleted = distCovered / timeDurationOfMoving;

            //Move the object using Lerp
            ball.transform.position = Vector3.Lerp(landPos, goAtFirstPosition.transform.position, fractionOfAnimCompleted);

            // Index 0 is skipped because that ball is destroyed when the move ends. Each other
            // ball slides from its own slot to the slot one index lower, which lies one spacing
            // farther from goAtFirstPosition.
            for (int i = 1; i < ballMoveList.Count; i++)
            {
                ballMoveList[i].transform.position = Vector3.Lerp(emptyGOList[i].transform.position, emptyGOList[i - 1].transform.position, fractionOfAnimCompleted);
            }


            // When the move ends, the oldest ball is destroyed and leaves the tracking list, and the
            // new ball takes the last place, so the list keeps six entries.
            if (fractionOfAnimCompleted >= 1f)
            {
                isMoveLerping = false;
                Destroy(ballMoveList[0]);
                ballMoveList.RemoveAt(0);
                ballMoveList.Add(ball);
            }
        }

        #endregion
    }
    float width;
    float ratio;
    float height;

    /*
     * ###### LIST AND INTEGER USED FOR TUTORIAL
     */
    public GameObject parentPanel4Tut;
    public GameObject BallPanel;
    public GameObject singleCardPanel;
    public GameObject cardPanel1;
    public GameObject cardPanel2;
    public GameObject cardPanel3;
    public GameObject cardPanel4;

    public GameObject[] cards;

    public GameObject[] tutInstructionPanel;
    private int currentTutInstructionPanel =0;

    public static AudioClip[] numberSound;
    public static AudioClip[] aplphabetSound;
    //----------------------END TUT SECTION ----------------

    public static Sprite[] ballSprites;   // 1- 15 b, 16 to 30   i , 31 to 45   n, 46 to 60   g same , 61   to 75 o

    RectTransform containerRectTransform;
    public AudioClip acBadBingo;
    public AudioClip acOneBingo;
    public AudioClip acTwoBingo;
    public AudioClip acThreeBingo;

    public AudioClip acRoundOver;
    
    static AudioClip acBadBingoS;
    static AudioClip acOneBingoS;
    static AudioClip acTwoBingoS;
    static AudioClip acThreeBingoS;


    /// <summary>
    /// Plays the clip for 0 to 3 bingos; any other count plays nothing. The static clips are set in
    /// Start, so an instance must have started first.
    /// </summary>
    public static void PlayBingoSound(int noOfBingo)
    {
        switch (noOfBingo)
        {
            case 0:
                AudioSource.PlayClipAtPoint(acBadBingoS, Camera.main.transform.position);
                break;
            case 1:
                AudioSource.PlayClipAtPoint(acOneBingoS, Camera.main.transform.position);
                break;
            case 2:
                AudioSource.PlayClipAtPoint(acTwoBingoS, Camera.main.transform.position);
                break;
            case 3:
                AudioSource.PlayClipAtPoint(acThreeBingoS, Camera.main.transform.position);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Scans only the called prefix, so a number still waiting in the list, including appended
    /// extra balls, returns false.
    /// </summary>
    public static bool CheckIfBallCalled(int no)
    {
        for (int i = 0; i < ballCalledIndex; i++)
        {
            if (callListInBallMove[i] == no)
            {
                return true;
            }
        }
        return false;
    }

    public Text ExtraBallCountDwnTmrTxt;

    private bool _isExtraBallProcessing;
}
