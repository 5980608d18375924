using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Scripts.CrazyAds;
using Scripts.Utilities;
using UnityEngine;

/// <summary>
/// Holds the player's saved data, loads it before any other script reads it, runs the start-up,
/// and offers the game-wide services the scripts share: money, ads, the mode, the throw.
/// </summary>
public class GameManager : MonoBehaviour
{
    public PlayerData playerData;
    public PlayerDataU1 playerDataU1;
    public PlayerDataU2 playerDataU2;
    public PlayerDataU3 playerDataU3;
    public PlayerDataU4 playerDataU4;
    public PlayerDataU5 playerDataU5;
    public PlayerDataU7 playerDataU7;
    public PlayerComplexity playerComplexity;
    public DailyQuestsSaveData dailyQuestsSaveData;
    public GameOverInterstitialModule gameOverInterstitialModule = new GameOverInterstitialModule();

    /// <summary>
    /// The boom mode's score, read by its HUD, and where the last points were scored.
    /// </summary>
    public int boomPoints;
    public Vector3 boomPointsPosition;

    [SerializeField]
    private KnifeControl knife;
    /// <summary>
    /// The scene's weapon objects by catalogue index; weapons without an object of their own share
    /// the knife's.
    /// </summary>
    [SerializeField]
    private KnifeControl[] weapons;
    [SerializeField]
    private GameObject treesLevel;
    [SerializeField]
    private GameObject fightLevel;
    [SerializeField]
    private GameObject boomLevel;
    [SerializeField]
    private Animator cameraAnimator;
    [SerializeField]
    private Animator smile;
    [SerializeField]
    private GameObject noAdsPopUp;
    [SerializeField]
    private int limitedVideosCount = 3;
    [SerializeField]
    private Weight weight = Weight.Light;
    [SerializeField]
    private GameMode mode = GameMode.Meditation;

    /// <summary>
    /// The first-swipe tutorial's drag is done; set by the tutorial.
    /// </summary>
    public bool CompleteDrag { get; set; }

    private void Awake()
    {
        string json = PlayerPrefs.GetString(nameof(PlayerData), string.Empty);
        playerData = json.Length > 0 ? new JsonPlayerData().GetPlayerData(JsonUtility.FromJson<JsonPlayerData>(json)) : NewPlayerData();
        playerDataU1 = Load<PlayerDataU1>();
        playerDataU2 = Load<PlayerDataU2>();
        playerDataU3 = Load<PlayerDataU3>();
        playerDataU4 = Load<PlayerDataU4>();
        playerDataU5 = Load<PlayerDataU5>();
        playerDataU7 = Load<PlayerDataU7>();
        playerComplexity = Load<PlayerComplexity>();
        dailyQuestsSaveData = Load<DailyQuestsSaveData>();
    }

    private void OnEnable()
    {
        EventManager.onChangeWeapon += OnChangeWeapon;
    }

    private void OnDisable()
    {
        EventManager.onChangeWeapon -= OnChangeWeapon;
    }

    private void Start()
    {
        playerData.gameVisit++;
        ShowModeLevel();
        LoadManagers();
        ServiceProvider.GuiManager.ButtonHome();
        SavePlayerData();
    }

    /// <summary>
    /// The managers read their part of the save: achievements, today's quests, the daily prize.
    /// </summary>
    private void LoadManagers()
    {
        AchivmentsManager achivmentsManager = ServiceProvider.AchivmentsManager;
        achivmentsManager.LoadAchivmentsData();
        achivmentsManager.InitAchivments(true);
        AchivmentsControl.Instance.CheckProgress();
        Singleton<DailyQuestsControl>.Instance.SetQuests();
        ServiceProvider.DailyPrizeControl.CheckTime();
        ServiceProvider.ShopManager.LoadAdsPrices();
    }

    /// <summary>
    /// The app going to the background or closing keeps what was played, the quests' progress
    /// included.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Singleton<DailyQuestsControl>.Instance.SaveQuests(true);
        }
    }

    private void OnApplicationQuit()
    {
        Singleton<DailyQuestsControl>.Instance.SaveQuests(true);
    }

    private static T Load<T>() where T : new()
    {
        string json = PlayerPrefs.GetString(typeof(T).Name, string.Empty);
        return json.Length > 0 ? JsonUtility.FromJson<T>(json) : new T();
    }

    /// <summary>
    /// A fresh player: the constructor's defaults, the weapon lists sized to the shop's catalogue
    /// with the basic weapons open, the other lists empty.
    /// </summary>
    private static PlayerData NewPlayerData()
    {
        ShopItems shopItems = Resources.Load<ShopItems>("Shop/ShopItems");
        PlayerData data = new PlayerData
        {
            basicWeapons = new List<int>(),
            allWeapons = new List<int>(),
            weaponStates = new List<ItemState>(),
            weaponsNovelty = new List<bool>(),
            weaponsSale = new List<bool>(),
            weaponsAdsPrice = new List<float>(),
            achivmentStates = new List<AchivmentState>(),
            lastEndlessThrustedPlatformName = string.Empty,
            activePoolEndlessPos = new List<Assets.Scripts.Utilities.SerializableVector3>(),
            activePoolEndlessName = new List<string>(),
            endlessGoldenBagPlatformsName = new List<string>(),
            language = "English"
        };
        for (int i = 0; i < shopItems.Length; i++)
        {
            ShopItem item = shopItems[i];
            bool basic = item.costType == CostType.Basic;
            data.weaponStates.Add(basic ? ItemState.Open : ItemState.Closed);
            data.weaponsNovelty.Add(false);
            data.weaponsSale.Add(false);
            data.weaponsAdsPrice.Add(item.costType == CostType.Video ? item.price : 0f);
            if (basic)
            {
                data.basicWeapons.Add(i);
            }
        }
        return data;
    }

    /// <summary>
    /// Each data object's save text by its key; PlayerData is stored through JsonPlayerData.
    /// </summary>
    private Dictionary<string, string> GetSaveTexts()
    {
        return new Dictionary<string, string>
        {
            { nameof(PlayerData), JsonUtility.ToJson(new JsonPlayerData(playerData)) },
            { nameof(PlayerDataU1), JsonUtility.ToJson(playerDataU1) },
            { nameof(PlayerDataU2), JsonUtility.ToJson(playerDataU2) },
            { nameof(PlayerDataU3), JsonUtility.ToJson(playerDataU3) },
            { nameof(PlayerDataU4), JsonUtility.ToJson(playerDataU4) },
            { nameof(PlayerDataU5), JsonUtility.ToJson(playerDataU5) },
            { nameof(PlayerDataU7), JsonUtility.ToJson(playerDataU7) },
            { nameof(PlayerComplexity), JsonUtility.ToJson(playerComplexity) },
            { nameof(DailyQuestsSaveData), JsonUtility.ToJson(dailyQuestsSaveData) }
        };
    }

    public void SavePlayerData()
    {
        foreach (KeyValuePair<string, string> text in GetSaveTexts())
        {
            PlayerPrefs.SetString(text.Key, text.Value);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Uploads the saved texts as one JSON object, key by key.
    /// </summary>
    public void SaveInCloud()
    {
        StringBuilder json = new StringBuilder("{");
        foreach (KeyValuePair<string, string> text in GetSaveTexts())
        {
            if (json.Length > 1)
            {
                json.Append(',');
            }
            json.Append('"').Append(text.Key).Append("\":").Append(text.Value);
        }
        ServiceProvider.FirebaseStorageControl.Upload(json.Append('}').ToString());
    }

    /// <summary>
    /// Deletes the save and puts a fresh player's data into the existing objects, so references
    /// held by other scripts stay valid; the managers then reload from it, it is saved, and the
    /// labels show the fresh player's language; its first basic weapon is the weapon in use.
    /// </summary>
    public void ResetPlayerData()
    {
        PlayerPrefs.DeleteAll();
        Overwrite(playerData, NewPlayerData());
        Overwrite(playerDataU1, new PlayerDataU1());
        Overwrite(playerDataU2, new PlayerDataU2());
        Overwrite(playerDataU3, new PlayerDataU3());
        Overwrite(playerDataU4, new PlayerDataU4());
        Overwrite(playerDataU5, new PlayerDataU5());
        Overwrite(playerDataU7, new PlayerDataU7());
        Overwrite(playerComplexity, new PlayerComplexity());
        Overwrite(dailyQuestsSaveData, new DailyQuestsSaveData());
        LoadManagers();
        ServiceProvider.ShopManager.UseWeapon(playerData.basicWeapons[0]);
        SavePlayerData();
        LocalizationManager.Instance.SetLanguage(playerData.language);
    }

    /// <summary>
    /// Copies every field, the dates and nullable floats of PlayerData included, which JsonUtility
    /// would skip.
    /// </summary>
    private static void Overwrite<T>(T target, T fresh)
    {
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            field.SetValue(target, field.GetValue(fresh));
        }
    }

    /// <summary>
    /// Adds value to the coins: a reward credits, a negative value spends. Earned coins count only
    /// what is credited.
    /// </summary>
    public void SetMoney(int value)
    {
        playerData.coins += value;
        if (value > 0)
        {
            playerDataU2.allEarnedCoins += value;
        }
    }

    public bool IsRewardedVideoLoaded()
    {
        return AdNetwork.Ads.IsRewardedVideoLoaded;
    }

    public void ShowRewardedVideo(Action onReward, string placement)
    {
        AdNetwork.Ads.ShowRewardedVideo(placement, onReward);
    }

    /// <summary>
    /// A video within the allowance: the limitedVideosCount-th one stamps the time and starts the
    /// cooldown, during which CheckVideoLimit is false.
    /// </summary>
    public void ShowLimitedRewardedVideo(Action onReward, string placement)
    {
        ShowRewardedVideo(() =>
        {
            playerDataU2.rewardVideoWatchingCount++;
            if (playerDataU2.rewardVideoWatchingCount >= limitedVideosCount)
            {
                playerDataU2.lastRewardVideoWatching = DateTime.UtcNow;
                playerDataU2.rewardVideoWatchingCount = 0;
            }
            onReward();
        }, placement);
    }

    /// <summary>
    /// False during the cooldown that the last allowance's stamp started (the count has restarted
    /// by then), true once nextRewardVideoWatchingMinutes have passed.
    /// </summary>
    public bool CheckVideoLimit()
    {
        double minutes = (DateTime.UtcNow - playerDataU2.lastRewardVideoWatching).TotalMinutes;
        return minutes >= playerDataU2.nextRewardVideoWatchingMinutes;
    }

    public bool IsNoAdsPurchased()
    {
        return playerData.noAds;
    }

    internal void NoAdsPurchased()
    {
        playerData.noAds = true;
        SavePlayerData();
    }

    public void ShowNoadsPopUp()
    {
        if (!playerData.noAds)
        {
            noAdsPopUp.SetActive(true);
        }
    }

    public GameMode GetGeneratorMode()
    {
        return mode;
    }

    public void SetNewMode(GameMode newMode)
    {
        mode = newMode;
        ShowModeLevel();
        EventManager.SwitchMode(mode);
    }

    /// <summary>
    /// Shows the level of the current mode and hides the other modes' levels.
    /// </summary>
    private void ShowModeLevel()
    {
        treesLevel.SetActive(mode == GameMode.Trees);
        fightLevel.SetActive(mode == GameMode.Fight);
        boomLevel.SetActive(mode == GameMode.Boom);
    }

    public void ActivateFightMode()
    {
        playerDataU4.fightLevelUnlocked = true;
        SavePlayerData();
    }

    public int GetAllWeaponsCount()
    {
        return Resources.Load<ShopItems>("Shop/ShopItems").Length;
    }

    public void ThrowKnife(Vector3 force, int direction, float distance)
    {
        playerData.throws++;
        knife.ThrowNow(force, direction, distance);
    }

    /// <summary>
    /// Keeps the swipe in the play plane.
    /// </summary>
    public Vector3 GetAdaptiveForce(ref Vector3 force)
    {
        force.z = 0f;
        return force;
    }

    /// <summary>
    /// The current mode's sticks to not-sticks ratio, from 0 to 1.
    /// </summary>
    public float GetComplexityRatio()
    {
        PlayerComplexity c = playerComplexity;
        switch (mode)
        {
            case GameMode.Meditation:
                return Mathf.Clamp01(c.comboComplexitySticks / c.comboComplexityNotSticks);
            case GameMode.Endless:
                return Mathf.Clamp01(c.arcadeComplexitySticks / c.arcadeComplexityNotSticks);
            case GameMode.Trees:
                return Mathf.Clamp01(c.climbComplexitySticks / c.climbComplexityNotSticks);
            case GameMode.Target:
                return Mathf.Clamp01(c.targetComplexitySticks / c.targetComplexityNotSticks);
            case GameMode.Race:
                return Mathf.Clamp01(c.raceComplexitySticks / c.raceComplexityNotSticks);
            case GameMode.Fight:
                return Mathf.Clamp01(c.fightComplexitySticks / c.fightComplexityNotSticks);
            default:
                return Mathf.Clamp01(c.boomComplexitySticks / c.boomComplexityNotSticks);
        }
    }

    /// <summary>
    /// A landing saves the progress; a restart saves nothing.
    /// </summary>
    public void Sync(bool landed)
    {
        if (landed)
        {
            SavePlayerData();
        }
    }

    public void SetSmile(bool show, bool animated)
    {
        if (!playerDataU1.smile)
        {
            return;
        }

        smile.gameObject.SetActive(show);
        if (show && animated)
        {
            smile.SetTrigger("show");
        }
    }

    /// <summary>
    /// The chosen weapon's object becomes the thrown knife, the only weapon shown.
    /// </summary>
    private void OnChangeWeapon(int index, CoinsRatio ratio, Weight newWeight)
    {
        weight = newWeight;
        knife = weapons[index];
        foreach (KnifeControl weapon in weapons)
        {
            weapon.gameObject.SetActive(weapon == knife);
        }
    }

    public float GetKnifeWeightDamage()
    {
        return (float)weight;
    }

    public void BoomSpawnPoints(int points, Vector3 position)
    {
        boomPoints += points;
        if (position != Vector3.zero)
        {
            boomPointsPosition = position;
        }
    }

    public void CameraShake()
    {
        cameraAnimator.SetTrigger("shake");
    }
}
