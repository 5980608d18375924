/// <summary>
/// A prize's kind, Money or Knife; Money is the default value.
/// </summary>
public enum PrizeType
{
    Money,
    Knife
}
