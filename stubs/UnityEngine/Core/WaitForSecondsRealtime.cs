// Stand-in for the Unity engine: WaitForSecondsRealtime, a coroutine wait in unscaled engine time.
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double waitUntil = -1;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        /// <summary>As Unity's: the clock starts at the first check, and the instruction can be yielded again.</summary>
        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0)
                {
                    waitUntil = Engine.unscaledTime + waitTime;
                }
                bool wait = Engine.unscaledTime < waitUntil - 1e-6;
                if (!wait)
                {
                    waitUntil = -1;
                }
                return wait;
            }
        }
    }
}
