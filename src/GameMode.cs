/// <summary>
/// The game modes that IKnivesActions.OnSwitchMode passes to a weapon skin.
/// </summary>
public enum GameMode
{
    Meditation,
    Endless,
    Trees,
    Target,
    Race,
    Fight,
    Boom
}
