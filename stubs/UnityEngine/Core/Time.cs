// Stand-in for the Unity engine: Time, the engine clock that Engine.Step advances.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since the start (Engine.Reset).</summary>
        public static float time => (float)Engine.time;

        public static float deltaTime { get; internal set; }

        /// <summary>With no time scale here, the same as time.</summary>
        public static float unscaledTime => (float)Engine.time;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; internal set; }
    }
}
