// Stand-in for the Unity engine: WaitForSeconds, a coroutine wait in engine (scaled) time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
