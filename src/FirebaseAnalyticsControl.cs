using Firebase.Analytics;
using Scripts.Utilities;

/// <summary>
/// Sends the game's analytics events.
/// </summary>
public class FirebaseAnalyticsControl : Singleton<FirebaseAnalyticsControl>
{
    public void GetDailyQuestsFinalReward()
    {
        FirebaseAnalytics.LogEvent("DailyQuestsFinalReward");
    }

    public void RewardedVideoWeaponsTarget()
    {
        FirebaseAnalytics.LogEvent("RewardedVideoWeaponsTarget");
    }

    /// <summary>
    /// The placement name is the event's name.
    /// </summary>
    public void PremiumMembershipPlacementEvent(string name)
    {
        FirebaseAnalytics.LogEvent(name);
    }
}
