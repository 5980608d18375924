// Stand-in for the Unity engine: Time, the engine clock that Engine.Step advances.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since the start (Engine.Reset).</summary>
        public static float time => (float)Engine.time;

        public static float deltaTime { get; internal set; }

        public static float unscaledTime => (float)Engine.unscaledTime;

        public static float unscaledDeltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; internal set; }

        /// <summary>The engine's unscaled clock: frames are simulated, so real time is the time they cover.</summary>
        public static float realtimeSinceStartup => (float)Engine.unscaledTime;
    }
}
