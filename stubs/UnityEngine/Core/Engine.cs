// Stand-in for the Unity engine: the engine's own loop (not Unity API), the side the host drives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int UpdatePhase = 0;
        internal const int FixedPhase = 1;
        internal const int EndOfFramePhase = 2;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<(Object target, double time)> pendingDestroys = new List<(Object, double)>();
        internal static double time;
        internal static double unscaledTime;
        internal static int fixedSteps;
        internal static int phase;
        private static double fixedTimeLeft;

        internal sealed class Invocation
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public readonly double time;

            public Invocation(MonoBehaviour target, string method, double time)
            {
                this.target = target;
                this.method = method;
                this.time = time;
            }
        }

        /// <summary>One frame: time advances, pending Starts, Updates, Invokes, coroutines, LateUpdates,
        /// then the physics steps the time allows (FixedUpdate, bodies moved), then end-of-frame coroutines.</summary>
        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            unscaledTime += deltaTime;
            time += Time.deltaTime;
            Component[] all = components.ToArray();
            foreach (Component c in all)
            {
                Messages m = Messages.Of(c);
                if (m.Start != null && !c.started && IsRunning(c))
                {
                    c.started = true;
                    Messages.Call(c, m.Start);
                }
            }
            RunFrameMethod(all, m => m.Update);
            foreach (Invocation i in invokes.FindAll(i => i.time <= time + 1e-6))
            {
                if (invokes.Remove(i) && i.target.IsAlive)
                {
                    Messages.Call(i.target, Messages.Find(i.target.GetType(), i.method, null));
                }
            }
            RunCoroutines(UpdatePhase);
            RunFrameMethod(all, m => m.LateUpdate);
            fixedTimeLeft += Time.deltaTime;
            while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                FixedStep();
            }
            RunCoroutines(EndOfFramePhase);
            phase = UpdatePhase;
            List<(Object target, double time)> due = pendingDestroys.FindAll(d => d.time <= time + 1e-6);
            pendingDestroys.RemoveAll(d => d.time <= time + 1e-6);
            foreach ((Object target, double _) in due)
            {
                Object.DestroyImmediate(target);
            }
        }

        public static void Run(float seconds)
        {
            int steps = (int)Math.Ceiling(seconds / 0.02 - 1e-6);
            for (int i = 0; i < steps; i++)
            {
                Step(0.02f);
            }
        }

        /// <summary>Destroys every object (OnDisable/OnDestroy run), time back to 0, Resources and PlayerPrefs forgotten.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Object.DestroyImmediate(go);
                }
            }
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            time = 0;
            unscaledTime = 0;
            fixedTimeLeft = 0;
            fixedSteps = 0;
            phase = UpdatePhase;
            Time.frameCount = 0;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Input.ClearTouch();
            Resources.ResetCache();
            PlayerPrefs.ResetCache();
        }

        /// <summary>One finger down at position (screen pixels): Input.touchCount 1, GetTouch(0).position.</summary>
        public static void SetTouch(Vector2 position)
        {
            Input.SetTouch(position);
        }

        public static void ClearTouch()
        {
            Input.ClearTouch();
        }

        /// <summary>collider hits other at point: OnCollisionEnter to both sides, each Collision seen from its side.</summary>
        public static void Collide(Collider collider, Collider other, Vector3 point)
        {
            Deliver(collider, "OnCollisionEnter", new Collision(collider, other, point));
            Deliver(other, "OnCollisionEnter", new Collision(other, collider, point));
        }

        public static void TriggerEnter(Collider trigger, Collider other)
        {
            Deliver(trigger, "OnTriggerEnter", other);
            Deliver(other, "OnTriggerEnter", trigger);
        }

        public static void TriggerExit(Collider trigger, Collider other)
        {
            Deliver(trigger, "OnTriggerExit", other);
            Deliver(other, "OnTriggerExit", trigger);
        }

        /// <summary>To the collider's object and, when it is elsewhere, its attached rigidbody's object.</summary>
        private static void Deliver(Collider collider, string message, object arg)
        {
            Messages.Send(collider.gameObject, message, arg);
            Rigidbody body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject)
            {
                Messages.Send(body.gameObject, message, arg);
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            pendingDestroys.Add((target, time + delay));
        }

        private static bool IsRunning(Component c)
        {
            return c.IsAlive && c.EnabledSelf && c.awakened && c.gameObject.activeInHierarchy;
        }

        private static void RunFrameMethod(Component[] all, Func<Messages, System.Reflection.MethodInfo> pick)
        {
            foreach (Component c in all)
            {
                System.Reflection.MethodInfo method = pick(Messages.Of(c));
                if (method != null && (c.started || Messages.Of(c).Start == null) && IsRunning(c))
                {
                    Messages.Call(c, method);
                }
            }
        }

        private static void RunCoroutines(int currentPhase)
        {
            phase = currentPhase;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.Ready(currentPhase))
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void FixedStep()
        {
            float frameDelta = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            Component[] all = components.ToArray();
            RunFrameMethod(all, m => m.FixedUpdate);
            foreach (Component c in all)
            {
                if (c is Rigidbody body && body.IsAlive && body.gameObject.activeInHierarchy)
                {
                    body.Integrate(Time.fixedDeltaTime);
                }
            }
            fixedSteps++;
            RunCoroutines(FixedPhase);
            Time.deltaTime = frameDelta;
        }
    }
}
