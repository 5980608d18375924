// Stand-in for the Unity engine: Physics, the world's settings (bodies move, nothing is detected).
namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
    }
}
