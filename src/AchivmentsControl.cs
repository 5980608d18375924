using Scripts.Utilities;

/// <summary>
/// Unlocks the achievements that game events reach, through AchivmentsManager.NewAchivment. The
/// indices are the asset's (see AchivmentsManager.SetAchievementsProgress).
/// </summary>
public class AchivmentsControl : Singleton<AchivmentsControl>
{
    private const int AllAchievementWeaponsIndex = 22;
    private const int FirstWeaponWonIndex = 34;
    private const int LogoTapIndex = 41;
    private const int GachaCountIndex = 53;

    private AchivmentsManager achivmentsManager;
    private GameManager gameManager;

    private void Awake()
    {
        achivmentsManager = ServiceProvider.AchivmentsManager;
        gameManager = ServiceProvider.GameManager;
    }

    /// <summary>
    /// Unlocks the gacha entry once the chest has been opened its target number of times.
    /// </summary>
    public void CheckGachaCount()
    {
        if (gameManager.playerData.gachaOpenCount >= achivmentsManager.AchivmentsItems[GachaCountIndex].target)
        {
            achivmentsManager.NewAchivment(GachaCountIndex);
        }
    }

    /// <summary>
    /// The first weapon won (gacha or daily prize).
    /// </summary>
    public void WinWeapon()
    {
        achivmentsManager.NewAchivment(FirstWeaponWonIndex);
    }

    /// <summary>
    /// The shop scrolled to its last page.
    /// </summary>
    public void CheckLogoTap()
    {
        achivmentsManager.NewAchivment(LogoTapIndex);
    }

    /// <summary>
    /// Unlocks the collector entry once every knife achievement is rewarded.
    /// </summary>
    public void CheckAhievementWeapons()
    {
        AchivmentsItems items = achivmentsManager.AchivmentsItems;
        int knives = 0;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].rewardType == RewardType.Knife)
                knives++;
        }

        if (achivmentsManager.GetAchievementOpenWeaponsCount() == knives)
        {
            achivmentsManager.NewAchivment(AllAchievementWeaponsIndex);
        }
    }

    /// <summary>
    /// Unlocks each closed entry whose progress, set from the statistics, has reached its target.
    /// </summary>
    public void CheckProgress()
    {
        AchivmentsItems items = achivmentsManager.AchivmentsItems;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].state == AchivmentState.Closed && items[i].target > 0 && items[i].curProgress >= items[i].target)
            {
                achivmentsManager.NewAchivment(i);
            }
        }
    }

    /// <summary>
    /// Unlocks every entry (cheat).
    /// </summary>
    public void SetTestAhivments(bool showNotification)
    {
        for (int i = 0; i < achivmentsManager.GetAchievementsCount(); i++)
        {
            achivmentsManager.NewAchivment(i, showNotification);
        }
    }
}
