/*
 * Asset holding the quest catalogue and the number of quests in one day, with indexed access that
 * reads and writes the array directly.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DailyQuestsData", menuName = "DailyQuestsData")]
public class DailyQuestsData : ScriptableObject
{
    [SerializeField]
    private DailyQuest[] list;

    [SerializeField] 
    private int dailyQuestsCount;
    public int DailyQuestsCount => dailyQuestsCount;

    public DailyQuest this[int index]
    {
        get => list[index];
        set => list[index] = value;
    }

    public int Length => list.Length;
}
