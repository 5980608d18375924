// Stand-in for Unity UI: Toggle and ToggleGroup, with Unity's group rules.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get => m_Group;
            set => SetToggleGroup(value, true);
        }

        /// <summary>
        /// A change raises onValueChanged. Switched on in an active group, it switches the group's
        /// others off first; switched off as the group's last one on, it stays on unless the group
        /// allows switching off.
        /// </summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                if (m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled
                    && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        private void OnEnable()
        {
            SetToggleGroup(m_Group, false);
        }

        private void OnDisable()
        {
            if (m_Group != null)
                m_Group.UnregisterToggle(this);
        }

        private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null)
                m_Group.UnregisterToggle(this);
            if (setMemberValue)
                m_Group = newGroup;
            if (newGroup != null && isActiveAndEnabled)
            {
                newGroup.RegisterToggle(this);
                if (isOn)
                    newGroup.NotifyToggleOn(this);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;

        private readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff
        {
            get => m_AllowSwitchOff;
            set => m_AllowSwitchOff = value;
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
                toggles.Add(toggle);
        }

        public void UnregisterToggle(Toggle toggle)
        {
            toggles.Remove(toggle);
        }

        /// <summary>
        /// Switches every other registered toggle off, each raising its onValueChanged.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in toggles.ToArray())
                if (other != toggle)
                    other.isOn = false;
        }

        public bool AnyTogglesOn()
        {
            return toggles.Any(t => t.isOn);
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return toggles.Where(t => t.isOn);
        }
    }
}
