// Stand-in for the Unity engine: the message calls (Awake, Update, the collision and trigger messages...) found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, Messages> byType = new Dictionary<Type, Messages>();
        private static readonly Dictionary<(Type, string, Type), MethodInfo> byName = new Dictionary<(Type, string, Type), MethodInfo>();

        public MethodInfo Awake;
        public MethodInfo OnEnable;
        public MethodInfo Start;
        public MethodInfo Update;
        public MethodInfo OnDisable;
        public MethodInfo OnDestroy;

        /// <summary>The life-cycle methods of the component's type, looked up once per type.</summary>
        public static Messages Of(Component c)
        {
            Type type = c.GetType();
            if (!byType.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = Find(type, "Awake", null),
                    OnEnable = Find(type, "OnEnable", null),
                    Start = Find(type, "Start", null),
                    Update = Find(type, "Update", null),
                    OnDisable = Find(type, "OnDisable", null),
                    OnDestroy = Find(type, "OnDestroy", null),
                };
                byType[type] = m;
            }
            return m;
        }

        /// <summary>The method of that name on the most derived type that declares one, taking the argument or nothing.</summary>
        public static MethodInfo Find(Type type, string name, object arg)
        {
            Type argType = arg?.GetType();
            if (byName.TryGetValue((type, name, argType), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    bool takesArg = ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg));
                    if (takesArg && arg != null || found == null && (ps.Length == 0 || takesArg))
                    {
                        found = m;
                    }
                }
            }
            byName[(type, name, argType)] = found;
            return found;
        }

        /// <summary>Calls the method as the engine does: an exception is logged, not thrown; an IEnumerator result runs as a coroutine.</summary>
        public static void Call(Component target, MethodInfo method, object arg = null)
        {
            if (method == null)
            {
                return;
            }
            object result;
            try
            {
                result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return;
            }
            if (result is IEnumerator routine && target is MonoBehaviour behaviour && behaviour.isActiveAndEnabled)
            {
                behaviour.StartCoroutine(routine);
            }
        }

        /// <summary>Calls the named method on every MonoBehaviour of the object; false when none has it.</summary>
        public static bool Send(GameObject go, string name, object arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MethodInfo method = c is MonoBehaviour ? Find(c.GetType(), name, arg) : null;
                if (method != null)
                {
                    received = true;
                    Call(c, method, arg);
                }
            }
            return received;
        }
    }
}
