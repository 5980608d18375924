// Stand-in for the Unity engine: Animator (no animation; it records the triggers fired).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly List<string> firedTriggers = new List<string>();

        /// <summary>
        /// Not Unity API: the triggers fired on this animator, in order, for the host and tests.
        /// </summary>
        public IReadOnlyList<string> FiredTriggers => firedTriggers;

        /// <summary>
        /// True while the animator is active and enabled, when a real one has bound its controller.
        /// </summary>
        public bool isInitialized => isActiveAndEnabled;

        public void SetTrigger(string name)
        {
            firedTriggers.Add(name);
        }
    }
}
