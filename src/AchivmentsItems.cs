using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The achievements, in the order AchivmentsManager indexes them (Resources/Achivments/AchivmentsItems).
/// </summary>
[CreateAssetMenu(fileName = "AchivmentsItems", menuName = "AchivmentsItems")]
public class AchivmentsItems : ScriptableObject
{
    [SerializeField]
    private List<Achivment> list;

    public Color availableColor;
    public Color nonAvailableColor;

    public Achivment this[int index]
    {
        get => list[index];
    }

    public int Length => list.Count;

    /// <summary>
    /// The entry bound to that toggle.
    /// </summary>
    public Achivment GetAchivment(Toggle toggle)
    {
        return list.Find(a => a.toggle == toggle);
    }

    /// <summary>
    /// The first entry in that state, else null.
    /// </summary>
    public Achivment GetAchivment(AchivmentState state)
    {
        return list.Find(a => a.state == state);
    }

    public int GetRewardedCount()
    {
        return list.FindAll(a => a.state == AchivmentState.Rewarded).Count;
    }
}
