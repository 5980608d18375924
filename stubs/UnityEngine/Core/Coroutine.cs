// Stand-in for the Unity engine: Coroutine, a running IEnumerator stepped by the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private readonly List<Coroutine> waiters = new List<Coroutine>();
        private object waitingFor;
        private int yieldFrame;
        private double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            stack.Push(root);
        }

        /// <summary>Runs until the next yield that waits; a yielded IEnumerator runs nested, in place.</summary>
        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Finish();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (current is Coroutine other)
                {
                    if (other.done)
                    {
                        continue;
                    }
                    other.waiters.Add(this);
                }
                waitingFor = current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds wait)
                {
                    resumeTime = Engine.time + wait.seconds;
                }
                return;
            }
        }

        /// <summary>Whether what it waits for is over.</summary>
        internal bool Ready()
        {
            switch (waitingFor)
            {
                case Coroutine other:
                    return other.done;
                case WaitForSeconds _:
                    return Time.frameCount > yieldFrame && Engine.time >= resumeTime - 1e-6;
                default:
                    // Any value not matched above, null included, resumes on the next frame, with
                    // none of the timing Unity gives WaitForFixedUpdate and WaitForEndOfFrame.
                    return Time.frameCount > yieldFrame;
            }
        }

        internal void Stop()
        {
            done = true;
            owner.running.Remove(this);
        }

        /// <summary>Ended: the coroutines that wait for it go on at once.</summary>
        private void Finish()
        {
            Stop();
            foreach (Coroutine waiter in waiters.ToArray())
            {
                if (!waiter.done && ReferenceEquals(waiter.waitingFor, this))
                {
                    waiter.Advance();
                }
            }
            waiters.Clear();
        }
    }
}
