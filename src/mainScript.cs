/*
 * Runs a single-scene bowling game from one Unity component: it builds the menu screens, reads
 * swipes to aim and launch the ball, follows the ball with the camera, counts fallen pins and
 * keeps a ten-frame scorecard for up to four players, or for one player against a CPU turn. Screen
 * changes only queue a target through switchScreen or doThisAfterAnim, and updateMenuSystem swaps
 * the screen objects and runs the queued method by name once the button animation settles. A roll
 * ends when the ball enters the end trigger, which shows the scorecard and schedules resetBall.
 * resetBall records the throw, resetPins and calculateFrameScores fill the running totals, and
 * switchTurn picks the next player or frame. Names, settings, ball choices, high scores and
 * lifetime stats live in PlayerPrefs, and the loop counters i and j are shared fields, so a method
 * that loops on them must not be called from inside another such loop.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class mainScript : MonoBehaviour
{
    /// <summary>
    /// Used only as part of the "userRated" PlayerPrefs key, so a new version string makes
    /// askToRate eligible to ask again.
    /// </summary>
    [NonSerialized]
    public static string version = "v1.1";
    private bool FREE_VERSION;
    [NonSerialized]
    public static GAME_MODES gameMode = GAME_MODES.NORMAL;
    [NonSerialized]
    public static int playerCount = 1;
    [NonSerialized]
    public static string[] playerNames = new string[]
    {
        "Player 1", 
        "Player 2", 
        "Player 3", 
        "Player 4"
    };
    [NonSerialized]
    public static string averageScore = string.Empty;
    [NonSerialized]
    public static bool bAnimateGui = true;
    [NonSerialized]
    public static float btnAnimValue = 1f;
    [NonSerialized]
    public static float gameNamePos = 1f;
    /// <summary>
    /// Shared loop counter used by many methods. A method that loops on i must not call another
    /// method that also loops on i from inside that loop.
    /// </summary>
    private int i;
    private int j;
    /// <summary>
    /// Screen dpi divided by 163, so pixel distances divided by it need about the same physical
    /// finger travel on every screen. It falls back to 1.5 when the dpi is unknown.
    /// </summary>
    private float dpiMul;
    private float screenDpi;
    private Rigidbody thisRigidbody;
    private Transform thisTransform;
    private GameObject cameraObj;
    private GameObject innerMeshObj;
    private Transform innerMeshTransform;
    private Transform ballShadowObjTransform;
    private GameObject ballGutterShadowObj;
    private GameObject[] pinsArray;
    private Rigidbody[] pinsRigidbodyArray;
    private GameObject levelParentObj;
    private GameObject gameOverParticlesParent;
    private GameObject bannerAdPlaceObj;
    private GameObject restorePurchasesBtnObj;
    private GameObject iapLoadingScreen;
    private GameObject menuBgObj;
    private GameObject menuParticleObj;
    private GameObject[] uiPinsDisplayObjArray;
    private GameObject scorecardObj;
    private RectTransform scorecardParentRectTransform;
    private float scorecardTargetPosY;
    private Transform scorecardArrowTransform;
    private Text[] scorecardScoreTexts;
    private Text[] scorecardTotalTexts;
    private RectTransform[] scorecardNamesBtnsRectTransform;
    private Text[] scorecardNamesTexts;
    private GameObject bottomBlinkingTextObj;
    private Text bottomBlinkingTextText;
    private GameObject termDisplayObj;
    private RectTransform curTurnDisplayRectTransform;
    private float curTurnDisplayTargetPosX;
    private Text curTurnDisplayText;
    private InputField[] enterNamePlayerTexts;
    private GameObject ballSelectLeftArrow;
    private GameObject ballSelectRightArrow;
    private Text ballSelectOkBtnText;
    private Text ballSelectSetTitleText;
    private GameObject ballsLockedObj;
    private Text gameOverText;
    private GameObject gameOverButtonsParent;
    private Text highScoreText;
    public LayerMask layerMaskGround;
    private RaycastHit rayHit;
    private float camVelocityX;
    private float camVelocityZ;
    private float camTargetPosZ;
    private float camTargetPosX;
    /// <summary>
    /// Camera x stays within plus or minus this value while the ball rolls.
    /// </summary>
    private int camTargetPosLimitX;
    /// <summary>
    /// Ball z beyond which the camera stops advancing. The camera's z target is the ball's z minus
    /// 10 up to this point, then fixed at 75.
    /// </summary>
    private int camTargetPosLimitZ;
    private float curX;
    private float prevX;
    /// <summary>
    /// Height in pixels of the bottom strip where a swipe has to start. It is also the swipe length
    /// that gives the full SHOOT_FORCE before the speed factor is applied.
    /// </summary>
    private int TAP_RECT_HEIGHT;
    private bool tapStarted;
    private Vector2 tapStartPos;
    private Vector2 tapEndPos;
    private float tapStartTime;
    private float tapEndTime;
    private float tapEndDuration;
    /// <summary>
    /// Clamp range for the launch speed along z, in physics units per second. aiStart also draws
    /// its speed from minForce + 20 up to maxForce.
    /// </summary>
    private int minForce;
    private int maxForce;
    /// <summary>
    /// An upward swipe shorter than this many pixels is ignored. The same value is the base speed
    /// that the swipe fraction is added to.
    /// </summary>
    private int forceCancel;
    private float shootForce;
    private float shootAngle;
    /// <summary>
    /// Sideways launch speed for a swipe that crosses the full screen width. Smaller horizontal
    /// travel scales it down linearly.
    /// </summary>
    private int MAX_SHOOT_ANGLE;
    private int SHOOT_FORCE;
    private bool bGamePaused;
    private bool bGameComplete;
    /// <summary>
    /// True from launch until resetBall. It blocks a second launch and turns horizontal drags from
    /// moving the ball into bending its path.
    /// </summary>
    private bool shotStarted;
    /// <summary>
    /// Set on the first pin contact of a throw, so the impact sound and the extra push on the pins
    /// happen only once per roll.
    /// </summary>
    private bool hitStarted;
    /// <summary>
    /// Set once per throw by the end trigger. It stops a second trigger entry from scheduling
    /// another resetBall and recentres the camera.
    /// </summary>
    private bool ballReachedEnd;
    private bool enteredGutterballTrigger;
    /// <summary>
    /// Per player, the next free index in eachShotScoreArray. It advances once for each ball
    /// rolled, so a strike takes a single slot.
    /// </summary>
    private int[] throwNumber;
    /// <summary>
    /// Per player, the next free display cell out of 21. A strike in frames 1 to 9 fills two cells
    /// ("X" then "-"), so frame f starts at cell 2f and the tenth frame uses cells 18 to 20.
    /// </summary>
    private int[] throwNumForString;
    /// <summary>
    /// 0 for a ball at a full rack, 1 for the second ball at the pins still standing. resetPins
    /// sets it back to 0.
    /// </summary>
    private int curShot;
    /// <summary>
    /// Frame index from 0 to 9, shared by all players. switchTurn advances it only when the turn
    /// wraps back to player 0, and it never passes 9.
    /// </summary>
    private int curFrame;
    /// <summary>
    /// Per player, the first frame without a running total yet. A value above 9 means that player's
    /// game is finished.
    /// </summary>
    private int[] nextFrameToCalculate;
    /// <summary>
    /// Per player, the index in eachShotScoreArray of the first ball of the frame that
    /// nextFrameToCalculate points at.
    /// </summary>
    private int[] nextFrameToCalculateShotNum;
    /// <summary>
    /// Cumulative score at the end of each frame, per player. It is -1 until calculateFrameScores
    /// fills the frame, and the scorecard shows -1 as a blank.
    /// </summary>
    private int[][] runningTotalScoreArray;
    /// <summary>
    /// Pins knocked down by each ball, per player, indexed by throwNumber. It is -1 before the ball
    /// is rolled.
    /// </summary>
    private int[][] eachShotScoreArray;
    /// <summary>
    /// Scorecard cell texts per player, indexed by throwNumForString: digits, "X", "/" or "-".
    /// </summary>
    private string[][] eachShotScoreString;
    /// <summary>
    /// Per player and frame: -1 unknown, 1 strike, 2 spare, 0 open. resetBall writes only over -1,
    /// so extra tenth-frame balls keep the first result.
    /// </summary>
    private int[][] strikeSpareArray;
    /// <summary>
    /// Per player, a throwNumber mark set when three strikes in a row are shown, so decideTerm
    /// starts counting a new run after it.
    /// </summary>
    private int[] lastTurkeyHappened;
    private int currentTurn;
    private int passNPlayWinner;
    /// <summary>
    /// The ball's x is clamped to plus or minus this value while it is being positioned before a
    /// launch.
    /// </summary>
    private float ballOffsetLimit;
    private Vector3 ballStartPos;
    /// <summary>
    /// Pin start positions captured once in Start. resetPins moves every pin back to them.
    /// </summary>
    private Vector3[] pinPosArray;
    /// <summary>
    /// 1 for each pin that has left its fall trigger in the current rack. It is cleared only by
    /// resetPins, so the count after a second ball still includes the first ball's pins.
    /// </summary>
    private int[] fallenArray;
    /// <summary>
    /// Pins down in the current rack across both balls. resetBall turns it into a per-ball value by
    /// subtracting the first ball's count.
    /// </summary>
    private int totalFallenPins;
    private bool scorecardActive;
    /// <summary>
    /// 1 means the scorecard is hidden and 0 means it is shown. Update eases this value toward
    /// scorecardAnimTarget and positions the card from it.
    /// </summary>
    private float scorecardAnimValue;
    private float scorecardAnimTarget;
    private float scorecardAnimVel;
    private string playerNameString;
    /// <summary>
    /// Row shown on the scorecard. It starts as the current player and changes when a name button
    /// is clicked.
    /// </summary>
    private int scorecardCurrentPlayer;
    /// <summary>
    /// True when the card was opened with the arrow button. Hiding it then does not run
    /// onScorecardHide, so no turn logic or CPU shot starts.
    /// </summary>
    private bool scorecardShowingFromArrow;
    private float curTurnAnimValue;
    private float curTurnAnimTarget;
    private float curTurnAnimVel;
    private int pauseBtnSize;
    private bool showHelpScreen;
    /// <summary>
    /// True while the CPU is taking its turn. Update ignores player input while it is set.
    /// </summary>
    private bool aiPlaying;
    private bool ballSelectionActive;
    /// <summary>
    /// Per player, the ball texture set: 0 or 1, an index into ballsTextures.
    /// </summary>
    private int[] ballSelectionGroup;
    private GameObject ballSelectionParentObj;
    private GameObject ballSelectionObj;
    private GameObject ballSelectedObj;
    private GameObject[] ballSelectionBallArray;
    /// <summary>
    /// Per player, the ball from 0 to 7. It indexes ballTexOffsetArray, and the carousel angle for
    /// ball n is -45 * n degrees.
    /// </summary>
    private int[] curSelectedBall;
    private float ballSelRotationVel;
    private float ballSelRotationTarget;
    /// <summary>
    /// UV offsets stepping 0.5 across and 0.25 down, giving a grid of two columns by four rows,
    /// top-left first, one cell for each of the eight balls.
    /// </summary>
    private Vector2[] ballTexOffsetArray;
    private Texture[] ballsTextures;
    private bool showBallSelectHelp;
    [NonSerialized]
    public static int totalStrikesVal;
    [NonSerialized]
    public static int totalSparesVal;
    [NonSerialized]
    public static int totalThrowsVal;
    [NonSerialized]
    public static int totalGamesPlayed;
    [NonSerialized]
    public static int totalScore;
    [NonSerialized]
    public static int bestScore;
    /// <summary>
    /// Copy of the five PlayerPrefs high-score slots, highest first. saveHighScore reloads it after
    /// each insert.
    /// </summary>
    private int[] highscoresArray;
    private string[] highscoresNamesArray;
    private bool strikeSoundPlayed;
    private AudioSource musicAudioSource;
    private AudioSource thisAudioSource;
    private AudioSource ballRollingAudioSource;
    public AudioClip buttonClickSound;
    public AudioClip onePinFallSound;
    public AudioClip[] strikeSounds;
    public AudioClip[] strikeCheersSounds;
    public AudioClip[] spareCheersSounds;
    public AudioClip[] gutterballSounds;
    public AudioClip gameCompleteSound;
    public AudioClip gameCompleteMusic;
    [NonSerialized]
    public static bool soundEnabled;
    [NonSerialized]
    public static float musicVol;
    /// <summary>
    /// Music volume is musicVol times one of these two: full in menus, 0.75 in game and on the
    /// pause screen.
    /// </summary>
    private float musicVolMultiplierMenu = 1f;
    private float musicVolMultiplierInGame = 0.75f;
    /// <summary>
    /// Maps each screen name to its index in screensObjArray. setupMenuSystem fills it.
    /// </summary>
    private Hashtable screensNameArray;
    private GameObject[] screensObjArray;
    private string[] screensNameStringsArray;
    /// <summary>
    /// Screen shown now. updateMenuSystem changes it only when the transition animation completes.
    /// </summary>
    private string curScreen;
    /// <summary>
    /// Screen to return to, recorded by switchScreen. switchToPrevScreen uses it after a message
    /// box closes.
    /// </summary>
    private string prevScreen;
    /// <summary>
    /// Screen queued by switchScreen. The string "null" means nothing is queued.
    /// </summary>
    private string screenToGoAfterMenuAnim;
    [NonSerialized]
    public static float dtTimeAtLastFrame;
    [NonSerialized]
    public static float dtTimeAtCurrentFrame;
    [NonSerialized]
    public static float deltaTimeCustom;
    private float btnAnimVel;
    private float btnAnimTarget;
    /// <summary>
    /// Distance from the target at which the transition snaps: 0.05 when easing toward 1 and 0.003
    /// when easing toward 0.
    /// </summary>
    private float btnAnimCompleteCheckVal;
    /// <summary>
    /// Name of a method on this component to Invoke when the transition completes. An empty string
    /// means none.
    /// </summary>
    private string whatToDoAfterMenuAnim;
    private float gameNameTargetPos;
    private float gameNameVel;
    private string rateUrl;
    private WWW wwwRateGameUrlData;
    /// <summary>
    /// loadSavedData stores true when the key is absent, so the flag is true once loading has run.
    /// </summary>
    private bool ballSet2Unlocked;
    /// <summary>
    /// Set by ten taps on the cheat button. calculateFrameScores then treats a player as finished
    /// after one scored frame.
    /// </summary>
    private bool CHEAT_ENABLED;
    private int cheatTapCount;

    public mainScript()
    {
        // 21 shot cells: two for each of frames 1 to 9 plus three for the tenth frame. There are
        // 10 frame totals and 4 name buttons.
        this.scorecardScoreTexts = new Text[21];
        this.scorecardTotalTexts = new Text[10];
        this.scorecardNamesBtnsRectTransform = new RectTransform[4];
        this.scorecardNamesTexts = new Text[4];
        this.enterNamePlayerTexts = new InputField[4];
        this.camTargetPosLimitX = 2;
        this.camTargetPosLimitZ = 85;
        // For example, a screen 1920 pixels tall gives a swipe strip 600 pixels high.
        this.TAP_RECT_HEIGHT = (int)(Screen.height / 3.2f);
        this.minForce = 30;
        this.maxForce = 70;
        this.forceCancel = 20;
        this.MAX_SHOOT_ANGLE = 25;
        this.SHOOT_FORCE = 70;
        this.throwNumber = new int[4];
        this.throwNumForString = new int[4];
        this.nextFrameToCalculate = new int[4];
        this.nextFrameToCalculateShotNum = new int[4];
        // Four players times ten frames. resetScores fills these with -1 before each game.
        this.runningTotalScoreArray = new int[][]
        {
            new int[10], 
            new int[10], 
            new int[10], 
            new int[10]
        };
        this.eachShotScoreArray = new int[][]
        {
            new int[21], 
            new int[21], 
            new int[21], 
            new int[21]
        };
        this.eachShotScoreString = new string[][]
        {
            new string[]
            {
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty
            }, 
            new string[]
            {
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty
            }, 
            new string[]
            {
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty
            }, 
            new string[]
            {
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty, 
                string.Empty
            }
        };
        this.strikeSpareArray = new int[][]
        {
            new int[10], 
            new int[10], 
            new int[10], 
            new int[10]
        };
        this.lastTurkeyHappened = new int[4];
        this.ballOffsetLimit = 4.5f;
        this.fallenArray = new int[10];
        this.scorecardAnimValue = 1f;
        this.scorecardAnimTarget = this.scorecardAnimValue;
        this.curTurnAnimValue = 1f;
        this.curTurnAnimTarget = this.curTurnAnimValue;
        // Side of the bottom-left square where taps don't start a swipe. On a screen 1080 pixels
        // wide it is 168 pixels.
        this.pauseBtnSize = (int)(Screen.width / 6.4f);
        // True until the player leaves the Help screen with back or a tap, so startGame shows Help
        // before the first game only.
        this.showHelpScreen = true;
        this.ballSelectionGroup = new int[4];
        this.curSelectedBall = new int[4];
        this.ballTexOffsetArray = new Vector2[]
        {
            new Vector2(0f, 0.75f), 
            new Vector2(0.5f, 0.75f), 
            new Vector2(0f, 0.5f), 
            new Vector2(0.5f, 0.5f), 
            new Vector2(0f, 0.25f), 
            new Vector2(0.5f, 0.25f), 
            new Vector2(0f, 0f), 
            new Vector2(0.5f, 0f)
        };
        this.showBallSelectHelp = true;
        this.highscoresArray = new int[5];
        this.highscoresNamesArray = new string[5];
        // Each name must match a child of "Canvas", and its position sets its index. Entry 0,
        // MainMenu, is the first screen and the only one left active by setupMenuSystem.
        this.screensNameStringsArray = new string[]
        {
            "MainMenu", 
            "ModeSelect", 
            "EnterName", 
            "About", 
            "BallSelect", 
            "Stats", 
            "InGame", 
            "Pause", 
            "GameOver", 
            "MessageBox", 
            "Help", 
            "Settings", 
            "HighScores"
        };
        this.curScreen = this.screensNameStringsArray[0];
        this.prevScreen = this.screensNameStringsArray[0];
        this.screenToGoAfterMenuAnim = "null";
        this.whatToDoAfterMenuAnim = string.Empty;
        this.rateUrl = string.Empty;
    }

    public virtual void Awake()
    {
        // Puts the turn display at its hidden spot: with curTurnAnimValue 1, x = target - 1 *
        // target = 0. Easing the value to 0 later moves it to its authored x.
        this.curTurnDisplayRectTransform = GameObject.Find("Canvas/InGame/CurTurnDisplay").GetComponent<RectTransform>();
        this.curTurnDisplayTargetPosX = this.curTurnDisplayRectTransform.anchoredPosition.x;
        Vector2 anchoredPosition = this.curTurnDisplayRectTransform.anchoredPosition;
        anchoredPosition.x = this.curTurnDisplayTargetPosX - this.curTurnAnimValue * this.curTurnDisplayTargetPosX;
        this.curTurnDisplayRectTransform.anchoredPosition = anchoredPosition;
        this.curTurnDisplayText = GameObject.Find("Canvas/InGame/CurTurnDisplay/Name").GetComponent<Text>();
    }

    public virtual void Start()
    {
        Time.timeScale = 1f;
        this.useGUILayout = false;
        // When the platform reports no dpi, it uses 320 and a multiplier of 1.5 so swipe
        // thresholds still scale.
        if (Screen.dpi <= 0)
        {
            this.screenDpi = 320;
            this.dpiMul = 1.5f;
        }
        else
        {
            this.screenDpi = Screen.dpi;
            // For example, a 326 dpi screen gives 2.0, so the 40-unit ball-select swipe needs 80
            // pixels of travel.
            this.dpiMul = Screen.dpi / 163f;
        }
        GameObject.Find("Canvas/HighScores/GameCenterBtn").SetActive(false);
        // Loads first, since the name fields, the slider and the high-score text below read the
        // values it sets.
        this.loadSavedData();
        this.thisRigidbody = this.GetComponent<Rigidbody>();
        this.thisTransform = this.transform;
        this.cameraObj = GameObject.Find("camera");
        this.innerMeshObj = GameObject.Find("ball/ballMesh");
        this.innerMeshTransform = this.innerMeshObj.transform;
        this.ballShadowObjTransform = GameObject.Find("ballShadow").transform;
        this.ballGutterShadowObj = GameObject.Find("ballShadow/ballShadowGutter");
        this.ballGutterShadowObj.SetActive(false);
        this.levelParentObj = GameObject.Find("levelParent");
        this.levelParentObj.SetActive(false);
        this.gameOverParticlesParent = GameObject.Find("Canvas/GameOver/ParticlesParent");
        this.bannerAdPlaceObj = GameObject.Find("Canvas/BannerAdPlace");
        this.restorePurchasesBtnObj = GameObject.Find("Canvas/Settings/RestorePurchasesBtn");
        this.iapLoadingScreen = GameObject.Find("Canvas/IAPLoading");
        this.iapLoadingScreen.SetActive(false);
        this.menuBgObj = GameObject.Find("Canvas/BG");
        this.menuParticleObj = GameObject.Find("cameraUI/menuParticle");
        this.scorecardObj = GameObject.Find("Canvas/InGame/ScorecardParent/Scorecard");
        this.scorecardObj.SetActive(false);
        this.scorecardParentRectTransform = GameObject.Find("Canvas/InGame/ScorecardParent").GetComponent<RectTransform>();
        this.scorecardTargetPosY = this.scorecardParentRectTransform.anchoredPosition.y;
        Vector2 anchoredPosition = this.scorecardParentRectTransform.anchoredPosition;
        // The scorecard starts hidden: with scorecardAnimValue 1 its y becomes target - target =
        // 0.
        anchoredPosition.y = this.scorecardTargetPosY - this.scorecardAnimValue * this.scorecardTargetPosY;
        this.scorecardParentRectTransform.anchoredPosition = anchoredPosition;
        this.scorecardArrowTransform = GameObject.Find("Canvas/InGame/ScorecardParent/Arrow").transform;
        this.i = 0;
        // One loop of 21 passes fills all 21 score cells, the first 10 total cells and the first 4
        // name buttons.
        while (this.i < 21)
        {
            this.scorecardScoreTexts[this.i] = GameObject.Find("Canvas/InGame/ScorecardParent/Scorecard/Score" + this.i).GetComponent<Text>();
            if (this.i < 10)
            {
                this.scorecardTotalTexts[this.i] = GameObject.Find("Canvas/InGame/ScorecardParent/Scorecard/Total" + this.i).GetComponent<Text>();
            }
            if (this.i < 4)
            {
                this.scorecardNamesBtnsRectTransform[this.i] = GameObject.Find("Canvas/InGame/ScorecardParent/NamesGroup/NameBtn" + this.i).GetComponent<RectTransform>();
                this.scorecardNamesTexts[this.i] = GameObject.Find("Canvas/InGame/ScorecardParent/NamesGroup/NameBtn" + this.i + "/Text").GetComponent<Text>();
            }
            this.i++;
        }
        this.bottomBlinkingTextObj = GameObject.Find("Canvas/InGame/BottomBlinkingText");
        this.bottomBlinkingTextText = this.bottomBlinkingTextObj.GetComponent<Text>();
        this.termDisplayObj = GameObject.Find("Canvas/InGame/TermDisplay");
        this.termDisplayObj.SetActive(false);
        this.enterNamePlayerTexts[0] = GameObject.Find("Canvas/EnterName/NamePlayer1").GetComponent<InputField>();
        this.enterNamePlayerTexts[1] = GameObject.Find("Canvas/EnterName/NamePlayer2").GetComponent<InputField>();
        this.enterNamePlayerTexts[2] = GameObject.Find("Canvas/EnterName/NamePlayer3").GetComponent<InputField>();
        this.enterNamePlayerTexts[3] = GameObject.Find("Canvas/EnterName/NamePlayer4").GetComponent<InputField>();
        this.enterNamePlayerTexts[0].text = mainScript.playerNames[0];
        this.enterNamePlayerTexts[1].text = mainScript.playerNames[1];
        this.enterNamePlayerTexts[2].text = mainScript.playerNames[2];
        this.enterNamePlayerTexts[3].text = mainScript.playerNames[3];
        this.ballSelectLeftArrow = GameObject.Find("Canvas/BallSelect/ArrowsParent/LeftArrow");
        this.ballSelectRightArrow = GameObject.Find("Canvas/BallSelect/ArrowsParent/RightArrow");
        this.ballSelectOkBtnText = GameObject.Find("Canvas/BallSelect/OkBtn/Text").GetComponent<Text>();
        this.ballSelectSetTitleText = GameObject.Find("Canvas/BallSelect/SetTitle").GetComponent<Text>();
        this.ballsLockedObj = GameObject.Find("ballSelectionParent/ballsLocked");
        this.gameOverText = GameObject.Find("Canvas/GameOver/Texts").GetComponent<Text>();
        this.gameOverButtonsParent = GameObject.Find("Canvas/GameOver/ButtonsPlace/Buttons");
        this.highScoreText = GameObject.Find("Canvas/HighScores/Texts").GetComponent<Text>();
        this.setHighScoresText();
        this.pinsArray = new GameObject[10];
        this.pinsRigidbodyArray = new Rigidbody[10];
        this.pinPosArray = new Vector3[10];
        this.uiPinsDisplayObjArray = new GameObject[10];
        this.i = 0;
        while (this.i < 10)
        {
            this.pinsArray[this.i] = GameObject.Find("pin" + this.i);
            this.pinsRigidbodyArray[this.i] = this.pinsArray[this.i].GetComponent<Rigidbody>();
            // Start positions are taken from the scene once, and each later rack is rebuilt from
            // them.
            this.pinPosArray[this.i] = this.pinsArray[this.i].transform.position;
            this.uiPinsDisplayObjArray[this.i] = GameObject.Find("Canvas/InGame/ScorecardParent/PinsDisplay/Front" + this.i);
            this.i++;
        }
        // Every reset and new game puts the ball back here.
        this.ballStartPos = this.thisTransform.position;
        this.ballSelectionParentObj = GameObject.Find("ballSelectionParent");
        this.ballSelectionObj = GameObject.Find("ballSelectionParent/ballSelection");
        this.ballSelectedObj = GameObject.Find("ballSelectionParent/ballSelected");
        this.ballSelectionBallArray = new GameObject[8];
        this.i = 0;
        while (this.i < 8)
        {
            this.ballSelectionBallArray[this.i] = GameObject.Find("ballSelectionParent/ballSelection/ball" + (this.i + 1));
            this.i++;
        }
        this.hideBallSelection();
        // The saved ball defaults are 0 to 3, so each player begins with a different ball.
        this.curSelectedBall[0] = PlayerPrefs.GetInt("curSelectedBall0", 0);
        this.curSelectedBall[1] = PlayerPrefs.GetInt("curSelectedBall1", 1);
        this.curSelectedBall[2] = PlayerPrefs.GetInt("curSelectedBall2", 2);
        this.curSelectedBall[3] = PlayerPrefs.GetInt("curSelectedBall3", 3);
        this.ballSelectionGroup[0] = PlayerPrefs.GetInt("ballSelectionGroup0", 0);
        this.ballSelectionGroup[1] = PlayerPrefs.GetInt("ballSelectionGroup1", 0);
        this.ballSelectionGroup[2] = PlayerPrefs.GetInt("ballSelectionGroup2", 0);
        this.ballSelectionGroup[3] = PlayerPrefs.GetInt("ballSelectionGroup3", 0);
        // The CPU's ball is redrawn each start. Range with int arguments excludes the upper bound,
        // giving 0 to 7.
        if (mainScript.gameMode == GAME_MODES.VS_CPU)
        {
            this.curSelectedBall[1] = UnityEngine.Random.Range(0, 8);
        }
        this.innerMeshObj.GetComponent<Renderer>().material.mainTextureOffset = this.ballTexOffsetArray[this.curSelectedBall[0]];
        // Carousel angle for player 0's ball: ball 3 gives -135 degrees.
        this.ballSelRotationTarget = -45 * this.curSelectedBall[0];
        this.ballSelectedObj.SetActive(false);
        this.ballsTextures = new Texture[2];
        this.ballsTextures[0] = (Texture)Resources.Load("Textures/balls0");
        this.ballsTextures[1] = (Texture)Resources.Load("Textures/balls1");
        this.i = 0;
        while (this.i < 8)
        {
            // The carousel shows player 0's texture set at start. showBallSelection switches to
            // the current player's set.
            this.ballSelectionBallArray[this.i].GetComponent<Renderer>().material.mainTexture = this.ballsTextures[this.ballSelectionGroup[0]];
            this.i++;
        }
        this.innerMeshObj.GetComponent<Renderer>().material.mainTexture = this.ballsTextures[this.ballSelectionGroup[0]];
        this.ballSelectionParentObj.SetActive(false);
        this.musicAudioSource = GameObject.Find("music").GetComponent<AudioSource>();
        this.thisAudioSource = this.GetComponent<AudioSource>();
        this.ballRollingAudioSource = GameObject.Find("ballRollingSoundObj").GetComponent<AudioSource>();
        GameObject.Find("Canvas/Settings/MusicSlider").GetComponent<Slider>().value = mainScript.musicVol;
        // The game starts on the menu, so the menu multiplier applies.
        this.setMenuMusicVol(this.musicVolMultiplierMenu);
        this.bannerAdPlaceObj.SetActive(false);
        this.restorePurchasesBtnObj.SetActive(false);
        // Runs after the lookups above and hides every screen except MainMenu.
        this.setupMenuSystem();
        this.StartCoroutine_Auto(this.getRateUrlFromSite());
        this.askToRate();
    }

    public virtual void savePlayersData()
    {
        // Trims and stores all four names, including slots beyond playerCount, so startGame can
        // check every one.
        mainScript.playerNames[0] = this.enterNamePlayerTexts[0].text.Trim();
        mainScript.playerNames[1] = this.enterNamePlayerTexts[1].text.Trim();
        mainScript.playerNames[2] = this.enterNamePlayerTexts[2].text.Trim();
        mainScript.playerNames[3] = this.enterNamePlayerTexts[3].text.Trim();
        PlayerPrefs.SetString("playerName0", mainScript.playerNames[0]);
        PlayerPrefs.SetString("playerName1", mainScript.playerNames[1]);
        PlayerPrefs.SetString("playerName2", mainScript.playerNames[2]);
        PlayerPrefs.SetString("playerName3", mainScript.playerNames[3]);
    }

    public virtual void loadSavedData()
    {
        mainScript.playerNames[0] = PlayerPrefs.GetString("playerName0", "Player 1");
        mainScript.playerNames[1] = PlayerPrefs.GetString("playerName1", "Player 2");
        mainScript.playerNames[2] = PlayerPrefs.GetString("playerName2", "Player 3");
        mainScript.playerNames[3] = PlayerPrefs.GetString("playerName3", "Player 4");
        mainScript.soundEnabled = PlayerPrefs.GetInt("soundEnabled", 1) != 0;
        mainScript.musicVol = PlayerPrefs.GetFloat("musicVol", 0.55f);
        mainScript.totalSparesVal = PlayerPrefs.GetInt("totalSparesVal", 0);
        mainScript.totalStrikesVal = PlayerPrefs.GetInt("totalStrikesVal", 0);
        mainScript.totalThrowsVal = PlayerPrefs.GetInt("totalThrowsVal", 0);
        mainScript.totalGamesPlayed = PlayerPrefs.GetInt("totalGamesPlayed", 0);
        mainScript.totalScore = PlayerPrefs.GetInt("totalScore", 0);
        mainScript.bestScore = PlayerPrefs.GetInt("bestScore", 0);
        // Integer mean of the lifetime scores: 450 over 3 games gives "150". It shows "- -" while
        // totalScore is not positive.
        mainScript.averageScore = (mainScript.totalScore <= 0) ? "- -" : string.Empty + mainScript.totalScore / mainScript.totalGamesPlayed;
        this.i = 0;
        while (this.i < 5)
        {
            this.highscoresArray[this.i] = PlayerPrefs.GetInt("highscoresVal" + this.i, 0);
            this.highscoresNamesArray[this.i] = PlayerPrefs.GetString("highscoresName" + this.i, "Player");
            this.i++;
        }
        // When the key is absent the flag is written as 1, so later starts read true.
        this.ballSet2Unlocked = PlayerPrefs.GetInt("ballSet2Unlocked", 0) != 0;
        if (!this.ballSet2Unlocked)
        {
            this.ballSet2Unlocked = true;
            PlayerPrefs.SetInt("ballSet2Unlocked", this.ballSet2Unlocked ? 1 : 0);
        }
    }

    public virtual void backButtonFunctions()
    {
        // Handles the Escape key by screen. Screens with no case here, such as BallSelect and
        // GameOver, ignore it.
        if (this.curScreen == "MainMenu")
        {
            this.messageBoxCancelYes("ARE YOU SURE YOU WANT TO CLOSE THE GAME?", string.Empty, "callbackCloseGame", new string[]
            {
                "CANCEL", 
                "YES"
            });
        }
        else if (this.curScreen == "ModeSelect")
        {
            this.switchScreen("MainMenu");
            this.gameNameIn();
        }
        else if (this.curScreen == "About")
        {
            this.switchScreen("MainMenu");
        }
        else if (this.curScreen == "Stats")
        {
            // When a game has just ended, Stats was reached from the game-over screen, so back
            // returns there instead of to the menu.
            if (!this.bGameComplete)
            {
                this.switchScreen("MainMenu");
                this.gameNameIn();
            }
            else
            {
                this.switchScreen("GameOver");
            }
        }
        else if (this.curScreen == "EnterName")
        {
            // While one of the four name fields has focus, Escape is left to that field and no
            // screen change happens.
            if (EventSystem.current.currentSelectedGameObject == null || (EventSystem.current.currentSelectedGameObject.name != "NamePlayer1" && EventSystem.current.currentSelectedGameObject.name != "NamePlayer2" && EventSystem.current.currentSelectedGameObject.name != "NamePlayer3" && EventSystem.current.currentSelectedGameObject.name != "NamePlayer4"))
            {
                // VS_CPU and single-player go back to MainMenu, and other setups go back to
                // ModeSelect.
                if (mainScript.gameMode == GAME_MODES.VS_CPU || mainScript.playerCount == 1)
                {
                    this.switchScreen("MainMenu");
                    this.gameNameIn();
                }
                else
                {
                    this.switchScreen("ModeSelect");
                    this.gameNameIn();
                }
            }
        }
        else if (this.curScreen == "Settings")
        {
            // Settings are saved whenever the screen is left with back, then it returns to Pause
            // during a game or to MainMenu otherwise.
            this.saveSettings();
            if (this.bGamePaused)
            {
                this.switchScreen("Pause");
            }
            else
            {
                this.switchScreen("MainMenu");
            }
        }
        else if (this.curScreen == "InGame")
        {
            this.pauseGameFunction();
        }
        else if (this.curScreen == "Pause")
        {
            this.switchScreen("InGame");
            // Time.timeScale and the level are restored only once the transition back to InGame
            // completes.
            this.doThisAfterAnim("resumeGameFunction");
        }
        else if (this.curScreen == "MessageBox")
        {
            this.messageBoxOnCancel();
        }
        else if (this.curScreen == "Help")
        {
            // After the first dismissal the next game starts straight on InGame.
            this.showHelpScreen = false;
            this.switchScreen("InGame");
        }
        else if (this.curScreen == "HighScores")
        {
            this.switchScreen("MainMenu");
        }
    }

    public virtual void Update()
    {
        // Menu animation and Escape are handled first. While the ball carousel is open, nothing
        // after that block runs in this frame, not even the camera code.
        this.updateMenuSystem();
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            this.backButtonFunctions();
        }
        if (this.ballSelectionActive)
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.prevX = Input.mousePosition.x;
            }
            if (Input.GetMouseButton(0))
            {
                this.curX = Input.mousePosition.x;
                // A drag of 40 dpi-scaled units steps the carousel one ball. prevX is reset after
                // each step, so a long drag makes several steps.
                if ((this.curX - this.prevX) / this.dpiMul > 40f)
                {
                    this.ballSelectedObj.SetActive(false);
                    // Eight balls at 45 degrees each make a full turn, and the index wraps from 7
                    // to 0 or from 0 to 7.
                    this.ballSelRotationTarget -= 45f;
                    this.curSelectedBall[this.currentTurn]++;
                    if (this.curSelectedBall[this.currentTurn] > 7)
                    {
                        this.curSelectedBall[this.currentTurn] = 0;
                    }
                    this.prevX = this.curX;
                    if (this.showBallSelectHelp)
                    {
                        this.showBallSelectHelp = false;
                        GameObject.Find("Canvas/BallSelect/HelpHand").SetActive(false);
                    }
                }
                else if ((this.curX - this.prevX) / this.dpiMul < -40f)
                {
                    this.ballSelectedObj.SetActive(false);
                    this.ballSelRotationTarget += 45f;
                    this.curSelectedBall[this.currentTurn]--;
                    if (this.curSelectedBall[this.currentTurn] < 0)
                    {
                        this.curSelectedBall[this.currentTurn] = 7;
                    }
                    this.prevX = this.curX;
                    if (this.showBallSelectHelp)
                    {
                        this.showBallSelectHelp = false;
                        GameObject.Find("Canvas/BallSelect/HelpHand").SetActive(false);
                    }
                }
            }
            Quaternion localRotation = this.ballSelectionObj.transform.localRotation;
            Vector3 eulerAngles = localRotation.eulerAngles;
            // SmoothDampAngle takes the short way round, so a target past -360 still settles at
            // the matching angle.
            eulerAngles.z = Mathf.SmoothDampAngle(this.ballSelectionObj.transform.localRotation.eulerAngles.z, this.ballSelRotationTarget, ref this.ballSelRotationVel, 0.3f);
            localRotation.eulerAngles = eulerAngles;
            this.ballSelectionObj.transform.localRotation = localRotation;
            // The highlight appears once the spin drops below 3 degrees per second and hides above
            // 3.1. That gap stops it flickering near the threshold. The choice is applied to the
            // ball and saved when it appears.
            if (!this.ballSelectedObj.activeSelf)
            {
                if (Mathf.Abs(this.ballSelRotationVel) < 3f)
                {
                    this.ballSelectedObj.SetActive(true);
                    this.innerMeshObj.GetComponent<Renderer>().material.mainTextureOffset = this.ballTexOffsetArray[this.curSelectedBall[this.currentTurn]];
                    PlayerPrefs.SetInt("curSelectedBall" + this.currentTurn, this.curSelectedBall[this.currentTurn]);
                }
            }
            else if (Mathf.Abs(this.ballSelRotationVel) > 3.1f)
            {
                this.ballSelectedObj.SetActive(false);
            }
            // Spins only the chosen ball, at 100 degrees per second.
            this.ballSelectionBallArray[this.curSelectedBall[this.currentTurn]].transform.Rotate(Vector3.up * Time.deltaTime * 100f);
            return;
        }
        if (this.scorecardActive)
        {
            this.scorecardAnimValue = Mathf.SmoothDamp(this.scorecardAnimValue, this.scorecardAnimTarget, ref this.scorecardAnimVel, 0.2f);
            Vector2 anchoredPosition = this.scorecardParentRectTransform.anchoredPosition;
            // The card's y runs from 0 when hidden (value 1) to its authored y when shown (value
            // 0).
            anchoredPosition.y = this.scorecardTargetPosY - this.scorecardAnimValue * this.scorecardTargetPosY;
            this.scorecardParentRectTransform.anchoredPosition = anchoredPosition;
            Vector3 arrowAngles = this.scorecardArrowTransform.eulerAngles;
            // The arrow turns from 0 degrees when hidden to -180 when shown.
            arrowAngles.z = (1f - this.scorecardAnimValue) * -180f;
            this.scorecardArrowTransform.eulerAngles = arrowAngles;
            // Turns the card off once it is almost fully hidden, which also ends this per-frame
            // animation.
            if (this.scorecardAnimValue > 0.998f)
            {
                this.scorecardActive = false;
                this.scorecardObj.SetActive(false);
            }
            // A tap in the lower 60% of the screen closes the card, but only when it is fully
            // open, the game isn't over and no roll is waiting for resetBall.
            if (Input.GetMouseButtonDown(0) && !this.ballReachedEnd && this.scorecardAnimValue < 0.02f && !this.bGameComplete && Input.mousePosition.y < Screen.height * 0.6f)
            {
                this.hideScorecard();
            }
        }
        // In multiplayer the turn banner eases toward its target every frame, including during
        // pauses and menus.
        if (mainScript.playerCount != 1)
        {
            this.curTurnAnimValue = Mathf.SmoothDamp(this.curTurnAnimValue, this.curTurnAnimTarget, ref this.curTurnAnimVel, 0.15f);
            Vector2 turnDisplayPosition = this.curTurnDisplayRectTransform.anchoredPosition;
            turnDisplayPosition.x = this.curTurnDisplayTargetPosX - this.curTurnAnimValue * this.curTurnDisplayTargetPosX;
            this.curTurnDisplayRectTransform.anchoredPosition = turnDisplayPosition;
        }
        if (this.curScreen == "Help")
        {
            // Any release on the Help screen counts as back.
            if (Input.GetMouseButtonUp(0))
            {
                this.backButtonFunctions();
            }
        }
        else if (this.curScreen == "InGame" && !this.bGamePaused && !this.bGameComplete && !this.aiPlaying && !this.ballSelectionActive)
        {
            // A swipe must start inside the bottom strip and outside the bottom-left square of
            // pauseBtnSize, where a point counts as inside only when both x and y are within the
            // size.
            if (Input.GetMouseButtonDown(0) && (Input.mousePosition.x > this.pauseBtnSize || Input.mousePosition.y > this.pauseBtnSize) && Input.mousePosition.y < this.TAP_RECT_HEIGHT)
            {
                // tapStartTime still holds the previous tap. A second tap within 0.3 seconds on
                // the collider named "ball" opens the carousel.
                if (Time.timeSinceLevelLoad - this.tapStartTime < 0.3f && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out this.rayHit, 100f) && this.rayHit.collider.name == "ball")
                {
                    this.switchScreen("BallSelect");
                    this.doThisAfterAnim("showBallSelection");
                }
                this.prevX = Input.mousePosition.x;
                this.tapStarted = true;
                this.tapStartPos = Input.mousePosition;
                this.tapStartTime = Time.timeSinceLevelLoad;
            }
            if (Input.GetMouseButtonUp(0))
            {
                // Releasing above the strip launches the ball. Releasing inside it only ends the
                // drag.
                if (this.tapStarted && Input.mousePosition.y > this.TAP_RECT_HEIGHT)
                {
                    this.tapEndPos = Input.mousePosition;
                    this.tapEndTime = Time.timeSinceLevelLoad;
                    this.throwTheBall();
                }
                this.tapStarted = false;
            }
            if (!this.shotStarted && this.tapStarted)
            {
                if (Input.mousePosition.y < this.TAP_RECT_HEIGHT && Input.GetMouseButton(0))
                {
                    this.curX = Input.mousePosition.x;
                    if (this.curX > this.prevX || this.curX < this.prevX)
                    {
                        Vector3 position = this.thisTransform.position;
                        // A 100-pixel drag at dpiMul 2 in a 0.016-second frame moves the ball 100
                        // * 1.3 / 2 * 0.016 = 1.04 units sideways.
                        position.x += (this.curX - this.prevX) * 1.3f / this.dpiMul * Time.deltaTime;
                        this.thisTransform.position = position;
                        // The mesh rolls only while inside the limits, so pushing against a limit
                        // doesn't spin it.
                        if (this.thisTransform.position.x < this.ballOffsetLimit && this.thisTransform.position.x > -this.ballOffsetLimit)
                        {
                            this.innerMeshTransform.Rotate(0f, 0f, -((this.curX - this.prevX) * 56f / this.dpiMul) * Time.deltaTime, Space.World);
                        }
                        this.prevX = this.curX;
                    }
                    if (!this.shotStarted)
                    {
                        // Keeps the ball within plus or minus ballOffsetLimit before launch.
                        if (this.thisTransform.position.x > this.ballOffsetLimit)
                        {
                            Vector3 position = this.thisTransform.position;
                            position.x = this.ballOffsetLimit;
                            this.thisTransform.position = position;
                        }
                        else if (this.thisTransform.position.x < -this.ballOffsetLimit)
                        {
                            Vector3 position = this.thisTransform.position;
                            position.x = -this.ballOffsetLimit;
                            this.thisTransform.position = position;
                        }
                    }
                }
                // Dragging more than the strip height above the start point launches without
                // waiting for the release.
                if (Input.mousePosition.y - this.tapStartPos.y > this.TAP_RECT_HEIGHT)
                {
                    this.tapEndPos = Input.mousePosition;
                    this.tapEndTime = Time.timeSinceLevelLoad;
                    this.throwTheBall();
                }
            }
            if (this.shotStarted)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    this.prevX = Input.mousePosition.x;
                }
                if (Input.GetMouseButton(0))
                {
                    this.curX = Input.mousePosition.x;
                    if (this.curX > this.prevX || this.curX < this.prevX)
                    {
                        Vector3 velocity = this.thisRigidbody.velocity;
                        // After launch, a drag bends the roll: 50 pixels at dpiMul 2 add 0.75 to
                        // the sideways velocity.
                        velocity.x += (this.curX - this.prevX) * 0.03f / this.dpiMul;
                        this.thisRigidbody.velocity = velocity;
                        this.prevX = this.curX;
                    }
                }
            }
        }
        if (this.thisTransform.position.z < this.camTargetPosLimitZ)
        {
            this.camTargetPosZ = this.thisTransform.position.z - 10f;
        }
        else
        {
            this.camTargetPosZ = this.camTargetPosLimitZ - 10;
        }
        if (!this.ballReachedEnd)
        {
            // camTargetPosLimitX is 2, so the camera stays within x ±2. It recentres once the ball
            // has reached the end.
            if (this.thisTransform.position.x <= -this.camTargetPosLimitX || this.thisTransform.position.x >= this.camTargetPosLimitX)
            {
                // Outside the band, the camera's x target is the nearer limit: +2 for x of 2 or
                // more, -2 for x of -2 or less.
                if (this.thisTransform.position.x >= -this.camTargetPosLimitX)
                {
                    this.camTargetPosX = this.camTargetPosLimitX;
                }
                else
                {
                    this.camTargetPosX = -this.camTargetPosLimitX;
                }
            }
            else
            {
                this.camTargetPosX = this.thisTransform.position.x;
            }
        }
        else
        {
            this.camTargetPosX = 0f;
        }
        Vector3 cameraPosition = this.cameraObj.transform.position;
        // Depth eases over about 0.5 seconds and sideways position over 0.3, so the camera lags
        // behind the ball.
        cameraPosition.z = Mathf.SmoothDamp(this.cameraObj.transform.position.z, this.camTargetPosZ, ref this.camVelocityZ, 0.5f);
        this.cameraObj.transform.position = cameraPosition;
        cameraPosition = this.cameraObj.transform.position;
        cameraPosition.x = Mathf.SmoothDamp(this.cameraObj.transform.position.x, this.camTargetPosX, ref this.camVelocityX, 0.3f);
        this.cameraObj.transform.position = cameraPosition;
        // Casts straight down onto the ground layers to place the shadow under the ball.
        if (Physics.Raycast(this.thisRigidbody.position, -this.thisTransform.up, out this.rayHit, 100f, this.layerMaskGround))
        {
            this.ballShadowObjTransform.position = this.rayHit.point;
        }
        if (this.shotStarted)
        {
            // The view widens while the camera lags: 8 units behind its target gives 60 + 8 / 4 =
            // 62 degrees.
            Camera.main.fieldOfView = 60f + Mathf.Abs(this.cameraObj.transform.position.z - this.camTargetPosZ) / 4f;
        }
    }

    public virtual void FixedUpdate()
    {
        if (this.thisRigidbody.velocity.magnitude > 0.2f)
        {
            // Turns the mesh in proportion to the rigidbody velocity, forward roll from z and side
            // roll from x.
            this.innerMeshTransform.Rotate(this.thisRigidbody.velocity.z * 1.5f, 0f, -this.thisRigidbody.velocity.x * 1.5f, Space.World);
        }
        if (mainScript.soundEnabled && this.thisRigidbody.velocity.magnitude > 0.001f)
        {
            // Rolling volume is speed / 20 clamped to 1, so a speed of 10 gives 0.5.
            this.ballRollingAudioSource.volume = Mathf.Clamp01(this.thisRigidbody.velocity.magnitude / 20f);
        }
    }

    public virtual void startGame()
    {
        // Coming from EnterName it stores the names and lays out the name buttons. From a restart
        // it keeps the layout of the previous game.
        if (this.curScreen == "EnterName")
        {
            this.savePlayersData();
            // All four names are checked, not only the first playerCount.
            if (mainScript.playerNames[0].Trim() == string.Empty || mainScript.playerNames[1].Trim() == string.Empty || mainScript.playerNames[2].Trim() == string.Empty || mainScript.playerNames[3].Trim() == string.Empty)
            {
                this.messageBoxOk("PLEASE ENTER THE PLAYER NAMES.", string.Empty);
                return;
            }
            this.i = 0;
            while (this.i < 4)
            {
                this.scorecardNamesTexts[this.i].text = mainScript.playerNames[this.i];
                if (mainScript.gameMode == GAME_MODES.VS_CPU)
                {
                    // In VS_CPU the second name button always reads "CPU", whatever name was
                    // typed.
                    this.scorecardNamesTexts[1].text = "CPU";
                }
                if (this.i < mainScript.playerCount)
                {
                    this.scorecardNamesBtnsRectTransform[this.i].gameObject.SetActive(true);
                    Vector2 sizeDelta = this.scorecardNamesBtnsRectTransform[this.i].sizeDelta;
                    // Buttons share 600 units of width: three players give widths of 200 at x 0,
                    // 200 and 400.
                    sizeDelta.x = 600 / mainScript.playerCount;
                    this.scorecardNamesBtnsRectTransform[this.i].sizeDelta = sizeDelta;
                    Vector2 btnAnchoredPosition = this.scorecardNamesBtnsRectTransform[this.i].anchoredPosition;
                    btnAnchoredPosition.x = this.i * (600 / mainScript.playerCount);
                    this.scorecardNamesBtnsRectTransform[this.i].anchoredPosition = btnAnchoredPosition;
                }
                else
                {
                    this.scorecardNamesBtnsRectTransform[this.i].gameObject.SetActive(false);
                }
                this.i++;
            }
        }
        // A resetBall, scorecard close or CPU turn still pending from the last game would otherwise
        // play into this one.
        this.CancelInvoke("resetBall");
        this.CancelInvoke("scorecardHideInvoke");
        this.StopCoroutine("aiStart");
        // The game-complete music was a one-shot, so it is stopped and playNextTrack raised for
        // the next game.
        if (this.bGameComplete)
        {
            this.musicAudioSource.Stop();
            musicPlayer.playNextTrack = true;
        }
        this.setMenuMusicVol(this.musicVolMultiplierInGame);
        this.totalFallenPins = 0;
        this.tapStarted = false;
        this.aiPlaying = false;
        this.bGamePaused = false;
        this.bGameComplete = false;
        this.shotStarted = false;
        this.hitStarted = false;
        this.ballReachedEnd = false;
        this.enteredGutterballTrigger = false;
        // The tracking arrays are replaced with zeroed ones, and the four score tables are
        // refilled by resetScores.
        this.throwNumber = new int[4];
        this.throwNumForString = new int[4];
        this.curShot = 0;
        this.curFrame = 0;
        this.nextFrameToCalculate = new int[4];
        this.nextFrameToCalculateShotNum = new int[4];
        this.lastTurkeyHappened = new int[4];
        this.currentTurn = 0;
        this.passNPlayWinner = 0;
        this.scorecardActive = false;
        this.scorecardAnimValue = 1f;
        this.scorecardAnimTarget = this.scorecardAnimValue;
        this.scorecardObj.SetActive(false);
        Vector2 anchoredPosition = this.scorecardParentRectTransform.anchoredPosition;
        anchoredPosition.y = this.scorecardTargetPosY - this.scorecardAnimValue * this.scorecardTargetPosY;
        this.scorecardParentRectTransform.anchoredPosition = anchoredPosition;
        Vector3 eulerAngles = this.scorecardArrowTransform.eulerAngles;
        eulerAngles.z = (1f - this.scorecardAnimValue) * -180f;
        this.scorecardArrowTransform.eulerAngles = eulerAngles;
        this.thisRigidbody.velocity = Vector3.zero;
        this.thisTransform.position = this.ballStartPos;
        Vector3 position = this.cameraObj.transform.position;
        // The camera starts at z 45 (the limit of 85 minus 40) and x 0, then eases to the ball in
        // Update.
        position.z = this.camTargetPosLimitZ - 40;
        this.cameraObj.transform.position = position;
        position = this.cameraObj.transform.position;
        position.x = 0f;
        this.cameraObj.transform.position = position;
        this.innerMeshTransform.localEulerAngles = new Vector3(0f, 296f, 0f);
        this.ballGutterShadowObj.SetActive(false);
        this.termDisplayObj.SetActive(false);
        // Scores are cleared before resetPins. Its calculateFrameScores call then sees -1
        // everywhere and a frame pointer of 0, so nothing is scored and the game isn't ended.
        this.resetScores();
        this.resetPins();
        this.levelParentObj.SetActive(true);
        this.menuBgObj.SetActive(false);
        this.menuParticleObj.SetActive(false);
        this.hideBottomBlinkingText();
        this.playerNameString = mainScript.playerNames[0];
        if (mainScript.playerCount != 1)
        {
            this.showCurrentTurnDisplay();
        }
        // Help is shown before the first game only.
        if (this.showHelpScreen)
        {
            this.switchScreen("Help");
        }
        else
        {
            this.switchScreen("InGame");
        }
    }

    public virtual void setGameMode(int val)
    {
        // Takes the enum's integer value directly, with no range check.
        mainScript.gameMode = (GAME_MODES)val;
    }

    public virtual void setPlayerCount(int val)
    {
        // All four fields are hidden first, and blank names are refilled as "Player 1" to "Player
        // 4" so startGame's check passes for unused slots.
        mainScript.playerCount = val;
        this.i = 0;
        while (this.i < 4)
        {
            this.enterNamePlayerTexts[this.i].gameObject.SetActive(false);
            if (mainScript.playerNames[this.i].Trim() == string.Empty)
            {
                mainScript.playerNames[this.i] = "Player " + (this.i + 1);
                this.enterNamePlayerTexts[this.i].text = mainScript.playerNames[this.i];
            }
            this.i++;
        }
        // VS_CPU shows only the first name field, whatever the count.
        if (mainScript.gameMode == GAME_MODES.VS_CPU)
        {
            this.enterNamePlayerTexts[0].gameObject.SetActive(true);
            return;
        }
        this.i = 0;
        while (this.i < mainScript.playerCount)
        {
            this.enterNamePlayerTexts[this.i].gameObject.SetActive(true);
            this.i++;
        }
    }

    public virtual void onSoundEnabledToggle(bool val)
    {
        mainScript.soundEnabled = val;
    }

    public virtual void onMusicSliderValueChange(float val)
    {
        mainScript.musicVol = val;
        // While paused the in-game multiplier is used: a volume of 0.55 gives 0.4125.
        if (this.bGamePaused)
        {
            this.setMenuMusicVol(this.musicVolMultiplierInGame);
            return;
        }
        this.setMenuMusicVol(this.musicVolMultiplierMenu);
    }

    public virtual void setMenuMusicVol(float val)
    {
        // The volume is musicVol times the given multiplier. A positive volume with nothing
        // playing raises playNextTrack.
        this.musicAudioSource.volume = mainScript.musicVol * val;
        if (mainScript.musicVol > 0f && !this.musicAudioSource.isPlaying)
        {
            musicPlayer.playNextTrack = true;
        }
    }

    public virtual void saveSettings()
    {
        PlayerPrefs.SetInt("soundEnabled", mainScript.soundEnabled ? 1 : 0);
        PlayerPrefs.SetFloat("musicVol", mainScript.musicVol);
    }

    public virtual void onClickScorecardArrow()
    {
        // The flag is set after showScorecard, so closing a card opened this way doesn't run
        // onScorecardHide.
        if (!this.scorecardActive)
        {
            this.showScorecard();
            this.scorecardShowingFromArrow = true;
        }
    }

    public virtual void showScorecard()
    {
        this.scorecardObj.SetActive(true);
        this.scorecardActive = true;
        this.scorecardAnimTarget = 0f;
        // Each opening shows the current player's row, even after another row was picked earlier.
        this.scorecardCurrentPlayer = this.currentTurn;
        this.playButtonClickSound();
        this.setScoreTextsOnScorecard();
    }

    public virtual void hideScorecard()
    {
        this.scorecardAnimTarget = 1f;
        // Closing a card opened by the end trigger runs the turn logic in onScorecardHide. Any
        // pending automatic close is cancelled so it can't run again.
        if (!this.scorecardShowingFromArrow)
        {
            this.onScorecardHide();
        }
        this.scorecardShowingFromArrow = false;
        this.CancelInvoke("scorecardHideInvoke");
    }

    public virtual void setScoreTextsOnScorecard()
    {
        // A counter of its own, since callers loop on this.i. A frame not yet scored holds -1.
        int slot = 0;
        while (slot < 21)
        {
            this.scorecardScoreTexts[slot].text = this.eachShotScoreString[this.scorecardCurrentPlayer][slot];
            if (slot < 10)
            {
                this.scorecardTotalTexts[slot].text = (this.runningTotalScoreArray[this.scorecardCurrentPlayer][slot] == -1) ? string.Empty : (this.runningTotalScoreArray[this.scorecardCurrentPlayer][slot] + string.Empty);
            }
            slot++;
        }
    }

    public virtual void scorecardHideInvoke()
    {
        this.hideScorecard();
    }

    public virtual void scorecardNamesBtnsOnClick(int val)
    {
        this.scorecardCurrentPlayer = val;
        // Shows the chosen player's row without changing whose turn it is.
        this.setScoreTextsOnScorecard();
        if (mainScript.playerCount > 1)
        {
            this.playButtonClickSound();
        }
    }

    public virtual void onScorecardHide()
    {
        // At a new rack the banner takes the new player's name. In VS_CPU, player slot 1 starts
        // the CPU coroutine and slot 0 clears aiPlaying. A CPU second ball restarts the coroutine.
        if (this.curShot == 0)
        {
            this.playerNameString = mainScript.playerNames[this.currentTurn];
            if (mainScript.gameMode == GAME_MODES.VS_CPU)
            {
                if (this.currentTurn == 1)
                {
                    this.StartCoroutine("aiStart");
                }
                else
                {
                    this.aiPlaying = false;
                }
            }
        }
        else if (this.aiPlaying)
        {
            this.StartCoroutine("aiStart");
        }
        if (mainScript.playerCount != 1)
        {
            this.showCurrentTurnDisplay();
        }
    }

    public virtual void showBottomBlinkingText(string val)
    {
        this.bottomBlinkingTextObj.SetActive(true);
        this.bottomBlinkingTextText.text = val;
    }

    public virtual void hideBottomBlinkingText()
    {
        this.bottomBlinkingTextObj.SetActive(false);
    }

    public virtual void showCurrentTurnDisplay()
    {
        // Sets the name, then eases the banner in. Update moves it only when there is more than
        // one player.
        this.curTurnDisplayText.text = this.playerNameString;
        this.curTurnAnimTarget = 0f;
    }

    public virtual void hideCurrentTurnDisplay()
    {
        this.curTurnAnimTarget = 1f;
    }

    public virtual void throwTheBall()
    {
        // Ignored while a roll is in flight, and a swipe shorter than forceCancel pixels upward
        // doesn't count.
        if (this.shotStarted)
        {
            return;
        }
        this.shootForce = this.tapEndPos.y - this.tapStartPos.y;
        if (this.shootForce < this.forceCancel)
        {
            return;
        }
        this.strikeSoundPlayed = false;
        this.tapStarted = false;
        this.shotStarted = true;
        this.hitStarted = false;
        this.ballReachedEnd = false;
        this.enteredGutterballTrigger = false;
        mainScript.totalThrowsVal++;
        PlayerPrefs.SetInt("totalThrowsVal", mainScript.totalThrowsVal);
        // Worked through with a 600-pixel strip and a 300-pixel swipe: 300 / 600 = 0.5, and 20 +
        // 0.5 * 70 = 55.
        this.shootForce /= this.TAP_RECT_HEIGHT;
        this.shootForce = this.forceCancel + this.shootForce * this.SHOOT_FORCE;
        // Faster swipes keep more of it: 0.4 seconds gives |0.4 - 1| = 0.6, times a random 0.5 to
        // 1 such as 0.8, which is 0.48. So 55 * 0.48 = 26.4, raised to the minimum of 30. A swipe
        // of 1 second or more always ends at 30.
        this.tapEndDuration = this.tapEndTime - this.tapStartTime;
        if (this.tapEndDuration > 1f)
        {
            this.tapEndDuration = 1f;
        }
        this.tapEndDuration = Mathf.Abs(this.tapEndDuration - 1f) * UnityEngine.Random.Range(0.5f, 1f);
        this.shootForce *= this.tapEndDuration;
        if (this.shootForce < this.minForce)
        {
            this.shootForce = this.minForce;
        }
        if (this.shootForce > this.maxForce)
        {
            this.shootForce = this.maxForce;
        }
        // Sideways speed is the horizontal share of the screen times 25: 108 pixels on a
        // 1080-pixel-wide screen gives 2.5.
        this.shootAngle = this.tapEndPos.x - this.tapStartPos.x;
        this.shootAngle /= Screen.width;
        this.thisRigidbody.velocity = new Vector3(this.shootAngle * this.MAX_SHOOT_ANGLE, 0f, this.shootForce);
        if (mainScript.soundEnabled)
        {
            this.ballRollingAudioSource.volume = 1f;
        }
        else
        {
            this.ballRollingAudioSource.volume = 0f;
        }
        this.ballRollingAudioSource.Play();
    }

    public virtual void resetBall()
    {
        if (mainScript.playerNames[0] == "Torvevan")
        {
            this.totalFallenPins = 10;
        }
        this.ballRollingAudioSource.Stop();
        // The term is decided before this ball is stored, because decideTerm reads the previous
        // throws at throwNumber - 1 and - 2.
        this.decideTerm();
        if (this.curShot == 0)
        {
            // Strike: one score slot but, before the tenth frame, two display cells. The rack is
            // reset straight away and the lifetime strike count grows only in single-player games.
            if (this.totalFallenPins == 10)
            {
                this.eachShotScoreArray[this.currentTurn][this.throwNumber[this.currentTurn]] = 10;
                this.throwNumber[this.currentTurn]++;
                this.eachShotScoreString[this.currentTurn][this.throwNumForString[this.currentTurn]] = "X";
                this.throwNumForString[this.currentTurn]++;
                if (this.curFrame < 9)
                {
                    this.eachShotScoreString[this.currentTurn][this.throwNumForString[this.currentTurn]] = "-";
                    this.throwNumForString[this.currentTurn]++;
                }
                // Only the first result in a frame is kept, so a later strike in the tenth frame
                // doesn't overwrite a spare or strike already stored.
                if (this.strikeSpareArray[this.currentTurn][this.curFrame] == -1)
                {
                    this.strikeSpareArray[this.currentTurn][this.curFrame] = 1;
                }
                this.resetPins();
                if (mainScript.playerCount == 1)
                {
                    mainScript.totalStrikesVal++;
                    PlayerPrefs.SetInt("totalStrikesVal", mainScript.totalStrikesVal);
                }
            }
            else
            {
                // Pins that fell are hidden so the second ball rolls only at those still standing.
                this.i = 0;
                while (this.i < 10)
                {
                    if (this.fallenArray[this.i] == 1)
                    {
                        this.pinsArray[this.i].SetActive(false);
                    }
                    this.i++;
                }
                this.eachShotScoreArray[this.currentTurn][this.throwNumber[this.currentTurn]] = this.totalFallenPins;
                this.eachShotScoreString[this.currentTurn][this.throwNumForString[this.currentTurn]] = this.totalFallenPins + string.Empty;
                this.throwNumber[this.currentTurn]++;
                this.throwNumForString[this.currentTurn]++;
                // Scores a strike or spare from an earlier frame that this ball has made
                // computable, for example a 7 and 3 spare followed by a 5 gives 15.
                this.calculateFrameScores();
                // Once the player's tenth frame is scored, this ball was the last bonus ball, so
                // the rack resets instead of allowing a second ball.
                if (this.nextFrameToCalculate[this.currentTurn] <= 9)
                {
                    this.curShot = 1;
                }
                else
                {
                    this.resetPins();
                }
            }
        }
        else
        {
            // The second ball's value is the rack total minus the first ball: 7 down and then 9 in
            // total gives 2.
            this.eachShotScoreArray[this.currentTurn][this.throwNumber[this.currentTurn]] = this.totalFallenPins - this.eachShotScoreArray[this.currentTurn][this.throwNumber[this.currentTurn] - 1];
            if (this.totalFallenPins == 10)
            {
                this.eachShotScoreString[this.currentTurn][this.throwNumForString[this.currentTurn]] = "/";
                if (this.strikeSpareArray[this.currentTurn][this.curFrame] == -1)
                {
                    this.strikeSpareArray[this.currentTurn][this.curFrame] = 2;
                }
                if (mainScript.playerCount == 1)
                {
                    mainScript.totalSparesVal++;
                    PlayerPrefs.SetInt("totalSparesVal", mainScript.totalSparesVal);
                }
            }
            else
            {
                this.eachShotScoreString[this.currentTurn][this.throwNumForString[this.currentTurn]] = this.eachShotScoreArray[this.currentTurn][this.throwNumber[this.currentTurn]] + string.Empty;
                if (this.strikeSpareArray[this.currentTurn][this.curFrame] == -1)
                {
                    this.strikeSpareArray[this.currentTurn][this.curFrame] = 0;
                }
            }
            this.throwNumber[this.currentTurn]++;
            this.throwNumForString[this.currentTurn]++;
            // Every second ball ends the rack. resetPins also sets curShot back to 0, which
            // switchTurn needs.
            this.resetPins();
        }
        this.tapStarted = false;
        this.shotStarted = false;
        this.hitStarted = false;
        this.ballReachedEnd = false;
        this.thisRigidbody.velocity = Vector3.zero;
        this.thisTransform.position = this.ballStartPos;
        this.ballGutterShadowObj.SetActive(false);
        // switchTurn acts only when curShot is 0, so after a first ball that left pins standing
        // the same player rolls again.
        this.switchTurn();
        // A CPU roll closes the card at once to continue. In VS_CPU a player's card closes after 3
        // seconds, and in other modes it stays until tapped.
        if (this.aiPlaying)
        {
            this.hideScorecard();
        }
        else if (mainScript.gameMode == GAME_MODES.VS_CPU && !this.aiPlaying)
        {
            Invoke("scorecardHideInvoke", 3f);
        }
        // The ball takes the look of whoever plays next.
        this.innerMeshObj.GetComponent<Renderer>().material.mainTexture = this.ballsTextures[this.ballSelectionGroup[this.currentTurn]];
        this.innerMeshObj.GetComponent<Renderer>().material.mainTextureOffset = this.ballTexOffsetArray[this.curSelectedBall[this.currentTurn]];
    }

    public virtual void resetPins()
    {
        // A second pass is needed when this frame is open and an earlier frame was still pending.
        // For example, strike, strike, then 5 and 3: the first call scores frame 2 as 10 + 5 + 3 =
        // 18 on top of 25 for 43, and the second scores the open frame as 8 + 43 = 51.
        this.calculateFrameScores();
        if (this.strikeSpareArray[this.currentTurn][this.curFrame] == 0)
        {
            this.calculateFrameScores();
        }
        this.totalFallenPins = 0;
        // Clearing the fallen count here, after scoring, matters: the open-frame branch of
        // calculateFrameScores reads totalFallenPins.
        this.fallenArray = new int[10];
        this.curShot = 0;
        this.i = 0;
        while (this.i < 10)
        {
            this.pinsArray[this.i].SetActive(true);
            this.pinsRigidbodyArray[this.i].velocity = Vector3.zero;
            this.pinsRigidbodyArray[this.i].angularVelocity = Vector3.zero;
            this.pinsArray[this.i].transform.rotation = Quaternion.identity;
            this.pinsArray[this.i].transform.position = this.pinPosArray[this.i];
            this.uiPinsDisplayObjArray[this.i].SetActive(true);
            this.i++;
        }
    }

    public virtual void resetScores()
    {
        // Every player's tables are cleared, not only the active ones, so unused rows hold -1
        // totals.
        for (this.i = 0; this.i < 4; this.i++)
        {
            for (this.j = 0; this.j < 21; this.j++)
            {
                this.eachShotScoreArray[this.i][this.j] = -1;
                this.eachShotScoreString[this.i][this.j] = string.Empty;
                if (this.j < 10)
                {
                    this.runningTotalScoreArray[this.i][this.j] = -1;
                    this.strikeSpareArray[this.i][this.j] = -1;
                }
            }
        }
    }

    /// <summary>
    /// Inserts into five slots kept highest first by carrying the displaced entry down. With 200,
    /// 150, 100 and two empty slots, a new 160 passes 200, takes slot 1 and carries 150, which
    /// takes slot 2 and carries 100 into slot 3, and slot 4 stays empty. A tie goes above the
    /// existing entry.
    /// </summary>
    public virtual void saveHighScore(string name, int score)
    {
        this.i = 0;
        while (this.i < 5)
        {
            if (PlayerPrefs.HasKey("highscoresVal" + this.i))
            {
                if (PlayerPrefs.GetInt("highscoresVal" + this.i) <= score)
                {
                    int slotScore = PlayerPrefs.GetInt("highscoresVal" + this.i);
                    string slotName = PlayerPrefs.GetString("highscoresName" + this.i);
                    PlayerPrefs.SetInt("highscoresVal" + this.i, score);
                    PlayerPrefs.SetString("highscoresName" + this.i, name);
                    score = slotScore;
                    name = slotName;
                }
            }
            else if (score > 0)
            {
                PlayerPrefs.SetInt("highscoresVal" + this.i, score);
                PlayerPrefs.SetString("highscoresName" + this.i, name);
                score = 0;
                name = string.Empty;
            }
            this.i++;
        }
        this.i = 0;
        while (this.i < 5)
        {
            this.highscoresArray[this.i] = PlayerPrefs.GetInt("highscoresVal" + this.i, 0);
            this.highscoresNamesArray[this.i] = PlayerPrefs.GetString("highscoresName" + this.i, "Player");
            this.i++;
        }
        this.setHighScoresText();
    }

    public virtual void setHighScoresText()
    {
        // Each slot reads as the name, " :  " and the score, with "--" for a score that isn't
        // positive, one line per slot.
        this.highScoreText.text = string.Concat(new object[]
        {
            this.highscoresNamesArray[0], 
            " :  ", 
            (this.highscoresArray[0] > 0) ? (object)this.highscoresArray[0] : "--", 
            "\n", 
            this.highscoresNamesArray[1], 
            " :  ", 
            (this.highscoresArray[1] > 0) ? (object)this.highscoresArray[1] : "--", 
            "\n", 
            this.highscoresNamesArray[2], 
            " :  ", 
            (this.highscoresArray[2] > 0) ? (object)this.highscoresArray[2] : "--", 
            "\n", 
            this.highscoresNamesArray[3], 
            " :  ", 
            (this.highscoresArray[3] > 0) ? (object)this.highscoresArray[3] : "--", 
            "\n", 
            this.highscoresNamesArray[4], 
            " :  ", 
            (this.highscoresArray[4] > 0) ? (object)this.highscoresArray[4] : "--"
        });
    }

    public virtual void switchTurn()
    {
        // The turn moves on only after a rack ends. In the tenth frame a player keeps rolling
        // until that frame is scored, which gives the bonus balls after a strike or spare.
        if (this.curShot == 0)
        {
            if (this.curFrame < 9)
            {
                this.currentTurn++;
            }
            else if (this.nextFrameToCalculate[this.currentTurn] > 9)
            {
                this.currentTurn++;
            }
            // Wrapping past the last player moves everyone to the next frame, stopping at the
            // tenth.
            if (this.currentTurn == mainScript.playerCount)
            {
                this.currentTurn = 0;
                if (this.curFrame < 9)
                {
                    this.curFrame++;
                }
            }
        }
    }

    /// <summary>
    /// Scores at most one frame per call for the current player, using the frame pointer and its
    /// first-ball index. A strike or spare waits until two more balls are stored. An open frame is
    /// scored straight from totalFallenPins. The end-of-game check runs after every call.
    /// </summary>
    public virtual void calculateFrameScores()
    {
        if (this.nextFrameToCalculate[this.currentTurn] > 9)
        {
            return;
        }
        if (this.strikeSpareArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn]] == 1)
        {
            // A strike needs the two following balls: a strike, then 3 and 4, gives 10 + 3 + 4 =
            // 17 once throwNumber reaches 3.
            if (this.throwNumber[this.currentTurn] > this.nextFrameToCalculateShotNum[this.currentTurn] + 2)
            {
                this.runningTotalScoreArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn]] = 10 + this.eachShotScoreArray[this.currentTurn][this.nextFrameToCalculateShotNum[this.currentTurn] + 1] + this.eachShotScoreArray[this.currentTurn][this.nextFrameToCalculateShotNum[this.currentTurn] + 2];
                if (this.nextFrameToCalculate[this.currentTurn] > 0)
                {
                    this.runningTotalScoreArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn]] += this.runningTotalScoreArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn] - 1];
                }
                this.nextFrameToCalculate[this.currentTurn]++;
                // The next frame starts right after the strike. With throwNumber 3 the next first
                // ball is index 1, since the two bonus balls belong to later frames.
                this.nextFrameToCalculateShotNum[this.currentTurn] = this.throwNumber[this.currentTurn] - 2;
            }
        }
        else if (this.strikeSpareArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn]] == 2)
        {
            if (this.throwNumber[this.currentTurn] > this.nextFrameToCalculateShotNum[this.currentTurn] + 2)
            {
                // A spare uses its two balls plus the next: 7 and 3 followed by a 5 gives 15. The
                // next frame begins at that 5, which is throwNumber - 1.
                this.runningTotalScoreArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn]] = 10 + this.eachShotScoreArray[this.currentTurn][this.nextFrameToCalculateShotNum[this.currentTurn] + 2];
                if (this.nextFrameToCalculate[this.currentTurn] > 0)
                {
                    this.runningTotalScoreArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn]] += this.runningTotalScoreArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn] - 1];
                }
                this.nextFrameToCalculate[this.currentTurn]++;
                this.nextFrameToCalculateShotNum[this.currentTurn] = this.throwNumber[this.currentTurn] - 1;
            }
        }
        else if (this.strikeSpareArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn]] == 0)
        {
            // Reads the rack's pin total, so this branch must run before resetPins zeroes
            // totalFallenPins.
            this.runningTotalScoreArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn]] = this.totalFallenPins;
            if (this.nextFrameToCalculate[this.currentTurn] > 0)
            {
                this.runningTotalScoreArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn]] += this.runningTotalScoreArray[this.currentTurn][this.nextFrameToCalculate[this.currentTurn] - 1];
            }
            this.nextFrameToCalculate[this.currentTurn]++;
            this.nextFrameToCalculateShotNum[this.currentTurn] = this.throwNumber[this.currentTurn];
        }
        this.setScoreTextsOnScorecard();
        // The game ends when every active player's tenth frame is scored, or with CHEAT_ENABLED
        // when each has at least one scored frame.
        int playersDone = 0;
        this.i = 0;
        while (this.i < mainScript.playerCount)
        {
            if (this.CHEAT_ENABLED)
            {
                if (this.nextFrameToCalculate[this.i] > 0)
                {
                    playersDone++;
                }
            }
            else if (this.nextFrameToCalculate[this.i] > 9)
            {
                playersDone++;
            }
            this.i++;
        }
        if (playersDone == mainScript.playerCount)
        {
            this.bGameComplete = true;
            if (mainScript.playerCount > 1)
            {
                // Unused rows hold -1 and can't be the maximum. On a tie the loop keeps the
                // highest player index that has the top score.
                int topScore = Mathf.Max(new int[]
                {
                    this.runningTotalScoreArray[0][9], 
                    this.runningTotalScoreArray[1][9], 
                    this.runningTotalScoreArray[2][9], 
                    this.runningTotalScoreArray[3][9]
                });
                this.i = 0;
                while (this.i < mainScript.playerCount)
                {
                    if (this.runningTotalScoreArray[this.i][9] == topScore)
                    {
                        this.passNPlayWinner = this.i;
                    }
                    this.i++;
                }
            }
            this.gameCompleteEvent();
        }
    }

    public virtual void onClickSelectBall()
    {
        this.switchScreen("BallSelect");
        this.doThisAfterAnim("showBallSelection");
        // Unpauses first, because this is reached from the pause screen and the carousel needs
        // Update running.
        this.resumeGameFunction();
    }

    public virtual void showBallSelection()
    {
        this.ballSelRotationTarget = -45 * this.curSelectedBall[this.currentTurn];
        this.ballSelectionActive = true;
        this.ballSelectionParentObj.SetActive(true);
        this.menuParticleObj.SetActive(true);
        this.switchBallSelectSet(this.ballSelectionGroup[this.currentTurn]);
        // Starts half a turn away from the chosen ball in a random direction. Range(1, 3) returns
        // 1 or 2, giving +180 or -180. Ball 2 aims at -90, so with -180 the start is -270, written
        // as 90 after adding 360.
        float startAngle = this.ballSelRotationTarget + 180 * (3 - UnityEngine.Random.Range(1, 3) * 2);
        if (startAngle < -360f)
        {
            startAngle += 360f;
        }
        Quaternion localRotation = this.ballSelectionObj.transform.localRotation;
        Vector3 eulerAngles = localRotation.eulerAngles;
        eulerAngles.z = startAngle + 360f;
        localRotation.eulerAngles = eulerAngles;
        this.ballSelectionObj.transform.localRotation = localRotation;
        // The level is hidden half a second later, behind the carousel. onClickBallSelectOk
        // cancels this if OK comes first.
        Invoke("onBallSelectionActive", 0.5f);
    }

    public virtual void onBallSelectionActive()
    {
        this.levelParentObj.SetActive(false);
    }

    public virtual void onClickBallSelectOk()
    {
        // While set 2 is locked, OK only shows the purchase loading screen and the carousel stays
        // open.
        if (!this.ballSet2Unlocked && this.ballSelectionGroup[this.currentTurn] == 1)
        {
            this.iapLoadingScreen.SetActive(true);
            return;
        }
        this.switchScreen("InGame");
        this.doThisAfterAnim("hideBallSelection");
        // The carousel spins half a turn away as it closes, in a random direction.
        this.ballSelRotationTarget += 180 * (3 - UnityEngine.Random.Range(1, 3) * 2);
        this.CancelInvoke("onBallSelectionActive");
        this.levelParentObj.SetActive(true);
        this.menuParticleObj.SetActive(false);
        this.innerMeshObj.GetComponent<Renderer>().material.mainTexture = this.ballsTextures[this.ballSelectionGroup[this.currentTurn]];
        // The set is saved here. The ball within the set was already saved in Update when the
        // carousel settled.
        PlayerPrefs.SetInt("ballSelectionGroup" + this.currentTurn, this.ballSelectionGroup[this.currentTurn]);
    }

    public virtual void hideBallSelection()
    {
        this.ballSelectionActive = false;
        this.ballSelectionParentObj.SetActive(false);
    }

    public virtual void onClickBallSelectArrow(int val)
    {
        this.switchBallSelectSet(val);
    }

    public virtual void switchBallSelectSet(int val)
    {
        // 0 chooses the first set. Any other value chooses the second. The arrow that points to
        // the set on show is hidden.
        if (val == 0)
        {
            this.ballSelectionGroup[this.currentTurn] = 0;
            this.i = 0;
            while (this.i < 8)
            {
                this.ballSelectionBallArray[this.i].GetComponent<Renderer>().material.mainTexture = this.ballsTextures[this.ballSelectionGroup[this.currentTurn]];
                this.i++;
            }
            this.ballSelectOkBtnText.text = "OK";
            this.ballSelectSetTitleText.text = "Set 1";
            this.ballsLockedObj.SetActive(false);
            this.ballSelectLeftArrow.SetActive(false);
            this.ballSelectRightArrow.SetActive(true);
            return;
        }
        this.ballSelectionGroup[this.currentTurn] = 1;
        this.i = 0;
        while (this.i < 8)
        {
            this.ballSelectionBallArray[this.i].GetComponent<Renderer>().material.mainTexture = this.ballsTextures[this.ballSelectionGroup[this.currentTurn]];
            this.i++;
        }
        if (this.ballSet2Unlocked)
        {
            this.ballSelectOkBtnText.text = "OK";
            this.ballsLockedObj.SetActive(false);
        }
        else
        {
            this.ballSelectOkBtnText.text = "UNLOCK";
            this.ballsLockedObj.SetActive(true);
        }
        this.ballSelectSetTitleText.text = "Set 2";
        this.ballSelectLeftArrow.SetActive(true);
        this.ballSelectRightArrow.SetActive(false);
    }

    public virtual void pauseGameFunction()
    {
        if (this.ballSelectionActive || this.bGameComplete)
        {
            return;
        }
        this.switchScreen("Pause");
        this.bGamePaused = true;
        // With timeScale at 0, physics stops, and a pending resetBall Invoke and the CPU's
        // WaitForSeconds wait until the game resumes.
        Time.timeScale = 0f;
        this.ballRollingAudioSource.volume = 0f;
        this.levelParentObj.SetActive(false);
        this.menuBgObj.SetActive(true);
        this.menuParticleObj.SetActive(true);
    }

    public virtual void resumeGameFunction()
    {
        this.bGamePaused = false;
        Time.timeScale = 1f;
        this.levelParentObj.SetActive(true);
        this.menuBgObj.SetActive(false);
        this.menuParticleObj.SetActive(false);
    }

    public virtual void onClickHelp()
    {
        this.switchScreen("Help");
        // The pause is lifted only when the move to Help completes.
        this.doThisAfterAnim("resumeGameFunction");
    }

    public virtual void decideTerm()
    {
        // The value written to termToShow is chosen by case: 1 for a spare, 4 for a gutter roll
        // with pins standing, and for a strike 0, 2 or 3 by how many strikes come right before it.
        if (this.totalFallenPins == 10)
        {
            if (this.curShot == 0)
            {
                // Needs at least two earlier throws after the last run of three, so indices -1 and
                // -2 stay in range. After a run of three, the next strikes show 0, then 2, then 3
                // again, because lastTurkeyHappened is set two throws ahead.
                if (this.throwNumber[this.currentTurn] > this.lastTurkeyHappened[this.currentTurn] + 1)
                {
                    if (this.eachShotScoreArray[this.currentTurn][this.throwNumber[this.currentTurn] - 1] == 10)
                    {
                        if (this.eachShotScoreArray[this.currentTurn][this.throwNumber[this.currentTurn] - 2] == 10)
                        {
                            termScript.termToShow = 3;
                            this.termDisplayObj.SetActive(true);
                            this.lastTurkeyHappened[this.currentTurn] = this.throwNumber[this.currentTurn] + 1;
                        }
                        else
                        {
                            termScript.termToShow = 2;
                            this.termDisplayObj.SetActive(true);
                        }
                    }
                    else
                    {
                        termScript.termToShow = 0;
                        this.termDisplayObj.SetActive(true);
                    }
                }
                else if (this.throwNumber[this.currentTurn] > this.lastTurkeyHappened[this.currentTurn] && this.eachShotScoreArray[this.currentTurn][this.throwNumber[this.currentTurn] - 1] == 10)
                {
                    termScript.termToShow = 2;
                    this.termDisplayObj.SetActive(true);
                }
                else
                {
                    termScript.termToShow = 0;
                    this.termDisplayObj.SetActive(true);
                }
            }
            else
            {
                termScript.termToShow = 1;
                this.termDisplayObj.SetActive(true);
            }
        }
        else if (this.enteredGutterballTrigger)
        {
            termScript.termToShow = 4;
            this.termDisplayObj.SetActive(true);
        }
    }

    public virtual IEnumerator aiStart()
    {
        // The CPU takes the current slot. It waits 1 second, places the ball, waits 1.2 seconds,
        // then launches. Pausing stretches these waits.
        this.aiPlaying = true;
        this.playerNameString = "CPU";
        this.showBottomBlinkingText("THINKING...");
        this.strikeSoundPlayed = false;
        this.hitStarted = false;
        this.ballReachedEnd = false;
        this.enteredGutterballTrigger = false;
        yield return new WaitForSeconds(1f);
        if (this.curShot == 0)
        {
            // On a first ball the CPU starts anywhere between -1 and 1 across the lane.
            Vector3 position = this.thisTransform.position;
            position.x = UnityEngine.Random.Range(-1f, 1f);
            this.thisTransform.position = position;
        }
        else
        {
            this.i = 0;
            while (this.i < 10)
            {
                // On a second ball it lines up with the standing pin that has the lowest index.
                if (this.fallenArray[this.i] == 0)
                {
                    Vector3 position = this.thisTransform.position;
                    position.x = this.pinsArray[this.i].transform.position.x;
                    this.thisTransform.position = position;
                    break;
                }
                this.i++;
            }
        }
        yield return new WaitForSeconds(1.2f);
        // Both bounds are ints, so this is the integer Range: a speed from 50 to 69 and a sideways
        // drift within 0.6.
        this.thisRigidbody.velocity = new Vector3(UnityEngine.Random.Range(-0.6f, 0.6f), 0f, UnityEngine.Random.Range(this.minForce + 20, this.maxForce));
        this.shotStarted = true;
        this.hideBottomBlinkingText();
        if (mainScript.soundEnabled)
        {
            this.ballRollingAudioSource.volume = 1f;
        }
        else
        {
            this.ballRollingAudioSource.volume = 0f;
        }
        this.ballRollingAudioSource.Play();
    }

    public virtual void gameCompleteEvent()
    {
        // Only single-player NORMAL games go on the high-score table.
        if (mainScript.gameMode == GAME_MODES.NORMAL && mainScript.playerCount == 1)
        {
            this.saveHighScore(this.playerNameString, this.runningTotalScoreArray[0][9]);
        }
        // The game-complete music replaces the track, and playNextTrack is cleared so it isn't
        // replaced. startGame and callbackQuit raise the flag again.
        if (mainScript.musicVol > 0f)
        {
            this.musicAudioSource.Stop();
            musicPlayer.playNextTrack = false;
            this.musicAudioSource.volume = mainScript.musicVol * this.musicVolMultiplierMenu;
            this.musicAudioSource.PlayOneShot(this.gameCompleteMusic);
        }
        if (mainScript.soundEnabled)
        {
            this.thisAudioSource.PlayOneShot(this.gameCompleteSound);
        }
        mainScript.totalGamesPlayed++;
        PlayerPrefs.SetInt("totalGamesPlayed", mainScript.totalGamesPlayed);
        // Lifetime stats always use player 0's final score, whatever the mode.
        mainScript.totalScore += this.runningTotalScoreArray[0][9];
        PlayerPrefs.SetInt("totalScore", mainScript.totalScore);
        if (this.runningTotalScoreArray[0][9] > mainScript.bestScore)
        {
            mainScript.bestScore = this.runningTotalScoreArray[0][9];
            PlayerPrefs.SetInt("bestScore", mainScript.bestScore);
        }
        mainScript.averageScore = (mainScript.totalScore <= 0) ? "- -" : string.Empty + mainScript.totalScore / mainScript.totalGamesPlayed;
        this.gameOverParticlesParent.SetActive(true);
        string text = null;
        if (mainScript.gameMode == GAME_MODES.NORMAL)
        {
            if (mainScript.playerCount == 1)
            {
                text = "YOUR FINAL SCORE\n\n<size='110'>" + this.runningTotalScoreArray[0][9] + "</size>";
            }
            else if (mainScript.playerCount == 2 && this.runningTotalScoreArray[0][9] == this.runningTotalScoreArray[1][9])
            {
                text = "THE GAME IS A\n\n<size='100'>DRAW</size>";
            }
            else
            {
                text = "SCORES ARE LIKE THIS";
                // In multiplayer it lists each active player's score, then the winner picked in
                // calculateFrameScores. A two-player tie is shown as a draw instead.
                text = text + "\n<size='50'>" + mainScript.playerNames[0] + " :  " + this.runningTotalScoreArray[0][9] + "\n" + mainScript.playerNames[1] + " :  " + this.runningTotalScoreArray[1][9] + ((mainScript.playerCount <= 2) ? string.Empty : ("\n" + mainScript.playerNames[2] + " :  " + this.runningTotalScoreArray[2][9])) + ((mainScript.playerCount <= 3) ? string.Empty : ("\n" + mainScript.playerNames[3] + " :  " + this.runningTotalScoreArray[3][9])) + "</size>";
                text += "\n\n\nTHE WINNER IS";
                text += "\n<size='100'>" + mainScript.playerNames[this.passNPlayWinner] + "</size>";
            }
        }
        else if (mainScript.gameMode == GAME_MODES.VS_CPU)
        {
            if (this.runningTotalScoreArray[0][9] > this.runningTotalScoreArray[1][9])
            {
                text = "THE WINNER IS\n<size='100'>" + mainScript.playerNames[0] + "</size>";
                text += "\n\n\nWITH THE SCORE OF\n<size='100'>" + this.runningTotalScoreArray[0][9] + "</size>";
            }
            else if (this.runningTotalScoreArray[0][9] < this.runningTotalScoreArray[1][9])
            {
                text = "THE WINNER IS\n<size='100'>CPU</size>";
                text += "\n\n\nWITH THE SCORE OF\n<size='100'>" + this.runningTotalScoreArray[1][9] + "</size>";
                // The celebration particles are turned off when the CPU wins.
                this.gameOverParticlesParent.SetActive(false);
            }
            else
            {
                text = "THE GAME IS A\n\n<size='100'>DRAW</size>";
            }
        }
        this.gameOverText.text = text;
        this.switchScreen("GameOver");
        this.menuBgObj.SetActive(true);
        this.menuParticleObj.SetActive(true);
        this.levelParentObj.SetActive(false);
    }

    public virtual void onClickGameOverStats()
    {
        this.gameOverParticlesParent.SetActive(false);
        this.switchScreen("Stats");
    }

    public virtual void fallTriggerOnExit(int pinNumber)
    {
        // A pin counts once per rack, even if its trigger fires again. The cheer plays when the
        // tenth pin goes: strike cheers on a first ball and spare cheers on a second.
        if (this.fallenArray[pinNumber] == 0)
        {
            this.uiPinsDisplayObjArray[pinNumber].SetActive(false);
            this.fallenArray[pinNumber] = 1;
            this.totalFallenPins++;
            if (this.totalFallenPins == 10 && mainScript.soundEnabled)
            {
                if (this.curShot == 0)
                {
                    this.thisAudioSource.PlayOneShot(this.strikeCheersSounds[UnityEngine.Random.Range(0, this.strikeCheersSounds.Length)]);
                }
                else
                {
                    this.thisAudioSource.PlayOneShot(this.spareCheersSounds[UnityEngine.Random.Range(0, this.spareCheersSounds.Length)]);
                }
            }
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Acts on the first pin contact of a throw only.
        if (collision.collider.tag == "pinTag" && !this.hitStarted)
        {
            if (!this.strikeSoundPlayed && mainScript.soundEnabled)
            {
                // With fewer than 7 pins down, an impact sound plays, twice with two random picks
                // on a first ball. Otherwise the single-pin sound plays.
                if (this.totalFallenPins < 7)
                {
                    this.thisAudioSource.PlayOneShot(this.strikeSounds[UnityEngine.Random.Range(0, this.strikeSounds.Length)]);
                    if (this.curShot == 0)
                    {
                        this.thisAudioSource.PlayOneShot(this.strikeSounds[UnityEngine.Random.Range(0, this.strikeSounds.Length)]);
                    }
                }
                else
                {
                    this.thisAudioSource.PlayOneShot(this.onePinFallSound);
                }
                this.strikeSoundPlayed = true;
            }
            this.hitStarted = true;
            // A first-ball hit with no pins down yet, with the ball between 0.4 and 1.5 units off
            // centre, gives every pin a random extra push of 87 to 250 from the ball's position.
            if (this.totalFallenPins == 0 && Mathf.Abs(this.thisTransform.position.x) < 1.5f && Mathf.Abs(this.thisTransform.position.x) > 0.4f)
            {
                this.i = 0;
                while (this.i < 10)
                {
                    this.pinsRigidbodyArray[this.i].AddExplosionForce(UnityEngine.Random.Range(87f, 250f), this.thisTransform.position, 11f, 3f);
                    this.i++;
                }
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.name == "endTrigger" && !this.ballReachedEnd)
        {
            // The end of the lane opens the scorecard, tagged as not from the arrow so closing it
            // runs the turn logic, and schedules the rack update in 3.5 seconds and the gutter
            // sound in 0.7.
            this.ballReachedEnd = true;
            this.showScorecard();
            this.scorecardShowingFromArrow = false;
            this.hideCurrentTurnDisplay();
            Invoke("resetBall", 3.5f);
            Invoke("gutterballSoundInvoke", 0.7f);
        }
        if (other.name == "gutterballTrigger")
        {
            // The flag stays set until the next launch, so decideTerm and gutterballSoundInvoke
            // can read it.
            this.enteredGutterballTrigger = true;
            this.ballGutterShadowObj.SetActive(true);
        }
    }

    public virtual void gutterballSoundInvoke()
    {
        if (this.enteredGutterballTrigger && mainScript.soundEnabled)
        {
            this.thisAudioSource.PlayOneShot(this.gutterballSounds[0]);
        }
    }

    public virtual void setupMenuSystem()
    {
        // The name-to-index map and object array follow screensNameStringsArray's order, and every
        // screen after index 0 is deactivated.
        this.screensNameArray = new Hashtable();
        this.screensObjArray = new GameObject[this.screensNameStringsArray.Length];
        this.i = 0;
        while (this.i < this.screensObjArray.Length)
        {
            this.screensNameArray.Add(this.screensNameStringsArray[this.i], this.i);
            this.screensObjArray[this.i] = GameObject.Find("Canvas/" + this.screensNameStringsArray[this.i]);
            if (this.i > 0)
            {
                this.screensObjArray[this.i].SetActive(false);
            }
            this.i++;
        }
    }

    public virtual void updateMenuSystem()
    {
        // Real-time delta, so screen transitions run while Time.timeScale is 0.
        mainScript.dtTimeAtCurrentFrame = Time.realtimeSinceStartup;
        mainScript.deltaTimeCustom = mainScript.dtTimeAtCurrentFrame - mainScript.dtTimeAtLastFrame;
        mainScript.dtTimeAtLastFrame = mainScript.dtTimeAtCurrentFrame;
        // Nothing animates for the first half second after the level loads.
        if (Time.timeSinceLevelLoad <= 0.5f)
        {
            return;
        }
        if (this.curScreen != "InGame")
        {
            mainScript.gameNamePos = Mathf.SmoothDamp(mainScript.gameNamePos, this.gameNameTargetPos, ref this.gameNameVel, 0.15f, float.PositiveInfinity, mainScript.deltaTimeCustom);
        }
        this.btnAnimCompleteCheckVal = ((this.btnAnimTarget != 1f) ? 0.003f : 0.05f);
        // While the transition is still easing it keeps animating and waits. Within the threshold
        // it snaps once, since after the snap the difference is exactly 0 and this branch is
        // skipped.
        if (Mathf.Abs(mainScript.btnAnimValue - this.btnAnimTarget) >= this.btnAnimCompleteCheckVal)
        {
            mainScript.bAnimateGui = true;
            mainScript.btnAnimValue = Mathf.SmoothDamp(mainScript.btnAnimValue, this.btnAnimTarget, ref this.btnAnimVel, 0.15f, float.PositiveInfinity, mainScript.deltaTimeCustom);
            return;
        }
        if (Mathf.Abs(mainScript.btnAnimValue - this.btnAnimTarget) > 0f)
        {
            mainScript.bAnimateGui = false;
            mainScript.btnAnimValue = this.btnAnimTarget;
            if (this.whatToDoAfterMenuAnim != string.Empty)
            {
                // The queued method runs by name through Invoke, then any queued screen swap turns
                // the old screen off and the new one on, and the target drops to 0 to ease the new
                // screen in.
                Invoke(this.whatToDoAfterMenuAnim, 0f);
            }
            if (this.screenToGoAfterMenuAnim != "null")
            {
                this.screensObjArray[(int)this.screensNameArray[this.curScreen]].SetActive(false);
                this.btnAnimTarget = 0f;
                this.curScreen = this.screenToGoAfterMenuAnim;
                this.screensObjArray[(int)this.screensNameArray[this.curScreen]].SetActive(true);
            }
            this.whatToDoAfterMenuAnim = string.Empty;
            this.screenToGoAfterMenuAnim = "null";
        }
    }

    public virtual void switchScreen(string targetScreen)
    {
        // A transition at rest at 1 restarts from 0. One still running carries on toward 1.
        if (mainScript.btnAnimValue == 1f)
        {
            mainScript.btnAnimValue = 0f;
        }
        this.btnAnimTarget = 1f;
        this.prevScreen = this.curScreen;
        this.screenToGoAfterMenuAnim = targetScreen;
    }

    public virtual void doThisAfterAnim(string action)
    {
        // Queues a method name without changing screens. A later call before completion replaces
        // it.
        if (mainScript.btnAnimValue == 1f)
        {
            mainScript.btnAnimValue = 0f;
        }
        this.btnAnimTarget = 1f;
        this.whatToDoAfterMenuAnim = action;
    }

    public virtual void switchToPrevScreen()
    {
        if (mainScript.btnAnimValue == 1f)
        {
            mainScript.btnAnimValue = 0f;
        }
        this.btnAnimTarget = 1f;
        // Goes back to whatever screen switchScreen last recorded as previous.
        this.screenToGoAfterMenuAnim = this.prevScreen;
    }

    public virtual void gameNameIn()
    {
        this.gameNameTargetPos = 0f;
    }

    public virtual void gameNameOut()
    {
        this.gameNameTargetPos = 1f;
    }

    public virtual void goToTorvevanGamesSite()
    {
        Application.OpenURL("http://www.bowlingstudio.example/");
    }

    public virtual void goToFacebook()
    {
        Application.OpenURL("fb://page/YOUR_FACEBOOK_PAGE_ID");
    }

    public virtual void goToTwitter()
    {
        Application.OpenURL("http://twitter.com/bowlingstudio");
    }

    public virtual void goToGMG()
    {
        Application.OpenURL("market://search?q=pub:BowlingStudio");
    }

    public virtual void goToGameCenter()
    {
    }

    public virtual void callbackRateGame()
    {
        // Marks this version as rated so askToRate won't ask again.
        PlayerPrefs.SetInt("userRated" + mainScript.version, 1);
        this.goToRateThisGame();
    }

    public virtual IEnumerator getRateUrlFromSite()
    {
        if (this.FREE_VERSION)
        {
            this.rateUrl = "https://itunes.apple.com/app/idYOUR_FREE_APP_ID";
            this.wwwRateGameUrlData = new WWW("http://www.bowlingstudio.example/gmg/get-rate-url.php?id=14");
        }
        else
        {
            this.rateUrl = "https://itunes.apple.com/app/idYOUR_PLUS_APP_ID";
            this.wwwRateGameUrlData = new WWW("http://www.bowlingstudio.example/gmg/get-rate-url.php?id=63");
        }
        yield return this.wwwRateGameUrlData;
        // The fallback link stays unless the request succeeds with a non-blank body, which then
        // replaces it as is.
        if (string.IsNullOrEmpty(this.wwwRateGameUrlData.error) && this.wwwRateGameUrlData.text.Trim() != string.Empty)
        {
            this.rateUrl = this.wwwRateGameUrlData.text;
        }
    }

    public virtual void goToRateThisGame()
    {
        if (this.FREE_VERSION)
        {
            Application.OpenURL("market://details?id=com.bowlingstudio.Bowling3DExtreme");
            return;
        }
        Application.OpenURL("market://details?id=com.bowlingstudio.Bowling3DExtremePlus");
    }

    public virtual void playButtonClickSound()
    {
        if (mainScript.soundEnabled)
        {
            this.thisAudioSource.PlayOneShot(this.buttonClickSound);
        }
    }

    public virtual string formatTime(int curTime)
    {
        string result;
        // Splits seconds into parts and leaves out zero parts: 3725 gives "1h 2m 5s" and 60 gives
        // "1m ". Zero or negative gives "- -".
        if (curTime > 0)
        {
            int hours = curTime / 3600;
            int minutes = curTime / 60 % 60;
            int seconds = curTime % 60;
            result = ((hours <= 0) ? string.Empty : (hours + "h ")) + ((minutes <= 0) ? string.Empty : (minutes + "m ")) + ((seconds <= 0) ? string.Empty : (seconds + "s"));
        }
        else
        {
            result = "- -";
        }
        return result;
    }

    public virtual void askToRate()
    {
        // Asks with a one-in-23 chance each start, Range(0, 23) being 0 to 22, and only while this
        // version hasn't been rated.
        if (!PlayerPrefs.HasKey("userRated" + mainScript.version) && UnityEngine.Random.Range(0, 23) == 10)
        {
            this.messageBoxCancelYes("LOVE BOWLING 3D EXTREME?\nPLEASE RATE IT IN THE APP STORE!", string.Empty, "callbackRateGame", new string[]
            {
                "LATER", 
                "RATE NOW"
            });
        }
    }

    public virtual void askResetStats()
    {
        this.messageBoxCancelYes("ARE YOU SURE YOU WANT TO RESET THE STATS?", string.Empty, "callbackResetStats", new string[]
        {
            "CANCEL", 
            "YES"
        });
    }

    public virtual void askRestartGame()
    {
        this.messageBoxCancelYes("ARE YOU SURE YOU WANT TO RESTART THE GAME? GAME PROGRESS WILL BE LOST.", string.Empty, "callbackRestart", new string[]
        {
            "CANCEL", 
            "YES"
        });
    }

    public virtual void askQuitGame()
    {
        this.messageBoxCancelYes("ARE YOU SURE YOU WANT TO QUIT THE GAME?", string.Empty, "callbackQuit", new string[]
        {
            "CANCEL", 
            "YES"
        });
    }

    public virtual void messageBoxOk(string msg, string callback1)
    {
        // Fills the shared message box fields, then opens the MessageBox screen. callback1 is a
        // method name on this component, or empty for none.
        messageBoxScript.msgText = msg;
        messageBoxScript.msgConfirmCallback1 = callback1;
        messageBoxScript.messageType = MESSAGE_TYPE.OK;
        this.switchScreen("MessageBox");
    }

    public virtual void messageBoxCancelYes(string msg, string callback1, string callback2, string[] btnsText)
    {
        // Cancel runs callback1 and Yes runs callback2, each by name. btnsText needs at least two
        // entries.
        messageBoxScript.msgText = msg;
        messageBoxScript.msgConfirmCallback1 = callback1;
        messageBoxScript.msgConfirmCallback2 = callback2;
        messageBoxScript.msgBtnsText[0] = btnsText[0];
        messageBoxScript.msgBtnsText[1] = btnsText[1];
        messageBoxScript.messageType = MESSAGE_TYPE.CANCEL_YES;
        this.switchScreen("MessageBox");
    }

    public virtual void messageBoxOnCancel()
    {
        // The callback is invoked by name, then the previous screen returns. An empty name just
        // closes the box.
        if (messageBoxScript.msgConfirmCallback1 != string.Empty)
        {
            Invoke(messageBoxScript.msgConfirmCallback1, 0f);
        }
        this.switchToPrevScreen();
    }

    public virtual void messageBoxOnYes()
    {
        if (messageBoxScript.msgConfirmCallback2 != string.Empty)
        {
            Invoke(messageBoxScript.msgConfirmCallback2, 0f);
        }
        this.switchToPrevScreen();
    }

    public virtual void callbackResetStats()
    {
        // Clears the lifetime stats and writes the zeros back to PlayerPrefs. High scores are left
        // as they are.
        mainScript.totalSparesVal = 0;
        mainScript.totalStrikesVal = 0;
        mainScript.totalThrowsVal = 0;
        mainScript.totalGamesPlayed = 0;
        mainScript.totalScore = 0;
        mainScript.bestScore = 0;
        mainScript.averageScore = "- -";
        PlayerPrefs.SetInt("totalSparesVal", mainScript.totalSparesVal);
        PlayerPrefs.SetInt("totalStrikesVal", mainScript.totalStrikesVal);
        PlayerPrefs.SetInt("totalThrowsVal", mainScript.totalThrowsVal);
        PlayerPrefs.SetInt("totalGamesPlayed", mainScript.totalGamesPlayed);
        PlayerPrefs.SetInt("totalScore", mainScript.totalScore);
        PlayerPrefs.SetInt("bestScore", mainScript.bestScore);
    }

    public virtual void callbackRestart()
    {
        // Undoes the pause, then begins the same game anew with its mode, players and names.
        this.resumeGameFunction();
        this.startGame();
    }

    public virtual void callbackQuit()
    {
        // Leaving a finished game stops the completion music and raises playNextTrack, as
        // startGame does.
        if (this.bGameComplete)
        {
            this.musicAudioSource.Stop();
            musicPlayer.playNextTrack = true;
        }
        this.setMenuMusicVol(this.musicVolMultiplierMenu);
        this.bGamePaused = false;
        this.bGameComplete = false;
        Time.timeScale = 1f;
        this.thisRigidbody.velocity = Vector3.zero;
        this.thisTransform.position = this.ballStartPos;
        this.hideCurrentTurnDisplay();
        // A pending end-of-roll reset, scorecard close or CPU turn would otherwise play after
        // leaving the game.
        this.CancelInvoke("resetBall");
        this.CancelInvoke("scorecardHideInvoke");
        this.StopCoroutine("aiStart");
        this.menuBgObj.SetActive(true);
        this.menuParticleObj.SetActive(true);
        this.levelParentObj.SetActive(false);
        this.switchScreen("MainMenu");
        this.gameNameIn();
    }

    public virtual void callbackCloseGame()
    {
        Application.Quit();
    }

    public virtual void onClickCheatBtn()
    {
        if (this.CHEAT_ENABLED)
        {
            return;
        }
        // Ten taps turn it on for the rest of the session. It isn't saved, and further taps do
        // nothing.
        this.cheatTapCount++;
        if (this.cheatTapCount >= 10)
        {
            this.CHEAT_ENABLED = true;
            this.messageBoxOk("CHEAT ENABLED!", string.Empty);
        }
    }
}
