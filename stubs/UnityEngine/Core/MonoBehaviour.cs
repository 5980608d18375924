// Stand-in for the Unity engine: MonoBehaviour, the scripts' base, with coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> running = new List<Coroutine>();

        /// <summary>Runs the routine to its first yield now; null (and an error) on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            running.Add(coroutine);
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in running.ToArray())
            {
                c.Stop();
            }
        }

        internal override void ResetClone()
        {
            base.ResetClone();
            running = new List<Coroutine>();
        }

        internal override void Release()
        {
            StopAllCoroutines();
            base.Release();
        }
    }
}
