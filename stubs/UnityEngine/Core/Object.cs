// Stand-in for the Unity engine: Object, the base of everything the engine owns, with Unity's null rules.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;

        private int instanceId = ++nextId;
        private string objectName;
        internal bool destroyed;

        /// <summary>Unity's "fake null": false once destroyed (and, for components, while never added).</summary>
        internal virtual bool IsAlive => !destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => objectName;

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        public int GetInstanceID() => instanceId;

        internal Object ShallowClone()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = ++nextId;
            copy.destroyed = false;
            return copy;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || !a.IsAlive;
            bool bNull = ReferenceEquals(b, null) || !b.IsAlive;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.IsAlive;

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return !IsAlive;
            }
            return other is Object o && this == o;
        }

        public override int GetHashCode() => instanceId;

        public override string ToString() => GetName() + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj)
        {
            DestroyImmediate(obj);
        }

        /// <summary>Destroys after t seconds of engine time (at the end of that frame).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (t <= 0f)
            {
                DestroyImmediate(obj);
            }
            else if (!ReferenceEquals(obj, null))
            {
                Engine.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.destroyed)
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        /// <summary>With no scene loading, it only checks, as Unity does, that the object is a root.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : (target as Component)?.transform;
            if (t != null && t.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            }
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, false, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Clone(original, parent, false, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindAll(type))
            {
                return o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in FindAll(typeof(T)))
            {
                found.Add((T)o);
            }
            return found.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(FindAll(type)).ToArray();
        }

        /// <summary>Live objects (on active GameObjects) of the given type, in creation order.</summary>
        private static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.IsAlive || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }
    }
}
