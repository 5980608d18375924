/// <summary>
/// Closed first, so padding and fresh saves (0) are Closed.
/// </summary>
public enum AchivmentState
{
    Closed,
    Open,
    Rewarded
}
