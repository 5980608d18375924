/*
 * Gathers public references to many of the game's manager and controller components on one object
 * derived from Singleton<ClassProvider>, and adds an Init method guarded so its body runs once.
 */
using UnityEngine;
using Scripts.Network;
using Scripts.Utilities;

public class ClassProvider : Singleton<ClassProvider>
{
	/// <summary>
	/// None of these public fields is assigned in this class, so each stays null until something
	/// outside sets it.
	/// </summary>
	public GuiManager guiManager;
	public Generator generator;
	public ShopManager shopManager;
	public AchivmentsManager achivmentsManager;
	public AdsManager adsManager;
	public CameraControl cameraControl;
	public ParticlesManager particlesManager;
	public SoundController soundController;
	public ScreenShooter screenShooter;
	public RecordShootCameraControl recordShootCameraControl;
	public GoldenShopControl goldenShopControl;
	public GachaControl gachaControl;
	public FirebaseStorageControl firebaseStorageControl;
	public LobbyController lobbyController;
	public SubscriptionControl subscriptionControl;
	public BotsManager botsManager;
	public FightGeneration fightGeneration;
	public BoomGeneration boomGeneration;
	public LanguageManager languageManager;
	public GameManager gameManager;
	public DroneControl droneControl;
	public RaceGeneration raceGeneration;
	public RewardWindow rewardWindow;
	public NativeShare nativeShare;
	public IAPManager iapManager;
	public DailyPrizeControl dailyPrizeControl;
	public PushNotificationManager pushNotificationManager;
	public FirebaseRemoteConfigControl firebaseRemoteConfigControl;
	public WeaponsPackRemoteHandler weaponsPackRemoteHandler;
	public SpecialOfferManager specialOfferManager;

	/// <summary>
	/// Set by the first Init call and never cleared, so it records that Init has already run.
	/// </summary>
	private bool inited = false;

	public void Init()
	{
		// Every call after the first returns here; the first call only sets the flag and does no
		// other setup.
		if (inited)
			return;

		inited = true;
	}
}
