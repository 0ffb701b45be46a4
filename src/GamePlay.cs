/*
 * Runs one 5 by 5 bingo card. At start it decides whether this card instance stays, fills the
 * card's buttons from a generated board and wires each cell's tap. Start creates a fresh Result,
 * keeps or destroys the card based on CardSelection.noOfCardSelected and cardindex, and one second
 * later tells the CardPowerupManager built in Awake to start. A tap checks the cell's number
 * against BallMovementManager's called balls, marks or unmarks the cell, spawns a particle effect
 * with a sound and may trigger onBingo. checkBingo is the manual bingo claim, leading to either
 * the winner or the loser panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Makes Start run its setup only once, even if called again.
    /// </summary>
    bool isIntilized;

    public CardPowerupManager cardPowerupManagerInst;

    [HideInInspector]
    public Result resultIns;
    NumberGenerator numberGeneratorInst;

    [Header ("Values")]
    public int cardindex = -1;

    [Header ("Visual Properties")]
    public GameObject parentPanel4Tut, itemPrefab, parentPanel;
    /// <summary>
    /// Set on every tap and used as the spawn point for the tap's effects.
    /// </summary>
    Vector3 posOfButtonClicked = new Vector3(0, 0, 0);

    public int itemCount = 25, columnCount = 5, rowCount = 5;

    int[] callList;
    /// <summary>
    /// Numbers for the card indexed by row and column, as returned by NumberGenerator.
    /// </summary>
    public int[,] onBoardList;
    public Button[,] generatedBtns = new Button[5, 5];
    int onIndex;

    public GamePowerupManager gamePowerupManagerInst;

    public CFX_Demo_New ps;

    public GameObject loserPanel, winnerPanel;

    public GameObject leftEyeBall, rightEyeBall;

    [Header ("Sprite")]
    public Sprite spriteToSetOnClick;
    public Sprite spriteToSetOnMiddleBtn;

    public static Sprite[] btnSprits, bonusItemSprits;
    public Image background;

    [Header ("Effects")]
    public GameObject scoreTextEffectPrefab;
    GameObject txtEffect;
    /// <summary>
    /// Chosen per tap and read by spawnParticleEffectAndPlayRelatedSound, so it must be set before
    /// that call; effectSoundClip works the same way.
    /// </summary>
    GameObject particles4CurrentPressedBonus;
    public GameObject particleEffect4BadDaub;
    public GameObject particleEffect4ProperDaub;
    public GameObject particleEffect4CoinBoostEffect;
    public GameObject particleEffect4TresasureChestPowerUp;
    public GameObject particleEffect4keyPowerUp;
    public GameObject particleEffect4InstantBingoEffect;
    public GameObject eyeEffect;
    public GameObject daubFly;
    public GameObject[] winEffect;

    [Header ("Audio")]
    public static AudioClip[] numberSound;
    public static AudioClip[] aplphabetSound;
    AudioClip effectSoundClip;
    public AudioClip SoundClip4Bingo;
    public AudioClip SoundClip4BadBingo;
    public AudioClip effectSoundClip4BadDaub;
    public AudioClip effectSoundClip4ProperDaub;
    public AudioClip effectSoundClip4CoinBoostEffect;
    public AudioClip effectSoundClip4TresasureChestPowerUp;
    public AudioClip effectSoundClip4keyPowerUp;
    public AudioClip effectSoundClip4InstantBingoEffect;
    public AudioClip gameStartClip;

    private void Awake()
    {
        // The manager is given this card and the game-wide powerup manager before Start can use
        // it.
        cardPowerupManagerInst = new CardPowerupManager();
        cardPowerupManagerInst.manageOnBoardButton = this.gameObject.GetComponent<GamePlay>();
        cardPowerupManagerInst.gamePowerupManager = gamePowerupManagerInst;
    }

    // Use this for initialization
    void Start()
    {
        if (isIntilized)
            return;

        resultIns = new Result();
        resultIns.ResetResultBoard();

        doTheActivationTask();

        // Invoke finds the method by name, so renaming SetInitialPowerups breaks this delay.
        Invoke("SetInitialPowerups", 1.0f);

        isIntilized = true;
    }

    void destroyCards(GameObject gameObject)
    {
        // Children are destroyed first, then the card itself. Unity carries out each Destroy at
        // the end of the frame.
        foreach (Transform child in gameObject.transform)
        {
            Destroy(child.gameObject);
        }
        Destroy(gameObject);
    }

    void doTheActivationTask()
    {
        // With one card, only index 0 is kept. With more, indices 1 to noOfCardSelected are kept,
        // so e.g. 3 selected keeps 1, 2 and 3 and destroys 0 and 4.
        if (CardSelection.noOfCardSelected == 1)
        {
            if (cardindex == 0)
            {
                this.gameObject.SetActive(true);
                generateBtnsMy();
            }
            else
            {
                destroyCards(this.gameObject);
            }
        }
        else
        {
            if (cardindex != 0 && cardindex <= CardSelection.noOfCardSelected)
            {
                this.gameObject.SetActive(true);
                generateBtnsMy();
            }
            else
            {
                destroyCards(this.gameObject);
            }
        }
    }

    public void SetInitialPowerups()
    {
        cardPowerupManagerInst.Start1();
    }

    public void SetPowerupAtPosition(PowerUp powerup, Position position)
    {
        // position.x is the row and position.y the column. Single and double daub cells also lose
        // their number label.
        switch (powerup)
        {
            case PowerUp.SingleDaub:
            case PowerUp.DoubleDaub:
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4SingleAndDoubleDaub;
                generatedBtns[position.x, position.y].gameObject.GetComponentInChildren<Text>().text = string.Empty;
                break;
            case PowerUp.DoubleXp: //currently no UI for Double XP
                break;
            case PowerUp.CoinBoost:
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4CoinBoost;
                break;
            case PowerUp.TreasureChest:
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4TreasureChest;
                break;
            case PowerUp.Key:
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4Key;
                break;
            case PowerUp.InstantBingo:
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4InstantBingo;
                break;
        }

        // White color shows the powerup sprite without tint. DoubleXp and unlisted values get only
        // this step.
        generatedBtns[position.x, position.y].image.color = Color.white;
    }

    public void generateBtnsMy()
    {
        // The shared call list is built once; later cards reuse it.
        if (!CallListGenerator.isCallListMade)
        {
            CallListGenerator.Awake1();
        }

        callList = CallListGenerator.GetCallList();

        numberGeneratorInst = new NumberGenerator();
        onBoardList = numberGeneratorInst.GetOnBoardList();

        onIndex = 0;
        Button tmpBtn;
        // The parent panel must hold exactly 25 children, and rowCount by columnCount must not
        // exceed 5 by 5. Otherwise this array or generatedBtns overflows.
        var tmpArray = new GameObject[25];
        int i = 0;

        foreach (Transform child in parentPanel.gameObject.transform)
        {
            tmpArray[i] = child.gameObject;
            i++;
        }

        i = 0;
        for (int row = 0; row < rowCount; row++)
        {
            for (int column = 0; column < columnCount; column++)
            {
                // Children are taken in hierarchy order, so child k becomes row k / 5, column k %
                // 5.
                var item = tmpArray[i++];
                Text txt = item.GetComponentInChildren<Text>();
                if (txt)
                {
                    txt.text =  this.onBoardList [row, column].ToString();
                }

                // The name encodes row, column and number, e.g. "1_3_47".
                item.name = row + "_" + column+"_"+txt.text;

                Button btn = item.GetComponent<Button>();
                generatedBtns[row, column] = btn;
                int tmpi = row, tmpj = column;

                // Copies of row and column are captured so each listener gets its own cell
                // coordinates rather than the loop's final values.
                btn.onClick.AddListener(() => { commandToCallOnClick(btn, tmpi, tmpj); });

                // The centre cell is the free space: its listeners are removed so it can't be
                // tapped, and its label is blanked.
                if (row == 2 && column == 2)
                {
                    tmpBtn = btn;
                    tmpBtn.onClick.RemoveAllListeners();
                    tmpBtn.image.sprite = spriteToSetOnMiddleBtn;
                    tmpBtn.image.color = Color.white;
                    tmpBtn.GetComponentsInChildren<Text>()[0].color = Color.white;
                    tmpBtn.GetComponentsInChildren<Text>()[0].text = string.Empty;
                }
            }
        }
    }

    public void commandToCallOnClick(Button btn, int row, int column, bool isAutoDubbing = false)
    {
        // A cell the result already marks as correctly daubed ignores further taps.
        if (resultIns.getValueFromResult(row, column))
            {
                print(row + " " + column + "  already perfectly clicked");
                return;
            }

        // The current sprite is held in a local; the bad-daub branch replaces it and writes it
        // back at the end.
        var sprite = btn.GetComponent<Image>().sprite;

        btn.GetComponent<Image>().sprite = sprite;

        Text text = btn.GetComponentsInChildren<Text>()[0];

        posOfButtonClicked = new Vector3(btn.transform.position.x, btn.transform.position.y, 0);

        PowerUp powerup = cardPowerupManagerInst.GetPowerupAtPosition(row, column);

        // The number is parsed back from the cell's label, so the label must hold a plain integer
        // for any cell that can still be tapped.
        if (BallMovementManager.CheckIfBallCalled(int.Parse(text.text)))
        {
            cardPowerupManagerInst.ButtonClickedProperly(row, column);

            //perectly clicking number

            particles4CurrentPressedBonus = particleEffect4ProperDaub;
            effectSoundClip = effectSoundClip4ProperDaub;

            // DOTween scale shake: 1 second, strength 1, vibrato 7, randomness 2.
            btn.gameObject.transform.DOShakeScale(1, 1f, 7, 2);

            btn.GetComponent<Image>().sprite = spriteToSetOnClick;

            btn.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            btn.GetComponent<Animator>().enabled = true;

            text.color = Color.white;
            text.GetComponent<Outline>().enabled = true;

            // A powerup under the cell swaps in its own effect and sound. InstantBingo changes
            // only the effect and keeps the daub sound.
            switch (powerup)
            {
                case PowerUp.CoinBoost:
                    effectSoundClip = effectSoundClip4CoinBoostEffect;
                    particles4CurrentPressedBonus = particleEffect4CoinBoostEffect;
                    break;
                case PowerUp.TreasureChest:
                    effectSoundClip = effectSoundClip4TresasureChestPowerUp;
                    particles4CurrentPressedBonus = particleEffect4TresasureChestPowerUp;
                    break;
                case PowerUp.Key:
                    effectSoundClip = effectSoundClip4keyPowerUp;
                    particles4CurrentPressedBonus = particleEffect4keyPowerUp;
                    break;
                case PowerUp.InstantBingo:
                    particles4CurrentPressedBonus = particleEffect4InstantBingoEffect;
                    break;
            }

            spawnParticleEffectAndPlayRelatedSound(posOfButtonClicked);

            // With the bingo finder active, a correct daub can end the card at once, but only
            // before the card is recorded as bingoed.
            if (AutoDaubManager.isBingoFinderActive && !cardPowerupManagerInst.isCardBingoed)
            {
                if (resultIns.CheckIfBingo())
                {
                    onBingo();
                }
            }
        }
        else
        {
            //spawn effect -- unsuccesful clicking number

            particles4CurrentPressedBonus = particleEffect4BadDaub;
            effectSoundClip = effectSoundClip4BadDaub;

            // the case of unsuccesful dobber
            btn.GetComponent<Image>().color = new Color(255, 255, 255, 255);

            // A wrong tap on an unmarked cell still puts the daub sprite on it; a wrong tap on a
            // cell already showing it takes the mark off again.
            if (btn.GetComponent<Image>().sprite != spriteToSetOnClick)
            {
                btn.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                sprite = spriteToSetOnClick;
            }
            else
            {
                sprite = null;
                // Alpha 0 hides the cell image, and the daub-fly effect plays instead of the
                // bad-daub one.
                btn.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                particles4CurrentPressedBonus = daubFly;

                // If a powerup sits under the cell, its sprite comes back at full alpha rather
                // than the cell staying blank.
                if (powerup != PowerUp.None)
                {
                    switch (powerup)
                    {
                        case PowerUp.SingleDaub:
                        case PowerUp.DoubleDaub:
                            sprite = gamePowerupManagerInst.PowerUpSprite4SingleAndDoubleDaub;
                            break;
                        case PowerUp.CoinBoost:
                            sprite = gamePowerupManagerInst.PowerUpSprite4CoinBoost;
                            break;
                        case PowerUp.TreasureChest:
                            sprite = gamePowerupManagerInst.PowerUpSprite4TreasureChest;
                            break;
                        case PowerUp.Key:
                            sprite = gamePowerupManagerInst.PowerUpSprite4Key;
                            break;
                        case PowerUp.InstantBingo:
                            sprite = gamePowerupManagerInst.PowerUpSprite4InstantBingo;
                            break;
                    }

                    btn.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                }
            }

            spawnParticleEffectAndPlayRelatedSound(posOfButtonClicked);

            // The sprite is written after the effect spawns; a null here leaves the cell without a
            // sprite.
            btn.GetComponent<Image>().sprite = sprite;
        }
    }

    void spawnTextEffect(Vector3 pos)
    {
        txtEffect = (GameObject)Instantiate(scoreTextEffectPrefab);
        scoreTextEffect tefx = txtEffect.GetComponent<scoreTextEffect>();
        tefx.txtBxSpawnPosition = posOfButtonClicked;
        tefx.destroyTime = 2f;
        // Integer Random.Range gives a score of 1 to 8; the rise speed is a float from 1 to 5.
        tefx.scoretoShow = UnityEngine.Random.Range(1, 9);
        tefx.speedY = UnityEngine.Random.Range(1f, 5f); 
    }

    void spawnParticleEffectAndPlayRelatedSound(Vector3 pos)
    {
       // Sound respects the global effects switch, but the particle effect always spawns.
       if(gameAudioMangement.playSoundEffects)
            SoundManager.Instance.PlayAudioSfx(effectSoundClip);
        
        var partivleEffect = (GameObject)Instantiate(particles4CurrentPressedBonus, pos, Quaternion.identity);

        partivleEffect.SetActive(true);

        var psOfEfx = partivleEffect.GetComponent<ParticleSystem>();
        // Only a looping ParticleSystem on the clone's root gets CFX_AutoStopLoopedEffect and
        // CFX_AutoDestructShuriken; other clones are left as they are.
        if (psOfEfx!=null && psOfEfx.loop)
        {
            psOfEfx.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
            psOfEfx.gameObject.AddComponent<CFX_AutoDestructShuriken>();
        }
    }

    public void showLosserPanel()
    {
        loserPanel.SetActive(true);
        loserPanel.GetComponent<countDownTimer4LoserPanel>().StartCountDown();

        // Eye effects spawn at each eyeball's x and y, with depth set to 0.
        Vector3 world = new Vector3(leftEyeBall.transform.position.x, leftEyeBall.transform.position.y, 0);
        var eyeEffectCopy = (GameObject)Instantiate(eyeEffect, world, Quaternion.identity);
        eyeEffectCopy.SetActive(true);

        world = new Vector3(rightEyeBall.transform.position.x, rightEyeBall.transform.position.y, 0);
        eyeEffectCopy = (GameObject)Instantiate(eyeEffect, world, Quaternion.identity);
        eyeEffectCopy.SetActive(true);
    }

    public void onBingo()
    {
      if (gameAudioMangement.playSoundEffects)
            SoundManager.Instance.PlayAudioSfx(SoundClip4Bingo);
        winnerPanel.SetActive(true);

        for (int i = 0; i < winEffect.Length; i++)
        {
            // Each win effect is cloned at its template's own position and rotation.
            GameObject bonusMessage = (GameObject)Instantiate(winEffect[i], winEffect[i].transform.position, winEffect[i].transform.rotation);
            bonusMessage.SetActive(true);
        }
        // The powerup manager receives the number of lines counted on this card.
        cardPowerupManagerInst.CardBingoed(resultIns.CountBingo());
    }

    /// <summary>
    /// Manual bingo claim: a true bingo runs onBingo. A false one plays the bad sound, shows the
    /// loser panel, calls PlayBingoSound(0) and adds to SummaryManager.badBingoCalled.
    /// </summary>
    public void checkBingo()
    {
        bool isBingo = resultIns.CheckIfBingo();

        if (isBingo)
        {
            onBingo();
        }
        else
        {
            if (gameAudioMangement.playSoundEffects)
                SoundManager.Instance.PlayAudioSfx(SoundClip4BadBingo);
            showLosserPanel();
            BallMovementManager.PlayBingoSound(0);
            SummaryManager.badBingoCalled++;
        }
    }

    void loadSummeryScene()
    {
        // Loads the summary scene by name.
        Application.LoadLevel("summeryScene");
    }
}
