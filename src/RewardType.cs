/// <summary>
/// A reward's kind, Gold or Knife; Gold is the default value.
/// </summary>
public enum RewardType
{
    Gold,
    Knife
}
