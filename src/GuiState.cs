/// <summary>
/// The GUI screen states, Home through DailyPrize, in declared order.
/// </summary>
public enum GuiState
{
    Home,
    GamePlay,
    GameOver,
    Weapons,
    Achivments,
    DailyPrize
}
