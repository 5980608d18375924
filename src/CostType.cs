/// <summary>
/// How a shop weapon is got: open from the start, for coins, for rewarded videos, bought in a
/// store pack, as an achievement reward, as a daily prize or from the gacha chest.
/// </summary>
public enum CostType
{
    Basic,
    Coins,
    Video,
    USD,
    Achievement,
    DailyPrize,
    Gacha
}
