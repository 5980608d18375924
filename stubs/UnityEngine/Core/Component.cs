// Stand-in for the Unity engine: Component, a part attached to a GameObject.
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

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);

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
