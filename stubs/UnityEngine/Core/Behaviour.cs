// Stand-in for the Unity engine: Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        internal override bool EnabledSelf => isEnabled;

        /// <summary>Switching it on an active object calls OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (!IsAlive || !awakened || !gameObject.activeInHierarchy)
                {
                    return;
                }
                if (value)
                {
                    GameObject.Wake(this);
                }
                else if (enableCalled)
                {
                    enableCalled = false;
                    Messages.Call(this, Messages.Of(this).OnDisable);
                }
            }
        }

        public bool isActiveAndEnabled => isEnabled && IsAlive && gameObject.activeInHierarchy;
    }
}
