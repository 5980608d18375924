// Stand-in for the Unity engine: Touch, a finger on the screen as Input reports it.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public TouchPhase phase { get; set; }
    }
}
