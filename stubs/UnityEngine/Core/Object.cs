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
            // Destroys the object at once, just as DestroyImmediate does. Unity instead destroys
            // it after the current Update loop, so in Unity it still compares unequal to null
            // until then; here it compares equal to null right after this call.
            DestroyImmediate(obj);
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

        /// <summary>A ScriptableObject's copy: a new instance with the original's serialized fields.</summary>
        public static T Instantiate<T>(T original) where T : ScriptableObject
        {
            ScriptableObject copy = ScriptableObject.CreateInstance(original.GetType());
            JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(original), copy);
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, position, rotation, parent);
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
