/*
 * A scene-wide service locator. One GameInstance component, found by the object name
 * "GameInstance", holds every manager and UI control and is reached through the static Instance
 * property. Plain managers are created with the fields, and Awake initializes the rest in a fixed
 * order. Start then opens either the title screen or the saved stage, depending on save data.
 */
using UnityEngine;

public class GameInstance : MonoBehaviour
{
    public int StageIndexOffset;
    public int BallCountOffset;

    private static GameInstance instance;

    /// <summary>
    /// Instance throws until TryCreateInstance has run in Awake, so no code may read it earlier,
    /// for example from another component's Awake that runs first.
    /// </summary>
    public static GameInstance Instance
    {
        get
        {
            if (instance == null)
            {
               throw new System.Exception("NO GameInstance!! ");
            }
            return instance;
        }
    }

    public SpecInstances SpecInstances { get; private set; }

    public GameInstanceControlConstants ControlConstants = new GameInstanceControlConstants();

    public StageManager StageManager = new StageManager();

    public TemporaryMimicManager TemporaryMimicManager = new TemporaryMimicManager();

    public TreasureBoxManager TreasureBoxManager = new TreasureBoxManager();

    public BallItemManager BallItemManager = new BallItemManager();

    public BuffControl BuffControl = new BuffControl();

    public Transform BlockGroup;
    public BlockDropTweenControl BlockGroupTweenControl; 
    public HotKey HotKey;

    public BallsController BallsController;

    public BallCountUINumber BallCountController;

    public ResourceControlManager ResourceControlManager;

    public RectTransform Canvas;

    public HeroControl HeroControl;

    public SocialPlatform SocialPlatform;

    public SaveData SaveData;

    public Inventory Inventory;

    public SelectedItemControl SelectedItemControl;

    public CoinControl CoinControl;

    public StageBackgroundControl StageBackgroundControl;

    public SideWall SideWall;

    public FiredBallSpeedAndWitdrawControl FiredBallSpeedAndWithdrawControl;

    public UIControl UIControl;

    public Shop Shop;

    public PlayingBannerTop PlayingBannerTopControl;

    public GameOverFullscreen GameOverInterstitial;

    public RatingPopUpControl RatingPopUp = new RatingPopUpControl();

    public SoundAndVibrationControl SoundAndVibrationControl;

    public SoundControl SoundControl;

    public StartShopUI StartShop;

    public EscapeKeyControl EscapeKeyControl;

    public GameEventUIControl GameEventUIControl;

    public GameEventEffectControl GameEventEffectControl;

    public ShurikenBallCountControl ShurikenBallCountNumber;

    public IAPControl IAPControl;

    public PlayingUIItemGetTutorial ItemGetTutorialUI;

    public PauseUIBuffControl PauseUIBuffControl;

    /// <summary>
    /// Only the first call does any work. If no object has that exact name, Find returns null and
    /// the GetComponent call fails.
    /// </summary>
    private static void TryCreateInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("GameInstance").GetComponent<GameInstance>();
            instance.Initialize();
        }
    }

    void Awake()
    {
        TryCreateInstance();

        AAFQMenu.debugRaycast = true;
    }


	/// <summary>
	/// Order matters here. SaveData is created before CoinControl.Init, which reads the saved coin
	/// total and pushes it to UIControl's playing and title UIs. Component fields used here, such
	/// as BlockGroup, Shop and SideWall, must be set on the scene object, or initialization throws.
	/// </summary>
	void Initialize()
    {
        BlockGroupTweenControl = new BlockDropTweenControl();
        BlockGroupTweenControl.Init(BlockGroup.gameObject);

        SpecInstances = new SpecInstances();
        SpecInstances.InitializeSpecInstances();

        Shop.Init();

        SaveData = new SaveData();

        SocialPlatform = new SocialPlatform();
        SideWall.Init();
        StageBackgroundControl.Init();

        StageManager.Init();

        Inventory.Init();
        SelectedItemControl = new SelectedItemControl();

        CoinControl.Init();

        SoundAndVibrationControl.Init();
        SoundControl.Init();

        FiredBallSpeedAndWithdrawControl.Hide();
        PlayingBannerTopControl = new PlayingBannerTop();
        GameOverInterstitial = new GameOverFullscreen();

        GameEventUIControl.Hide();
        GameEventEffectControl.Hide();
    }

    void Start()
    {        
        // Start runs after every Awake, so Initialize has finished by now. A game-over save opens
        // the title screen; otherwise the stage is rebuilt from the saved blocks.
        if (SaveData.Data.IsGameOver)
        {
            UIControl.ShowTitleUI();
        }
        else
        {
            UIControl.ShowPlayingUI();
            StageManager.LoadNewStage(Instance.SaveData.Data.SavedBlocks);
        }
    }
}
