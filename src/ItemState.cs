/// <summary>
/// A saved weapon state; ShopManager counts only Open as owned.
/// </summary>
public enum ItemState
{
    Closed,
    Open
}
