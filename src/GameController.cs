/*
 * Drives the game screen's side panel. It builds a 75-cell number board, swaps between two card
 * holders, and shows a randomly seeded count of bingos left that falls as balls run out. Start
 * builds the board, wires the card switch and rolls random bingo, player and card totals. Each
 * ball call goes through UpdateBallLeft into BallCalled, which at set ball counts queues wait
 * times through SplitTimeDuration. Update pops one wait at a time and lowers the shown count by
 * one each time a wait runs out. Static fields let other classes read the board cells and the
 * bingo figure.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
    [Header("Toggle All number")]
    public GameObject showNumber;
    public GameObject showInfo;
    /// <summary>
    /// False while the info panel is visible; TogleShowingNumber flips it together with the two
    /// panels.
    /// </summary>
    bool _isAllNoShowing;

    /// <summary>
    /// Static, so the array is shared by every instance and refilled on each Start. Entries are
    /// stored in spawn order, row by row, five per row.
    /// </summary>
    public static GameObject[] allNumbers = new GameObject[75];
    [Header("Show All number")]
    public GameObject numberParentPanel;
    public GameObject numberPrefab;

    [Header("Card switch")]
    public GameObject card1n2, card3n4;

    public Button showcardBtn;

    public Sprite active12image, active34image;
    public Image cardIndicator12, cardIndicator34;
    /// <summary>
    /// True while card1n2 sits at oreginalPos and card3n4 is parked at distancePos.
    /// </summary>
    private bool showing1StHolder = true;
    private Vector3 oreginalPos, distancePos;

    [Header("Game Status")]
    public Text bingoLeftText;
    public Text playerText;
    public Text cardText;

    private int players;
    private int cards;
    /// <summary>
    /// Starts equal to the rolled bingoLeft and is rewritten at most once per game by
    /// SetNoToBingoed.
    /// </summary>
    public static int noTobingoed = 0;
    private int ballLeft;
    /// <summary>
    /// Static so the static SetNoToBingoed can read it. PrintBingoLeft lowers it by one on every
    /// call; once it drops below zero, Update stops ticking.
    /// </summary>
    private static int bingoLeft;
    private float durationPerBallCall = 5f;
    /// <summary>
    /// One eighth of the rolled bingo count, kept as a float. BallCalled scales and truncates it,
    /// e.g. 40 bingos gives 5.0.
    /// </summary>
    private  float oneOfEightOfBingoLeft;
    /// <summary>
    /// Gates Update. It is set once the queue runs dry and cleared again whenever SplitTimeDuration
    /// adds entries.
    /// </summary>
    private bool isTimeDurationListEmpty;
    private List<float> timeDurationList = new List<float>();
    /// <summary>
    /// Time.time of the last tick; a tick fires once this plus currentWaitingDuration has passed.
    /// </summary>
    private float waitingTimeStartAt = 0.0f;
    private float currentWaitingDuration = 0.0f;
    public AudioClip acFewMoreBingo;
    public AudioClip acNoMoreBingo;

    /*for no cast event after bingo */
    private static bool isSetBingoed = false;

    // Use this for initialization
    void Start()
    {
        _isAllNoShowing = false;

        showNumber.SetActive(false);
        showInfo.SetActive(true);

        InitializeNumbers();

        InitializeCardSwitch();

        InitializeGameStatus();
    }

    // Update is called once per frame
    void Update()
    {
        // Start leaves the flag false with an empty queue and a zero wait, so the first pass shows
        // the starting count, lowers it by one and then marks the queue empty until the first
        // split is queued.
        if (!isTimeDurationListEmpty && bingoLeft >= 0 && waitingTimeStartAt + currentWaitingDuration < Time.time)
        {
            waitingTimeStartAt = Time.time;
            PrintBingoLeft();

            // Each popped value is the wait before the next tick, so a queue of n waits yields n
            // further ticks after the current one.
            if (timeDurationList.Count == 0)
                isTimeDurationListEmpty = true;
            else
            {
                currentWaitingDuration = timeDurationList[0];
                timeDurationList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Shows exactly one of the two panels at a time, the number board or the info panel.
    /// </summary>
    public void TogleShowingNumber()
    {
        if (_isAllNoShowing)
        {
            showNumber.SetActive(false);
            showInfo.SetActive(true);
        }
        else
        {
            showNumber.SetActive(true);
            showInfo.SetActive(false);
        }
        _isAllNoShowing = !_isAllNoShowing;
    }

    private void InitializeNumbers()
    {
        // 75 numbers on a 5-column by 15-row grid.
        int n_total = 75;
        int n_columns = 5;
        int n_rows = 15;

        var numberPrefabRcTransform = numberPrefab.GetComponent<RectTransform>();
        var parentPanelRcTransform = numberParentPanel.gameObject.GetComponent<RectTransform>();

        // Sizing the prefab before cloning gives every clone the cell size; e.g. a 500 by 750
        // panel gives 100 by 50 cells.
        numberPrefabRcTransform.sizeDelta = new Vector2(parentPanelRcTransform.rect.width / n_columns, parentPanelRcTransform.rect.height / n_rows);

        var itemSpawnableWidth = numberPrefabRcTransform.rect.width;

        var itemSpawnableHeight = numberPrefabRcTransform.rect.height;

        int line = 0;

        for (int i = 0; i < n_total; i++)
        {
            if (i % n_columns == 0)
                line++;

            //Spawn item
            GameObject go = Instantiate(numberPrefab) as GameObject;
            allNumbers[i] = go;
            go.transform.SetParent(numberParentPanel.gameObject.transform);

            //Position it
            RectTransform rctransform = go.GetComponent<RectTransform>();
            // Offsets are measured from the anchors, starting at the panel's left edge and
            // stepping one cell width per column.
            float posX = -parentPanelRcTransform.rect.width / 2 + itemSpawnableWidth * (i % n_columns);
            float posY = parentPanelRcTransform.rect.height / 2 - itemSpawnableHeight * line;

            rctransform.offsetMin = new Vector2(posX, posY);

            posX = rctransform.offsetMin.x + itemSpawnableWidth;
            posY = rctransform.offsetMin.y + itemSpawnableHeight;

            // offsetMax is the bottom-left corner plus one cell, so each cell fills exactly its
            // slot.
            rctransform.offsetMax = new Vector2(posX, posY);

            // SetParent keeps world scale by default, so local scale is reset to 1.
            rctransform.localScale = new Vector3(1, 1, 1);
        }

        int lineNo = 1;

        // Labels run down each column rather than across rows. Column c takes indices c, c+5, c+10
        // and so on, so allNumbers[0] is 1, allNumbers[5] is 2 and allNumbers[1] is 16.
        for (int i = 0; i < n_columns; i++)
        {
            var columnSpawnIndex = i;

            for (int j = i; j < n_total; j++)
            {
                if (columnSpawnIndex == j)
                {
                    columnSpawnIndex += n_columns;

                    allNumbers[j].name = string.Empty + lineNo;

                    // The search includes inactive children and the root; only objects named
                    // "Text" get the label.
                    var childTransforms = allNumbers[j].transform.GetComponentsInChildren<Transform>(true);
                    foreach (var transform in childTransforms)
                    {
                        if (transform.gameObject.name == "Text")
                        {
                            transform.gameObject.GetComponent<Text>().text = string.Empty + lineNo;
                        }
                    }
                    lineNo++;
                }
            }
        }
    }

    private void InitializeCardSwitch()
    {
        oreginalPos = card1n2.transform.position;

        // The parking spot is 10000 units to the right of the first holder's start, at the same
        // height and depth.
        distancePos = new Vector3(card1n2.transform.position.x + 10000, card1n2.transform.position.y, card1n2.transform.position.z);

        // With two or fewer cards only the first holder is needed, so the switch button is hidden.
        if (CardSelection.noOfCardSelected <= 2)
            showcardBtn.gameObject.SetActive(false);
        else
        {
            if (showcardBtn != null)
                showcardBtn.onClick.AddListener(() => { SwitchCard(); });
        }
        // The game starts with holder 1 and 2 in view, so the 3 and 4 indicator begins hidden.
        cardIndicator34.gameObject.SetActive(false);
    }
    public void SwitchCard()
    {
        // Swaps the two holders between oreginalPos and distancePos, so exactly one of them is at
        // the visible spot after each call.
        if (showing1StHolder)
        {
            card1n2.transform.position = distancePos;
            card3n4.transform.position = oreginalPos;
            showcardBtn.image.sprite = active12image;
            cardIndicator12.gameObject.SetActive(true);
            cardIndicator34.gameObject.SetActive(false);
        }
        else
        {
            card1n2.transform.position = oreginalPos;
            card3n4.transform.position = distancePos;
            showcardBtn.image.sprite = active34image;
            cardIndicator12.gameObject.SetActive(false);
            cardIndicator34.gameObject.SetActive(true);
        }
        showing1StHolder = !showing1StHolder;
    }

    private void InitializeGameStatus()
    {
        durationPerBallCall = BallMovementManager.durationPerBallCall;
        ballLeft = CallListGenerator.nBallCall;
        // Integer Random.Range excludes its maximum, so this gives 25 to 54 and the players roll
        // gives 40 to 70.
        bingoLeft = Random.Range(25, 55);
        bingoLeftText.text = bingoLeft.ToString();
        oneOfEightOfBingoLeft = bingoLeft / 8f;
        isTimeDurationListEmpty = false;

        players = Random.Range(40, 71);
        playerText.text = players.ToString();

        // The card count is about 2.7 per player, rounded down; e.g. 40 players gives 108 and 70
        // gives 189.
        cards = Mathf.FloorToInt(players * 2.7f);
        cardText.text = cards.ToString();

        noTobingoed = bingoLeft;
        // Resets the once-only latch so SetNoToBingoed works again in a new game.
        isSetBingoed = false;
    }

    // this value will be use to cut event after first bingo for other cards.
    public static void SetNoToBingoed()
    {
        // Only the first call counts. With 40 rolled and 33 still left, noTobingoed becomes 40 -
        // 33 + 1 = 8.
        if (!isSetBingoed)
        {
            isSetBingoed = true;
            noTobingoed = noTobingoed - bingoLeft + 1;
        }
    }

    public void UpdateBallLeft()
    {
        // BallCalled sees the count before it drops, so it receives nBallCall, nBallCall-1 and so
        // on down to 1.
        BallCalled(ballLeft);
        // once it tauches two it will trigger controls
        ballLeft--;
    }

    public void StopBallCalling()
    {
        // Setting 1 makes BallCalled hit none of its thresholds; the count then drops to 0.
        ballLeft = 1;
        UpdateBallLeft();
        // Showing zero plays the no-more clip and leaves bingoLeft at -1, which stops Update's
        // ticks.
        MakeBingoLeftZero();
    }

    private void MakeBingoLeftZero()
    {
        bingoLeft = 0;
        PrintBingoLeft();
    }
    private void PrintBingoLeft()
    {
        // The clip plays when the shown value is 0 or lower, before the decrement.
        if (bingoLeft < 1)
        {
            AudioSource.PlayClipAtPoint(acNoMoreBingo, Camera.main.transform.position);
        }
        bingoLeftText.text = bingoLeft.ToString();
        bingoLeft--;
    }

    public void BallCalled(int ballLeft)
    {
        // At two balls left the warning clip plays and, further down, every remaining bingo is
        // queued.
        if (ballLeft == 2)
        {
            AudioSource.PlayClipAtPoint(acFewMoreBingo, Camera.main.transform.position);
        }

        // The drain is spread over four stages: one eighth over 5 balls at 15, three eighths over
        // 5 at 10, three eighths over 3 at 5, and whatever remains over the last 2. With 40 bingos
        // that is 5, 15 and 15, then the rest.
        if (ballLeft == 15)
        {
            var nBingoToLoose = (int)oneOfEightOfBingoLeft;
            var nBall = 5;
            SplitTimeDuration(nBingoToLoose, nBall);
        }

        if (ballLeft == 10)
        {
            var nBingoToLoose = (int)(oneOfEightOfBingoLeft * 3);
            var nBall = 5;
            SplitTimeDuration(nBingoToLoose, nBall);
        }

        if (ballLeft == 5)
        {
            var nBingoToLoose = (int)(oneOfEightOfBingoLeft * 3);
            var nBall = 3;
            SplitTimeDuration(nBingoToLoose, nBall);
        }

        if (ballLeft == 2)
        {
            var nBingoToLoose = bingoLeft;
            var nBall = 2;
            SplitTimeDuration(nBingoToLoose, nBall);
        }
    }

    private void SplitTimeDuration(int nBingoToLoose, int nBall)
    {
        // The total time for this stage is the number of balls times the seconds per ball, e.g. 5
        // balls at 5 s gives 25 s.
        var currentTime2Loose = nBall * durationPerBallCall;

        var split = currentTime2Loose / nBingoToLoose;

        // Each pair is the even share plus and minus the same random amount, so a pair sums to two
        // shares and the stage keeps its total. E.g. with 5 bingos over 25 s the share is 5, pairs
        // might be 3.2 and 6.8, and the odd one out adds a plain 5.
        for (var i = 0; i < nBingoToLoose / 2; i++)
        {
            var timeDelta = Random.Range(0.01f, split);
            timeDurationList.Add(split - timeDelta);
            timeDurationList.Add(split + timeDelta);
        }

        // An odd count leaves one bingo unpaired, which gets the plain share. Zero bingos adds
        // nothing because the loop and this check both skip.
        if (nBingoToLoose % 2 == 1)
        {
            timeDurationList.Add(split);
        }

        // Rearms Update once there is something to pop.
        if (timeDurationList.Count != 0)
            isTimeDurationListEmpty = false;
    }

    public void LoadScene(string SceneName)
    {
        // Loads a scene by its name.
        Application.LoadLevel(SceneName);
    }
}
