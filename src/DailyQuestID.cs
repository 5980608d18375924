/// <summary>
/// Quests that open a screen instead of a game mode: "buy in the shop" and "get an achievement".
/// </summary>
public enum DailyQuestID
{
    WeaponsOpen = 30,
    ChallengesOpen = 31
}
