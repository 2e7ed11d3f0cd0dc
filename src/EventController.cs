/*
 * Runs the whole game session from one MonoBehaviour. On enable it loads saved progress, upgrades
 * and multipliers from ObscuredPrefs. Each level (0 to 6) is set up by choosing enemy delays, step
 * frequencies, cube count and which lifts and button platforms appear; enemies, the bonus and the
 * platforms are then started through coroutines and Invoke chains, which StopLevel cancels.
 * Cube-painting calls count cubes down and score combos, while Update watches cubes and lives
 * every frame to finish a level, wrap onto a higher score multiplier after level 6, or open game
 * over. The same class routes menu buttons, the crystal shop, interstitial and rewarded ads,
 * analytics, Google Play achievements and cloud saves, and it shares flags such as continuation,
 * FlagForDying, FlagForDying1 and Time.timeScale across these paths.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Audio;
using System;
using System.Collections.Generic;
using System.Globalization;
using ANMiniJSON;
using AppodealAds.Unity.Api;
using GameAnalyticsSDK;
using ChartboostSDK;

public class EventController : MonoBehaviour {

    /// <summary>
    /// ResetP is raised by ResetPlayerEvent from StopLevel and CollisionStopLevel. Its subscribers
    /// live in other scripts. Because the event is static, handlers stay attached across scene
    /// reloads and across instances until they remove themselves.
    /// </summary>
    public delegate void ResetPlayer();
    //Reset Player Event
    public static event ResetPlayer ResetP;

    private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
    private AndroidDialog dialog;

    /// <summary>
    /// Badge shown by CheckMinPrice only when the crystal count is strictly above the cheapest of
    /// the four upgrade prices.
    /// </summary>
    public GameObject EnoughMoneyForNewItem;
    /// <summary>
    /// Both counters are loaded from prefs in OnEnable. Each tutorial popup is shown only while its
    /// counter is 0; the counter is then incremented and saved, so each popup appears once per
    /// install.
    /// </summary>
    private int seekingtutorialcount;
    private int platformtutorialcount;

    /// <summary>
    /// LifeAchieveCounter is raised by CollisionStopLevel, and LiftAchieveCounter by
    /// FallSeekingEnemy and FallSeekingEnemy1. Update reads both when level 6 is completed to
    /// decide which achievement to unlock.
    /// </summary>
    private int LifeAchieveCounter;
    private int LiftAchieveCounter;
    private int PurchaseAchieveCounter;

    /// <summary>
    /// Records where the premium store was opened from, so UIClosePremiumStore can return there.
    /// Both false means it was opened from inside the regular shop.
    /// </summary>
    private bool PremiumStoreFromGameOver;
    private bool PremiumStoreFromMainMenu;

    /// <summary>
    /// Returned to Chartboost by shouldDisplayInterstitial, and also checked by ShowStetial before
    /// it takes the Chartboost branch.
    /// </summary>
    private bool showInterstitial = true;
    public string rewardedVideoZone = "rewardedVideoZone";
    public string defaultZone = "defaultZone";
    private int advcount = 1;
    public int world;
	public int level;
	public int currentLevel;
    /// <summary>
    /// Static copy of MaxLevel. It lets the static Event3Params put the reached level into a label
    /// passed as "OnProcessingPurchasedProduct".
    /// </summary>
    private static int mLevel;

    //ads
    public ObscuredInt livesAdded;
    /// <summary>
    /// Crystals earned in the current run only. They are added to crystalls at game over or after
    /// level 6, and set back to 0 by the continue, replay and back-to-menu paths.
    /// </summary>
    public ObscuredInt crysAdded = 0;

    //game settings
    public float PlayerStepFreq;
    public float SeekingEnemyStepFreq;
    public float BonusEnemyStepFreq;
    public float SimpleEnemyStepFreq;
    private int cubesLeft;
    /// <summary>
    /// playerScoreAtStart is captured in StartLevel. Continue paths (video, paid replay, pause
    /// replay) restore playerScore from it, so points scored in a failed attempt are dropped.
    /// </summary>
    public ObscuredInt playerScore;
    public ObscuredInt playerScoreCounter = 0;
    public ObscuredInt MaxLives;
    public ObscuredInt playerScoreAtStart;
    public ObscuredInt levelDifficulty = 1;

    //levels
    public AudioMixer AudioMixer;
    public Localiz Localize;
    public AudioSource LevelRestart;

    private Sequence SimpleEnemyMUpSeq1, SimpleEnemyMUpSeq2, SimpleEnemyMUpSeq3;

    //Delays for launching enemies
    public float DelayBeforeExtraLifes;
    public float DelayBetweenExtraLifes;

    public float DelayBeforeExtraCrys;
    public float DelayBetweenExtraCrys;

    public float DelayBeforeEnemy;
    public float DelayBetweenEnemy;
    public float DelayBetweenEnemyWaves;

    public float DelayBeforeSeekingEnemy;
    public float DelayBetweenSeekingEnemyWaves;

    public float DelayBeforeBonus;
    public float DelayBetweenBonusWaves;

    public int ReplayCost;
    
    //cubes for game elements
    private ObscuredInt cubes = 2;
    //------
    //gameover if 0 lives
    public ObscuredFloat stopTime;
    public ObscuredInt lives;
    //Текстовые поля интерфейса. CubesLeftLabel = кубики, которые осталось перекрасить
    public Text CubesLeftLabel;
    //Очки игрока суммарные
    public Text playerScoreLabel;
    //Очки игрока в финише
    public Text playerScoreLabelFinish;
    //Очки игрока в геймовере
    public Text playerScoreLabelGameOver;
    //Сколько осталось жизней
    public Text GameMenulivesLabel;
    //Суммарное количество кристаллов
    public Text CrysMenuCrysLabel;
    //Количество кристалов, заработанных за уровень
    public Text FinishMenuCrysAddedLabel;
    //Количество кристалов, заработанных за уровень, в рекламном попапе
    public Text RewardedVideoCrysLabel;
    //Количество кристалов, заработанных за уровень, в обычном попапе
    public Text RewardedPopUpCrysLabel;
    //Стоимость реплея
    public Text ReplayCostCrysLabel;
    //Название текущего уровня в меню паузы
    public Text LevelNamePauseMenu;
	//Название текущего уровня в геймовере
	public Text LevelNameGOMenu;
    //Название текущего уровня при продолжении уровня после рекламы
    public Text LevelNameGOMenuContinueBlock;
    //Название текущего уровня в игровом меню
    public Text LevelNameGameMenu;
	//Поздравление игрока при успешном закрытии уровня
	public Text LevelNameFinishMenu;
    //Цвет "молнии" при активации суперсилы Stop Enemy
    public Color FreezeColor;
    //Обычный цвет противника
    public Color NormalColor;
    public Color NormalLegColor;
    public Color NormalSeekingColor;
    public Color NormalSeekingHandsColor;
    public Material SimpleEnemyMaterial1;
    public Material SimpleEnemyMaterial2;
    public Material EnemyMaterial1;
    public Material EnemyHandsMaterial1;
    //Цвет верха куба
    public Color TopColor;
    //Цвет низa кубa
    public Color BottomColor;

    /// <summary>
    /// TopColor and BottomColor are taken from these arrays by world index in SetupLevel. The five
    /// side and change-color arrays below are read by initCubeold using the level index.
    /// </summary>
    public Color[] TopColor_array = new Color[6];
    public Color[] BottomColor_array = new Color[6];
    public Color[] leftside_color_array = new Color[56];
    public Color[] rightside_color_array = new Color[56];
    public Color[] topside_color_array = new Color[56];
    public Color[] changecolor_color_array = new Color[56];
    public Color[] changecolor2_color_array = new Color[56];
    //действует ли бонус остановки врагов
    public bool bonusstoptimeenabled = false;
    //уровни заблокированы, если поставить false и они открываются по очереди игроком
    public GameObject[] LockedLevel_array = new GameObject[56];

    /// <summary>
    /// SetupLevel sets these flags per level and LaunchPlatforms reads them.
    /// LeftButtonPlatformsDisabled controls the RightButtonPlatform object and
    /// RightButtonPlatformsDisabled controls LeftButtonPlatform, so keep the two pairings in step
    /// when editing either method.
    /// </summary>
    public bool DoubleSidedPiromid = true;
    public bool Lifts1Disabled = true;
    public bool Lifts2Disabled = true;
    public bool Lifts3Disabled = true;
    public bool Lifts4Disabled = true;

    public bool LeftButtonPlatformsDisabled = true;
    public bool RightButtonPlatformsDisabled = true;
    public bool BonusDisabled = true;
    public bool SeekingEnemyDisabled = true;

    //Game on or off (UI not in matter)
    public bool GameIsOn = false;

    //если isTutorial == true, то открывается туториал
    public bool isTutorial = true;

    /// <summary>
    /// While true, the level-complete check in Update is skipped. Update sets it true as soon as it
    /// handles a completion, and ButtonLevelSetup or SetupLevelOnEnable clear it for the next
    /// level.
    /// </summary>
    private bool FlagForDying1 = true;

    //Компоненты для разблокировки разных игровых секций
    public EnemyScript seekEnemy;
    public EnemySimpleScript simpleEnemyScript1;
    public EnemySimpleScript simpleEnemyScript2;
    public EnemySimpleScript simpleEnemyScript3;
    public BonusScript Bonusscrpt;
    public ButtonPlatformScript ScriptLeftButtonPlatform;
    public ButtonPlatformScript ScriptRightButtonPlatform;
    public PlayerScript Playerscript;
    public LevelLabelAnimationScript LevelLabel;
    public CrystalScoreScript ExtraCrysLabel;
    public Localiz localiz;
    public CubeControllerScript CubeCtrl;
    public ComboScript ComboScript;
    public ExtraLifeScript ExtralifeScript;
    public ExtraCrysScript ExtraCrysScript;
    public LiftLeftPlatformScript LeftPlatform1;
    public LiftLeftPlatformScript LeftPlatform2;
    public LiftLeftPlatformScript LeftPlatform3;
    public LiftLeftPlatformScript LeftPlatform4;
    public LiftLeftPlatformScript RightPlatform1;
    public LiftLeftPlatformScript RightPlatform2;
    public LiftLeftPlatformScript RightPlatform3;
    public LiftLeftPlatformScript RightPlatform4;
    public GradientScript Gradient;
    public CameraScript Camera;

    //поинт бустер
    public GameObject ExtraCrysLabelObject;
    public GameObject CanvasCrysObject;

    //ссылки на юзаемые материалы
    public Material top;
    public Material left_side;
    public Material right_side;
    public Material Change_color;
    public Material Change_color2;
    public Material Change_color3;
    private Color panelcolor;

    //Тропа, по которой боты перемещаются
    public GameObject path;
    public GameObject path2;
    public GameObject path1sprite;

    //Деактивируемые объекты
    //тутор лейбл
    public GameObject tutorialLabel;
    public GameObject tutorialText;

    public GameObject gridParent;

    //Простые противники/боты
    public GameObject simpleEnemy1;
    public GameObject simpleEnemy2;
    public GameObject simpleEnemy3;
    //Ssбокс с кристалами
    public GameObject CrysMenu;
    //Лифты
    public GameObject LeftLiftPlatform1;
    public GameObject RightLiftPlatform1;
    public GameObject LeftLiftPlatform2;
    public GameObject RightLiftPlatform2;
    public GameObject LeftLiftPlatform3;
    public GameObject RightLiftPlatform3;
    public GameObject LeftLiftPlatform4;
    public GameObject RightLiftPlatform4;
    public GameObject LeftButtonPlatform;
    public GameObject RightButtonPlatform;
    public GameObject[] PlatformBlocksLeft = new GameObject[15];
    public GameObject[] PlatformBlocksRight = new GameObject[15];
    //Преследователь
    public GameObject SeekingEnemy;
    //Бонус
    public GameObject Bonus;
    //Бонус на продление жизни
    public GameObject ExtraLife;
    //Бонус с кристаллами
    public GameObject ExtraCrys;
    //Главный экран
    public GameObject MainMenu;
    //Экран паузы
    public GameObject PauseMenu;
    //Экран гейм овера
    public GameObject GameOverMenu;
    //Экран магазина
    public GameObject ShopMenu;
    //Игровое меню
    public GameObject GameMenu;
    public GameObject ScoreLabel;
    public GameObject PauseMenuButton;
    public GameObject GameInput;
    //Экран поздравлений
    public GameObject FinishMenu;
    //Экран туториала
	public GameObject TutorialMenu;
    //Попап с наградой за симвоический прогресс
    public GameObject RewardPopUpMenu;
    //Попап с наградой при окнчании туториала
    public GameObject RewardTutorialPopUpMenu;
    //Предупреждающий попап о эниме-крадуне
    public GameObject BewareSeekingPopupMenu;
    //Части для предупр. попапа
    public GameObject PopupMenuSeekingPart;
    public GameObject PopupMenuPlatformPart;
    //Рекламная кнопка
    public GameObject RewardedVideoButton;
    //Кнопка за кристалы
    public GameObject PayForReplayButton;
    //Попап о недостаточности валюты
    public GameObject NotEnoughPopUpMenu;
    public GameObject BDRUpgradeButton;
    public GameObject BSTUpgradeButton;
    public GameObject PSpeedUpgradeButton;
    public GameObject MaxLivesUpgradeButton;
    public GameObject noadsbutton;
    public GameObject noadsbuttonMainMenu;
    public GameObject premShopMainMenuButton;
    public GameObject ContinueBlock;
    public GameObject tutorialFinishButton;
    public GameObject MainPopUp;
    public GameObject LevelLabelObject;

    public GameObject BDRMaxLabel, BSTMaxLabel, PSpeedMaxLabel, MaxLivesMaxLabel;

    /// <summary>
    /// Upgrade pips. Element n is lit when the skill reaches value n. UpdateStore lights elements 1
    /// through the current value, so element 0 is never used.
    /// </summary>
    public GameObject[] BDRskill_array = new GameObject[10];
    public GameObject[] BSTskill_array = new GameObject[10];
    public GameObject[] PSpeedSkill_array = new GameObject[10];
    public GameObject[] MaxLivesSkill_array = new GameObject[10];

    /// <summary>
    /// Two sets of sound and music buttons exist, one in game (no prefix) and one on the main menu
    /// (MM prefix). SwitchSfx and SwitchMusic always update both sets together.
    /// </summary>
    public GameObject SoundOnButton, MusicOnButton, SoundOffButton, MusicOffButton, MMSoundOnButton, MMMusicOnButton, MMSoundOffButton, MMMusicOffButton;
    private int SoundOn, MusicOn;
    public GameObject RegularStore;
    public GameObject PremiumStore;
    public GameObject PopUpTaskMenu;

    public GameObject righthand, lefthand, uphand, downhand;

    public GameObject TutorialWait, TutorialPlay, TutorialSkip;

    public GameObject ExampleCube;

    /// <summary>
    /// Refreshed from GameBillingManager.revenue just before each analytics event that reports it.
    /// </summary>
    private float revenue;
    public string FromWhichMenuToShop;
    public string FromWhichMenuToSelectLevel;

    /// <summary>
    /// Guards against opening game over twice. GameOverFunction sets it after waiting one frame,
    /// and SetupLevel clears it. Update can start GameOverFunction only once per life loss, because
    /// the flag is set at the end of that same frame, before the next Update runs.
    /// </summary>
    private bool FlagForDying = false;
    //Кристаллы
    public ObscuredInt crystalls;
    protected string currentLevel1;
    //Текущее значение скилла 1 (тригер)
    public ObscuredInt BDRcurrentValue = 1;
    //Текущее значение скилла 2 (тригер)
    public ObscuredInt BSTcurrentValue = 1;
    //Текущее значение скилла 3 (тригер)
    public ObscuredInt PSpeedcurrentValue = 1;
    //Текущее значение скилла 4 (тригер)
    public ObscuredInt MaxLivescurrentValue = 1;
    //Цена скилла 1
    private ObscuredInt BDRcost;
    //Цена скилла 2
    private ObscuredInt BSTcost;
    //Цена скилла 3
    private ObscuredInt PSpeedcost;
    //Цена скилла 4
    private ObscuredInt MaxLivescost;
    //цена текстового поля прокачки
    public Text BDRPriceText;
    public Text BSTPriceText;
    public Text PSpeedPriceText;
    public Text LivePriceText;
    public Text MaxLivesPriceText;
    public Text ExtraCrysText, combotext;
    public GameObject combotextobject;
    //cоbo count, очков за комбо
    private ObscuredInt combo = 0, combocc = 0;
    private bool combotextfalse = true;
    public Text tutorialSubHeader;
    public GameObject tutorialSubHeaderObject;
    //counter, for not resetting lives
    private int continueBlockCounter;
    /// <summary>
    /// When 1, the no-ads buttons are hidden and ShowStetial never shows an interstitial.
    /// </summary>
    private ObscuredInt noads = 0;

    //cоuntnuation
    private int currentsteps, currentcubes, currentcubes_interm;
    /// <summary>
    /// When true, the next ButtonLevelSetup keeps the current lives instead of refilling to
    /// MaxLives, and then sets it back to false. Continue, next-level and paid-replay paths set it
    /// so a one-life continue is not topped up.
    /// </summary>
    private bool continuation = false;

    /// <summary>
    /// While true, Update re-reads Crystalls and NoAds from prefs every frame, so purchases written
    /// by the billing code (for example EnableNoAds) show up while the store is open.
    /// </summary>
    private bool isPremiumStoreOpen = false;

    //score multiplier and enemy as well
    public ObscuredInt scoreMultiplier;
    private ObscuredInt crysMultiplier;
    /// <summary>
    /// Used as the enemy step frequency in SetupLevel. It starts at 1.1 and drops by 0.075 per
    /// completed cycle while above 0.8 (1.1, 1.025, 0.95, 0.875, about 0.8). SetupLevel and
    /// LoadGame clamp it to at least 0.8.
    /// </summary>
    public ObscuredFloat enemyMultiplier;
    private ObscuredFloat defaultEnemyMultiplier = 1.1f;
    private ObscuredInt defaultFreqEnemyMultiplier = 6;
    /// <summary>
    /// Both this and fromWhichFunction receive the fromWhich argument of ShowStetial. This one is
    /// read when the app returns from an Appodeal ad; fromWhichFunction is read by the Chartboost
    /// close handler and by LevelAfterAdsStart.
    /// </summary>
    private string stetialNextWindow = string.Empty;
    /// <summary>
    /// Base number of seconds for enemy delays in SetupLevel; the stored default is 6. OnEnable
    /// subtracts scoreMultiplier + 1 when the stored value equals that default, and clamps the
    /// result to at least 1.
    /// </summary>
    private ObscuredInt enemyFreqMultiplier;
    private bool autocache = true;
    private String currencyCode;
    private String appearCurrencyCode;
    /// <summary>
    /// stetialAdsCounter counts interstitials actually shown. stetialads below counts every
    /// ShowStetial call, and only multiples of 3 can show an ad.
    /// </summary>
    private int stetialAdsCounter = 0;
    private string adsNetwork;

    private string fromWhichFunction = string.Empty;

    //Цены покупок в премиум-магазине
    public Text Price1, Price2, Price3, PriceNoAds;
    public string price1string, price2string, price3string, priceNoAdsstring;
    public int price1int, price2int, price3int, priceNoAdsint;

    private int stetialads = 0;
    /// <summary>
    /// Alternates the interstitial network. When false the next ad goes through AppodealScript;
    /// when true it goes through Chartboost. Each successful show flips it.
    /// </summary>
    private bool stetialadsChanges = false;

    private int firstlaunchflag1;
    //Ads counter
    private int adsWatchedCounter;

    //GameAnalytics
    private int maxScore = 0;
    private int checkMaxScore = 0;
    private int allGamesCount = 0;
    private int crysOverAll = 0;
    private int noAdsCounter = 0;
    private int skilLevel, ScoreAnalytics;
    private string skillName;
    private string dateAndTimeVar;
    private string currentVersion = "0.5.5";
    /// <summary>
    /// The ForStats values use the form scoreMultiplier × 10 + level, so they keep increasing
    /// across cycles. Completing level 2 on multiplier 1 stores 12.
    /// </summary>
    public ObscuredInt MaxLevel = 0;
    public ObscuredInt MaxLevelForStats = 0;
    public ObscuredInt CurrentLevelForStats = 0;

    /// <summary>
    /// Set just before an ad is shown, so OnApplicationPause(false) on return to the app knows
    /// which follow-up flow to run. Each flag is cleared once that flow has run.
    /// </summary>
    private bool videoAdsStarted = false;
    private bool stetialAdsStarted = false;

    //Для сейвов/лоадов
    public string GameSave;
    public bool GameStartUp = false;
    public SavedGamesMan saveGamesManager;
    /// <summary>
    /// Static mirror of the last OnApplicationPause argument. SetupLevel skips the restart sound
    /// while it is true.
    /// </summary>
    public static bool gamePaused = false;
    /// <summary>
    /// Records that OnApplicationPause itself set timeScale to 0. On resume, time is restored to 1
    /// only in that case, so a game paused through the pause menu stays paused.
    /// </summary>
    private bool isGameReallyPaused = false;

    private bool PauseMenuOn = false;
    private Texture2D tex;
    private bool openInstance = false;

    public bool playerOnLift = false;

    //debug
    public GameObject DebugConsole;

    //secret settings
    private string buycrys300price;

    /// <summary>
    /// SetVolumeButtonsOnEnableFunct runs first but only starts a coroutine that waits for end of
    /// frame, so by the time it reads SoundOn and MusicOn the prefs loaded further down are in
    /// place. Every event added here is removed in OnDisable.
    /// </summary>
    void OnEnable() {
        GameStartUp = true;
        SetVolumeButtonsOnEnableFunct();
        //Billing event
        GameBillingManager.EnableNoA += DisableNoAds;

        //Listen to all impression-related events
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;

        // Set to 1 here; SetupLevelOnEnable (through Start and LevelEnabling) raises lives to
        // MaxLives shortly after.
        lives = 1;
        Application.targetFrameRate = 45;
        Time.timeScale = 1;
        // systemMemorySize is in megabytes. Devices under 1024 lose one quality level, devices
        // under 512 lose two, and both are capped at 30 fps instead of 45.
        if (SystemInfo.systemMemorySize < 1024) {
            //Слишком детально!
            QualitySettings.DecreaseLevel();
            if (SystemInfo.systemMemorySize < 512) {
                //Слишком детально!!
                QualitySettings.DecreaseLevel();
            }
            //Ниже 30 фпс не стоит
            Application.targetFrameRate = 30;
        }
        //Ёмкость пула твинов
        DOTween.SetTweensCapacity(300, 150);
        DOTween.defaultAutoKill = true;

        //Стата
        firstlaunchflag1 = ObscuredPrefs.GetInt("FirstLaunchFlag1", 0);
        adsWatchedCounter = ObscuredPrefs.GetInt("adsWatchedCounter", 0);
        //Максимальное количество жизней
        MaxLives = ObscuredPrefs.GetInt("MaxLives", 1);
        //Новички
        seekingtutorialcount = ObscuredPrefs.GetInt("seekingtutorialcount", 0);
        platformtutorialcount = ObscuredPrefs.GetInt("platformtutorialcount", 0);
        //Текущий уровень
        level = ObscuredPrefs.GetInt("level");
        //Скорость передвижения игрока
        PlayerStepFreq = ObscuredPrefs.GetFloat("PlayerStepFreq", 0.4f);
        //Прокачки
        stopTime = ObscuredPrefs.GetFloat("stopTime", 4.0f);
        DelayBetweenBonusWaves = ObscuredPrefs.GetFloat("DelayBetweenBonusWaves", 20f);
        //Мультипликаторы
        scoreMultiplier = ObscuredPrefs.GetInt("scoreMultiplier", 1);
        crysMultiplier = ObscuredPrefs.GetInt("crysMultiplier", 1);
        enemyMultiplier = ObscuredPrefs.GetFloat("enemyMultiplier", defaultEnemyMultiplier);
        enemyFreqMultiplier = ObscuredPrefs.GetInt("enemyFreqMultiplier", defaultFreqEnemyMultiplier);
        //Уровни прокачки
        BDRcurrentValue = ObscuredPrefs.GetInt("BDRcurrentValue", 0);
        BSTcurrentValue = ObscuredPrefs.GetInt("BSTcurrentValue", 1);
        PSpeedcurrentValue = ObscuredPrefs.GetInt("PSpeedcurrentValue", 1);
        MaxLivescurrentValue = ObscuredPrefs.GetInt("MaxLivescurrentValue", 1);
        //Кристаллы
        crystalls = ObscuredPrefs.GetInt("Crystalls", 25);
        //Sound and Music Volume Setup
        SoundOn = ObscuredPrefs.GetInt("SoundOn", 1);
        MusicOn = ObscuredPrefs.GetInt("MusicOn", 1);
        noads = ObscuredPrefs.GetInt("NoAds", 0);

        dateAndTimeVar = ObscuredPrefs.GetString("dateAndTimeVar", "-");

        // Only adjusted while the stored value still equals the default 6. With scoreMultiplier 1
        // it becomes 6 − 2 = 4; with scoreMultiplier 5 it would be 0, which the next check lifts
        // to 1.
        if (enemyFreqMultiplier == defaultFreqEnemyMultiplier) {
            enemyFreqMultiplier = enemyFreqMultiplier - (scoreMultiplier + 1);
        }

        if (enemyFreqMultiplier < 1) {
            enemyFreqMultiplier = 1;
        }

        // The session always starts at level 1 for stats, whatever level was saved.
        currentLevel = 1;
        CurrentLevelForStats = 1;
        UpdateLives();
        Playerscript.SetupPlayer();
        UpdateCrys();
        UpdateStore();

        Playerscript.jumpDownNotAllowed = true;
        Playerscript.jumpRightNotAllowed = true;
        Playerscript.jumpLeftNotAllowed = true;
        Playerscript.jumpUpNotAllowed = true;
        Camera.OnEnableCam();

        // Runs only on the first launch. The date is stored once as yyyy/MM/dd and sent later as
        // date_start in analytics.
        if (firstlaunchflag1 == 0) {
            dateAndTimeVar = System.DateTime.Now.ToString("yyyy/MM/dd");
            ObscuredPrefs.SetString("dateAndTimeVar", dateAndTimeVar);
            firstlaunchflag1 = firstlaunchflag1 + 1;
            ObscuredPrefs.SetInt("FirstLaunchFlag1", firstlaunchflag1);
        }

        maxScore = ObscuredPrefs.GetInt("maxScore", 0);
        MaxLevel = ObscuredPrefs.GetInt("MaxLevel", 0);
        MaxLevelForStats = ObscuredPrefs.GetInt("MaxLevelForStats", 0);
        allGamesCount = ObscuredPrefs.GetInt("allGamesCount", 0);
        crysOverAll = ObscuredPrefs.GetInt("crysOverAll", 0);

        // Same button swap as DisableNoAds and UpdatePrices, applied here for a purchase made in
        // an earlier session.
        if (noads == 1) {
            noadsbutton.SetActive(false);
            noadsbuttonMainMenu.SetActive(false);
            premShopMainMenuButton.SetActive(true);
        }

        // Compares against the cost fields as they currently are; UpdatePrices and the Buy methods
        // are what fill them.
        CheckMinPrice();
    }

    // Use this for initialization
    void Start () {
        // LevelEnabling waits 0.1 s and then stages the saved level behind the main menu without
        // starting play.
        StartCoroutine(LevelEnabling());
        AndroidGoogleAnalytics.Instance.StartTracking();
    }

    // Update is called once per frame
    void Update () {

        // On Android the back button arrives as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape)) {
           BackButtonPressed();
        }

        //Все кубики перекрашены - уровень пройден
        if (cubes == 0 && !FlagForDying1 && level != 0) {
            FlagForDying1 = true;
            SubmitAchieves();
            SubmitScore();
            if (currentLevel != 6) {
                SubmitAchieves();
                StopLevel();
                ScoreAnalytics = playerScore;
                if (ScoreAnalytics > maxScore) {
                    maxScore = ScoreAnalytics;
                }
                // maxScore is written back only when it beats the stored value, so a lower
                // in-memory value never overwrites prefs.
                checkMaxScore = ObscuredPrefs.GetInt("maxScore");
                if (maxScore > checkMaxScore) {
                    ObscuredPrefs.SetInt("maxScore", maxScore);
                }
                // Unlike CollectStats, which only raises MaxLevel, this branch sets it to the
                // level just completed. CurrentLevelForStats for multiplier 1 at level 3 is 13.
                MaxLevel = currentLevel;
                CurrentLevelForStats = scoreMultiplier * 10 + currentLevel;
                MaxLevelForStats = scoreMultiplier * 10 + MaxLevel;
                mLevel = MaxLevel;
                ObscuredPrefs.SetInt("MaxLevel", MaxLevel);
                ObscuredPrefs.SetInt("MaxLevelForStats", MaxLevelForStats);
                AnalyticsEventGameOver("level_first_time_completed");
                Event3Params("progress", "level_first_time_completed", MaxLevelForStats.ToString());
                Event3Params("progress", "level_first_time_completed_" + CurrentLevelForStats + "_score", ScoreAnalytics.ToString());
                Event3Params("progress", "level_first_time_completed_" + CurrentLevelForStats + "_crystals_collected", crysOverAll.ToString());
                currentLevel = currentLevel + 1;
                // NewSetupLevelFunction calls StopLevel again (unless the last menu was MainMenu),
                // resets timeScale and starts ButtonLevelSetup, which brings the new level up
                // after SetupLevel's 1.2 s wait.
                NewSetupLevelFunction(currentLevel);
            } else {
                //Последний уровень - игра пройдена, сложность растёт
                StopLevel();
                // Level 6 completed. The game is frozen, one game is counted in stats, and the
                // difficulty rises: multiplier 1 to 2, enemyMultiplier 1.1 to 1.025,
                // enemyFreqMultiplier 4 to 3. The values are saved, and the finish screen shows
                // the crystals earned in the run.
                PauseGame();
                CollectStats(false);
                AnalyticsEventGameOver("game_completed");
                CurrentLevelForStats = scoreMultiplier * 10 + currentLevel;
                Event3Params("game_completed", "level_current", CurrentLevelForStats.ToString());
                Event3Params("game_completed", "score_current", ScoreAnalytics.ToString());
                Event3Params("game_completed", "crystals_current", crysAdded.ToString());
                scoreMultiplier++;
                if (enemyMultiplier > 0.8f) {
                    enemyMultiplier = enemyMultiplier - 0.075f;
                }
                if (enemyFreqMultiplier > 1) {
                    enemyFreqMultiplier = enemyFreqMultiplier - 1;
                }
                ObscuredPrefs.SetInt("scoreMultiplier", scoreMultiplier);
                ObscuredPrefs.SetInt("crysMultiplier", crysMultiplier);
                ObscuredPrefs.SetFloat("enemyMultiplier", enemyMultiplier);
                ObscuredPrefs.SetInt("enemyFreqMultiplier", enemyFreqMultiplier);
                localiz.UpdateMultiplierText();
                FinishMenu.SetActive(true);
                continueBlockCounter = 0;
                if (crysAdded != 0) {
                    FinishMenuCrysAddedLabel.text = crysAdded.ToString();
                } else {
                    FinishMenuCrysAddedLabel.text = "0";
                }
                currentLevel = 1;
                CurrentLevelForStats = scoreMultiplier * 10 + currentLevel;
                // Banks the run's crystals into the saved total and clears crysAdded, so the
                // finish label set above is the only place the amount is still shown.
                crystalls = crystalls + crysAdded;
                crysAdded = 0;
                UpdateCrys();
                // At most one of these two achievements unlocks per completion, because the lift
                // check only runs when a life was lost.
                if (LifeAchieveCounter == 0) {
                    GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_NO_LIFE_LOST");
                } else if (LiftAchieveCounter == 0) {
                    GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_NO_LIFT");
                }
                // The cloud snapshot is written only while Google Play is connected.
                if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
                    SaveGame();
                }
            }
        }

        // FlagForDying keeps this from starting more than one GameOverFunction for the same death.
        if (lives == 0 && !FlagForDying) {
            StartCoroutine(GameOverFunction());
        }

        // Polls prefs so crystal and no-ads changes written outside this class appear while the
        // premium store is open.
        if (isPremiumStoreOpen) {
            crystalls = ObscuredPrefs.GetInt("Crystalls");
            UpdateCrys();
            noads = ObscuredPrefs.GetInt("NoAds", 0);
        }

        if (openInstance) {
            GooglePlayConnection.Instance.Connect();
            openInstance = false;
        }
	}

    /// <summary>
    /// Sets the _Color of shared materials, so every renderer using them changes at once. The
    /// arrays are indexed by level (0 to 6), while the top and bottom colors in SetupLevel use
    /// world.
    /// </summary>
    public void initCubeold() {
        top.SetColor("_Color", topside_color_array[level]);
        left_side.SetColor("_Color", leftside_color_array[level]);
        right_side.SetColor("_Color", rightside_color_array[level]);
        Change_color.SetColor("_Color", changecolor_color_array[level]);
        Change_color2.SetColor("_Color", changecolor2_color_array[level]);
    }

    /// <summary>
    /// Called per cube hit; finalcolor means the cube reached its target color and counts down.
    /// Trace: on the first hit the label turns on, on the second it is turned off because combo was
    /// still 1, and from the third hit it shows "x3", "x4" and so on, while the level label is
    /// hidden.
    /// </summary>
    public void NewUpdateScore(bool finalcolor) {
        if (!LevelLabelObject.activeSelf && combo > 1) {
            combotextobject.SetActive(true);
        } else {
            combotextobject.SetActive(false);
        }
        if (finalcolor) {
            CubesMinus();
        }
        combo = combo + 1;
        if (combotextfalse) {
            combotextobject.SetActive(true);
            combotextfalse = false;
        }
        if (combo >= 2 && combotextobject.activeSelf) {
            combotext.text = "x" + combo.ToString();
            ComboScript.PunchText(combo);
        }
        // Combo points come only from this call; UpdateScore skips its flat award while combo is
        // above 1.
        UpdateScoreDuringCombo();
        CubesLeftLabel.text = cubes.ToString();
    }

    /// <summary>
    /// Shows the final score, hides the combo label and re-arms combotextfalse, so the next hit
    /// turns the label on again.
    /// </summary>
    public void ComboBreak() {
        UpdateScoreText();
        combotextobject.SetActive(false);
        combotextfalse = true;
        combo = 0;
        combotext.text = string.Empty;
    }

    /// <summary>
    /// Adds one cube back to the remaining count, for a cube that left its final color.
    /// </summary>
    public void DecreaseScore() {
        cubes = cubes + 1;
        CubesLeftLabel.text = cubes.ToString();
    }

    //Function of level start, internal and used in other functions
    /// <summary>
    /// Function of level start, internal and used in other functions
    /// </summary>
    public void StartLevel() {
        // Only down and right jumps are allowed at the start. The path is put back at its start
        // position, because CollisionStopLevel and StopLevel change its state.
        GameIsOn = true;
        path.transform.position = new Vector3(18, 6.51f, 6);
        path.SetActive(true);
        path2.SetActive(true);
        path1sprite.SetActive(true);
        Playerscript.jumpDownNotAllowed = false;
        Playerscript.jumpRightNotAllowed = false;
        Playerscript.jumpLeftNotAllowed = true;
        Playerscript.jumpUpNotAllowed = true;

		// From here currentLevel mirrors the level that SetupLevel just configured; stats, score
		// awards and ReplayCost all read currentLevel.
		currentLevel = level;
        playerOnLift = false;
        UpdateLives();

        playerScoreAtStart = playerScore;
        GameInput.SetActive(true);

        // Level 0 is the tutorial: no enemies, platforms or bonus are launched here. CubesMinus
        // drives the tutorial's events instead as cubes are painted.
        if (currentLevel != 0){
            LevelLabelObject.SetActive(true);
            LevelLabel.PlayAnimation();
            //Запуск всенаправленных противников
            StartCoroutine(LaunchSimpleEnemies());
            //Запуск платформ
            StartCoroutine(LaunchPlatforms());
            //if have to launch seeking enemy, do it after SimpleEnemies appear
            if (!SeekingEnemyDisabled)
                StartCoroutine(LaunchEnemy());
            //Запуск бонуса
            if (!BonusDisabled && BDRcurrentValue >= 1)
                StartCoroutine(LaunchBonus());
        } else {
            TutorialMenu.SetActive(true);
        }
        //обучение
        if (level == 10 && platformtutorialcount == 0) {
            // Shows the platform warning once and freezes time. UIPopUpBewareSeekingPopupClose
            // sets timeScale back to 1.
            BewareSeekingPopupMenu.SetActive(true);
            PopupMenuSeekingPart.SetActive(false);
            PopupMenuPlatformPart.SetActive(true);
            platformtutorialcount += 1;
            ObscuredPrefs.SetInt("platformtutorialcount", platformtutorialcount);
            Time.timeScale = 0;
        }
        //обучение
        combo = 0;

        // The seeking-enemy warning is shown once, when level 2 is first played, after a 0.5 s
        // delay.
        if (level == 2 && seekingtutorialcount == 0) {
            StartCoroutine(BewareSeekingPopupMenuRoutine());
        }

        //Оповестить о запуске начала уровня
        CubeCtrl.RotateExampleCubeToDefaultFunction();

        // Collisions are enabled last; SetupLevel and StopLevel disable them.
        Playerscript.collid.enabled = true;
    }

    // Задания --------------------------------------------------------------------------------------------------------------------
    private IEnumerator BewareSeekingPopupMenuRoutine() {
        // Waits in scaled time, so a pause started within this half second delays the popup.
        yield return new WaitForSeconds(0.5f);
        BewareSeekingPopupMenu.SetActive(true);
        PopupMenuSeekingPart.SetActive(true);
        seekingtutorialcount += 1;
        ObscuredPrefs.SetInt("seekingtutorialcount", seekingtutorialcount);
        Time.timeScale = 0;
    }

    //GameOff and remove everything. Мин функция, т.к. все запускается в корутинах.
    /// <summary>
    /// Function to stop the level - internal and used in other elements
    /// </summary>
    public void StopLevel() {
        // Stopping order matters. GameIsOn is cleared first so launch coroutines that check it do
        // nothing. DOTween.KillAll ends every tween in the game, not only enemy ones. Each active
        // actor is then stopped, and the Invoke chains are cancelled by method name, so renaming
        // those methods would silently leave waves running. StopAllCoroutines also ends
        // BonusStopTimer, LaunchEnemyAgain and any other pending coroutine of this component.
        GameIsOn = false;
        DOTween.KillAll();
        if (Bonus.activeSelf) {
            Bonusscrpt.StopLevel();
        }
        if (ExtraLife.activeSelf) {
            ExtralifeScript.StopLevel2();
        }
        if (ExtraCrys.activeSelf) {
            ExtraCrysScript.StopLevel2();
        }
        if (simpleEnemy1.activeSelf) {
            simpleEnemyScript1.StopLevel();
        }
        if (simpleEnemy2.activeSelf) {
            simpleEnemyScript2.StopLevel();
        }
        if (simpleEnemy3.activeSelf) {
            simpleEnemyScript3.StopLevel();
        }
        if (SeekingEnemy.activeSelf) {
            seekEnemy.StopLevel();
        }
        if (CanvasCrysObject.activeSelf) {
            CanvasCrysObject.SetActive(false);
        }
        path.SetActive(false);
        path2.SetActive(false);
        path1sprite.SetActive(false);
        GameMenu.SetActive(false);
        CancelInvoke("LaunchSimpleEnemiesFunction");
        CancelInvoke("LaunchSeekingEnemyFunction");
        CancelInvoke("LaunchBonusFunction");
        CancelInvoke("LaunchExtraCrysFunction");
        StopAllCoroutines();
        LevelLabel.Reset();
        ComboBreak();
        DisablePlatforms();
        Playerscript.RestartLevel();
        ResetPlayerEvent();
        Playerscript.collid.enabled = false;
        CubeCtrl.RotateToDefaultFunction();
    }

    // Запрос статистики --------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Function to submit score to GPS - has to be connected
    /// </summary>
    private void SubmitScore() {
        // Submits the current run score under the leaderboard key. Callers here do this at level
        // completion and at game over.
        GooglePlayManager.instance.SubmitScoreById("LEADERBOARD_ID", playerScore);
    }

    private void SubmitAchieves() {
        // Level achievements exist for levels 1, 3, 5 and 6; the MAT events are sent for 1, 3 and
        // 5 only.
        if (currentLevel == 1) {
            GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_LEVEL_1");
            MATSDK.MATEvent matEvent = new MATSDK.MATEvent("level_first_time_completed_1");
            MATSDK.MATBinding.MeasureEvent(matEvent);
        }else if (currentLevel == 3) {
            GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_LEVEL_3");
            MATSDK.MATEvent matEvent = new MATSDK.MATEvent("level_first_time_completed_3");
            MATSDK.MATBinding.MeasureEvent(matEvent);
        } else if (currentLevel == 5) {
            GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_LEVEL_5");
            MATSDK.MATEvent matEvent = new MATSDK.MATEvent("level_first_time_completed_5");
            MATSDK.MATBinding.MeasureEvent(matEvent);
        } else if (currentLevel == 6) {
            GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_LEVEL_6");
        }
    }

    //Input - cancels the level end
    /// <summary>
    /// functions that invokes when player lands y collision w/somebody. one for left and rifht / up and down
    /// </summary>
    public void PlatformStopLevel() {
        // Called when a platform clears the field. Every active actor is stopped with the platform
        // variant of its stop method, and a new seeking enemy is scheduled after
        // DelayBetweenSeekingEnemyWaves. The player gets currentLevel × 50 × scoreMultiplier, so
        // level 3 on multiplier 2 pays 300.
        if (Bonus.activeSelf) {
            Bonusscrpt.StopLevel();
        }
        if (ExtraLife.activeSelf) {
            ExtralifeScript.StopLevel2();
        }
        if (ExtraCrys.activeSelf) {
            ExtraCrysScript.StopLevel2();
        }
        if (simpleEnemy1.activeSelf) {
            simpleEnemyScript1.StopLevelWitOrWithouthAnimation();
        }
        if (simpleEnemy2.activeSelf) {
            simpleEnemyScript2.StopLevelWitOrWithouthAnimation();
        }
        if (simpleEnemy3.activeSelf) {
            simpleEnemyScript3.StopLevelWitOrWithouthAnimation();
        }
        if (SeekingEnemy.activeSelf) {
            seekEnemy.PlatformStopLevelWithOrWhothoutAnimation();
            StartCoroutine(LaunchEnemyAgain());
        }
        playerScore += currentLevel * 50 * scoreMultiplier;
        UpdateScoreText();
    }
    
    //platform 2&3: look above
    /// <summary>
    /// platform 2&3: look above
    /// </summary>
    public void FallSeekingEnemy() {
        // Same award as PlatformStopLevel but touches only the seeking enemy, and counts a lift
        // use, which blocks the no-lift achievement at the end of level 6.
        if (SeekingEnemy.activeSelf) {
            seekEnemy.PlatformStopLevelWithOrWhothoutAnimation();
            StartCoroutine(LaunchEnemyAgain());
        }
        playerScore += currentLevel * 50 * scoreMultiplier;
        UpdateScoreText();
        LiftAchieveCounter++;
    }

    //Input - cancels the level end
    public void CollisionStopLevel() {
        // Handles the player being hit. The path is reset and LifeAchieveCounter is raised, which
        // blocks the no-life-lost achievement. Player reset subscribers run before the simple
        // enemies are destroyed, and the seeking enemy respawns after
        // DelayBetweenSeekingEnemyWaves. Lives are not changed here; DecreaseLife does that.
        path.transform.position = new Vector3(18, 6.51f, 6);
        path.SetActive(true);
        path2.SetActive(true);
        path1sprite.SetActive(true);
        LifeAchieveCounter++;
        ResetPlayerEvent();
        if (Bonus.activeSelf) {
            Bonusscrpt.StopLevel();
        }
        if (simpleEnemy1.activeSelf) {
            simpleEnemyScript1.StartDestroyEnemy1(true);
        }
        if (simpleEnemy2.activeSelf) {
           simpleEnemyScript2.StartDestroyEnemy2(true);
        }
        if (simpleEnemy3.activeSelf) {
            simpleEnemyScript3.StartDestroyEnemy3(true);
        }
        if (SeekingEnemy.activeSelf) {
            seekEnemy.StopLevel();
            StartCoroutine(LaunchEnemyAgain());
        }
    }

    /// <summary>
    /// Single function for level setup
    /// </summary>
    public void NewSetupLevelFunction(int lev) {        
        // Common entry for starting a level from menus and from Update. Time is forced back to 1
        // because SetupLevel waits 1.2 s in scaled time and would never finish while a popup had
        // frozen the game.
        if (combotextobject.activeSelf == true) {
            combotextobject.SetActive(false);
        }
        Time.timeScale = 1;
        if (!(FromWhichMenuToSelectLevel == "MainMenu")) {
            StopLevel();
        }

        CrysMenu.SetActive(false);
        GameMenu.SetActive(true);
        StartCoroutine(ButtonLevelSetup(lev));
    }

    /// <summary>
    /// Lives are refilled only when this is a fresh start and below MaxLives; continue paths keep
    /// what they set. StartLevel is called only after SetupLevel's coroutine has fully finished, so
    /// enemies never launch during the cube rotation.
    /// </summary>
    IEnumerator ButtonLevelSetup(int lev) {

        if (!continuation && lives < MaxLives) {
            lives = MaxLives;
            UpdateLives();
        }
        continuation = false;
        FlagForDying1 = false;

        yield return StartCoroutine(SetupLevel(lev, 0));
        StartLevel();
    }

    /// <summary>
    /// wrapper function for SetupLevel
    /// </summary>
    public void SetupLevelOnEnable(int lev){
        // Stages a level behind the main menu. SetupLevel runs with isOnEnable = 1, so the
        // level-end rotation is skipped and StartLevel is not called. Play begins later through
        // UIPlayButton. Lives are refilled at once rather than after the coroutine finishes.
        combo = 0;
        combotextobject.SetActive(false);
        StartCoroutine(SetupLevel(lev, 1));

        if (lives < MaxLives) {
            lives = MaxLives;
            UpdateLives();
        }
        FlagForDying1 = false;
    }

    /// <summary>
    /// внешний вид уровня и какие блоки будут задействованы, а какие нет
    /// </summary>
    /// <param name="lev"></param>
    /// <returns></returns>
    IEnumerator SetupLevel(int lev, int isOnEnable) {
        // Shared first half for every level: the freeze state and enemy colors are reset, all
        // jumps and collisions are blocked until the end of setup, the player step frequency is
        // reloaded from prefs so purchases take effect, and enemyMultiplier is clamped to 0.8.
        bonusstoptimeenabled = false;
        level = lev;
        Playerscript.collid.enabled = false;
        Playerscript.jumpDownNotAllowed = true;
        Playerscript.jumpRightNotAllowed = true;
        Playerscript.jumpLeftNotAllowed = true;
        Playerscript.jumpUpNotAllowed = true;
        FlagForDying = false;
        SimpleEnemyMaterial1.color = NormalColor;
        SimpleEnemyMaterial2.color = NormalLegColor;
        EnemyMaterial1.color = NormalSeekingColor;
        EnemyHandsMaterial1.color = NormalSeekingHandsColor;

        PlayerStepFreq = ObscuredPrefs.GetFloat("PlayerStepFreq", 0.4f);

        if (enemyMultiplier < 0.8f) {
            enemyMultiplier = 0.8f;
        }
        
        // Restores the edge tags on every setup, so each level starts with the same tags on all 15
        // blocks per side.
        for (int i = 0; i < PlatformBlocksRight.Length; i++) {
            PlatformBlocksRight[i].tag = "Right_edge";
            
        }
        for (int i = 0; i < PlatformBlocksLeft.Length; i++) {
            PlatformBlocksLeft[i].tag = "Left_edge";
           
        }
        
        // Tutorial: 28 cubes, fixed enemy step frequency 1.3, and only the fourth lift pair
        // enabled. CubesMinus later turns that pair on directly, because StartLevel launches
        // nothing for level 0.
        if (level == 0) {

            isTutorial = true;
            world = 1;
            levelDifficulty = 1;
            cubes = 28;
            Lifts1Disabled = true;
            Lifts2Disabled = true;
            Lifts3Disabled = true;
            SimpleEnemyStepFreq = 1.3f;
            SeekingEnemyStepFreq = 1.3f;
            BonusEnemyStepFreq = 1.3f;
            Lifts4Disabled = false;
            LeftButtonPlatformsDisabled = true;
            RightButtonPlatformsDisabled = true;
            DoubleSidedPiromid = false;
        } else if (level == 1) {

            // With enemyFreqMultiplier 4: first enemy after 3.6 s, 4.5 s between the three
            // enemies, 4 s before the next wave. At the floor of 1 these become 0.6, 1.5 and 1.
            DelayBeforeEnemy = enemyFreqMultiplier - 0.4f;
            DelayBeforeBonus = 7;
            DelayBeforeSeekingEnemy = 10;
            DelayBetweenEnemy = 0.5f + enemyFreqMultiplier;
            DelayBetweenEnemyWaves = enemyFreqMultiplier;
            DelayBetweenSeekingEnemyWaves = 8;

            isTutorial = false;
            world = 1;
            levelDifficulty = 1;
            cubes = 28;
            Lifts1Disabled = true;
            Lifts2Disabled = true;
            Lifts3Disabled = true;
            Lifts4Disabled = false;
            LeftButtonPlatformsDisabled = true;
            RightButtonPlatformsDisabled = true;
            DoubleSidedPiromid = false;
            SeekingEnemyDisabled = true;

            SimpleEnemyStepFreq = enemyMultiplier;
            SeekingEnemyStepFreq = enemyMultiplier;
            BonusEnemyStepFreq = enemyMultiplier;
        } else if (level == 2) {

            // Level 2 brings in the seeking enemy, the button platforms and the two-sided 56-cube
            // layout. From scoreMultiplier 6 onward the fourth lift pair is removed.
            DelayBeforeEnemy = 1 + enemyFreqMultiplier;
            DelayBeforeBonus = 9;
            DelayBeforeSeekingEnemy = enemyFreqMultiplier;
            DelayBetweenEnemy = enemyFreqMultiplier;
            DelayBetweenEnemyWaves = 0.5f + enemyFreqMultiplier;
            DelayBetweenSeekingEnemyWaves = 6 + enemyFreqMultiplier;

            isTutorial = false;
            world = 2;
            levelDifficulty = 1;
            cubes = 56;
            Lifts1Disabled = true;
            Lifts2Disabled = true;
            Lifts3Disabled = true;
            Lifts4Disabled = false;
            LeftButtonPlatformsDisabled = false;
            RightButtonPlatformsDisabled = true;
            DoubleSidedPiromid = true;
            SeekingEnemyDisabled = false;

            SimpleEnemyStepFreq = enemyMultiplier;
            SeekingEnemyStepFreq = enemyMultiplier;
            BonusEnemyStepFreq = enemyMultiplier;
            if (scoreMultiplier > 5) {
                Lifts4Disabled = true;
            }
        } else if (level == 3) {

            // Level 3 adds the third lift pair. From scoreMultiplier 6 its levelDifficulty becomes
            // 3.
            DelayBeforeEnemy = 3;
            DelayBeforeBonus = 6;
            DelayBeforeSeekingEnemy = 2 + enemyFreqMultiplier;
            DelayBetweenEnemy = 0.5f + enemyFreqMultiplier;
            DelayBetweenEnemyWaves = 0.5f + enemyFreqMultiplier;
            DelayBetweenSeekingEnemyWaves = enemyFreqMultiplier + 6;

            isTutorial = false;
            world = 3;
            levelDifficulty = 2;
            cubes = 28;
            Lifts1Disabled = true;
            Lifts2Disabled = true;
            Lifts3Disabled = false;
            Lifts4Disabled = false;
            LeftButtonPlatformsDisabled = true;
            RightButtonPlatformsDisabled = true;
            DoubleSidedPiromid = false;
            SeekingEnemyDisabled = false;

            SimpleEnemyStepFreq = enemyMultiplier;
            SeekingEnemyStepFreq = enemyMultiplier;
            BonusEnemyStepFreq = enemyMultiplier;
            if (scoreMultiplier > 5) {
                levelDifficulty = 3;
            }
        } else if (level == 4) {

            // Level 4 is the 84-cube layout with both button platforms. Step frequencies sit below
            // enemyMultiplier: with 0.8, simple enemies and the bonus get 0.7 and the seeking
            // enemy 0.75. From scoreMultiplier 6 the third lift pair is removed.
            DelayBeforeEnemy = enemyFreqMultiplier;
            DelayBeforeBonus = 9;
            DelayBeforeSeekingEnemy = 2;
            DelayBetweenEnemy = 0.5f + enemyFreqMultiplier;
            DelayBetweenEnemyWaves = 0.5f + enemyFreqMultiplier;
            DelayBetweenSeekingEnemyWaves = enemyFreqMultiplier + 6;

            isTutorial = false;
            world = 4;
            levelDifficulty = 1;
            cubes = 84;
            Lifts1Disabled = true;
            Lifts2Disabled = true;
            Lifts3Disabled = false;
            Lifts4Disabled = false;
            LeftButtonPlatformsDisabled = false;
            RightButtonPlatformsDisabled = false;
            DoubleSidedPiromid = false;
            SeekingEnemyDisabled = false;

            SimpleEnemyStepFreq = enemyMultiplier - 0.1f;
            SeekingEnemyStepFreq = enemyMultiplier - 0.05f;
            BonusEnemyStepFreq = enemyMultiplier - 0.1f;
            if (scoreMultiplier > 5) {
                Lifts3Disabled = true;
            }
        } else if (level == 5) {

            // Level 5 enables the second, third and fourth lift pairs plus the left button
            // platforms on a two-sided 56-cube layout.
            DelayBeforeEnemy = 3;
            DelayBeforeBonus = 6;
            DelayBeforeSeekingEnemy = 2 + enemyFreqMultiplier;
            DelayBetweenEnemy = 0.5f + enemyFreqMultiplier;
            DelayBetweenEnemyWaves = 0.5f + enemyFreqMultiplier;
            DelayBetweenSeekingEnemyWaves = enemyFreqMultiplier + 6;

            isTutorial = false;
            world = 5;
            levelDifficulty = 2;
            cubes = 56;
            Lifts1Disabled = true;
            Lifts2Disabled = false;
            Lifts3Disabled = false;
            Lifts4Disabled = false;
            LeftButtonPlatformsDisabled = false;
            RightButtonPlatformsDisabled = true;
            DoubleSidedPiromid = true;
            SeekingEnemyDisabled = false;

            SimpleEnemyStepFreq = enemyMultiplier - 0.1f;
            SeekingEnemyStepFreq = enemyMultiplier - 0.05f;
            BonusEnemyStepFreq = enemyMultiplier - 0.1f;
            if (scoreMultiplier > 5) {
                Lifts3Disabled = true;
            }
        } else if (level == 6) {

            // Level 6 enables all four lift pairs. From scoreMultiplier 6 it becomes a 54-cube
            // two-sided layout with left button platforms added.
            DelayBeforeEnemy = 3;
            DelayBeforeBonus = 6;
            DelayBeforeSeekingEnemy = 2 +  enemyFreqMultiplier;
            DelayBetweenEnemy = 0.5f + enemyFreqMultiplier;
            DelayBetweenEnemyWaves = 0.5f + enemyFreqMultiplier;
            DelayBetweenSeekingEnemyWaves = enemyFreqMultiplier + 6;

            isTutorial = false;
            world = 6;
            cubes = 28;
            levelDifficulty = 3;
            Lifts1Disabled = false;
            Lifts2Disabled = false;
            Lifts3Disabled = false;
            Lifts4Disabled = false;
            LeftButtonPlatformsDisabled = true;
            RightButtonPlatformsDisabled = true;
            DoubleSidedPiromid = false;
            SeekingEnemyDisabled = false;

            SimpleEnemyStepFreq = enemyMultiplier - 0.1f;
            SeekingEnemyStepFreq = enemyMultiplier - 0.05f;
            BonusEnemyStepFreq = enemyMultiplier - 0.1f;
            if (scoreMultiplier > 5) {
                cubes = 54;
                LeftButtonPlatformsDisabled = false;
                DoubleSidedPiromid = true;
            }
        }
        // Shared second half: cube colors by level, gradient colors by world, localized level
        // labels, and the cube count saved to prefs before the rotation starts.
        initCubeold();
        LevelNameGOMenu.text = localiz.LevelText + world.ToString();
        LevelNameGOMenuContinueBlock.text = localiz.continueFromText + world.ToString();
        LevelNameFinishMenu.text = localiz.FinishMenuCongrats.ToString();
        LevelNameGameMenu.text = localiz.LevelText + world.ToString();
        LevelNamePauseMenu.text = localiz.LevelText + world.ToString();
        CubesLeftLabel.text = cubes.ToString();
        TopColor = TopColor_array[world];
        BottomColor = BottomColor_array[world];
        Playerscript.SetupPlayer();
        Gradient.ChangeColor();
        //colors end
        ObscuredPrefs.SetInt("Cubes", cubes);

        // 0 means a change from play or menus, so the cube plays its level-end rotation; the
        // startup path only fires RotationEvent.
        if (isOnEnable == 0) {
            CubeCtrl.RotateLevelEndFunction();
        }
        CubeCtrl.RotationEvent();
        if (!gamePaused) {
            LevelRestart.Play();
        }

        // Waits for the rotation in scaled time. Jumps are re-enabled only afterwards, and only
        // down and right, as in StartLevel.
        yield return new WaitForSeconds(1.2f);
        Playerscript.jumpDownNotAllowed = false;
        Playerscript.jumpRightNotAllowed = false;
        Playerscript.jumpLeftNotAllowed = true;
        Playerscript.jumpUpNotAllowed = true;
        UpdateLives();

        // GameStartUp, set in OnEnable, is cleared once the first setup has finished.
        if (GameStartUp) {
            GameStartUp = false;
        }
    }

    /// <summary>
    /// Reconfigures the field without starting play and without touching lives or continuation.
    /// </summary>
    public void ChangeLevel(int lev) {
        StartCoroutine(SetupLevel(lev, 0));
    }

    /// <summary>
    /// Запуск простых противников волнами
    /// </summary>
    /// <returns></returns>
    private IEnumerator LaunchSimpleEnemies() {

        // One wave: wait DelayBeforeEnemy (twice as long if the player is on a lift), enable the
        // three simple enemies DelayBetweenEnemy apart, then use Invoke to schedule the next wave
        // after DelayBetweenEnemyWaves. With 3.6 / 4.5 / 4 the enemies appear at 3.6, 8.1 and 12.6
        // s, and the next wave starts at 16.6 s. An enemy still active from the last wave is not
        // restarted, since SetActive(true) on an active object does not run its OnEnable again.
        if (GameIsOn) {
            yield return new WaitForSeconds(DelayBeforeEnemy);
            if (!playerOnLift) {
                simpleEnemy1.SetActive(true);
            } else {
                yield return new WaitForSeconds(DelayBeforeEnemy);
                simpleEnemy1.SetActive(true);
            }
            yield return new WaitForSeconds(DelayBetweenEnemy);
            simpleEnemy2.SetActive(true);
            yield return new WaitForSeconds(DelayBetweenEnemy);
            simpleEnemy3.SetActive(true);
            Invoke("LaunchSimpleEnemiesFunction", DelayBetweenEnemyWaves);
        }
    }

    /// <summary>
    /// Запуск охотника
    /// </summary>
    /// <returns></returns>
    private IEnumerator LaunchEnemy() {

        // One spawn only; later spawns come from LaunchEnemyAgain after each removal.
        if (GameIsOn) {
            yield return new WaitForSeconds(DelayBeforeSeekingEnemy);
            SeekingEnemy.SetActive(true);
        }
    }

    /// <summary>
    /// Запуск охотника еще раз, после того, как он был уничтожен
    /// </summary>
    /// <returns></returns>
    private IEnumerator LaunchEnemyAgain() {
        // Does not check GameIsOn. StopLevel cancels a pending respawn through StopAllCoroutines.
        // A player on a lift doubles the wait.
        yield return new WaitForSeconds(DelayBetweenSeekingEnemyWaves);
        if (!playerOnLift) {
            SeekingEnemy.SetActive(true);
        } else {
            yield return new WaitForSeconds(DelayBetweenSeekingEnemyWaves);
            SeekingEnemy.SetActive(true);
        }
    }

    /// <summary>
    /// Запуск бонуса
    /// </summary>
    /// <returns></returns>
    private IEnumerator LaunchBonus() {

        // Re-reads the wave delay from prefs on every cycle, so a BDR purchase made mid-game
        // shortens the next interval. Each purchase takes 1 s off the default 20.
        if (GameIsOn) {
            yield return new WaitForSeconds(DelayBeforeBonus);
            Bonus.SetActive(true);
            DelayBetweenBonusWaves = ObscuredPrefs.GetFloat("DelayBetweenBonusWaves", 20f);
            Invoke("LaunchBonusFunction", DelayBetweenBonusWaves);
        }
    }

    /// <summary>
    /// One-off spawn that is not chained; it runs only when LaunchExtraLifeFunction is called.
    /// </summary>
    private IEnumerator LaunchExtraLife() {
        if (GameIsOn) {
            yield return new WaitForSeconds(DelayBeforeExtraLifes);
            ExtraLife.SetActive(true);
        }
    }

    /// <summary>
    /// Запуск экстра кристалла
    /// </summary>
    /// <returns></returns>
    private IEnumerator LaunchExtraCrys() {
        // Started by CubesMinus at every nonzero multiple of 7 remaining cubes. The canvas object
        // shows the extra crystal label, and StopLevel hides it.
        if (GameIsOn) {
            yield return new WaitForSeconds(DelayBeforeExtraCrys);
            ExtraCrys.SetActive(true);
            CanvasCrysObject.SetActive(true);
        }
    }

    /// <summary>
    /// Запуск движущихся платформ
    /// </summary>
    /// <returns></returns>
    IEnumerator LaunchPlatforms() {
        // Runs half a second after StartLevel and enables only the pairs whose flags SetupLevel
        // cleared.
        yield return new WaitForSeconds(0.5f);
        if (Lifts1Disabled == false) {
            LeftLiftPlatform1.SetActive(true);
            RightLiftPlatform1.SetActive(true);
        }
        if (Lifts2Disabled == false) {
            LeftLiftPlatform2.SetActive(true);
            RightLiftPlatform2.SetActive(true);
        }
        if (LeftButtonPlatformsDisabled == false) {
            RightButtonPlatform.SetActive(true);
        }
        if (RightButtonPlatformsDisabled == false) {
            LeftButtonPlatform.SetActive(true);
        }
        if (Lifts3Disabled == false) {
            LeftLiftPlatform3.SetActive(true);
            RightLiftPlatform3.SetActive(true);
        }
        if (Lifts4Disabled == false) {
            LeftLiftPlatform4.SetActive(true);
            RightLiftPlatform4.SetActive(true);
        }
    }

    /// <summary>
    /// Отключение потолочных платформ
    /// </summary>
    void DisablePlatforms() {
        // All ten platform scripts are stopped whether or not they were enabled for this level.
        ScriptLeftButtonPlatform.StopLevel();
        ScriptRightButtonPlatform.StopLevel();
        LeftPlatform1.StopLevel();
        LeftPlatform2.StopLevel();
        LeftPlatform3.StopLevel();
        LeftPlatform4.StopLevel();
        RightPlatform1.StopLevel();
        RightPlatform2.StopLevel();
        RightPlatform3.StopLevel();
        RightPlatform4.StopLevel();
    }

    //Вспомогательные функции для работы Invoke
    /// <summary>
    /// just to have methods, where we have to invoke functions with invoke method
    /// </summary>
    private void LaunchSimpleEnemiesFunction() {
        // Invoke can only call a method by name with no arguments, so these wrappers restart the
        // coroutines for the wave chains and for external callers.
        StartCoroutine(LaunchSimpleEnemies());
    }

    public void LaunchSeekingEnemyFunction() {
        StartCoroutine(LaunchEnemy());
    }

    private void LaunchBonusFunction() {
        StartCoroutine(LaunchBonus());
    }

    public void LaunchExtraLifeFunction() {
        StartCoroutine(LaunchExtraLife());
    }

    private void LaunchExtraCrysFunction() {
        StartCoroutine(LaunchExtraCrys());
    }

    //Stop enemy and just show up the icon, disable enemy movement
    /// <summary>
    /// stop enemy and show the animation
    /// </summary>
    public void StopAllEnemies() {
        // Stopping bonus. stopTime is reloaded so BST purchases apply. Freeze colors go onto the
        // shared enemy materials, so every enemy using them turns that color. The pickup pays
        // currentLevel × 50 × scoreMultiplier, and only enemies not yet destroyed are stopped.
        stopTime = ObscuredPrefs.GetFloat("stopTime", 4.0f);
        SimpleEnemyMaterial1.color = FreezeColor;
        SimpleEnemyMaterial2.color = FreezeColor;
        EnemyMaterial1.color = FreezeColor;
        EnemyHandsMaterial1.color = FreezeColor;
        playerScore += currentLevel * 50 * scoreMultiplier;
        UpdateScoreText();
        StartCoroutine(BonusStopTimer(stopTime));
        if (!seekEnemy.enemydestroyed) {
            seekEnemy.StopEnemy();
        }
        if (!simpleEnemyScript1.enemy1destroyed) {
            simpleEnemyScript1.StopEnemy1();
        }
        if (!simpleEnemyScript2.enemy2destroyed) {
            simpleEnemyScript2.StopEnemy2();
        }
        if (!simpleEnemyScript3.enemy3destroyed) {
            simpleEnemyScript3.StopEnemy3();
        }
    }

    //Таймер отключения стоп-часов
    IEnumerator BonusStopTimer(float intstoptime) {
        // While the flag is set, ResumeGame leaves enemies stopped. After stopTime the colors are
        // restored, and after another 0.2 s enemies that are neither destroyed nor falling move
        // again, so a 4 s freeze lasts 4.2 s in total. Scaled time is used, so pausing stretches
        // the freeze.
        bonusstoptimeenabled = true;
        yield return new WaitForSeconds(intstoptime);
        bonusstoptimeenabled = false;
        SimpleEnemyMaterial1.color = NormalColor;
        SimpleEnemyMaterial2.color = NormalLegColor;
        EnemyMaterial1.color = NormalSeekingColor;
        EnemyHandsMaterial1.color = NormalSeekingHandsColor;
        yield return new WaitForSeconds(0.2f);
        if (SeekingEnemy.activeSelf && !seekEnemy.enemyfalling)
            seekEnemy.ChasePlayer();
        if (!simpleEnemyScript1.enemy1destroyed && !simpleEnemyScript1.enemy1falling)
            simpleEnemyScript1.Movement();
        if (!simpleEnemyScript2.enemy2destroyed && !simpleEnemyScript2.enemy2falling)
            simpleEnemyScript2.Movement();
        if (!simpleEnemyScript3.enemy3destroyed && !simpleEnemyScript3.enemy3falling)
            simpleEnemyScript3.Movement();
    }

    // Работа с врагами -------------------------------------------------------------------------
    /// <summary>
    /// Падение преследователя с платформы
    /// </summary>
    public void FallSeekingEnemy1() {
        // Same award and lift count as FallSeekingEnemy, but uses the enemy's
        // PlatformStopLevel(false) stop.
        if (SeekingEnemy.activeSelf) {
            seekEnemy.PlatformStopLevel(false);
            StartCoroutine(LaunchEnemyAgain());
        }
        playerScore += currentLevel * 50 * scoreMultiplier;
        UpdateScoreText();
        LiftAchieveCounter++;
    }

    //Пауза врагов
    /// <summary>
    /// Пауза всех активных врагов и бонуса
    /// </summary>
    public void PauseEnemy() {
        // Enemies already destroyed are skipped, while the bonus is always told to pause.
        if (!simpleEnemyScript1.enemy1destroyed) {
            simpleEnemyScript1.PauseEnemy();
        }
        if (!simpleEnemyScript2.enemy2destroyed) {
            simpleEnemyScript2.PauseEnemy();
        }
        if (!simpleEnemyScript3.enemy3destroyed) {
            simpleEnemyScript3.PauseEnemy();
        }
        if (!seekEnemy.enemydestroyed) {
            seekEnemy.PauseEnemy();
        }
        Bonusscrpt.PauseEnemy();
    }

    /// <summary>
    /// Отнять одну жизнь
    /// </summary>
    public void DecreaseLife() {
        // Reaching 0 is picked up by Update on the next frame, which then starts GameOverFunction.
        lives--;
        UpdateLives();
    }

    /// <summary>
    /// Пауза игры
    /// </summary>
    public void PauseGame() {
        // A zero timeScale also stops WaitForSeconds coroutines and pending Invoke calls, so wave
        // timers resume where they left off.
        Time.timeScale = 0;
        PauseEnemy();
    }

    public void ResumeGame() {
        Time.timeScale = 1;
        // During a freeze bonus nothing is restarted here; BonusStopTimer restarts the enemies
        // when the freeze ends. Only active objects are resumed.
        if (!bonusstoptimeenabled) {
            if (simpleEnemy1.activeSelf) {
                simpleEnemyScript1.StartEnemyAfterPause();
            }
            if (simpleEnemy2.activeSelf) {
                simpleEnemyScript2.StartEnemyAfterPause();
            }
            if (simpleEnemy3.activeSelf) {
                simpleEnemyScript3.StartEnemyAfterPause();
            }
            if (SeekingEnemy.activeSelf) {
                seekEnemy.StartEnemyAfterPause();
            }
            if (Bonus.activeSelf) {
                Bonusscrpt.StartEnemyAfterPause();
            }
        }
    }

    /// <summary>
    /// менюхи. 
    /// </summary>
    public void UIMainMenuOn() {
        // Shows the main menu and refreshes the affordable-upgrade badge, since the crystal count
        // may have changed.
        Camera.SetupCamSeqOff();
        MainMenu.SetActive(true);
        CheckMinPrice();
        GameMenu.SetActive(false);
        ExampleCube.SetActive(false);
    }
    //main menu off
    public void UIMainMenuOff() {
        // Copies currentLevel back into level so the camera sequence and a later UIPlayButton use
        // the level being played, then shows the main menu the same way UIMainMenuOn does.
        level = currentLevel;
        Camera.SetupCamSeqOn(level);
        MainMenu.SetActive(true);
        CheckMinPrice();
        GameMenu.SetActive(false);
        ExampleCube.SetActive(false);
    }
    //button Play taps
    public void UIPlayButton() {
        // Starts the staged level directly with StartLevel. continuation stays true until the next
        // ButtonLevelSetup reads it, so the following NewSetupLevelFunction will not refill lives.
        // The tutorial hides the score and pause button.
        CrysMenu.SetActive(false);
        continuation = true;
        Camera.SetupCamSeqOn(level);
        MainMenu.SetActive(false);
        Playerscript.jumpDownNotAllowed = false;
        Playerscript.jumpRightNotAllowed = false;
        GameMenu.SetActive(true);
        StartLevel();
        Playerscript.MainMenu = false;
        tutorialSubHeader.text = Localize.TutorialText0;
        if (level == 0) {
            ScoreLabel.SetActive(false);
            PauseMenuButton.SetActive(false);
        } else {
            ScoreLabel.SetActive(true);
            PauseMenuButton.SetActive(true);
        }
    }
    //доп. к кнопкам
    public void UIShopMenuOpen(string stringForShop) {
        // Prices, crystals and maxed-out labels are refreshed before the shop opens. The caller
        // string picks which menu to hide and is kept for UIShopMenuClose; unknown strings just
        // open the shop on top.
        UpdatePrices();
        UpdateCrys();
        UpdateStore();

        FromWhichMenuToShop = stringForShop;
        if (FromWhichMenuToShop == "MainMenu") {
            MainMenu.SetActive(false);
        } else if (FromWhichMenuToShop == "PauseMenu") {
            PauseMenu.SetActive(false);
        } else if (FromWhichMenuToShop == "FinishMenu") {
            FinishMenu.SetActive(false);
        }

        ShopMenu.SetActive(true);
    }
    //доп. к кнопкам
    public void UIShopMenuClose() {
        // Reopens whichever menu the shop was opened from and writes a cloud snapshot. Unlike the
        // game-over path, this save is not gated on connection state.
        if (FromWhichMenuToShop == "MainMenu") {
            MainMenu.SetActive(true);
            CheckMinPrice();
        } else if (FromWhichMenuToShop == "PauseMenu") {
            PauseMenu.SetActive(true);
        } else if (FromWhichMenuToShop == "FinishMenu") {
            FinishMenu.SetActive(true);
        }
        ShopMenu.SetActive(false);
        SaveGame();
    }

    //доп. к кнопкам
    public void UIPauseCloseButton() {
        // Undoes UIGamemenuPauseButton: unmutes audio, hides the crystal bar and resumes enemies
        // unless a freeze bonus is running.
        PauseMenu.SetActive(false);
        AudioListener.pause = false;
        CrysMenu.SetActive(false);
        GameMenu.SetActive(true);
        ResumeGame();
    }

    //пауза
    public void UIGamemenuPauseButton() {
        // Audio is muted through AudioListener, and PauseGame zeroes timeScale and pauses enemies.
        AudioListener.pause = true;
        CrysMenu.SetActive(true);
        GameMenu.SetActive(false);
        PauseMenu.SetActive(true);

        PauseGame();
    }

    //finish, next level
    public void UIFinishNextLevel() {
        // continuation keeps the current lives on the next level.
        continuation = true;
        FinishMenu.SetActive(false);
        CrysMenu.SetActive(false);
        currentLevel = currentLevel + 1;
        NewSetupLevelFunction(currentLevel);
    }
    //finish, current level
    public void UIFinishCurrentLevel() {
        // Retries currentLevel from the game-over screen with continuation set, so lives are not
        // refilled here.
        continuation = true;
        GameOverMenu.SetActive(false);
        CrysMenu.SetActive(false);
        NewSetupLevelFunction(currentLevel);
    }
    //restart level - by restart button
    public void UIFinishRestartButton() {
        // Full restart of currentLevel: score to 0 and lives set to MaxLives before setup.
        playerScore = 0;
        lives = MaxLives;
        UpdateLives();
        FinishMenu.SetActive(false);
        CrysMenu.SetActive(false);
        NewSetupLevelFunction(currentLevel);
    }
    //replay button on Finish/Pause screen
    public void UIReplayFinishButton(string stringForReplay) {

        // Both callers restart from level 1 with score 0. The pause path first rolls the score
        // back and unmutes audio, and records its origin so NewSetupLevelFunction still calls
        // StopLevel. ScoreAnalytics keeps the score from before the reset.
        if (stringForReplay == "FinishMenu") {
            FromWhichMenuToSelectLevel = stringForReplay;
            UpdateLives();
            FinishMenu.SetActive(false);
        } else if (stringForReplay == "PauseMenu") {
            FromWhichMenuToSelectLevel = stringForReplay;
            continuation = true;
            lives = MaxLives;
            ScoreAnalytics = playerScore;
            playerScore = playerScoreAtStart;
            UpdateScoreText();
            UpdateLives();
            PauseMenu.SetActive(false);
            AudioListener.pause = false;
        }
        NewSetupLevelFunction(1);
        ScoreAnalytics = playerScore;
        playerScore = 0;
        UpdateScoreText();
        UpdateCrys();
    }
    //Replay button on Back To MM
    /// <summary>
    /// Кнопка для реплея
    /// </summary>
    public void UIReplayFinishButtonFromAds() {
        // Follow-up after an interstitial, or when none was shown. The run's crystals are
        // discarded here because GameOverFunction has already banked them, and play restarts at
        // level 1 with full lives and score 0.
        StartCoroutine(OnAppPauseRoutine());
        crysAdded = 0;
        continueBlockCounter = 0;
        lives = MaxLives;
        UpdateLives();
        GameOverMenu.SetActive(false);
        CrysMenu.SetActive(false);
        NewSetupLevelFunction(1);
        ScoreAnalytics = playerScore;
        playerScore = 0;
        UpdateScoreText();
        UpdateCrys();
    }

    //Open premium shop
    /// <summary>
    /// Открытие премиум-магазина с разных точек
    /// premium store (from shop, gameover, main menu)
    /// </summary>
    public void UIOpenPremiumStore(string fromWhere) {
        // Price strings come from GetPrices. The entry point decides which screen to hide and what
        // UIClosePremiumStore restores; from game over and the main menu, ShopMenu is made active
        // so the store has its parent visible.
        Price1.text = price1string;
        Price2.text = price2string;
        Price3.text = price3string;
        PriceNoAds.text = priceNoAdsstring;
        PremiumStore.SetActive(true);
        isPremiumStoreOpen = true;
        if (fromWhere == "Shop") {
            PremiumStoreFromGameOver = false;
            PremiumStoreFromMainMenu = false;
            NotEnoughPopUpMenu.SetActive(false);
            RegularStore.SetActive(false);
        } else if (fromWhere == "GameOver") {
            PremiumStoreFromGameOver = true;
            PremiumStoreFromMainMenu = false;
            ShopMenu.SetActive(true);
            MainPopUp.SetActive(false);
        } else if (fromWhere == "MainMenu") {
            PremiumStoreFromGameOver = false;
            PremiumStoreFromMainMenu = true;
            ShopMenu.SetActive(true);
            MainMenu.SetActive(false);
        }
    }

    //Close premium shop
    /// <summary>
    /// закрытие премиум-магазина
    /// </summary>
    public void UIClosePremiumStore() {
        // The three entry combinations map to: back to the regular shop, close the shop over game
        // over, or back to the main menu.
        isPremiumStoreOpen = false;
        PremiumStore.SetActive(false);
        if (!PremiumStoreFromGameOver && !PremiumStoreFromMainMenu){
            RegularStore.SetActive(true);
        } else if (PremiumStoreFromGameOver && !PremiumStoreFromMainMenu) {
            ShopMenu.SetActive(false);
        } else if (!PremiumStoreFromGameOver && PremiumStoreFromMainMenu) {
            MainMenu.SetActive(true);
            CheckMinPrice();
            ShopMenu.SetActive(false);
        }
    }

    //Not enough currency pop up
    /// <summary>
    /// Срабатывает, если нет валюты
    /// </summary>
    public void UIClosePopUp() {
        NotEnoughPopUpMenu.SetActive(false);
    }

    //Not enough currency pop up main menu
    /// <summary>
    /// Срабатывает, если нет валюты, но в mainmenu, а не en shop
    /// </summary>
    public void UIMainClosePopUp() {
        MainPopUp.SetActive(false);
    }

    /// <summary>
    /// попап для анлока уровня
    /// </summary>
    public void UIPopUpTaskMenuPopUpOpen() {
        PopUpTaskMenu.SetActive(true);
    }

    public void UIPopUpTaskMenuPopUpClose() {
        PopUpTaskMenu.SetActive(false);
    }

    public void UIPopUpBewareSeekingPopupClose() {
        BewareSeekingPopupMenu.SetActive(false);
        // Restores time frozen by either warning popup.
        Time.timeScale = 1;
    }

    /// <summary>
    /// функция, которая обновляет цены в магазине
    /// </summary>
    private void UpdatePrices() {
        //Player benefits cost calculation
        noads = ObscuredPrefs.GetInt("NoAds", 0);
        BDRcost = BDRcurrentValue * 20 + 20;
        //Player safe guard
        if (BDRcost == 0) {
            BDRcost = 20;
        }
        BDRPriceText.text = BDRcost.ToString();
        BSTcost = BSTcurrentValue * 30;
        BSTPriceText.text = BSTcost.ToString();
        PSpeedcost = PSpeedcurrentValue * 40;
        PSpeedPriceText.text = PSpeedcost.ToString();
        MaxLivescost = MaxLivescurrentValue * 50;
        MaxLivesPriceText.text = MaxLivescost.ToString();

        if (noads == 1) {
            noadsbutton.SetActive(false);
            noadsbuttonMainMenu.SetActive(false);
            premShopMainMenuButton.SetActive(true);
        }

    }
    /// <summary>
    /// чекер цены, если игроку хватает и нет, то высвечивается попап
    /// </summary>
    public void CheckMinPrice() {
        // Strictly greater: with 20 crystals and a cheapest price of 20 the badge stays hidden.
        int minPrice = Mathf.Min(BDRcost, BSTcost, PSpeedcost, MaxLivescost);
        if (crystalls > minPrice) {
            EnoughMoneyForNewItem.SetActive(true);
        } else {
            EnoughMoneyForNewItem.SetActive(false);
        }
    }

    /// <summary>
    /// функция, которая обновляет кристалы
    /// </summary>
    public void UpdateCrys() {
        //Crys update function
        ObscuredPrefs.SetInt("Crystalls", crystalls);
        CrysMenuCrysLabel.text = crystalls.ToString();

    }

    //Покупки улучшений за кристаллы
    /// <summary>
    /// купить баффы и проверить на макс значения
    /// </summary>
    public void BuyBDrate() {
        // Example with 25 crystals and BDR 0: 20 is spent, the value becomes 1, the bonus wave
        // delay drops by 1 s, pip 1 lights up and the next price becomes 40. At value 10 the
        // button is replaced by the max label. skillName and skilLevel are set before
        // AnalyticsEventPurchase because it reads them.
        if (crystalls >= BDRcost) {
            crystalls = crystalls - BDRcost;
            DelayBetweenBonusWaves -= 1.0f;
            BDRcurrentValue++;
            skilLevel = BDRcurrentValue;
            skillName = "Bonus Drop Rate";
            AnalyticsEventPurchase("spend_crystals_upgrade");
            BDRskill_array[BDRcurrentValue].SetActive(true);
            ObscuredPrefs.SetInt("BDRcurrentValue", BDRcurrentValue);
            ObscuredPrefs.SetFloat("DelayBetweenBonusWaves", DelayBetweenBonusWaves);
            UpdateCrys();
            BDRcost = BDRcurrentValue * 20 + 20;
            BDRPriceText.text = BDRcost.ToString();
            if (BDRcurrentValue == 10) {
                BDRUpgradeButton.SetActive(false);
                BDRMaxLabel.SetActive(true);
            }
            CheckBuyAchievements();
        } else{
            //not enough crystals
            NotEnoughPopUpMenu.SetActive(true);
        }
    }

    public void BuyBST() {
        // Each purchase adds 1 s to the freeze. At BST 1 the price is 30, after which stopTime
        // becomes 5 and the next price 60.
        if (crystalls >= BSTcost) {
            crystalls = crystalls - BSTcost;
            stopTime += 1.0f;
            BSTcurrentValue++;
            skilLevel = BSTcurrentValue;
            skillName = "Bonus Stop Time";
            AnalyticsEventPurchase("spend_crystals_upgrade");
            BSTskill_array[BSTcurrentValue].SetActive(true);
            ObscuredPrefs.SetInt("BSTcurrentValue", BSTcurrentValue);
            ObscuredPrefs.SetFloat("stopTime", stopTime);
            UpdateCrys();
            BSTcost = BSTcurrentValue * 30;
            BSTPriceText.text = BSTcost.ToString();
            if (BSTcurrentValue == 10) {
                BSTUpgradeButton.SetActive(false);
                BSTMaxLabel.SetActive(true);
            }
            CheckBuyAchievements();
        } else {
            //not enough crystals
            NotEnoughPopUpMenu.SetActive(true);
        }
    }

    public void BuyPspeed() {
        // Each purchase lowers PlayerStepFreq by 0.01, and SetupPlayer is called so the change
        // applies at once. LoadGame rebuilds the same value as 0.41 − 0.01 × value, so value 2
        // gives 0.39.
        if (crystalls >= PSpeedcost) {
            crystalls = crystalls - PSpeedcost;
            PlayerStepFreq = PlayerStepFreq - 0.01f;
            PSpeedcurrentValue++;
            skilLevel = PSpeedcurrentValue;
            skillName = "Player Speed";
            AnalyticsEventPurchase("spend_crystals_upgrade");
            PSpeedSkill_array[PSpeedcurrentValue].SetActive(true);
            ObscuredPrefs.SetInt("PSpeedcurrentValue", PSpeedcurrentValue);
            Playerscript.SetupPlayer();
            ObscuredPrefs.SetFloat("PlayerStepFreq", PlayerStepFreq);
            UpdateCrys();
            PSpeedcost = PSpeedcurrentValue * 40;
            PSpeedPriceText.text = PSpeedcost.ToString();
            if (PSpeedcurrentValue == 10) {
                PSpeedUpgradeButton.SetActive(false);
                PSpeedMaxLabel.SetActive(true);
            }
            CheckBuyAchievements();
        } else {
            //not enough crystals
            NotEnoughPopUpMenu.SetActive(true);
        }
    }

    public void BuyMaxLives() {
        // Raises MaxLives by one and refills lives to the new maximum. LoadGame later sets
        // MaxLives equal to the skill value, which matches since both start at 1.
        if (crystalls >= MaxLivescost) {
            crystalls = crystalls - MaxLivescost;
            MaxLivescurrentValue++;
            skilLevel = MaxLivescurrentValue;
            skillName = "Max Lives";
            AnalyticsEventPurchase("spend_crystals_upgrade");
            AnalyticsEvent("Something");
            MaxLivesSkill_array[MaxLivescurrentValue].SetActive(true);
            ObscuredPrefs.SetInt("MaxLivescurrentValue", MaxLivescurrentValue);
            MaxLives = MaxLives + 1;
            lives = MaxLives;
            UpdateCrys();
            UpdateLives();
            MaxLivescost = MaxLivescurrentValue * 50;
            MaxLivesPriceText.text = MaxLivescost.ToString();
            if (MaxLivescurrentValue == 10) {
                MaxLivesUpgradeButton.SetActive(false);
                MaxLivesMaxLabel.SetActive(true);
            }
            CheckBuyAchievements();
        } else {
            //not enough crystals
            NotEnoughPopUpMenu.SetActive(true);
        }
    }

    private void CheckBuyAchievements() {

        // The tier-3 achievement is unlocked once, guarded by a counter in plain PlayerPrefs. The
        // max-tier unlock is sent on every call while all four skills are at 10.
        PurchaseAchieveCounter = PlayerPrefs.GetInt("PurchaseAchieveCounter", 0);
        if (MaxLivescurrentValue >= 3 && PSpeedcurrentValue >= 3 && BDRcurrentValue >= 3 && BSTcurrentValue >= 3 && PurchaseAchieveCounter == 0) {
            GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_UPGRADES_3");
            PurchaseAchieveCounter++;
            PlayerPrefs.SetInt("PurchaseAchieveCounter", PurchaseAchieveCounter);
        }
        if (MaxLivescurrentValue == 10 && PSpeedcurrentValue == 10 && BDRcurrentValue == 10 && BSTcurrentValue == 10) {
            GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_UPGRADES_MAX");
        }

    }

    public void SwitchMusic(float MusicVolume) {
        // -80 is the mute value for the exposed mixer parameter; any other value counts as on.
        // Both button sets and the saved flag follow the choice.
        AudioMixer.SetFloat("MusicVolume", MusicVolume);
        if (MusicVolume == -80) {
            MusicOffButton.SetActive(true);
            MusicOnButton.SetActive(false);
            MMMusicOffButton.SetActive(true);
            MMMusicOnButton.SetActive(false);
            MusicOn = 0;
            ObscuredPrefs.SetInt("MusicOn", MusicOn);
        } else {
            MusicOnButton.SetActive(true);
            MusicOffButton.SetActive(false);
            MMMusicOffButton.SetActive(false);
            MMMusicOnButton.SetActive(true);
            MusicOn = 1;
            ObscuredPrefs.SetInt("MusicOn", MusicOn);
        }
    }

    public void SwitchSfx(float SfxVolume) {
        AudioMixer.SetFloat("SfxVolume", SfxVolume);
        if (SfxVolume == -80) {
            SoundOffButton.SetActive(true);
            SoundOnButton.SetActive(false);
            MMSoundOffButton.SetActive(true);
            MMSoundOnButton.SetActive(false);
            SoundOn = 0;
            ObscuredPrefs.SetInt("SoundOn", SoundOn);
        } else {
            SoundOnButton.SetActive(true);
            SoundOffButton.SetActive(false);
            MMSoundOnButton.SetActive(true);
            MMSoundOffButton.SetActive(false);
            SoundOn = 1;
            ObscuredPrefs.SetInt("SoundOn", SoundOn);
        }
    }

    private void SetVolumeButtonsOnEnableFunct() {
        StartCoroutine(SetVolumeButtonsOnEnable());
    }

    private IEnumerator SetVolumeButtonsOnEnable() {
        // Waits one frame so OnEnable has already loaded SoundOn and MusicOn from prefs. The
        // stored flag is turned back into mixer values: on → 1, off → -80.
        yield return new WaitForEndOfFrame();
        if (SoundOn == 1)
            SwitchSfx(1);
        else
            SwitchSfx(-80);
        if (MusicOn == 1)
            SwitchMusic(1);
        else
            SwitchMusic(-80);
    }

    //некоторые кнопки в премиум-магазине
    /// <summary>
    /// выплата по нажатию кнопок в премиум-магазине
    /// </summary>
    public void BuyCrist(int amount) {
        // Adds the amount to the saved total at once; no run-based banking is involved.
        crystalls = crystalls + amount;
        UpdateCrys();
    }

    public void AddExtraLife() {
        // Adds a life without capping at MaxLives.
        lives = lives + 1;
        UpdateLives();
    }

    public void AddExtraCrys() {
        // The pickup gives level × 5 crystals to the run total (level 4 gives +20) plus the usual
        // level × 50 × multiplier score. UpdateCrys here only re-saves the unchanged banked total.
        playerScore += currentLevel * 50 * scoreMultiplier;
        UpdateScoreText();
        int crysPlus = level * 5;
        crysAdded = crysAdded + crysPlus;
        ExtraCrysText.text = "+ " + crysPlus;
        ExtraCrysLabelObject.SetActive(true);
        UpdateCrys();
    }

    public void ExtraCrysSetActive() {
        ExtraCrysLabelObject.SetActive(true);
    }

    /// <summary>
    /// форматирование очков с пробелами между разрядами
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public static string SpaceFormat(int n) {
        // Numbers below 10000 are returned as is. Larger ones get spaces between thousands, using
        // a cloned invariant format: 1234567 becomes "1 234 567".
        if (n < 10000) {
            return n.ToString();
        }
        NumberFormatInfo fmt = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        fmt.NumberGroupSeparator = " ";
        string res = n.ToString("#,#", fmt);
        return string.IsNullOrEmpty(res) ? "0" : res;
    }
    /// <summary>
    /// функция апдейтит количество жизней и сохраняет
    /// </summary>
    private void UpdateLives() {
        // The displayed lives are updated, but only MaxLives is saved, so current lives are not
        // restored from prefs.
        GameMenulivesLabel.text = lives.ToString();
        //Сохраняем максимальное количество жизней на диск
        ObscuredPrefs.SetInt("MaxLives", MaxLives);
    }
    //простой вариант, который обновляет счет без комбо
    /// <summary>
    /// апдейтим счет
    /// </summary>
    public void UpdateScore() {
        // The flat award of level × scoreMultiplier applies only outside a combo, because combo
        // hits are scored in UpdateScoreDuringCombo.
        if (combo <= 1)
            playerScore += level * scoreMultiplier;

        ObscuredPrefs.SetInt("PlayerScore", playerScore);
        playerScoreLabel.text = SpaceFormat(playerScore);
        playerScoreLabelGameOver.text = SpaceFormat(playerScore);
        playerScoreLabelFinish.text = SpaceFormat(playerScore);
    }
    //простой вариант, который обновляет счет для бонусов
    /// <summary>
    /// апдейтим счет и кубики на экранах для бонусов
    /// </summary>
    public void UpdateScoreBonus() {
        // Bonus-driven paint always takes a cube and pays the flat award, whatever the combo
        // state.
        CubesMinus();
        CubesLeftLabel.text = cubes.ToString();
        playerScore += level * scoreMultiplier;
        ObscuredPrefs.SetInt("PlayerScore", playerScore);
        playerScoreLabel.text = SpaceFormat(playerScore);
        playerScoreLabelGameOver.text = SpaceFormat(playerScore);
        playerScoreLabelFinish.text = SpaceFormat(playerScore);
    }

    private void CubesMinus() {
        // In levels, reaching 21, 14 or 7 remaining cubes on a 28-cube level launches an extra
        // crystal; reaching 0 does not. In the tutorial, fixed counts move the script forward, and
        // each fires once as the count passes it.
        cubes = cubes - 1;
        
        if (level != 0) {
            if (cubes % 7 == 0 && cubes != 0) {
                LaunchExtraCrysFunction();
            }
        } else {
            if (cubes == 25) {
                tutorialSubHeader.text = Localize.TutorialText6;
            } else if (cubes == 23) {
                tutorialSubHeader.text = Localize.TutorialText1;
            } else if (cubes == 15) {
                //first simple enemy
                DelayBeforeEnemy = 0;
                DelayBetweenEnemy = 3;
                StartCoroutine(LaunchSimpleEnemies());
                tutorialSubHeader.text = Localize.TutorialText4;
            }else if(cubes == 10){
                // The tutorial lifts are enabled here directly, since StartLevel never calls
                // LaunchPlatforms for level 0.
                LeftLiftPlatform4.SetActive(true);
                RightLiftPlatform4.SetActive(true);
                tutorialSubHeader.text = Localize.TutorialText8;
            } else if(cubes == 0) {
                // The tutorial never ends through Update's cube check, which skips level 0. Input
                // is disabled and time frozen until UITutorialFinish is pressed.
                tutorialSubHeader.text = Localize.TutorialText9;
                tutorialFinishButton.SetActive(true);
                GameInput.SetActive(false);
                Time.timeScale = 0;
            }
        }
    }

    public void UpdateScoreText() {
        ObscuredPrefs.SetInt("PlayerScore", playerScore);
        playerScoreLabel.text = SpaceFormat(playerScore);
        playerScoreLabelGameOver.text = SpaceFormat(playerScore);
        playerScoreLabelFinish.text = SpaceFormat(playerScore);
    }
    //плюсуем очки за комбо
    /// <summary>
    /// плюсуем очки за комбо
    /// </summary>
    public void UpdateScoreDuringCombo() {
        // comboScore = level × combo × scoreMultiplier, and the award is comboScore² / 5 in
        // integer division. Level 2, combo 3, multiplier 1 gives 6, so 36 / 5 = 7 points; a combo
        // of 1 on level 1 gives 0. Achievements fire on exactly 10 and 20.
        int comboScore = level * combo * scoreMultiplier;
        playerScore = playerScore + (comboScore * comboScore) / 5;
        ObscuredPrefs.SetInt("PlayerScore", playerScore);
        playerScoreLabel.text = SpaceFormat(playerScore);
        playerScoreLabelGameOver.text = SpaceFormat(playerScore);
        playerScoreLabelFinish.text = SpaceFormat(playerScore);
        if (combo == 10) {
            GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_COMBO_10");
        } else if (combo == 20) {
            GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_COMBO_20");
        }
    }
    //skip tut - функция которая выключает текст туториалов и запуск первого уровня
    /// <summary>
    /// скипинг туториала
    /// </summary>
    public void UISkipTutorial() {
        // Saving level 1 means the next launch stages level 1 instead of the tutorial.
        ObscuredPrefs.SetInt("level", 1);
        TutorialMenu.SetActive(false);
        lives = MaxLives;
        ScoreLabel.SetActive(true);
        PauseMenuButton.SetActive(true);
        NewSetupLevelFunction(1);
    }

    //Конец туториала, с попапом о награде за туториал
    public void UITutorialFinish() {
        // The reward popup stays on top of the new level. UIRewardTutorialPopUpMenu grants the
        // reward when it is closed.
        TutorialMenu.SetActive(false);
        RewardTutorialPopUpMenu.SetActive(true);
        GooglePlayManager.instance.UnlockAchievementById("ACHIEVEMENT_ID_TUTORIAL");
        NewSetupLevelFunction(1);
        ObscuredPrefs.SetInt("level", 1);
        Time.timeScale = 1;
        ScoreLabel.SetActive(true);
        PauseMenuButton.SetActive(true);
    }

    public void ShareScreehshot() {
        PostWithAuthCheck();
    }

    ///GameOver
    /// <summary>
    /// Гайм овер. Срабатывает, если переменную lives отнять до 0, например.
    /// </summary>
    /// <returns></returns>
    public IEnumerator GameOverFunction() {
        // Waits until the end of the frame before anything else, then freezes the game, sets
        // FlagForDying, banks the run crystals and prepares the continue options. The
        // rewarded-video button appears only when a rewarded video is loaded, and the paid-replay
        // button moves aside to make room. ReplayCost is currentLevel × 5, so level 4 costs 20.
        // crysAdded stays set so the screen and analytics can show it, and the continue paths
        // clear it.
        yield return new WaitForEndOfFrame();
        if (continueBlockCounter == 0) {
            ContinueBlock.SetActive(true);
            continueBlockCounter++;
        } else {
            ContinueBlock.SetActive(false);
            continueBlockCounter = 0;
        }
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) {
            RewardedVideoButton.SetActive(true);
            PayForReplayButton.transform.localPosition = new Vector3(-101.6f, -102, 0);
        } else {
            RewardedVideoButton.SetActive(false);
            PayForReplayButton.transform.localPosition = new Vector3(0, -102, 0);
        }
        PauseGame();
        FlagForDying = true;
        crystalls = crystalls + crysAdded;
        //turn gameOver On
        continuation = true;

        ReplayCost = currentLevel * 5;
        ReplayCostCrysLabel.text = ReplayCost.ToString();

        UpdateCrys();
		// Counts the game and adds the run crystals to the lifetime total before the events below
		// read those values.
		CollectStats(false);

        if (crysAdded != 0) {
            RewardedVideoCrysLabel.text = crysAdded.ToString();
        } else {
            RewardedVideoCrysLabel.text = "0";
        }

        CurrentLevelForStats = scoreMultiplier * 10 + currentLevel;
        AnalyticsEventGameOver("game_completed");
        Event3Params("game_completed", "level_current", CurrentLevelForStats.ToString());
        Event3Params("game_completed", "score_current", ScoreAnalytics.ToString());
        Event3Params("game_completed", "crystals_current", crysAdded.ToString());

        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            SaveGame();
            SubmitScore();
        }

        TurnOnGameOver();
    }

    private void PostScreen() {
        SA_Singleton<SPFacebook>.Instance.PostImage("https://link.example/share", tex);
    }

    private void PostWithAuthCheck() {
        // Builds the share post from the localized texts, with the current score formatted by
        // SpaceFormat.
        SA_Singleton<SPFacebook>.Instance.PostWithAuthCheck(
            string.Empty, 
            "https://play.google.com/store/apps/details?id=com.talrinix.game.free.tringle",
            localiz.ShareHeaderText,
            localiz.ShareCaptionText,
            localiz.ShareBodyText + SpaceFormat(playerScore) + localiz.ShareBodyText2,
            "https://images.example/share.png",
            string.Empty,
            string.Empty,
            string.Empty);
    }

    //turn ON game over window
    private void TurnOnGameOver() {
        GameOverMenu.SetActive(true);
        GameMenu.SetActive(false);
        CrysMenu.SetActive(true);
    }

    //Asking For Replay For Rewarded Ads
    public void UIWatchForReplay() {
        // GameIsOn is cleared so no launch coroutine continues during the video. videoAdsStarted
        // makes OnApplicationPause(false) run ResumeAfterVideoFunction when the app comes back.
        GameIsOn = false;
        videoAdsStarted = true;
        AppodealScript.ShowVideo();
    }

    //Ads
    public void onVideoCompleted() {
        if (!gamePaused) {
        }
    }

    /// <summary>
    /// Ads
    /// </summary>
    public void ResumeAfterVideoFunction() {
        // Continue after a rewarded video: one life, with continuation set so ButtonLevelSetup
        // does not refill it. The same level is retried, and the score is rolled back to its value
        // when the level started. ScoreAnalytics keeps the pre-rollback score, and crysAdded is
        // cleared last so the analytics call still reports it.
        StartCoroutine(OnAppPauseRoutine());
        adsWatchedCounter++;
        ObscuredPrefs.SetInt("adsWatchedCounter", adsWatchedCounter);

        lives = 1;
        continuation = true;
        UpdateLives();
        GameOverMenu.SetActive(false);
        CrysMenu.SetActive(false);
        NewSetupLevelFunction(currentLevel);

        CurrentLevelForStats = scoreMultiplier * 10 + currentLevel;
        ScoreAnalytics = playerScore;
        playerScore = playerScoreAtStart;

        UpdateScoreText();
        UpdateCrys();

        AnalyticsEventGameOver("ads_video_reborn");
        Event3Params("ads", "video_reborn", CurrentLevelForStats.ToString());

        crysAdded = 0;
    }

    /// <summary>
    /// Общая функция, собирающая данные для метрик и завершения уровня
    /// </summary>
    /// <param name="notDead"></param>
    private void CollectStats(bool notDead) {
        // maxScore and MaxLevel only ever rise here. When notDead is false, a game is counted and
        // the run crystals are added to the lifetime total; every call here passes false.
        ScoreAnalytics = playerScore;
        if (ScoreAnalytics > maxScore) {
            maxScore = ScoreAnalytics;
            checkMaxScore = ObscuredPrefs.GetInt("maxScore");
            if (maxScore > checkMaxScore) {
                ObscuredPrefs.SetInt("maxScore", maxScore);
            }
        }
        if (currentLevel > MaxLevel) {
            MaxLevel = currentLevel;
            mLevel = MaxLevel;
            MaxLevelForStats = scoreMultiplier * 10 + MaxLevel;
            ObscuredPrefs.SetInt("MaxLevelForStats", MaxLevelForStats);
            ObscuredPrefs.SetInt("MaxLevel", MaxLevel);
        }
        if (!notDead) {
            allGamesCount++;
            ObscuredPrefs.SetInt("allGamesCount", allGamesCount);
            crysOverAll = crysOverAll + crysAdded;
            ObscuredPrefs.SetInt("crysOverAll", crysOverAll);
        }
    }

    /// <summary>
    /// Функция для аналитики, где подаётся событие с общими параметрами; дублируется для фейсбука
    /// </summary>
    /// <param name="eventName"></param>
    public void AnalyticsEvent(string eventName) {
        // The same parameter set goes to Unity Analytics and to FB.AppEvents.LogEvent.
        revenue = GameBillingManager.revenue;
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters["level"] = MaxLevelForStats;
        eventParameters["score"] = maxScore;
        eventParameters["games"] = allGamesCount;
        eventParameters["lives"] = MaxLives;
        eventParameters["crystals_collected"] = crysOverAll;
        eventParameters["revenue"] = revenue;
        eventParameters["ads"] = adsWatchedCounter;
        eventParameters["date_start"] = dateAndTimeVar;
        eventParameters["version_start"] = currentVersion;
        eventParameters["crystals"] = crystalls;
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
        FB.AppEvents.LogEvent(eventName, null, eventParameters);
    }

    /// <summary>
    /// Аналитика покупки улучшений за кристаллы
    /// </summary>
    /// <param name="eventName"></param>
    public void AnalyticsEventPurchase(string eventName) {
        // Depends on skillName and skilLevel having just been set by the Buy method that calls it.
        // The FB dictionary also carries version_start and crystals, which the Unity Analytics
        // dictionary leaves out.
        revenue = GameBillingManager.revenue;


        Dictionary<string, object> eventParameters1 = new Dictionary<string, object>();
        eventParameters1["upgrade_type"] = skillName;
        eventParameters1["upgrade_tier"] = skilLevel;
        eventParameters1["level"] = MaxLevelForStats;
        eventParameters1["score"] = maxScore;
        eventParameters1["games"] = allGamesCount;
        eventParameters1["lives"] = MaxLives;
        eventParameters1["crystals_collected"] = crysOverAll;
        eventParameters1["revenue"] = revenue;
        eventParameters1["ads"] = adsWatchedCounter;
        eventParameters1["date_start"] = dateAndTimeVar;
        eventParameters1["version_start"] = currentVersion;
        eventParameters1["crystals"] = crystalls;

        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters["upgrade_type"] = skillName;
        eventParameters["upgrade_tier"] = skilLevel;
        eventParameters["score"] = maxScore;
        eventParameters["level"] = MaxLevelForStats;
        eventParameters["games"] = allGamesCount;
        eventParameters["lives"] = MaxLives;
        eventParameters["crystals_collected"] = crysOverAll;
        eventParameters["revenue"] = revenue;
        eventParameters["ads"] = adsWatchedCounter;
        eventParameters["date_start"] = dateAndTimeVar;
        FB.AppEvents.LogEvent(eventName, null, eventParameters1);
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
        Event3Params("purchase", "spend_crystals_upgrade", skillName + "_" + skilLevel);
    }

    /// <summary>
    /// Аналитика внутриигровых покупок за реальные деньги
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="current_revenue"></param>
    public void AnalyticsEventIAP(string eventName, float current_revenue, string sku, string orderId, string originalJson, string signature) {
        // For four currency codes, revenue is divided by a fixed constant, and the purchase amount
        // is divided by the same constant and then multiplied by 0.7; for EUR, 2.2 becomes 2.2 /
        // 1.1 × 0.7 = 1.4. Other currencies pass through unchanged. revenueFullPrice keeps the
        // original amount for the MAT, FB purchase, Google Analytics and GameAnalytics calls.
        revenue = GameBillingManager.revenue;
        float revenueFullPrice = current_revenue;

        if (GameBillingManager.currencyCode == "RUB") {
            revenue = revenue / 62;
            current_revenue = current_revenue / 62 * 0.7f;
        } else if (GameBillingManager.currencyCode == "UAH") {
            revenue = revenue / 23;
            current_revenue = current_revenue / 23 * 0.7f;
        } else if (GameBillingManager.currencyCode == "KZT") {
            revenue = revenue / 281;
            current_revenue = current_revenue / 281 * 0.7f;
        } else if (GameBillingManager.currencyCode == "EUR") {
            revenue = revenue / 1.1f;
            current_revenue = current_revenue / 1.1f * 0.7f;
        }

        Dictionary<string, object> eventParameters1 = new Dictionary<string, object>();
        eventParameters1["revenue_current"] = current_revenue;
        eventParameters1["level"] = MaxLevelForStats;
        eventParameters1["score"] = maxScore;
        eventParameters1["games"] = allGamesCount;
        eventParameters1["lives"] = MaxLives;
        eventParameters1["crystals_collected"] = crysOverAll;
        eventParameters1["revenue"] = revenue;
        eventParameters1["ads"] = adsWatchedCounter;
        eventParameters1["date_start"] = dateAndTimeVar;
        eventParameters1["version_start"] = currentVersion;
        eventParameters1["crystals"] = crystalls;

        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters["revenue_current"] = current_revenue;
        eventParameters["score"] = maxScore;
        eventParameters["level"] = MaxLevelForStats;
        eventParameters["games"] = allGamesCount;
        eventParameters["lives"] = MaxLives;
        eventParameters["crystals_collected"] = crysOverAll;
        eventParameters["revenue"] = revenue;
        eventParameters["ads"] = adsWatchedCounter;
        eventParameters["date_start"] = dateAndTimeVar;
        eventParameters["version_start"] = currentVersion;

        MATSDK.MATEvent matEvent = new MATSDK.MATEvent("purchase");
        matEvent.revenue = revenueFullPrice;
        matEvent.currencyCode = GameBillingManager.currencyCode;
        matEvent.eventItems = new MATSDK.MATItem[] { new MATSDK.MATItem(sku) };


        MATSDK.MATBinding.MeasureEvent(matEvent);
        
        FB.AppEvents.LogEvent(eventName, null, eventParameters1);
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
        Event3Params("purchase", "spend_crystals_upgrade", skillName + "_" + skilLevel);

        Dictionary<string, object> purchaseParameters = new Dictionary<string, object>();
        purchaseParameters.Add("fb_content_id", sku);
        FB.AppEvents.LogPurchase(revenueFullPrice, GameBillingManager.currencyCode, purchaseParameters);

        AndroidGoogleAnalytics.Instance.CreateTransaction(orderId, "In-app Store", revenueFullPrice, 0f, 0f, GameBillingManager.currencyCode);
        AndroidGoogleAnalytics.Instance.CreateItem(orderId, eventName, sku, "Standard", revenueFullPrice, 1, GameBillingManager.currencyCode);

        GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay(GameBillingManager.currencyCode, (int)revenueFullPrice, sku, sku, "Standard", originalJson, signature);
    }

    /// <summary>
    /// Аналитика окончания игры или уровня
    /// </summary>
    /// <param name="eventName"></param>
    public void AnalyticsEventGameOver(string eventName) {
        // CurrentLevelForStats is recomputed here, but score_current comes from ScoreAnalytics, so
        // callers set it (directly or through CollectStats) before calling.
        revenue = GameBillingManager.revenue;

        CurrentLevelForStats = scoreMultiplier * 10 + currentLevel;

        Dictionary<string, object> eventParameters1 = new Dictionary<string, object>();
        eventParameters1["level_current"] = CurrentLevelForStats;
        eventParameters1["score_current"] = ScoreAnalytics;
        eventParameters1["crystals_current"] = crysAdded;
        eventParameters1["level"] = MaxLevelForStats;
        eventParameters1["score"] = maxScore;
        eventParameters1["games"] = allGamesCount;
        eventParameters1["lives"] = MaxLives;
        eventParameters1["crystals_collected"] = crysOverAll;
        eventParameters1["revenue"] = revenue;
        eventParameters1["ads"] = adsWatchedCounter;
        eventParameters1["date_start"] = dateAndTimeVar;
        eventParameters1["version_start"] = currentVersion;
        eventParameters1["crystals"] = crystalls;

        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters["level_current"] = CurrentLevelForStats;
        eventParameters["score_current"] = ScoreAnalytics;
        eventParameters["crystals_current"] = crysAdded;
        eventParameters["level"] = MaxLevelForStats;
        eventParameters["score"] = maxScore;
        eventParameters["games"] = allGamesCount;
        eventParameters["lives"] = MaxLives;
        eventParameters["crystals_collected"] = crysOverAll;
        eventParameters["revenue"] = revenue;
        eventParameters["ads"] = adsWatchedCounter;
        FB.AppEvents.LogEvent(eventName, null, eventParameters1);
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
    }

    /// <summary>
    /// Отправка события категория:действие:метка в GameAnalytics и Google Analytics
    /// </summary>
    public static void Event3Params(string category, string action, string label) {
        // Sends category:action:label as one colon-joined design event and the same three parts to
        // Google Analytics.
        if (label == "OnProcessingPurchasedProduct") {
            label = mLevel.ToString();
        }
        GameAnalytics.NewDesignEvent(category + ":" + action + ":" + label);
        AndroidGoogleAnalytics.Instance.SendEvent(category, action, label);
    }

    /// <summary>
    /// показать достижения при нажатии на кнопку в главном меню
    /// </summary>
    public void ShowAchievements() {
        // When not connected, the sign-in flow is started instead, and the achievements UI is not
        // opened afterwards.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            GooglePlayManager.instance.ShowAchievementsUI();
            Event3Params("other", "open_achievements", "1");
            AnalyticsEvent("open_achievements");
        } else {
            ConnectToGoogleFunctionAtStart();
        }
    }


    /// <summary>
    ///  показать лидеборд при нажатии на кнопку в главном меню
    /// </summary>
    public void ShowLeaderboard() {
        // Same connection rule as ShowAchievements, for the leaderboard.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            string leaderboardId = "LEADERBOARD_ID";
            GooglePlayManager.instance.ShowLeaderBoardById(leaderboardId);
            Event3Params("other", "open_leaderboard", "1");
            AnalyticsEvent("open_leaderboard");
        } else {
            ConnectToGoogleFunctionAtStart();
        }
    }

    /// <summary>
    /// Открыть страницу игры в соц сетях
    /// </summary>
    public void OpenFacebook() {
        // Opens the game's social page and logs the visit in both analytics systems.
        Application.OpenURL("https://www.facebook.com/examplegame");
        AnalyticsEvent("open_like");
        Event3Params("other", "open_like", "1");
    }

    /// <summary>
    /// Открыть страницу игры в магазине для оценки
    /// </summary>
    public void RateApp() {
        // Opens the store page through the market scheme and logs the visit.
        Application.OpenURL("market://details?id=com.talrinix.game.free.tringle");
        AnalyticsEvent("open_rate");
        Event3Params("other", "open_rate", "1");
    }

    /// <summary>
    /// Закрыть окно с наградой
    /// </summary>
    public void UIRewardPopUpMenuClose() {
        RewardPopUpMenu.SetActive(false);
    }

    /// <summary>
    /// what happens when player got his reward! логинит ивенты, активирует игру
    /// </summary>
    public void UIRewardTutorialPopUpMenu() {
        // Closing the tutorial reward popup completes the tutorial: events are logged, enemies
        // resume, 25 crystals are added and lives are refilled.
        RewardTutorialPopUpMenu.SetActive(false);
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters["date_start"] = dateAndTimeVar;
        eventParameters["version_start"] = currentVersion;
        UnityEngine.Analytics.Analytics.CustomEvent("tutorial_completed", eventParameters);
        FB.AppEvents.LogEvent("tutorial_completed", null, eventParameters);
        Event3Params("progress", "tutorial_completed", "1");
        ResumeGame();
        crystalls = crystalls + 25;
        //Lives charged
        lives = MaxLives;
        UpdateLives();
        UpdateCrys();
    }

    /// <summary>
    /// Покупка новой попытки за кристаллы; если их не хватает, показывается попап
    /// </summary>
    public void UIPayForReplay() {
        // With crystals, the same level is retried on one life, like the video continue. On level
        // 4 with 25 crystals, 20 is spent and 5 remain. If too short, MainPopUp offers the premium
        // store.
        if (crystalls >= ReplayCost) {
            crystalls = crystalls - ReplayCost;
            lives = 1;
            continuation = true;
            crysAdded = 0;
            UpdateLives();
            GameOverMenu.SetActive(false);
            CrysMenu.SetActive(false);
            NewSetupLevelFunction(currentLevel);
            ScoreAnalytics = playerScore;
            playerScore = playerScoreAtStart;
            UpdateScoreText();
            UpdateCrys();
            AnalyticsEventGameOver("spend_crystals_reborn");
            Event3Params("purchase", "spend_crystals_reborn", "1");
        } else {
            MainPopUp.SetActive(true);
        }
    }

    /// <summary>
    /// args in quotes - from GameOver - Back to Main Menu
    /// </summary>
    /// <param name="stringForReplay"></param>
    public void UIBacktoMainMenu(string stringForReplay) {
        // Stops play, clears the run, stages level 1 behind the main menu through
        // SetupLevelOnEnable and blocks all jumps. The caller string picks which screen to hide
        // and is recorded so the next NewSetupLevelFunction still calls StopLevel.
        Playerscript.collid.enabled = false;
        StopLevel();

        if (stringForReplay == "FinishMenu") {
            FromWhichMenuToSelectLevel = stringForReplay;
            FinishMenu.SetActive(false);
        } else if (stringForReplay == "PauseMenu") {
            AudioListener.pause = false;
            FromWhichMenuToSelectLevel = stringForReplay;
            PauseMenu.SetActive(false);
        } else if (stringForReplay == "GameOverMenu") {
            continueBlockCounter = 0;
            FromWhichMenuToSelectLevel = stringForReplay;
            GameOverMenu.SetActive(false);
        }
        ScoreAnalytics = playerScore;
        playerScore = 0;
        crysAdded = 0;
        UpdateScoreText();

        SetupLevelOnEnable(1);
        Time.timeScale = 1;
        Camera.SetupCamSeqOff();
        MainMenu.SetActive(true);
        CheckMinPrice();
        GameMenu.SetActive(false);
        Playerscript.MainMenu = true;
        Playerscript.jumpDownNotAllowed = true;
        Playerscript.jumpRightNotAllowed = true;
        Playerscript.jumpLeftNotAllowed = true;
        Playerscript.jumpUpNotAllowed = true;
    }

    //From ads to MainMenu
    /// <summary>
    /// Вернуться в главное меню, if Back To Main Menu
    /// </summary>
    public void UIBacktoMainMenuFromAds()
    {
        // Ad follow-up version of UIBacktoMainMenu, used after an interstitial or when none was
        // shown.
        StartCoroutine(OnAppPauseRoutine());
        continueBlockCounter = 0;
        GameOverMenu.SetActive(false);
        
        StopLevel();

        ScoreAnalytics = playerScore;
        playerScore = 0;
        crysAdded = 0;
        UpdateScoreText();

        SetupLevelOnEnable(1);
        Time.timeScale = 1;
        Camera.SetupCamSeqOff();
        MainMenu.SetActive(true);
        CheckMinPrice();
        GameMenu.SetActive(false);
        Playerscript.MainMenu = true;
        Playerscript.jumpDownNotAllowed = true;
        Playerscript.jumpRightNotAllowed = true;
        Playerscript.jumpLeftNotAllowed = true;
        Playerscript.jumpUpNotAllowed = true;
    }

    /// <summary>
    /// Подключение к Google Play
    /// </summary>
    public void ConnectToGoogleFunctionAtStart() {
        // Removing the handler before adding it keeps repeated taps from registering it twice.
        GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
        GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;
        GooglePlayManager.instance.RetrieveDeviceGoogleAccounts();
    }

    /// <summary>
    /// само подключение
    /// </summary>
    /// <param name="accounts"></param>
    private void ActionAvailableDeviceAccountsLoaded(List<string> accounts) {
        // Connects with the first device account only when the list holds a non-empty entry;
        // otherwise nothing further happens.
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        if (GooglePlayManager.instance.deviceGoogleAccountList.Count > 0 && GooglePlayManager.instance.deviceGoogleAccountList[0] != string.Empty) {
            GooglePlayConnection.instance.Connect(GooglePlayManager.instance.deviceGoogleAccountList[0]);
        }
    }
    
    /// <summary>
    /// Настройка уровня при старте
    /// </summary>
    IEnumerator LevelEnabling() {
        // Waits 0.1 s so the other scene objects have run their own setup before the saved level
        // is staged.
        yield return new WaitForSeconds(.1f);
        SetupLevelOnEnable(level);
    }
    /// <summary>
    /// Проверяет результат подключения и загружает сохранения
    /// </summary>
    /// <param name="result"></param>
    private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
        // On success, a one-shot handler is added that removes itself when the save list arrives;
        // failures are only logged.
        if (result.IsSuccess) {
            GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
            GooglePlaySavedGamesManager.instance.LoadAvailableSavedGames();
        } else {
            Debug.Log("Cnnection failed with code: " + result.code.ToString());
        }
    }
    //Price View for Player
    /// <summary>
    /// Получение цен из биллинга
    /// </summary>
    public void GetPrices() {
        // Copies the billing manager's localized price strings, which UIOpenPremiumStore later
        // shows.
        appearCurrencyCode = "руб.";
        price1string = GameBillingManager.buycrys300price;
        price2string = GameBillingManager.buycrys1000price;
        price3string = GameBillingManager.buycrys3000price;
        priceNoAdsstring = GameBillingManager.noadsprice;
    }
    /// <summary>
    /// проверка, есть ли сохранение игры, и если есть, то мы его загружаем
    /// </summary>
    /// <param name="res"></param>
    void ActionAvailableGameSavesLoaded(GooglePlayResult res) {
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
        // When any save exists, the snapshot at index 0 is requested by its title.
        if (res.isSuccess) {
            foreach (GP_SnapshotMeta meta in GooglePlaySavedGamesManager.instance.AvailableGameSaves) {
                if (GooglePlaySavedGamesManager.instance.AvailableGameSaves.Count > 0) {
                    OnSpanshotLoadDialogComplete();
                }
            }
        }
    }
    /// <summary>
    /// аналогично предыдущему
    /// </summary>
    void OnSpanshotLoadDialogComplete() {
        GP_SnapshotMeta gameData = GooglePlaySavedGamesManager.instance.AvailableGameSaves[0];
        GooglePlaySavedGamesManager.instance.LoadSpanshotByName(gameData.Title);
    }

    //Reset Player Event for PlatformStopFunction
    public void ResetPlayerEvent() {
        // The null check covers the case with no subscribers.
        if (ResetP != null) {
            ResetP();
        }
    }

    //Billing event
    /// <summary>
    /// вызывается, когда приходит запрос о выключении рекламы
    /// </summary>
    public static void EnableNoAds () {
        // Static and only writes the pref. Update's polling while the premium store is open picks
        // it up, and DisableNoAds handles the buttons.
        ObscuredPrefs.SetInt("NoAds", 1);
    }

    /// <summary>
    /// убираем кнопки отключения рекламы
    /// </summary>
    private void DisableNoAds() {
        noadsbutton.SetActive(false);
        noadsbuttonMainMenu.SetActive(false);
        premShopMainMenuButton.SetActive(true);
    }
    /// <summary>
    /// Обработка кнопки Назад
    /// </summary>
    private void BackButtonPressed() {
        // Order matters. The premium store is checked before the shop because it opens inside
        // ShopMenu. During play with no menu showing, the last branch pauses the game instead of
        // leaving.
        if (MainMenu.activeSelf) {
            Application.Quit();
        } else if (PauseMenu.activeSelf) {
            UIPauseCloseButton();
        } else if (isPremiumStoreOpen) {
            UIClosePremiumStore();
        } else if (ShopMenu.activeSelf) {
            UIShopMenuClose();
        } else if (GameOverMenu.activeSelf) {
            UIBacktoMainMenu("GameOverMenu");
        } else if (FinishMenu.activeSelf) {
            UIBacktoMainMenu("FinishMenu");
        } else if (!PauseMenu.activeSelf) {
            UIGamemenuPauseButton();
        }
    }

    //Update Store elements and Multipliers
    /// <summary>
    /// Функция для обновления магазина и лэйблов после его срабатывания. вызывается в нескольких функциях
    /// </summary>
    public void UpdateStore() {

        // Shows the max labels and lights pips 1 through each current value. It never turns pips
        // off; DebugLogCoroutine does that for pips above the value.
        if (BDRcurrentValue == 10) {
            BDRUpgradeButton.SetActive(false);
            BDRMaxLabel.SetActive(true);
        }
        if (BSTcurrentValue == 10) {
            BSTUpgradeButton.SetActive(false);
            BSTMaxLabel.SetActive(true);
        }
        if (PSpeedcurrentValue == 10) {
            PSpeedUpgradeButton.SetActive(false);
            PSpeedMaxLabel.SetActive(true);
        }
        if (MaxLivescurrentValue == 10) {
            MaxLivesUpgradeButton.SetActive(false);
            MaxLivesMaxLabel.SetActive(true);
        }
        for (int i = 1; i <= BDRcurrentValue; i++) {
            BDRskill_array[i].SetActive(true);
        }
        for (int i = 1; i <= BSTcurrentValue; i++) {
            BSTskill_array[i].SetActive(true);
        }
        for (int i = 1; i <= PSpeedcurrentValue; i++) {
            PSpeedSkill_array[i].SetActive(true);
        }
        for (int i = 1; i <= MaxLivescurrentValue; i++) {
            MaxLivesSkill_array[i].SetActive(true);
        }
    }
//---------------------------------
    //Serializer SaveGame and Deserializer LoadGame
    /// <summary>
    /// SaveLoadGame Functions
    /// </summary>
    public void SaveGame() {
        // enemyMultiplier is stored as an integer ×100, truncated toward zero, so 1.1 is saved as
        // 110 and LoadGame divides by 100. The dictionary is serialized to JSON and handed to the
        // saved-games manager as a new snapshot.
        float enemyMul = enemyMultiplier * 100;
        int enemyMulint = (int)enemyMul;

        Dictionary<string, object> data = new Dictionary<string, object>();
        data["MaxScore"] = maxScore;
        data["Crystals"] = crystalls;
        data["BDRcurrentValue"] = BDRcurrentValue;
        data["BSTcurrentValue"] = BSTcurrentValue;
        data["PSpeedcurrentValue"] = PSpeedcurrentValue;
        data["MaxLivescurrentValue"] = MaxLivescurrentValue;
        data["scoreMultiplier"] = scoreMultiplier;
        data["crysMultiplier"] = crysMultiplier;
        data["enemyMultiplier"] = enemyMulint;
        data["enemyFreqMultiplier"] = enemyFreqMultiplier;
        data["noAds"] = noads;
        GameSave = Json.Serialize(data);

        saveGamesManager.CreateNewSnapshot(GameSave);
    }

    public void LoadGame() {
        // The cloud save is applied only when its MaxScore is strictly greater than the local one;
        // otherwise the local state is written to the cloud. Values missing from older saves keep
        // their current local values.
        string resulted = SavedGamesMan.resulted;
        Dictionary<string, object> dict = Json.Deserialize(resulted) as Dictionary<string, object>;
        int MaxScore = Convert.ToInt32(dict["MaxScore"]);

        if (MaxScore > maxScore) {
            maxScore = MaxScore;
            crystalls = Convert.ToInt32(dict["Crystals"]);
            BDRcurrentValue = Convert.ToInt32(dict["BDRcurrentValue"]);
            BSTcurrentValue = Convert.ToInt32(dict["BSTcurrentValue"]);
            PSpeedcurrentValue = Convert.ToInt32(dict["PSpeedcurrentValue"]);
            MaxLivescurrentValue = Convert.ToInt32(dict["MaxLivescurrentValue"]);
            if (dict.ContainsKey("scoreMultiplier")) {
                scoreMultiplier = Convert.ToInt32(dict["scoreMultiplier"]);
            }
            if (dict.ContainsKey("crysMultiplier")) {
                crysMultiplier = Convert.ToInt32(dict["crysMultiplier"]);
            }
            if (dict.ContainsKey("enemyMultiplier")) {
                int enemyMul = Convert.ToInt32(dict["enemyMultiplier"]);   //значение сохранено умноженным на 100, обратная функция /100
                enemyMultiplier = enemyMul / 100.0f;
            }
            if (dict.ContainsKey("noAds")) {
                noads = Convert.ToInt32(dict["noAds"]);
            }
            if (dict.ContainsKey("enemyFreqMultiplier")) {
                enemyFreqMultiplier = Convert.ToInt32(dict["enemyFreqMultiplier"]);
            }

            // Derived stats are rebuilt from the skill values instead of being stored: PSpeed 2
            // gives step 0.39, BST 1 gives a 4 s freeze, MaxLives equals its skill value, and BDR
            // v gives a wave delay of 21 − v. All of them are then saved to prefs.
            PlayerStepFreq = 0.41f - 0.01f * PSpeedcurrentValue;
            stopTime = 3 + BSTcurrentValue;
            MaxLives = MaxLivescurrentValue;
            lives = MaxLives;
            DelayBetweenBonusWaves = 21 - BDRcurrentValue;

            ObscuredPrefs.SetInt("scoreMultiplier", scoreMultiplier);
            ObscuredPrefs.SetInt("crysMultiplier", crysMultiplier);
            ObscuredPrefs.SetFloat("enemyMultiplier", enemyMultiplier);
            ObscuredPrefs.SetInt("enemyFreqMultiplier", enemyFreqMultiplier);
            ObscuredPrefs.SetFloat("PlayerStepFreq", PlayerStepFreq);
            ObscuredPrefs.SetInt("MaxLives", MaxLives);
            ObscuredPrefs.SetFloat("stopTime", stopTime);
            ObscuredPrefs.SetFloat("DelayBetweenBonusWaves", DelayBetweenBonusWaves);
            ObscuredPrefs.SetInt("NoAds", noads);
            ObscuredPrefs.SetInt("BDRcurrentValue", BDRcurrentValue);
            ObscuredPrefs.SetInt("BSTcurrentValue", BSTcurrentValue);
            ObscuredPrefs.SetInt("PSpeedcurrentValue", PSpeedcurrentValue);
            ObscuredPrefs.SetInt("MaxLivescurrentValue", MaxLivescurrentValue);
            ObscuredPrefs.SetInt("maxScore", maxScore);

            localiz.UpdateMultiplierText();

            UpdateStore();
            UpdateCrys();
            if (noads == 1) {
                noadsbutton.SetActive(false);
                noadsbuttonMainMenu.SetActive(false);
                premShopMainMenuButton.SetActive(true);
            }

           // The same floors as OnEnable and SetupLevel are applied, then the enemy delays and
           // step frequencies are taken from the loaded multipliers.
           if (enemyMultiplier < 0.8f) {
                enemyMultiplier = 0.8f;
            }

            if (enemyFreqMultiplier < 1) {
                enemyFreqMultiplier = 1;
            }

            DelayBetweenEnemy = 0.5f + enemyFreqMultiplier;
            DelayBetweenEnemyWaves = enemyFreqMultiplier;

            SimpleEnemyStepFreq = enemyMultiplier;
            SeekingEnemyStepFreq = enemyMultiplier;
            BonusEnemyStepFreq = enemyMultiplier;
        } else {
            SaveGame();
        }
    }

    /// <summary>
    /// Показ межстраничной рекламы: считает вызовы и чередует рекламные сети
    /// </summary>
    //SHOW STETIAL
    public void ShowStetial(string fromWhich) {
        // Only every third call can show an ad (3, 6, 9…), and only without no-ads and when the
        // current network is ready: Appodeal when stetialadsChanges is false, Chartboost when it
        // is true. Each show flips the network. When no ad is shown, the two known caller names
        // continue their flow at once. When one is shown, the flow continues from
        // didCloseInterstitial or from OnApplicationPause(false) through stetialAdsStarted.
        GameIsOn = false;
        fromWhichFunction = fromWhich;

        stetialads++;
        stetialNextWindow = fromWhich;
        if (stetialads % 3 == 0 && stetialads != 0 && noads == 0 && (stetialadsChanges ? showInterstitial : Appodeal.isLoaded(Appodeal.INTERSTITIAL))) {
            stetialAdsStarted = true;
            stetialAdsCounter = stetialAdsCounter + 1;
            if (!stetialadsChanges) {
                if (Appodeal.isLoaded(Appodeal.INTERSTITIAL)) {
                    AppodealScript.ShowStetial();
                    adsNetwork = "Appodeal ";
                    stetialadsChanges = true;
                    StetialAnalytics();
                }
            } else if (stetialadsChanges) {
                if (showInterstitial) {
                    // Time is frozen for Chartboost, and didCloseInterstitial restores it.
                    Time.timeScale = 0;
                    Chartboost.showInterstitial(CBLocation.Default);
                    adsNetwork = "Chartboost";
                    stetialadsChanges = false;
                    StetialAnalytics();
                }
            }
        } else if (fromWhich == "UIReplayFinishButton") {
            UIReplayFinishButtonFromAds();
        } else if (fromWhich == "UIBacktoMainMenu") {
            UIBacktoMainMenuFromAds();
        }
    }

    /// <summary>
    /// Функция для отправки аналитики по показу ads_banner_fullscreen
    /// </summary>
    private void StetialAnalytics() {
        // Logs the network name stored in adsNetwork plus the reached level, then sends the shared
        // parameter set to both analytics systems.
        Event3Params("ads", "ads_banner_fullscreen", adsNetwork);
        Event3Params("ads", "ads_banner_fullscreen_level", MaxLevelForStats.ToString());
        revenue = GameBillingManager.revenue;
        Dictionary<string, object> eventParameters = new Dictionary<string, object>();
        eventParameters["ad_network"] = "Appodeal";
        eventParameters["level"] = MaxLevelForStats;
        eventParameters["score"] = maxScore;
        eventParameters["games"] = allGamesCount;
        eventParameters["lives"] = MaxLives;
        eventParameters["crystals_collected"] = crysOverAll;
        eventParameters["revenue"] = revenue;
        eventParameters["ads"] = adsWatchedCounter;
        eventParameters["date_start"] = dateAndTimeVar;
        eventParameters["version_start"] = currentVersion;
        UnityEngine.Analytics.Analytics.CustomEvent("ads_banner_fullscreen", eventParameters);
        FB.AppEvents.LogEvent("ads_banner_fullscreen", null, eventParameters);
    }

    /// <summary>
    /// Сработает при переключении приложения
    /// </summary>
    /// <param name="paused"></param>
    void OnApplicationPause(bool paused) {
        // When the app goes to the background during play, the pause menu opens, which already
        // zeroes time, so isGameReallyPaused stays false and the game remains paused on return.
        // Outside play, time is frozen here and restored on return. On return, any pending ad
        // follow-up runs once and its flag is cleared.
        gamePaused = paused;
        if (gamePaused) {
            if (GameIsOn) {
                UIGamemenuPauseButton();
                PauseMenuOn = true;
            }
            AudioListener.pause = true;
            if (Time.timeScale != 0) {
                Time.timeScale = 0;
                isGameReallyPaused = true;
            }
        } else {
            AudioListener.pause = false;
            if (isGameReallyPaused) {
                Time.timeScale = 1;
                isGameReallyPaused = false;
            }
            if (videoAdsStarted) {
                ResumeAfterVideoFunction();
                videoAdsStarted = false;
            }
            if (stetialAdsStarted) {
                if (stetialNextWindow == "UIReplayFinishButton") {
                    UIReplayFinishButtonFromAds();
                } else if (stetialNextWindow == "UIBacktoMainMenu") {
                    UIBacktoMainMenuFromAds();
                }
                stetialAdsStarted = false;
            }
        }
    }


    /// <summary>
    /// Возобновление игры через секунду после рекламы
    /// </summary>
    /// <returns></returns>
    private IEnumerator OnAppPauseRoutine() {
        // Waits one scaled second before setting GameIsOn back after an ad.
        yield return new WaitForSeconds(1f);
        GameIsOn = true;
    }

    // called when the interstitial failed to load
    private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
        print(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
    }

    // called when the interstitial has just been dismissed
    private void didDismissInterstitial(CBLocation location) {
        print("didDismissInterstitial: " + location);


    }

    /// <summary>
    /// Срабатывает при закрытии крестиком представления
    /// </summary>
    /// <param name="location"></param>
    private void didCloseInterstitial(CBLocation location) {
        print("didCloseInterstitial: " + location);
        // Restores the time frozen before the Chartboost show and continues whichever flow
        // requested the ad.
        Time.timeScale = 1;
        if (fromWhichFunction == "UIReplayFinishButton") {
            UIReplayFinishButtonFromAds();
        } else if (fromWhichFunction == "UIBacktoMainMenu") {
            UIBacktoMainMenuFromAds();
        }
    }

    private void didClickInterstitial(CBLocation location) {
        print("didClickInterstitial: " + location);
    }

    private void didCacheInterstitial(CBLocation location) {
        print("didCacheInterstitial: " + location);
    }

    private bool shouldDisplayInterstitial(CBLocation location) {
        Debug.Log("shouldDisplayInterstitial @" + location + " : " + showInterstitial);
        // Chartboost displays the interstitial only when this returns true.
        return showInterstitial;
    }

    // called when an interstitial has been displayed
    private void didDisplayInterstitial(CBLocation location) {
        print("didDisplayInterstitial: " + location);
    }
    
    public void LevelAfterAdsStart() {
        // Public entry that runs the ad follow-up chosen by the last ShowStetial call.
        if (fromWhichFunction == "UIReplayFinishButton") {
            UIReplayFinishButtonFromAds();
        } else if (fromWhichFunction == "UIBacktoMainMenu") {
            UIBacktoMainMenuFromAds();
        }
    }

    void OnDisable() {

        //Billing event
        GameBillingManager.EnableNoA -= DisableNoAds;

        GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial -= didDismissInterstitial;
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
        Chartboost.didClickInterstitial -= didClickInterstitial;
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
    }

    private void OnApplicationQuit() {
        // Writes a cloud snapshot with the current progress on exit.
        SaveGame();
    }

    //Debug Console work function
    /// <summary>
    /// тестовая функция для отладки магазина
    /// </summary>
    private IEnumerator DebugLogCoroutine() {
        // Refreshes every shop value after half a second, then turns off pips above each current
        // value, counting down from index 10.
        yield return new WaitForSeconds(.5f);
        UpdateCrys();
        UpdateLives();
        UpdatePrices();
        UpdateStore();
        for (int i = 10; i > BDRcurrentValue; i--) {
            BDRskill_array[i].SetActive(false);
        }
        for (int i = 10; i > BSTcurrentValue; i--) {
            BSTskill_array[i].SetActive(false);
        }
        for (int i = 10; i > PSpeedcurrentValue; i--) {
            PSpeedSkill_array[i].SetActive(false);
        }
        for (int i = 10; i > MaxLivescurrentValue; i--) {
            MaxLivesSkill_array[i].SetActive(false);
        }
        localiz.UpdateMultiplierText();
    }
}
