/// <summary>
/// The names the scripts use to reach a manager: each is the matching field of the one hub,
/// ClassProvider.
/// </summary>
public static class ServiceProvider
{
    /// <summary>
    /// Each getter is expression-bodied, so every access reads ClassProvider.Instance and its field
    /// again. Nothing is cached here, and a reassigned field shows at once.
    /// </summary>
    public static GameManager GameManager => ClassProvider.Instance.gameManager;
    public static GuiManager GuiManager => ClassProvider.Instance.guiManager;
    /// <summary>
    /// GoldenShopControl, ShopManager, SoundController and Generator fetch their managers through
    /// these getters in Awake, so the hub's fields must be assigned before those Awake calls run.
    /// </summary>
    public static ShopManager ShopManager => ClassProvider.Instance.shopManager;
    public static ParticlesManager ParticlesManager => ClassProvider.Instance.particlesManager;
    public static BoomGeneration BoomGeneration => ClassProvider.Instance.boomGeneration;
    public static GoldenShopControl GoldenShopControl => ClassProvider.Instance.goldenShopControl;
    public static WeaponsPackRemoteHandler WeaponsPackRemoteHandler => ClassProvider.Instance.weaponsPackRemoteHandler;
    public static DailyPrizeControl DailyPrizeControl => ClassProvider.Instance.dailyPrizeControl;
    public static SoundController SoundController => ClassProvider.Instance.soundController;
    public static Generator Generator => ClassProvider.Instance.generator;
    public static PushNotificationManager PushNotificationManager => ClassProvider.Instance.pushNotificationManager;
    /// <summary>
    /// GoldenShopControl buys weapons packs through this IAPManager, whose Awake registers the
    /// products with the store.
    /// </summary>
    public static IAPManager IAPManager => ClassProvider.Instance.iapManager;
    public static AchivmentsManager AchivmentsManager => ClassProvider.Instance.achivmentsManager;
    public static GachaControl GachaControl => ClassProvider.Instance.gachaControl;
    public static FirebaseStorageControl FirebaseStorageControl => ClassProvider.Instance.firebaseStorageControl;
}
