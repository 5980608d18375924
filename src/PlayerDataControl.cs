/*
 * Holds the player's saved state as plain serializable classes. PlayerDataU1 to PlayerDataU10,
 * PlayerComplexity, SubscriptionTrackInfo and DailyQuestsSaveData are standalone groups of
 * settings and counters, and their constructors set the starting values. PlayerData keeps the core
 * progress with DateTime and float? fields, and JsonPlayerData mirrors it field for field with
 * JsonDateTime and JsonNullableFloat in their place. Its PlayerData constructor converts one way
 * and GetPlayerData converts back, so when a field is added or renamed, both classes and both
 * mapping methods must be edited together.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Diagnostics.CodeAnalysis;
using TMPro;
using Assets.Scripts.Utilities;

/// <summary>
/// Declares no members and holds no data.
/// </summary>
public class PlayerDataClasses
{
}

[Serializable]
public class PlayerDataU1
{
    public bool sound;
    public bool music;
    public bool drag;
    public bool smile;
    public bool weaponsPack7;
    public bool weaponsPack10;
    public bool weaponsPack11;
    public bool weaponsPack12;
    public bool weaponsPack13;
    public bool coinsPack1;
    public bool coinsPack2;
    public bool coinsPack3;

    /// <summary>
    /// A fresh instance starts with sound, music, drag and smile switched on and every pack flag
    /// off. The false assignments match the default a bool field already has, so they only make the
    /// starting state explicit.
    /// </summary>
    public PlayerDataU1()
    {
        sound = true;
        music = true;
        drag = true;
        smile = true;
        weaponsPack7 = false;
        weaponsPack10 = false;
        weaponsPack11 = false;
        weaponsPack12 = false;
        weaponsPack13 = false;
        coinsPack1 = false;
        coinsPack2 = false;
        coinsPack3 = false;
    }
}
/// <summary>
/// Race-mode progress, reward-video timing and lifetime counters, grouped with their own starting
/// values.
/// </summary>
[Serializable]
public class PlayerDataU2
{
    public List<string> promocodes;
    public JsonDateTime lastRewardVideoWatching;
    public int nextRewardVideoWatchingMinutes;
    public int rewardVideoWatchingCount;
    public int allEarnedCoins;
    public int droneKickedCount;
    public int goldenBagCount;
    public int raceTotalObjects;
    public int raceTotalWeapons;
    public int genCountRace;
    /// <summary>
    /// Stored as JsonNullableFloat, the same type JsonPlayerData uses for PlayerData's float?
    /// prevPosEndless.
    /// </summary>
    public JsonNullableFloat prevPosRace;
    public string lastRaceThrustedPlatformName;
    public List<SerializableVector3> activePoolRacePos;
    public List<string> activePoolRaceName;
    public int raceWeaponsIndex;
    public int raceWeaponSaveIndex;
    public int raceLives;
    public bool raceTutor;
    public bool updateInfo;

    /// <summary>
    /// Lists start empty rather than null, so code can Add to promocodes or the race pools straight
    /// away. The last reward-video time starts at a fixed past DateTime, turned into a JsonDateTime
    /// by implicit conversion, with a 60-minute wait and raceTutor on. Fields not assigned here,
    /// such as genCountRace, raceLives and the race indices, start at 0, updateInfo at false, and
    /// prevPosRace at its type's default.
    /// </summary>
    public PlayerDataU2()
    {
        promocodes = new List<string>();
        lastRewardVideoWatching = new DateTime(2000, 1, 1);
        nextRewardVideoWatchingMinutes = 60;
        rewardVideoWatchingCount = 0;
        allEarnedCoins = 0;
        droneKickedCount = 0;
        goldenBagCount = 0;
        raceTotalObjects = 0;
        raceTotalWeapons = 0;
        lastRaceThrustedPlatformName = string.Empty;
        activePoolRacePos = new List<SerializableVector3>();
        activePoolRaceName = new List<string>();
        raceTutor = true;
    }
}
[Serializable]
public class PlayerDataU3
{
    public bool weaponsPack8;
    public bool skipSocialAuthenticate;
    public bool allowUpload;

    /// <summary>
    /// All three flags start off, which is also the default for a bool field.
    /// </summary>
    public PlayerDataU3()
    {
        weaponsPack8 = false;
        skipSocialAuthenticate = false;
        allowUpload = false;
    }
}
[Serializable]
public class PlayerDataU4
{
    public int dailyPrizeDay;
    public JsonDateTime dailyPrizeLastDay;
    public bool weaponsPack9;
    public int fightLevel;
    public int maxFightLevel;
    public bool fightLevelUnlocked;
    public int updateInfoVersion;

    /// <summary>
    /// The daily prize starts at day 0, with its last day set to a fixed past DateTime. fightLevel
    /// and maxFightLevel are not set here and so start at 0.
    /// </summary>
    public PlayerDataU4()
    {
        dailyPrizeDay = 0;
        dailyPrizeLastDay = new DateTime(2000, 1, 1);
        weaponsPack9 = false;
        fightLevelUnlocked = false;
        updateInfoVersion = 0;
    }
}
[Serializable]
public class PlayerDataU5
{
    public int raceScissors;
    public List<int> subscriptionWeapons;
    public bool anySubscriptionWasActivated;
    public bool weaponsPack14;
    public bool weaponsPack15;
    public bool coinsPack4;

    /// <summary>
    /// subscriptionWeapons starts as an empty list. raceScissors stays 0 and
    /// anySubscriptionWasActivated stays false because the constructor leaves them unset.
    /// </summary>
    public PlayerDataU5()
    {
        subscriptionWeapons = new List<int>();
        coinsPack4 = false;
        weaponsPack14 = false;
        weaponsPack15 = false;
    }
}
/// <summary>
/// Has no constructor, so policyAgree starts false and date keeps JsonDateTime's default value.
/// </summary>
[Serializable]
public class PlayerDataU6
{
    public bool policyAgree;
    public JsonDateTime date;
}
[Serializable]
public class PlayerDataU7
{
    public int boomLevel;
    public int maxBoomLevel;
    public int boomRocketsCount;
    public bool attemptsPower;
    public bool isTacticoolReceived;
    public int offerwallTotalCoins;

    /// <summary>
    /// attemptsPower and isTacticoolReceived start off. The boom levels, rocket count and
    /// offerwallTotalCoins start at 0 because they are not assigned here.
    /// </summary>
    public PlayerDataU7()
    {
        attemptsPower = false;
        isTacticoolReceived = false;
    }
}
[Serializable]
public class PlayerDataU8
{
    public List<int> premiumWeapons;
    public bool premiumWasActivated;
    /// <summary>
    /// A field of its own, separate from the weaponsPack15 flag in PlayerDataU5; nothing in these
    /// classes links the two.
    /// </summary>
    public bool weaponsPack15;
    public JsonDateTime awardingSubscriptionTime;

    public PlayerDataU8()
    {
        premiumWeapons = new List<int>();
        premiumWasActivated = false;
        weaponsPack15 = false;
    }
}
/// <summary>
/// Holds per-mode pairs of throw and successful-stick counters plus overall totals. With no
/// constructor, every counter starts at 0 and isMadeIAP at false.
/// </summary>
[Serializable]
public class PlayerDataU9
{
    public int allThrows;
    public int allSuccesfullSticks;
    public int comboThrows;
    public int comboSuccesfullSticks;
    public int arcadeThrows;
    public int arcadeSuccesfullSticks;
    public int climbThrows;
    public int climbSuccesfullSticks;
    public int targetThrows;
    public int targetSuccesfullSticks;
    public int raceThrows;
    public int raceSuccesfullSticks;
    public int fightThrows;
    public int fightSuccesfullSticks;
    public int boomThrows;
    public int boomSuccesfullSticks;
    public bool isMadeIAP;

}

[Serializable]
public class PlayerDataU10
{
    public bool weaponsPack16;

    /// <summary>
    /// The pack starts unowned, the same as a bool field's default.
    /// </summary>
    public PlayerDataU10()
    {
        weaponsPack16 = false;
    }
}

[Serializable]
public class PlayerComplexity
{
    public float comboComplexitySticks;
    public float comboComplexityNotSticks;
    public float arcadeComplexitySticks;
    public float arcadeComplexityNotSticks;
    public float climbComplexitySticks;
    public float climbComplexityNotSticks;
    public float targetComplexitySticks;
    public float targetComplexityNotSticks;
    public float raceComplexitySticks;
    public float raceComplexityNotSticks;
    public float fightComplexitySticks;
    public float fightComplexityNotSticks;
    public float boomComplexitySticks;
    public float boomComplexityNotSticks;

    /// <summary>
    /// Each of the seven modes starts with its NotSticks value at 100 and its Sticks value at 0,
    /// since only the NotSticks fields are assigned here.
    /// </summary>
    public PlayerComplexity()
    {
        comboComplexityNotSticks = 100f;
        arcadeComplexityNotSticks = 100f;
        climbComplexityNotSticks = 100f;
        targetComplexityNotSticks = 100f;
        raceComplexityNotSticks = 100f;
        fightComplexityNotSticks = 100f;
        boomComplexityNotSticks = 100f;
    }
}

/// <summary>
/// Has no constructor, so the strings start null, unitPrice at 0 and isAlreadyTracked false until a
/// caller fills them.
/// </summary>
[Serializable]
public class SubscriptionTrackInfo
{
    public JsonDateTime billingTime;
    public bool isAlreadyTracked;
    public double unitPrice;
    public string productId;
    public string currencyCode;
    public string transactionId;
}

[Serializable]
public class DailyQuestsSaveData
{
    public JsonDateTime updateDate;
    public List<CurrentDayQuestSavedData> currentDayQuests;
    public List<DailyQuestCardSaveData> currentDayCards;
    public bool totalRewardReceived;

    /// <summary>
    /// Both lists start empty rather than null; updateDate and totalRewardReceived are left at
    /// their defaults.
    /// </summary>
    public DailyQuestsSaveData()
    {
        currentDayQuests = new List<CurrentDayQuestSavedData>();
        currentDayCards = new List<DailyQuestCardSaveData>();
    }
}

[Serializable]
public class PlayerData
{
    /// <summary>
    /// The initializer runs before the constructor body, so a new PlayerData reports version 1,
    /// while a JsonPlayerData built with its parameterless constructor reports 0.
    /// </summary>
    public int saveVersion = 1;
    //STAT
    public int coins;
    public int purchasedCoins;
    public float treesMaxHeight;
    public float treesFlagHeight;
    public int endlessTotalObjects;
    public int meditationMaxThrust;
    public int targetMaxCombo;
    /// <summary>
    /// DateTime fields start at DateTime.MinValue because the constructor assigns nothing;
    /// JsonPlayerData stores them as JsonDateTime.
    /// </summary>
    public DateTime lastGachaSpinDate;
    public DateTime lastBeesFalling;
    public DateTime lastShopGetCoins;
    public DateTime lastNewSale;
    public DateTime lastEndlessNewRecordShare;

    public int gachaOpenCount;
    public int gachaWeaponsCount;
    /// <summary>
    /// Lists in PlayerData start null; the empty constructor creates none of them.
    /// </summary>
    public List<int> basicWeapons;
    public List<int> allWeapons;
    public int throws;
    public int meditationThrows;
    public int treesThrows;
    public int endleesThrows;
    public int targetThrows;
    public int rowThrows;
    public int gameVisit;

    //LIST
    public List<ItemState> weaponStates;
    public List<bool> weaponsNovelty;
    public List<bool> weaponsSale;
    public List<float> weaponsAdsPrice;
    public List<AchivmentState> achivmentStates;
    

    //BOOLS
    public bool noAds;
    public bool starterPack;
    public bool weaponsPack1;
    public bool weaponsPack2;
    public bool weaponsPack3;
    public bool weaponsPack4;
    public bool weaponsPack5;
    public bool weaponsPack6;

    //ENDLESS
    public int genCountEndless;
    public int endlessThrustCountFromGoldenBag;
    /// <summary>
    /// Nullable, so null is a separate state from 0. On save it becomes a JsonNullableFloat, and on
    /// load it converts back.
    /// </summary>
    public float? prevPosEndless;

    public string lastEndlessThrustedPlatformName;
    /// <summary>
    /// Positions and names sit in two separate lists, SerializableVector3 for positions and strings
    /// for names.
    /// </summary>
    public List<SerializableVector3> activePoolEndlessPos;
    public List<string> activePoolEndlessName;
    public List<string> endlessGoldenBagPlatformsName;

    //TUTOR
    public bool mediationTutor;
    public bool endlessTutor;
    public bool treesTutor;
    public bool targetTutor;
    public bool buyNewKnifeTutor;
    public bool collectComboTutor;
    public bool nextTapTutor;
    public bool shopFirstTutor;
    public bool shopSecondTutor;
    public bool shopThirdTutor;
    public bool newModsTutor;
    public bool gotoNextModsTutor;
    public bool fullTutor;
    public bool firstSwipeKnife;
    public bool swipeTutor;

    public string language;

    /// <summary>
    /// Sets nothing, so every field other than saveVersion keeps its language default: 0, false,
    /// null or DateTime.MinValue.
    /// </summary>
    public PlayerData()
    {
        
    }
}
/// <summary>
/// Mirror of PlayerData with the same field names and order. It differs only in using JsonDateTime
/// for the five dates and JsonNullableFloat for prevPosEndless.
/// </summary>
[Serializable]
public class JsonPlayerData
{
    public int saveVersion;
    //STAT
    public int coins;
    public int purchasedCoins;
    public float treesMaxHeight;
    public float treesFlagHeight;
    public int endlessTotalObjects;
    public int meditationMaxThrust;
    public int targetMaxCombo;
    public JsonDateTime lastGachaSpinDate;
    public JsonDateTime lastBeesFalling;
    public JsonDateTime lastShopGetCoins;
    public JsonDateTime lastNewSale;
    public JsonDateTime lastEndlessNewRecordShare;

    public int gachaOpenCount;
    public int gachaWeaponsCount;
    public List<int> basicWeapons;
    public List<int> allWeapons;
    public int throws;
    public int meditationThrows;
    public int treesThrows;
    public int endleesThrows;
    public int targetThrows;
    public int rowThrows;
    public int gameVisit;

    //LIST
    public List<ItemState> weaponStates;
    public List<bool> weaponsNovelty;
    public List<bool> weaponsSale;
    public List<float> weaponsAdsPrice;
    public List<AchivmentState> achivmentStates;

    //BOOLS
    public bool noAds;
    public bool starterPack;
    public bool weaponsPack1;
    public bool weaponsPack2;
    public bool weaponsPack3;
    public bool weaponsPack4;
    public bool weaponsPack5;
    public bool weaponsPack6;

    //ENDLESS
    public int genCountEndless;
    public int endlessThrustCountFromGoldenBag;
    public JsonNullableFloat prevPosEndless;

    public string lastEndlessThrustedPlatformName;
    public List<SerializableVector3> activePoolEndlessPos;
    public List<string> activePoolEndlessName;
    public List<string> endlessGoldenBagPlatformsName;

    //TUTOR
    public bool mediationTutor;
    public bool endlessTutor;
    public bool treesTutor;
    public bool targetTutor;
    public bool buyNewKnifeTutor;
    public bool collectComboTutor;
    public bool nextTapTutor;
    public bool shopFirstTutor;
    public bool shopSecondTutor;
    public bool shopThirdTutor;
    public bool newModsTutor;
    public bool gotoNextModsTutor;
    public bool fullTutor;
    public bool firstSwipeKnife;
    public bool swipeTutor;

    public string language;

    /// <summary>
    /// Leaves every field at its default, including saveVersion at 0 and all lists null.
    /// </summary>
    public JsonPlayerData()
    {

    }

    /// <summary>
    /// Copies each PlayerData field across, and the dates and prevPosEndless pass through implicit
    /// conversions. Lists are reference types, so this object shares the same List instances with
    /// the source instead of copying them, and later changes to those lists show in both objects.
    /// Passing null throws NullReferenceException on the first read of data.
    /// </summary>
    public JsonPlayerData(PlayerData data)
    {
        saveVersion = data.saveVersion;
        //STAT
        coins = data.coins;
        purchasedCoins = data.purchasedCoins;
        treesMaxHeight = data.treesMaxHeight;
        treesFlagHeight = data.treesFlagHeight;
        endlessTotalObjects = data.endlessTotalObjects;
        meditationMaxThrust = data.meditationMaxThrust;
        targetMaxCombo = data.targetMaxCombo;
        // Each DateTime becomes a JsonDateTime through an implicit conversion defined on that
        // type.
        lastGachaSpinDate = data.lastGachaSpinDate;
        lastBeesFalling = data.lastBeesFalling;
        lastShopGetCoins = data.lastShopGetCoins;
        lastNewSale = data.lastNewSale;
        lastEndlessNewRecordShare = data.lastEndlessNewRecordShare;

        gachaOpenCount = data.gachaOpenCount;
        gachaWeaponsCount = data.gachaWeaponsCount;
        basicWeapons = data.basicWeapons;
        allWeapons = data.allWeapons;
        throws = data.throws;
        meditationThrows = data.meditationThrows;
        treesThrows = data.treesThrows;
        endleesThrows = data.endleesThrows;
        targetThrows = data.targetThrows;
        rowThrows = data.rowThrows;
        gameVisit = data.gameVisit;

        //LIST
        weaponStates = data.weaponStates;
        weaponsNovelty = data.weaponsNovelty;
        weaponsSale = data.weaponsSale;
        weaponsAdsPrice = data.weaponsAdsPrice;
        achivmentStates = data.achivmentStates;

        //BOOLS
        noAds = data.noAds;
        starterPack = data.starterPack;
        weaponsPack1 = data.weaponsPack1;
        weaponsPack2 = data.weaponsPack2;
        weaponsPack3 = data.weaponsPack3;
        weaponsPack4 = data.weaponsPack4;
        weaponsPack5 = data.weaponsPack5;
        weaponsPack6 = data.weaponsPack6;

        //ENDLESS
        genCountEndless = data.genCountEndless;
        endlessThrustCountFromGoldenBag = data.endlessThrustCountFromGoldenBag;
        // Converted implicitly from float? by an operator on JsonNullableFloat.
        prevPosEndless = data.prevPosEndless;

        lastEndlessThrustedPlatformName = data.lastEndlessThrustedPlatformName;
        activePoolEndlessPos = data.activePoolEndlessPos;
        activePoolEndlessName = data.activePoolEndlessName;
        endlessGoldenBagPlatformsName = data.endlessGoldenBagPlatformsName;

        //TUTOR
        mediationTutor = data.mediationTutor;
        endlessTutor = data.endlessTutor;
        treesTutor = data.treesTutor;
        targetTutor = data.targetTutor;
        buyNewKnifeTutor = data.buyNewKnifeTutor;
        collectComboTutor = data.collectComboTutor;
        nextTapTutor = data.nextTapTutor;
        shopFirstTutor = data.shopFirstTutor;
        shopSecondTutor = data.shopSecondTutor;
        shopThirdTutor = data.shopThirdTutor;
        newModsTutor = data.newModsTutor;
        gotoNextModsTutor = data.gotoNextModsTutor;
        fullTutor = data.fullTutor;
        firstSwipeKnife = data.firstSwipeKnife;
        swipeTutor = data.swipeTutor;

        language = data.language;
    }

    /// <summary>
    /// Builds a new PlayerData from the argument alone and never reads this instance, so any
    /// JsonPlayerData, even an empty one, can do the conversion. The object initializer runs after
    /// the saveVersion field initializer, so the stored version wins: a jsonData with saveVersion 0
    /// yields a PlayerData with 0, not 1. Lists are handed over by reference, and a null jsonData
    /// throws NullReferenceException.
    /// </summary>
    public PlayerData GetPlayerData(JsonPlayerData jsonData)
    {
        // A field missing from this initializer keeps its PlayerData default after loading, so
        // each new PlayerData field needs a line here as well as in the constructor above.
        PlayerData fileData = new PlayerData
        {
            saveVersion = jsonData.saveVersion,
            //STAT
            coins = jsonData.coins,
            purchasedCoins = jsonData.purchasedCoins,
            treesMaxHeight = jsonData.treesMaxHeight,
            treesFlagHeight = jsonData.treesFlagHeight,
            endlessTotalObjects = jsonData.endlessTotalObjects,
            meditationMaxThrust = jsonData.meditationMaxThrust,
            targetMaxCombo = jsonData.targetMaxCombo,
            lastGachaSpinDate = jsonData.lastGachaSpinDate,
            lastBeesFalling = jsonData.lastBeesFalling,
            lastShopGetCoins = jsonData.lastShopGetCoins,
            lastNewSale = jsonData.lastNewSale,
            lastEndlessNewRecordShare = jsonData.lastEndlessNewRecordShare,

            gachaOpenCount = jsonData.gachaOpenCount,
            gachaWeaponsCount = jsonData.gachaWeaponsCount,
            basicWeapons = jsonData.basicWeapons,
            allWeapons = jsonData.allWeapons,
            throws = jsonData.throws,
            meditationThrows = jsonData.meditationThrows,
            treesThrows = jsonData.treesThrows,
            endleesThrows = jsonData.endleesThrows,
            targetThrows = jsonData.targetThrows,
            rowThrows = jsonData.rowThrows,
            gameVisit = jsonData.gameVisit,

            //LIST
            weaponStates = jsonData.weaponStates,
            weaponsNovelty = jsonData.weaponsNovelty,
            weaponsSale = jsonData.weaponsSale,
            weaponsAdsPrice = jsonData.weaponsAdsPrice,
            achivmentStates = jsonData.achivmentStates,

            //BOOLS
            noAds = jsonData.noAds,
            starterPack = jsonData.starterPack,
            weaponsPack1 = jsonData.weaponsPack1,
            weaponsPack2 = jsonData.weaponsPack2,
            weaponsPack3 = jsonData.weaponsPack3,
            weaponsPack4 = jsonData.weaponsPack4,
            weaponsPack5 = jsonData.weaponsPack5,
            weaponsPack6 = jsonData.weaponsPack6,

            //ENDLESS
            genCountEndless = jsonData.genCountEndless,
            endlessThrustCountFromGoldenBag = jsonData.endlessThrustCountFromGoldenBag,
            prevPosEndless = jsonData.prevPosEndless,

            lastEndlessThrustedPlatformName = jsonData.lastEndlessThrustedPlatformName,
            activePoolEndlessPos = jsonData.activePoolEndlessPos,
            activePoolEndlessName = jsonData.activePoolEndlessName,
            endlessGoldenBagPlatformsName = jsonData.endlessGoldenBagPlatformsName,

            //TUTOR
            mediationTutor = jsonData.mediationTutor,
            endlessTutor = jsonData.endlessTutor,
            treesTutor = jsonData.treesTutor,
            targetTutor = jsonData.targetTutor,
            buyNewKnifeTutor = jsonData.buyNewKnifeTutor,
            collectComboTutor = jsonData.collectComboTutor,
            nextTapTutor = jsonData.nextTapTutor,
            shopFirstTutor = jsonData.shopFirstTutor,
            shopSecondTutor = jsonData.shopSecondTutor,
            shopThirdTutor = jsonData.shopThirdTutor,
            newModsTutor = jsonData.newModsTutor,
            gotoNextModsTutor = jsonData.gotoNextModsTutor,
            fullTutor = jsonData.fullTutor,
            firstSwipeKnife = jsonData.firstSwipeKnife,
            swipeTutor = jsonData.swipeTutor,

            language = jsonData.language
        };

        return fileData;
    }
}
