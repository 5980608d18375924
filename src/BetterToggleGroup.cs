/*
 * Extends a Unity toggle group so that, whenever a child toggle turns on, OnChange subscribers
 * receive the group's first active toggle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BetterToggleGroup : ToggleGroup
{
    public delegate void ChangedEventHandler(Toggle newActive);

    public BetterToggleGroup()
    {
    }

    public event ChangedEventHandler OnChange;

    public new void Start()
    {
        // Only toggles that are children when Start runs get listeners, so toggles added later
        // raise no event.
        var toggels = base.transform.GetComponentsInChildren<Toggle>();

        foreach (var toggle in toggels)
        {
            toggle.onValueChanged.AddListener((bool isSelected) =>
            {
                // Turn-off callbacks are skipped, so each switch raises one event.
                if (!isSelected) return;

                var active = this.Active();
                if (active != null)
                    DoOnChange(active);
            });
        }
    }

    public Toggle Active()
    {
        // Returns null when no toggle is on.
        return ActiveToggles().FirstOrDefault();
    }

    protected virtual void DoOnChange(Toggle newactive)
    {
        if (OnChange != null)
            OnChange(newactive);
    }
}
