using UnityEngine;

/// <summary>
/// The knife events a weapon skin answers.
/// </summary>
public interface IKnivesActions
{
    void OnSwitchMode(GameMode mode);
    void OnGameOver(ref Collider col);
    void OnKnifeSwiped(ref float value);
    void OnKnifeThrusted(Vector3 pos, bool newThrust);
    void OnRestart();
    void OnKnifeTarget(ref int points);
}
