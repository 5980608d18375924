// Stand-in for the Unity engine: Coroutine, a running IEnumerator stepped by the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private readonly List<Coroutine> waiters = new List<Coroutine>();
        private object waitingFor;
        private int yieldFrame;
        private int yieldFixedStep;
        private bool yieldedAtEndOfFrame;
        private double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            this.owner = owner;
            this.root = root;
            this.methodName = methodName;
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
                yieldFixedStep = Engine.fixedSteps;
                yieldedAtEndOfFrame = Engine.phase == Engine.EndOfFramePhase;
                if (current is WaitForSeconds wait)
                {
                    resumeTime = Engine.time + wait.seconds;
                }
                return;
            }
        }

        /// <summary>Whether what it waits for is over, in this phase of the frame.</summary>
        internal bool Ready(int phase)
        {
            switch (waitingFor)
            {
                case Coroutine other:
                    return phase == Engine.UpdatePhase && other.done;
                case WaitForFixedUpdate _:
                    return phase == Engine.FixedPhase && Engine.fixedSteps > yieldFixedStep;
                case WaitForEndOfFrame _:
                    return phase == Engine.EndOfFramePhase && (Time.frameCount > yieldFrame || !yieldedAtEndOfFrame);
                case WaitForSeconds _:
                    return phase == Engine.UpdatePhase && Time.frameCount > yieldFrame && Engine.time >= resumeTime - 1e-6;
                default:
                    return phase == Engine.UpdatePhase && Time.frameCount > yieldFrame;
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
