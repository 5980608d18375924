using UnityEngine;

/// <summary>
/// An extra on a platform that the platform puts back to its first state.
/// </summary>
public abstract class BasePlatformAdd : MonoBehaviour
{
    public abstract void ResetAdd();
}
