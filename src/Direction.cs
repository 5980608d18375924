public enum Direction
{
    Left,
    Right
}
