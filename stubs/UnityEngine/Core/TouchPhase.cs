// Stand-in for the Unity engine: TouchPhase, the state of a finger in this frame.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}
