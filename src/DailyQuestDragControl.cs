using UnityEngine;

/// <summary>
/// Sits on the daily quests panel and closes it.
/// </summary>
public class DailyQuestDragControl : MonoBehaviour
{
    public void CloseDailyQuests()
    {
        gameObject.SetActive(false);
    }
}
