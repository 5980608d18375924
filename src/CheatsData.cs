/*
 * A ScriptableObject asset that can be created from the editor's Create menu and holds a set of
 * string fields serialized with the asset; the code shown here only stores these strings and does
 * not read or compare them.
 */
using UnityEngine;

/// <summary>
/// fileName sets the default name given to a new asset created through this menu entry.
/// </summary>
[CreateAssetMenu(fileName = "CheatsData", menuName = "CheatsData")]
public class CheatsData : ScriptableObject
{
    public string adminKey;
    public string resetCode;
    public string allKnivesCode;
    public string allAdsKnivesCode;
    public string allDonateKnivesCode;
    public string moneyCode;
    public string disableAdsCode;
    public string enableAdsCode;
    public string lockAllKnivesCode;
    public string showFpsCode;
    public string allAchievements;
    public string showAllKnivesPacks;
    public string skipFightInvites;
    public string addBoomRockets;
    public string addBoomAttempts;
    public string setRaceFinalKnife;
    public string skipGachaTime;
    public string achievementsKnives;
    public string dailyPrizeKnives;
    public string showComplexityCode;
    public string disableQuestsSkipAds;
    public string hideGui;
}
