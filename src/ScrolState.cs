/// <summary>
/// Eleven states numbered 0 to 10 in declared order, so L3 is 10.
/// </summary>
public enum ScrolState
{
    L,
    L2,
    M,
    H,
    M2,
    M3,
    M4,
    M5,
    M6,
    M7,
    L3
}
