using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The days of the daily prize cycle, in order, and the colours of the gift cells
/// (Resources/DailyPrize/DailyPrizeItems).
/// </summary>
[CreateAssetMenu(fileName = "DailyPrizeItems", menuName = "DailyPrizeItems")]
public class DailyPrizeItems : ScriptableObject
{
    [SerializeField]
    private List<DailyPrizeItem> list;

    public Color greenFullColor;
    public Color whiteFullColor;
    public Color whiteAlphaColor;
    public Color goldColorFull;

    public DailyPrizeItem this[int index]
    {
        get => list[index];
    }

    public int Length => list.Count;
}
