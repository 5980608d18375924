/// <summary>
/// A weapon's weight; the value is its damage to boom shelves.
/// </summary>
public enum Weight
{
    Light = 1,
    Medium = 2,
    Heavy = 3
}
