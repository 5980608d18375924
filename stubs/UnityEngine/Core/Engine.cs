// Stand-in for the Unity engine: the engine's own loop (not Unity API), the side the host drives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        private static double fixedTimeLeft;

        /// <summary>One frame: time advances, pending Starts, Updates, coroutines,
        /// then the physics steps the time allows (bodies moved).</summary>
        public static void Step(float deltaTime)
        {
            // Step calls no LateUpdate or FixedUpdate itself, and it runs physics after Update and
            // the coroutines, whereas Unity runs FixedUpdate and physics before Update.
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            time += deltaTime;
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
            foreach (Component c in all)
            {
                Messages m = Messages.Of(c);
                if (m.Update != null && (c.started || m.Start == null) && IsRunning(c))
                {
                    Messages.Call(c, m.Update);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.Ready())
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
            fixedTimeLeft += Time.deltaTime;
            // Nothing caps the fixed steps per frame the way Unity's Time.maximumDeltaTime does:
            // with a fixedDeltaTime of 0.02, Step(1f) integrates 50 times.
            while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                foreach (Component c in components.ToArray())
                {
                    if (c is Rigidbody body && body.IsAlive && body.gameObject.activeInHierarchy)
                    {
                        body.Integrate(Time.fixedDeltaTime);
                    }
                }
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
            time = 0;
            fixedTimeLeft = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0f;
            Input.ClearTouch();
            Resources.ResetCache();
            PlayerPrefs.ResetCache();
        }

        /// <summary>The app closing: OnApplicationQuit to every running behaviour, as the engine sends it.</summary>
        public static void Quit()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && IsRunning(c))
                {
                    Messages.Call(c, Messages.Find(c.GetType(), "OnApplicationQuit", null));
                }
            }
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
            // The message is sent whatever the colliders' enabled, isTrigger or rigidbodies are,
            // as are the trigger messages below, whereas Unity reports contacts only for enabled
            // colliders with a rigidbody on at least one side.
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

        private static bool IsRunning(Component c)
        {
            return c.IsAlive && c.EnabledSelf && c.awakened && c.gameObject.activeInHierarchy;
        }
    }
}
