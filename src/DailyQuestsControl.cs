/*
 * Keeps the day's set of quests, drawn at random from a catalogue asset, and tracks the player's
 * progress on them. SetQuests compares the saved refresh date with the clock. If that date has
 * passed, it draws a new set and sets the next refresh to 06:00. If not, it matches the saved
 * entries back onto catalogue entries by id. Each game event method checks a fixed quest id
 * against the cached id list and then raises progress. Reaching the target count marks the quest
 * completed, saves it and may show a notice. The quest list, the id list and the card UI are
 * rebuilt together whenever the set changes.
 */
using System;
using System.Collections.Generic;
using Scripts.Utilities;
using UnityEngine;

[Serializable]
public class DailyQuestCardSaveData
{
    public bool skipped;

    public DailyQuestCardSaveData(bool skipped)
    {
        this.skipped = skipped;
    }
}

public class DailyQuestsControl : Singleton<DailyQuestsControl>
{
    [SerializeField]
    private DailyQuestNotifyControl dailyQuestNotifyControl;
    [SerializeField]
    private DailyQuestUIManager dailyQuestUIManager;
    
    /// <summary>
    /// Holds the catalogue's own DailyQuest objects, not copies, so progress written through this
    /// list lands on the catalogue entries.
    /// </summary>
    private List<DailyQuest> currentDayQuests;
    public List<DailyQuest> CurrentDayQuests => currentDayQuests;
    /// <summary>
    /// Ids of currentDayQuests, rebuilt by UpdateCurrentDailyQuestsIds, so that CheckQuest can
    /// answer without walking the quest objects.
    /// </summary>
    private List<int> currentDailyQuestsIds;

    /// <summary>
    /// Catalogue asset loaded in Init; LoadQuests, SelectDailyQuests and SkipQuest all index into
    /// it.
    /// </summary>
    private DailyQuestsData dailyQuestsData;
    private GameManager gameManager;

    private void Awake()
    {
        // Read once here, so ServiceProvider must already hold the GameManager when this object
        // wakes.
        gameManager = ServiceProvider.GameManager;
        
        currentDayQuests = new List<DailyQuest>();
        currentDailyQuestsIds = new List<int>();
        
        Init();
    }

    private void Init()
    {
        // The explicit cast throws if the asset at this Resources path is of another type.
        dailyQuestsData = (DailyQuestsData)Resources.Load("DailyQuests/DailyQuestsData");
    }

    public void SetQuests()
    {
        DateTime curTime = DateTime.Now;
        DateTime updateTime = gameManager.dailyQuestsSaveData.updateDate;
        
        // A refresh date at or before now means the day's set has expired; SetNewQuests forces
        // this branch by setting DateTime.MinValue.
        if ((updateTime - curTime).TotalSeconds <= 0)
        {
            //Определяем новую дату обновления квестов
            
            SelectDailyQuests();
            
            //Если текущее время меньше 6 утра, то обновляем корзину в тот же день в 6
            //Иначе обновляем в 6 на следующий день
            if (curTime.Hour < 6)
            {
                // At 03:15 on the 10th the next refresh becomes 06:00 on the 10th; at 14:00 on the
                // 10th it becomes 06:00 on the 11th, and AddDays carries the 31st over into the
                // next month.
                gameManager.dailyQuestsSaveData.updateDate = new DateTime(curTime.Year, curTime.Month, curTime.Day, 6, 0, 0);
            }
            else
            {
                var dateTime = curTime.AddDays(1);
                gameManager.dailyQuestsSaveData.updateDate = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 6, 0, 0);
            }
            
            // saveNow is false here, so only the in-memory save data changes until GameManager
            // saves player data.
            SaveQuests();
        }
        else
        {
            //Если сохраненная дата обновления не настала, то есть еще не пришло время выполнения квестов, то загружаем сохренные квесты
            LoadQuests();
        }
    }

    /// <summary>
    /// Rebuilds the day's list in saved order by finding the catalogue entry with each saved id and
    /// copying progress and flags onto it; the scan stops at the first match, and saved ids with no
    /// catalogue entry are dropped.
    /// </summary>
    private void LoadQuests()
    {
        currentDayQuests.Clear();

        foreach (var saveData in gameManager.dailyQuestsSaveData.currentDayQuests)
        {
            for (int i = 0; i < dailyQuestsData.Length; i++)
            {
                var quest = dailyQuestsData[i];
                
                if (saveData.id == quest.id)
                {
                    quest.progress = saveData.progress;
                    quest.rewarded = saveData.rewarded;
                    quest.completed = saveData.completed;
                    
                    currentDayQuests.Add(quest);
                    break;
                }
            }
        }
        
        UpdateCurrentDailyQuestsIds();
    }

    /// <summary>
    /// Replaces the saved list with a snapshot of every current quest's id, progress and flags;
    /// only with saveNow is GameManager asked to write player data.
    /// </summary>
    public void SaveQuests(bool saveNow = false)
    {
        gameManager.dailyQuestsSaveData.currentDayQuests.Clear();

        foreach (var quest in currentDayQuests)
        {
            var saveData = new CurrentDayQuestSavedData(quest.id, quest.progress, quest.completed, quest.rewarded);
            gameManager.dailyQuestsSaveData.currentDayQuests.Add(saveData);
        }

        if (saveNow)
        {
            gameManager.SavePlayerData();
        }
    }

    /// <summary>
    /// Zeroes the old set and then draws random catalogue indices, skipping any entry already
    /// picked, until the list holds DailyQuestsCount distinct entries. The loop can finish only if
    /// the catalogue has at least that many distinct entries.
    /// </summary>
    private void SelectDailyQuests()
    {
        ResetCurrentDailyQuests();
        
        do
        {
            // The int overload of Random.Range excludes its upper bound, so rand runs from 0 to
            // Length - 1.
            int rand = UnityEngine.Random.Range(0, dailyQuestsData.Length);
            var item = dailyQuestsData[rand];
            if (!currentDayQuests.Contains(item))
            {
                currentDayQuests.Add(item);
            }
        } while (currentDayQuests.Count < dailyQuestsData.DailyQuestsCount);
        
        // The UI manager's card skip data is reset for the new set before
        // UpdateCurrentDailyQuestsIds refreshes the cards.
        dailyQuestUIManager.ResetCardsSkippedData();
        
        UpdateCurrentDailyQuestsIds();
    }

    /// <summary>
    /// id is a position in currentDayQuests, not a quest id. The slot gets a random catalogue entry
    /// that is not already in the list; the old entry is still in the list while drawing, so it
    /// cannot be picked straight back. The replacement's own progress is not reset here, and
    /// SaveQuests is not called.
    /// </summary>
    public void SkipQuest(int id)
    {
        var item = currentDayQuests[id];
        // The skipped entry is cleared, so a later draw of it starts afresh.
        ClearQuest(item);

        do
        {
            int rand = UnityEngine.Random.Range(0, dailyQuestsData.Length);
            item = dailyQuestsData[rand];
        } while (currentDayQuests.Contains(item));

        currentDayQuests[id] = item;
        
        UpdateCurrentDailyQuestsIds();
    }

    /// <summary>
    /// Every method that replaces the set ends here, so the id cache and the cards stay in step
    /// with currentDayQuests.
    /// </summary>
    private void UpdateCurrentDailyQuestsIds()
    {
        currentDailyQuestsIds.Clear();

        foreach (var quest in currentDayQuests)
        {
            currentDailyQuestsIds.Add(quest.id);
        }
        
        dailyQuestUIManager.UpdateCards();
    }

    private bool CheckQuest(int id)
    {
        return currentDailyQuestsIds.Contains(id);
    }

    /// <summary>
    /// Adds one to each current quest with this id. With a count of 3, the third call reaches 3 and
    /// finishes the quest. A fourth call raises progress to 4, and FinishQuests returns at once.
    /// </summary>
    private void IncreaseQuest(int id)
    {
        foreach (var quest in currentDayQuests)
        {
            if (quest.id == id)
            {
                quest.progress++;

                if (quest.progress >= quest.count)
                {
                    FinishQuests(quest);
                }
            }
        }
    }

    /// <summary>
    /// The completed check lets this run once per quest per day, though progress calls keep
    /// reaching it. Completion is saved to memory only. No notice is shown while the swipeTutor
    /// flag is true. Otherwise the localized description is formatted with count as argument {0}.
    /// </summary>
    private void FinishQuests(DailyQuest item)
    {
        if (item.completed) return;
        item.completed = true;

        SaveQuests();
        
        if (!gameManager.playerData.swipeTutor)
        {
            dailyQuestNotifyControl.ShowDailyQuestNotify(
                string.Format(Singleton<LocalizationManager>.Instance.GetTextByKey(item.description), item.count));
        }
    }

    /// <summary>
    /// Zeroes each old quest's catalogue entry before dropping it, so an entry drawn again starts
    /// from nothing, and clears the day's total reward flag.
    /// </summary>
    private void ResetCurrentDailyQuests()
    {
        foreach (var item in currentDayQuests)
        {
            ClearQuest(item);
        }
        
        currentDayQuests.Clear();
        gameManager.dailyQuestsSaveData.totalRewardReceived = false;
    }

    /// <summary>
    /// Clears a catalogue entry's state for the day: its progress and its flags.
    /// </summary>
    private void ClearQuest(DailyQuest item)
    {
        item.progress = 0;
        item.completed = false;
        item.rewarded = false;
    }

    /// <summary>
    /// Each event hook maps to one fixed catalogue id; CheckQuest lets calls for quests outside
    /// today's set return without scanning.
    /// </summary>
    public void ComboThrust()
    {
        int id = 0;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void ComboGoldenRush()
    {
        int id = 1;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void ComboTnt()
    {
        int id = 2;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void ComboRecord()
    {
        int id = 3;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    /// <summary>
    /// Adds range instead of one: progress 7 with range 5 and count 10 becomes 12 and finishes the
    /// quest.
    /// </summary>
    public void ArcadePlatform(int range)
    {
        int id = 4;
        if (CheckQuest(id))
        {
            foreach (var quest in currentDayQuests)
            {
                if (quest.id == id)
                {
                    quest.progress += range;

                    if (quest.progress >= quest.count)
                    {
                        FinishQuests(quest);
                    }
                }
            }
        }
    }

    public void ArcadeGoldenBag()
    {
        int id = 5;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void ArcadeCoins()
    {
        int id = 6;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void ArcadeThrustTV()
    {
        int id = 7;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    /// <summary>
    /// Progress is set to the reported height rather than summed, so with count 50 the heights 30
    /// then 55 give progress 30 and then 55, which finishes the quest. After completion the method
    /// returns before progress is touched.
    /// </summary>
    public void ClimbUp(int newHeight)
    {
        int id = 8;
        if (CheckQuest(id))
        {
            foreach (var quest in currentDayQuests)
            {
                if (quest.id == id)
                {
                    if (quest.completed) return;
                    
                    quest.progress = newHeight;

                    if (quest.progress >= quest.count)
                    {
                        FinishQuests(quest);
                    }
                }
            }
        }
    }

    public void ClimbCoins()
    {
        int id = 9;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void ClimbDrone()
    {
        int id = 10;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void ClimbBox()
    {
        int id = 11;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void ClimbRecord()
    {
        int id = 12;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void TargetThrust()
    {
        int id = 13;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void TargetIdealThrust()
    {
        int id = 14;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void TargetBox()
    {
        int id = 15;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void TargetRecord()
    {
        int id = 16;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void RaceCoins()
    {
        int id = 17;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void RaceRecord()
    {
        int id = 18;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void RaceLives()
    {
        int id = 19;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void RaceSave()
    {
        int id = 20;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void RaceMario()
    {
        int id = 21;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void FightPlatform()
    {
        int id = 22;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void FightWin()
    {
        int id = 23;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void FightCoins()
    {
        int id = 24;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void BoomGun()
    {
        int id = 25;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void BoomRocket()
    {
        int id = 26;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void BoomAmmo()
    {
        int id = 27;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void BoomTnt()
    {
        int id = 28;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void BoomBoard()
    {
        int id = 29;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    /// <summary>
    /// These two hooks take their id from the DailyQuestID enum cast to int instead of a literal.
    /// </summary>
    public void ShopBuy()
    {
        int id = (int)DailyQuestID.WeaponsOpen;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }

    public void AchievementGet()
    {
        int id = (int)DailyQuestID.ChallengesOpen;
        if (CheckQuest(id)) { IncreaseQuest(id); }
    }
    
    /// <summary>
    /// Editor context-menu entry: MinValue puts the refresh date in the past, so SetQuests always
    /// draws a new set and moves the next refresh to 06:00.
    /// </summary>
    [ContextMenu("SelectDailyQuests")]
    private void SetNewQuests()
    {
        gameManager.dailyQuestsSaveData.updateDate = DateTime.MinValue;
        SetQuests();
    }

    public void DisableSkipAds()
    {
        dailyQuestUIManager.disableAdsForSkip = true;
    }
}
