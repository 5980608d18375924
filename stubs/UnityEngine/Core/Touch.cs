// Stand-in for the Unity engine: Touch, a finger on the screen as Input reports it.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
    }
}
