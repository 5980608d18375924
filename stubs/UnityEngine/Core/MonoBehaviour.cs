// Stand-in for the Unity engine: MonoBehaviour, the scripts' base, with coroutines and Invoke.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> running = new List<Coroutine>();

        /// <summary>Runs the routine to its first yield now; null (and an error) on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, value);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            return Begin((IEnumerator)method.Invoke(this, args), methodName);
        }

        private Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine, methodName);
            running.Add(coroutine);
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            running.Find(c => c.root == routine)?.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in running.FindAll(c => c.methodName == methodName))
            {
                c.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in running.ToArray())
            {
                c.Stop();
            }
        }

        /// <summary>Calls the named method of this script after time seconds of engine time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Engine.time + time));
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
        }

        public bool IsInvoking()
        {
            return Engine.invokes.Exists(i => ReferenceEquals(i.target, this));
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Exists(i => ReferenceEquals(i.target, this) && i.method == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override void ResetClone()
        {
            base.ResetClone();
            running = new List<Coroutine>();
        }

        internal override void Release()
        {
            StopAllCoroutines();
            CancelInvoke();
            base.Release();
        }
    }
}
