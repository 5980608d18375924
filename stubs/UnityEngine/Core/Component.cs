// Stand-in for the Unity engine: Component, a part attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awakened;
        internal bool started;
        internal bool enableCalled;

        /// <summary>A component made with new and never added to a GameObject equals null, as in Unity.</summary>
        internal override bool IsAlive => !destroyed && !ReferenceEquals(owner, null);

        internal virtual bool EnabledSelf => true;

        public GameObject gameObject => owner;

        public Transform transform => owner?.transform;

        public string tag
        {
            get => owner.tag;
            set => owner.tag = value;
        }

        public bool CompareTag(string tag) => owner.CompareTag(tag);

        internal override string GetName() => ReferenceEquals(owner, null) ? base.GetName() : owner.GetName();

        internal override void SetName(string value)
        {
            if (ReferenceEquals(owner, null))
            {
                base.SetName(value);
            }
            else
            {
                owner.SetName(value);
            }
        }

        public Component GetComponent(Type type) => owner.GetComponent(type);

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T[] GetComponents<T>() => owner.GetComponents<T>();

        public Component[] GetComponents(Type type) => owner.GetComponents(type);

        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);

        public Component GetComponentInChildren(Type type, bool includeInactive = false) => owner.GetComponentInChildren(type, includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => owner.GetComponentsInChildren(type, includeInactive);

        public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);

        public Component GetComponentInParent(Type type, bool includeInactive = false) => owner.GetComponentInParent(type, includeInactive);

        public void SendMessage(string methodName) => owner.SendMessage(methodName);

        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

        /// <summary>After MemberwiseClone for Instantiate: the copy starts unattached and unawoken.</summary>
        internal virtual void ResetClone()
        {
            owner = null;
            awakened = false;
            started = false;
            enableCalled = false;
        }

        internal override void DestroyNow()
        {
            if (this is Transform && !ReferenceEquals(owner, null))
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            if (enableCalled)
            {
                enableCalled = false;
                Messages.Call(this, Messages.Of(this).OnDisable);
            }
            Release();
            owner?.components.Remove(this);
        }

        /// <summary>OnDestroy if it was awoken; then it is gone from the engine.</summary>
        internal virtual void Release()
        {
            if (awakened)
            {
                Messages.Call(this, Messages.Of(this).OnDestroy);
            }
            destroyed = true;
            Engine.components.Remove(this);
        }
    }
}
