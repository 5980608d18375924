// Stand-in for the Unity engine: Space, the frame a Transform moves or turns in.
namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }
}
