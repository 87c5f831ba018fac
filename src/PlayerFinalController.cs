/*
 * Runs a tapping rhythm game. A tap starts play, and tempTime then counts toward TimeOfBeat. Each
 * beat spawns a tile one step onward and starts shrinking the previous tile over endSense seconds.
 * The first jump is automatic. After that, exactly one tap inside the first endSense seconds of a
 * beat jumps the player, through JumpHandling, onto the newest tile. Any other tap leads to a "Too
 * Early" death, and staying on a tile until it vanishes leads to a "Too Late" death through
 * isPlayerStillAt. Death drops the player, then lifts it and shows the end panel with the stored
 * high score.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Cinemachine;

#region declaring variables
public class PlayerFinalController : MonoBehaviour {
    public AdmobController admobC;
    public float XDifferenceNextTile = 3f;
    public float YDifferenceNextTile = 1f;

    [Header("Audio")]
    public GameObject BeatAudioPrefab;

    [Header("Tiles")]
    public GameObject TilePrefab;
    public Vector3 TilePosition;

    [Header("Common")]
    public float TimeOfBeat = 1f;
   
    private float tempTime;
    public GameStatus gameStatus;

    #region Declaring tile handling variables
    destroyThisBlock firstBlock;
    destroyThisBlock secondBlock;
    /// <summary>
    /// True from the starting tap until the automatic first jump lands and jumpCompleted clears it;
    /// taps while it is set count as too early.
    /// </summary>
    public bool firstTapSense;
    /// <summary>
    /// Set once the tap for the current beat is used, so a second tap in the same window counts as
    /// too early.
    /// </summary>
    private bool tapedInThisSense;

    private int beatCounterForSpeed;
    private int doubleSixCounter;

    #endregion

    #region  declaring the Player Shape Related Variables 
    [Header("Player Shape")]
    SpriteRenderer playerSpriteRendrer;
    public Sprite[] runningSprite;
    int numberOfRuningSprite;
    public Sprite[] dyingSprite;
    #endregion

    #region declaring the player movement variables
    public PlayerMovingState playerMovingState;
    public GameObject stillCamera;
    public GameObject followingCamera;
    Animator animator;
    #endregion

    #region  Declaring the Text Information Variables
    [Header("Text Information")]
    public Text infoText;
    #endregion

    #region Input Related Variables
    [Header("Input Related Variables")]
    public float endSense = 0.5f;
    #endregion




    //Score related variables
    public Text scoreText;
    int scoreNumber;

    public JumpHandling jumpHandling;
    #region Declaring After dead data
    [Header("After Dead Data")]
    public float unitsTillDrop = 1f;
    public float unitsTillUp = 8f;
    public Vector3 dropPosition = Vector3.zero;
    public Vector3 upposition = Vector3.zero;
    public float speedofAfterDead = 1f;
    #endregion
    #region  Declaring sound Variables
    [Header("Dead Sound")]
    AudioSource audioSource;
    public AudioClip deadMusic;
    public AudioClip gameOverMusic;
    #endregion

    public Cinemachine.CinemachineVirtualCamera vC;
    #region  Declaring game end panel 
    [Header("Game End Panel")]
    public RectTransform gameEndPanel;
    public RectTransform gamePlayPanel;
    public Text scoreAtEnd;
    public Text highScoreEnd;
    #endregion
    private bool testP = true;
    #endregion


    void setTextInfo(string val) {
        infoText.text = val;
        infoText.gameObject.SetActive(true);
    }

    string getTextInfo() {
        return infoText.text;
    }

    void addScore() {
        scoreNumber += 1;
        scoreText.text = scoreNumber.ToString();
    }

    /// <summary>
    /// Called on the starting tap and on each valid tap. While TimeOfBeat is above 0.31, the first
    /// 19 counts shorten the beat at counts 6, 12 and 19, for example 1 → 0.8 → 0.64 → 0.576
    /// seconds. Otherwise it only logs the count.
    /// </summary>
    void addNewBeatCounter() {
        beatCounterForSpeed += 1;
        if (TimeOfBeat > 0.31) {
            if (beatCounterForSpeed <= 19) {
                if (beatCounterForSpeed == 6) {
                    TimeOfBeat -= TimeOfBeat * 0.2f;
                }
                else if (beatCounterForSpeed == 12) {
                    TimeOfBeat -= TimeOfBeat * 0.2f;
                }
                else if (beatCounterForSpeed == 19) {
                    TimeOfBeat -= TimeOfBeat * 0.1f;
                }

            }
            else {
                // After count 19, count 24 sets doubleSixCounter to 1 and applies a small
                // speed-up. Count 30 sets it to 2 with no change, and count 35 applies the
                // speed-up in the seven-beat branch and resets the counter to 0.
                if (beatCounterForSpeed % 6 == 0) {
                    doubleSixCounter += 1;
                    if (doubleSixCounter < 2) {
                        TimeOfBeat -= 0.00667f;
                        jumpHandling.speedOfJump += 0.2f;
                        // The clamps make the first speed-up lift speedOfJump to at least 10 and
                        // pull endSense into 0.1–0.2, so the default 0.5 becomes 0.2.
                        jumpHandling.speedOfJump = Mathf.Clamp(jumpHandling.speedOfJump, 10f, 30f);
                        endSense -= 0.0001f;
                        endSense = Mathf.Clamp(endSense, 0.1f, 0.2f);

                    }
                }
                if (beatCounterForSpeed % 7 == 0) {
                    if (doubleSixCounter >= 2) {
                        TimeOfBeat -= 0.00667f;
                        doubleSixCounter = 0;
                        jumpHandling.speedOfJump += 0.2f;
                        jumpHandling.speedOfJump = Mathf.Clamp(jumpHandling.speedOfJump, 10f, 30f);
                        endSense -= 0.0001f;
                        endSense = Mathf.Clamp(endSense, 0.1f, 0.2f);

                    }
                }
            }
        }
        else {
            Debug.LogError(beatCounterForSpeed);
        }
    }


    void Start() {
        playerSpriteRendrer = gameObject.GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        animator.enabled = false;
        audioSource = GetComponent<AudioSource>();
        setTextInfo("Tap To Play");
    }

    void Update() {
        if (gameStatus == GameStatus.STARTOFGAME) {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                GameObject temptile = Instantiate(TilePrefab, TilePosition, TilePrefab.transform.rotation);
                firstBlock = temptile.GetComponent<destroyThisBlock>();
               // The starting tile is hidden, but it is still a destroyThisBlock that the first
               // beat will shrink.
               firstBlock.GetComponent<SpriteRenderer>().enabled =false;
                // Starting at TimeOfBeat makes the beat branch run on the next PLAYING frame,
                // which spawns the first visible tile and starts the automatic jump.
                tempTime = TimeOfBeat;
                gameStatus = GameStatus.PLAYING;
                firstTapSense = true;
                tapedInThisSense = true;

                infoText.gameObject.SetActive(false);
                addNewBeatCounter();
                playerSpriteRendrer.sprite = runningSprite[numberOfRuningSprite];
                numberOfRuningSprite += 1;
                admobC.hideBanner();
                
            }
        }else if (gameStatus == GameStatus.PLAYING) {
            tempTime += Time.deltaTime;
            if (tempTime <= endSense) {
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                    // A tap counts only if none was used this beat and the automatic first jump
                    // has landed; the player then jumps to firstBlock, the tile spawned at the
                    // last beat.
                    if (!tapedInThisSense && !firstTapSense) {
                        jumpHandling.newJump(firstBlock.transform.position, endSense / 2);
                        playerSpriteRendrer.sprite = runningSprite[numberOfRuningSprite];
                        numberOfRuningSprite += 1;
                        if (numberOfRuningSprite >= runningSprite.Length) {
                            numberOfRuningSprite = 0;
                        }
                        tapedInThisSense = true;
                        addNewBeatCounter();
                    }else {
                        // The text doubles as a flag: PlayerDead checks for "Too Early" to choose
                        // where the player rises to.
                        setTextInfo("Too Early");
                        Vector3 tempPos = transform.position;
                        tempPos.x -= XDifferenceNextTile;
                        tempPos.y += YDifferenceNextTile;
                        // NOTPLAYING makes Update ignore further taps and beats while the failed
                        // jump plays, and lateDead ends the game after half of endSense.
                        gameStatus = GameStatus.NOTPLAYING;
                        jumpHandling.newJump(tempPos, endSense / 2);

                        StartCoroutine(lateDead(endSense / 2));
                    }
                }
            }else if (tempTime > endSense && tempTime < TimeOfBeat) {
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                    setTextInfo("Too Early");
                    Vector3 tempPos = transform.position;
                    tempPos.x -= XDifferenceNextTile;
                    tempPos.y += YDifferenceNextTile;
                    gameStatus = GameStatus.NOTPLAYING;
                    jumpHandling.newJump(tempPos, endSense / 2);

                    StartCoroutine(lateDead(endSense / 2));
                }
            }else if (tempTime >= TimeOfBeat) {
                Instantiate(BeatAudioPrefab, TilePosition, TilePrefab.transform.rotation);
                // The player has endSense seconds to leave this tile; when the tile vanishes, it
                // calls isPlayerStillAt.
                firstBlock.startDestroyingSignal(endSense);
                TilePosition.x -= XDifferenceNextTile;
                TilePosition.y += YDifferenceNextTile;
                GameObject temptile = Instantiate(TilePrefab, TilePosition, TilePrefab.transform.rotation);
                firstBlock = temptile.GetComponent<destroyThisBlock>();
                tempTime = 0;
                tapedInThisSense = false;
                // The jump is automatic only on the first beat; the notify flag makes JumpHandling
                // call jumpCompleted on landing, which clears firstTapSense.
                if (firstTapSense) {
                    jumpHandling.newJump(firstBlock.transform.position, endSense / 2, true);
                }
            }
        }else if(gameStatus == GameStatus.DEAD) {
            
            // PlayerDead does not set playerMovingState, so this descent runs only if the state
            // already holds DROPPOSITION.
            if(playerMovingState == PlayerMovingState.DROPPOSITION){
                // The player falls twenty times faster than the later rise; within one unit of
                // dropPosition, the rise, game-over music and animator start.
                transform.position = Vector3.MoveTowards(transform.position, dropPosition, Time.deltaTime * speedofAfterDead * 20);
                 if (Vector3.Distance(transform.position, dropPosition) < 1f ) {
                    playerMovingState = PlayerMovingState.UPPOSITION;
                    jumpHandling.stopJump();
                    animator.enabled = true;
                    audioSource.clip = gameOverMusic;
                    setTextInfo("Game Over");
                    audioSource.Play();
                }
            }
            else if (playerMovingState == PlayerMovingState.UPPOSITION) {
                transform.position = Vector3.MoveTowards(transform.position, upposition, Time.deltaTime * speedofAfterDead);
                // A tap during the rise opens the end panel early, and the activeSelf check means
                // the panels are switched only once.
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                    if (!gameEndPanel.gameObject.activeSelf) {
                        gameEndPanel.gameObject.SetActive(true);
                        gamePlayPanel.gameObject.SetActive(false);
                        
                    }
                }
   
                // On reaching the top, play ends, and the panel is shown unless a tap already
                // showed it.
                if (Vector3.Distance(transform.position, upposition) < 1f) {
                    Debug.Log("Game End");
                    gameStatus = GameStatus.NOTPLAYING;
                    playerMovingState = PlayerMovingState.NOPOSITION;
        
                    if (!gameEndPanel.gameObject.activeSelf) {                        
                        gameEndPanel.gameObject.SetActive(true);
                        gamePlayPanel.gameObject.SetActive(false);
                        
                    }
                }
            }
            
           
        }
    }



    public void jumpCompleted() {
        firstTapSense = false;
    }

    IEnumerator lateDead(float timeToWait) {
        switchCineMachineToNormalCam();
        yield return new WaitForSeconds(timeToWait);
        PlayerDead();
    }


    void switchCineMachineToNormalCam() {
        // The still camera takes over from the following camera's current position.
        stillCamera.transform.position = followingCamera.transform.position;
        stillCamera.SetActive(true);
        followingCamera.SetActive(false);
    }


    void PlayerDead() { 
        audioSource.clip = deadMusic;
        audioSource.Play();

        gameStatus = GameStatus.DEAD;
        // Random.Range with ints excludes the upper bound, so this picks an index from 0 to Length
        // - 1.
        playerSpriteRendrer.sprite = dyingSprite[UnityEngine.Random.Range(0, dyingSprite.Length)];
        dropPosition = transform.position;
        dropPosition.y -= unitsTillDrop;
        upposition = transform.position;
        upposition.y += unitsTillUp;
        // After a too-early tap the player is mid-jump, so it rises above the newest tile instead
        // of above its own position.
        if (getTextInfo() == "Too Early") {
            upposition = firstBlock.transform.position;
            upposition.y += unitsTillUp;
        }
        showScoreAtEnd(scoreNumber);
        switchCineMachineToNormalCam();


        FindObjectOfType<AdShowController>().showAtEndAdRequest();


    }




    /// <summary>
    /// Called by a tile when it finishes shrinking. An exact position match means the player never
    /// left, so the game ends as too late; otherwise the player has moved on and scores a point.
    /// </summary>
    public void isPlayerStillAt(Vector3 pos) {
        if (transform.position.Equals(pos)) {
            setTextInfo("Too Late");
            PlayerDead();
        }else {
            addScore();
        }
    }




    void showScoreAtEnd(int value) {
        scoreAtEnd.text = value.ToString();
        
        // The score becomes the high score when it is at least the saved one (0 if none is saved),
        // and the saved value is then shown.
        if (PlayerPrefs.GetInt("high-score" , 0) <= value) {
            PlayerPrefs.SetInt("high-score", value);
        }
        highScoreEnd.text = PlayerPrefs.GetInt("high-score", value).ToString();
    }
}
