// Stand-in for the Unity engine: GameObject, the scene's objects, their components and activation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active;

        /// <summary>A GameObject with these components; with typeof(RectTransform) its transform is a RectTransform.</summary>
        public GameObject(string name, params Type[] components)
            : this(name, Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t)) ? new RectTransform() : new Transform())
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, Transform transform, bool active = true)
        {
            this.active = active;
            SetName(name);
            Engine.objects.Add(this);
            this.transform = transform;
            Attach(transform);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag that is not
        /// defined in the project is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool CompareTag(string tag) => this.tag == tag;

        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentTransform)
                {
                    if (!t.gameObject.active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            ActiveChanged(was);
        }

        /// <summary>Runs Awake/OnEnable or OnDisable over the subtree when its activity in the hierarchy changed.</summary>
        internal void ActiveChanged(bool wasActiveInHierarchy)
        {
            bool now = activeInHierarchy;
            if (destroyed || now == wasActiveInHierarchy)
            {
                return;
            }
            if (now)
            {
                Activate();
            }
            else
            {
                Deactivate(false);
            }
        }

        private void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                Wake(c);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.active && child.gameObject.activeInHierarchy)
                {
                    child.gameObject.Activate();
                }
            }
        }

        /// <summary>OnDisable and coroutines stopped over the subtree; forced when it is being destroyed.</summary>
        private void Deactivate(bool force)
        {
            foreach (Component c in components.ToArray())
            {
                (c as MonoBehaviour)?.StopAllCoroutines();
                if (c.enableCalled && (force || !activeInHierarchy))
                {
                    c.enableCalled = false;
                    Messages.Call(c, Messages.Of(c).OnDisable);
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    child.gameObject.Deactivate(force);
                }
            }
        }

        /// <summary>Awake (once) then OnEnable, for a component whose object is active in the hierarchy.</summary>
        internal static void Wake(Component c)
        {
            if (!c.awakened && c.IsAlive && c.gameObject.activeInHierarchy)
            {
                c.awakened = true;
                Messages.Call(c, Messages.Of(c).Awake);
            }
            if (c.awakened && !c.enableCalled && c.EnabledSelf && c.IsAlive && c.gameObject.activeInHierarchy)
            {
                c.enableCalled = true;
                Messages.Call(c, Messages.Of(c).OnEnable);
            }
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            Engine.components.Add(c);
            if (!destroyed && activeInHierarchy)
            {
                Wake(c);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return ReplaceTransform(componentType);
            }
            // Attributes such as RequireComponent or DisallowMultipleComponent are not acted on
            // here, whereas Unity adds the required components and refuses a second copy.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            return c;
        }

        /// <summary>As Unity does for AddComponent&lt;RectTransform&gt;: the transform is swapped, keeping place and children.</summary>
        private Transform ReplaceTransform(Type type)
        {
            if (type.IsInstanceOfType(transform))
            {
                return transform;
            }
            Transform old = transform;
            Transform t = (Transform)Activator.CreateInstance(type, true);
            old.MoveInto(t);
            t.owner = this;
            components[components.IndexOf(old)] = t;
            Engine.components[Engine.components.IndexOf(old)] = t;
            old.destroyed = true;
            transform = t;
            return t;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>()
        {
            return Cast<T>(GetComponents(typeof(T)));
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(type.IsInstanceOfType).ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return null;
            }
            Component found = GetComponent(type);
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren(type, includeInactive);
            }
            return found;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            return found.ToArray();
        }

        private void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(components.FindAll(type.IsInstanceOfType));
            foreach (Transform child in transform.children)
            {
                child.gameObject.CollectInChildren(type, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInParent(typeof(T), includeInactive);
        }

        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    Component c = t.gameObject.GetComponent(type);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        private static T[] Cast<T>(Component[] found)
        {
            return Array.ConvertAll(found, c => (T)(object)c);
        }

        internal override void DestroyNow()
        {
            if (activeInHierarchy)
            {
                Deactivate(true);
            }
            Release();
            transform.SetParentRaw(null);
        }

        /// <summary>OnDestroy for each awoken component, then the whole subtree is gone from the engine.</summary>
        private void Release()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Component c in components.ToArray())
            {
                c.Release();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Release();
            }
        }
    }
}
