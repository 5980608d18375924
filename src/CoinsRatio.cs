public enum CoinsRatio
{
    X1 = 1,
    X2 = 2,
    X3 = 3
}
