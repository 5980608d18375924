using System.Collections;
using System.Collections.Generic;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DailyQuestUIManager : MonoBehaviour
{
    private GameManager gameManager;
    private GuiManager guiManager;

    private DailyQuestCard[] dailyQuestCards;

    [SerializeField] private GameObject cardsGroup = null;
    [SerializeField] private GameObject congratsGroup = null;

    [SerializeField] private GameObject coinsParticlesGo;

    private ParticleSystem coinsParticleSystem;
    private DailyQuestDragControl dailyQuestDragControl;

    [SerializeField] private Transform getTotalRewardButtonGo = null;

    private Coroutine rewardCoroutine;
    private Coroutine totalRewardCoroutine;

    [SerializeField] private AnimationCurve coinsMovingCurve;
    [SerializeField] private Transform coinsTarget;

    [SerializeField] private DailyQuestButtonNotifyControl dailyQuestButtonNotifyControl;
    [SerializeField] private DailyQuestNotifyControl dailyQuestNotifyControl;

    [SerializeField] private Text totalRewardText;
    [SerializeField] private int totalRewardCount;

    private float coinsMovingCurveLength;

    private int currentCardId;

    private List<DailyQuest> CurrentDayQuests => Singleton<DailyQuestsControl>.Instance.CurrentDayQuests;

    private bool rewardInProgress;
    private bool totalRewardInProgress;

    private bool IsAllQuestsRewarded
    {
        get
        {
            bool result = true;

            foreach (DailyQuest quest in CurrentDayQuests)
            {
                if (!quest.rewarded)
                {
                    result = false;
                }
            }

            return result;
        }
    }

    [HideInInspector] public bool disableAdsForSkip = false;

    private bool needResetSkipData = false;

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        guiManager = ServiceProvider.GuiManager;

        dailyQuestDragControl = GetComponent<DailyQuestDragControl>();
        coinsParticleSystem = coinsParticlesGo.GetComponent<ParticleSystem>();

        // The curve's last key time is the duration of the coin flight; the curve needs at least
        // one key.
        coinsMovingCurveLength = coinsMovingCurve.keys[coinsMovingCurve.length - 1].time;

        // Card references are built once here, so the card hierarchy must already exist under the
        // cards group when this object wakes.
        Init();
    }

    private void OnEnable()
    {
        SoundManager.Play("dailyQuestsOpen");

        // Opening the screen hides the completion pop-up, which would otherwise duplicate what the
        // cards show.
        dailyQuestNotifyControl.CloseNotify();

        UpdateCards();
    }

    private void OnDisable()
    {
        coinsParticlesGo.SetActive(false);

        // Disabling stops the reward coroutines mid-flight, so the flags are cleared here or the
        // buttons would stay locked; the reward for that flight is not paid.
        rewardInProgress = false;
        totalRewardInProgress = false;
    }

    private void Init()
    {
        // One card per child of the group; child order must match the order of the day's quests.
        dailyQuestCards = new DailyQuestCard[cardsGroup.transform.childCount];

        for (int i = 0; i < dailyQuestCards.Length; i++)
        {
            Transform cardTransform = cardsGroup.transform.GetChild(i);
            dailyQuestCards[i] = new DailyQuestCard();

            Transform completeGroupTransform = cardTransform.Find("CompleteInfo");
            dailyQuestCards[i].completeInfo = completeGroupTransform.gameObject;
            dailyQuestCards[i].timerText = completeGroupTransform.Find("TimerText").GetComponent<Text>();

            Transform baseGroupTransform = cardTransform.Find("BaseInfo");
            dailyQuestCards[i].baseInfo = baseGroupTransform.gameObject;

            Transform descriptionTransform = baseGroupTransform.Find("DescriptionText");
            dailyQuestCards[i].descriptionGo = descriptionTransform.gameObject;
            dailyQuestCards[i].descriptionText = descriptionTransform.GetComponent<Text>();
            dailyQuestCards[i].striked = descriptionTransform.GetComponent<TextStrikethrough>();
            dailyQuestCards[i].progressFill = baseGroupTransform.Find("Progress").GetChild(0).GetChild(0).Find("Fill").GetComponent<RectTransform>();
            dailyQuestCards[i].progresCount = baseGroupTransform.Find("Progress").GetChild(0).Find("Count").GetComponent<Text>();
            dailyQuestCards[i].getButton = baseGroupTransform.Find("GetButton").gameObject;
            dailyQuestCards[i].playButton = baseGroupTransform.Find("PlayButton").gameObject;
            dailyQuestCards[i].adsButton = baseGroupTransform.Find("AdsButton").gameObject;
            dailyQuestCards[i].rewardCountText = baseGroupTransform.Find("RewardGroup").Find("CountText").GetComponent<Text>();

            dailyQuestCards[i].image = cardTransform.Find("QuestsImage").GetComponent<Image>();
        }

        totalRewardText.text = totalRewardCount.ToString();

        LoadCardsData();
    }

    private void SaveCardsData()
    {
        gameManager.dailyQuestsSaveData.currentDayCards.Clear();

        for (int i = 0; i < dailyQuestCards.Length; i++)
        {
            DailyQuestCardSaveData saveData = new DailyQuestCardSaveData(dailyQuestCards[i].skipped);
            gameManager.dailyQuestsSaveData.currentDayCards.Add(saveData);
        }
    }

    private void LoadCardsData()
    {
        // A reset requested before the cards existed wins over the saved skip flags, which are
        // then overwritten with the new cards' cleared flags.
        if (needResetSkipData)
        {
            needResetSkipData = false;
            SaveCardsData();
            return;
        }

        // Loops over the saved count, so saved data longer than the card array would index past
        // it.
        for (int i = 0; i < gameManager.dailyQuestsSaveData.currentDayCards.Count; i++)
        {
            dailyQuestCards[i].skipped = gameManager.dailyQuestsSaveData.currentDayCards[i].skipped;
        }
    }

    public void ResetCardsSkippedData()
    {
        // Cards are null before Awake runs; the reset is deferred to the load step instead.
        if(dailyQuestCards == null)
        {
            needResetSkipData = true;
            return;
        }
        
        for (int i = 0; i < dailyQuestCards.Length; i++)
        {
            dailyQuestCards[i].skipped = false;
        }

        SaveCardsData();
    }

    public void UpdateCards()
    {
        // Inactive screen skips the refresh; OnEnable calls it again when shown.
        if (!gameObject.activeInHierarchy) { return; }

        // The congrats view replaces the cards only after all quests are claimed and before the
        // total reward is taken.
        bool showCongrats = IsAllQuestsRewarded && !gameManager.dailyQuestsSaveData.totalRewardReceived;

        cardsGroup.SetActive(!showCongrats);

        congratsGroup.SetActive(showCongrats);

        for (int i = 0; i < dailyQuestCards.Length; i++)
        {
            DailyQuestCard card = dailyQuestCards[i];
            // Assumes the day has at least as many quests as there are cards.
            DailyQuest quest = CurrentDayQuests[i];

            card.baseInfo.SetActive(!quest.rewarded);
            card.completeInfo.SetActive(quest.rewarded);

            // Skipping by ad is offered only for an unfinished quest that has not been skipped,
            // and only while a video is loaded.
            card.adsButton.SetActive(!quest.completed && gameManager.IsRewardedVideoLoaded() && !card.skipped);

            card.getButton.SetActive(quest.completed);

            card.descriptionText.text = string.Format(Singleton<LocalizationManager>.Instance.GetTextByKey(quest.description), quest.count);

            // Text clamps progress to the goal, e.g. 7 of 5 shows 5/5; the fill scale uses
            // InverseLerp, which also clamps to 0 to 1.
            card.progresCount.text = string.Format("{0}/{1}", Mathf.Clamp(quest.progress, 0, quest.count), quest.count);
            card.progressFill.localScale = new Vector3(Mathf.InverseLerp(0, quest.count, quest.progress), 1, 1);

            card.rewardCountText.text = quest.reward.ToString();

            card.image.sprite = quest.image;

            card.striked.Enabled = quest.completed && !quest.rewarded;

            card.descriptionGo.SetActive(true);
        }

        dailyQuestButtonNotifyControl.UpdateNotify();

        Singleton<DailyQuestsControl>.Instance.SaveQuests(false);
    }

    public void ButtonPlayQuestMode(BaseEventData eventData)
    {
        PointerEventData clickData = (PointerEventData)eventData;

        // A tap that ends a drag is ignored so scrolling the cards does not launch a mode.
        if (clickData.dragging) { return; }

        if(guiManager.IsAnyModalWindowOpened())
        {
            guiManager.ButtonCloseGoldenShop();
        }

        // Uses the id stored by ButtonSetQuestMode, which must be called for the same card before
        // this.
        DailyQuest quest = CurrentDayQuests[currentCardId];

        if(quest.id == (int)DailyQuestID.WeaponsOpen)
        {
            if (guiManager.GetCurrentGuiState() != GuiState.Weapons)
            {
                guiManager.ButtonWeapons();
            }
        }
        else if (quest.id == (int)DailyQuestID.ChallengesOpen)
        {
            if (guiManager.GetCurrentGuiState() != GuiState.Achivments)
            {
                guiManager.ButtonAchivments();
            }
        }
        else if (gameManager.GetGeneratorMode() != quest.mode || (guiManager.GetCurrentGuiState() != GuiState.GamePlay && guiManager.GetCurrentGuiState() != GuiState.GameOver))
        {
            guiManager.ButtonPlay();
            gameManager.SetNewMode(quest.mode);
        }

        dailyQuestDragControl.CloseDailyQuests();
    }

    public void ButtonSetQuestMode(int id)
    {
        currentCardId = id;
    }

    public void ButtonGetQuestReward(int id)
    {
        // One reward flight at a time; the flag is released when the coroutine ends or the screen
        // is disabled.
        if (CurrentDayQuests[id].rewarded || rewardInProgress) { return; }

        guiManager.SoundTap();
        rewardInProgress = true;
        rewardCoroutine = StartCoroutine(GetQuestReward(id));
    }

    public void ButtonGetTotalReward()
    {
        if (gameManager.dailyQuestsSaveData.totalRewardReceived || totalRewardInProgress) { return; }

        guiManager.SoundTap();
        totalRewardInProgress = true;
        totalRewardCoroutine = StartCoroutine(GetTotalReward());
    }

    public void ButtonSkipByAdsQuest(int id)
    {
        if (disableAdsForSkip)
        {
            GetSkipReward(id);
        }
        else
        {
            guiManager.SoundTap();
            gameManager.ShowRewardedVideo(() => GetSkipReward(id), "SkipDailyQuest");   
        }
    }

    private void GetSkipReward(int id)
    {
        // When ads are turned off, the skip is free and the card is not marked, so it can be
        // skipped again.
        dailyQuestCards[id].skipped = !disableAdsForSkip;

        SaveCardsData();
        Singleton<DailyQuestsControl>.Instance.SkipQuest(id);
    }

    private IEnumerator GetQuestReward(int id)
    {
        coinsParticlesGo.transform.position = new Vector3(dailyQuestCards[id].playButton.transform.position.x,
            dailyQuestCards[id].playButton.transform.position.y,
            coinsParticlesGo.transform.position.z);

        yield return MoveRewardParticles();

        // Money is paid only after the animation, so leaving the screen mid-flight pays nothing.
        gameManager.SetMoney(CurrentDayQuests[id].reward);

        CurrentDayQuests[id].rewarded = true;
        UpdateCards();
        rewardInProgress = false;

        // Saved after the rewarded flag is set so a claimed quest cannot be paid again after
        // reload.
        Singleton<DailyQuestsControl>.Instance.SaveQuests(true);
    }

    private IEnumerator GetTotalReward()
    {
        coinsParticlesGo.transform.position = new Vector3(getTotalRewardButtonGo.position.x,
           getTotalRewardButtonGo.position.y,
           coinsParticlesGo.transform.position.z);

        yield return MoveRewardParticles();

        gameManager.SetMoney(totalRewardCount);

        gameManager.dailyQuestsSaveData.totalRewardReceived = true;
        UpdateCards();
        totalRewardInProgress = false;

        Singleton<DailyQuestsControl>.Instance.SaveQuests(true);

        Singleton<FirebaseAnalyticsControl>.Instance.GetDailyQuestsFinalReward();
    }

    private IEnumerator MoveRewardParticles()
    {
        coinsParticlesGo.SetActive(true);
        SoundManager.Play("chestBoom");

        // Gives the burst a second to emit before its particles are captured.
        yield return new WaitForSeconds(1);

        // Buffer sized to the system's maximum so GetParticles can return every live particle.
        ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[coinsParticleSystem.main.maxParticles];
        int amount = coinsParticleSystem.GetParticles(m_Particles);

        Vector3[] startPos = new Vector3[amount];
        for (int i = 0; i < amount; i++)
        {
            startPos[i] = m_Particles[i].position;
        }

        float timeStart = Time.time;

        while (Time.time - timeStart <= coinsMovingCurveLength)
        {
            yield return null;
            for (int i = 0; i < amount; i++)
            {
                // Each coin moves from its captured start toward the target along the curve; the
                // target's local position is used, which assumes it shares the particle simulation
                // space.
                m_Particles[i].position = Vector3.Lerp(startPos[i], coinsTarget.localPosition, coinsMovingCurve.Evaluate(Time.time - timeStart));
            }

            coinsParticleSystem.SetParticles(m_Particles, amount);
        }

        for (int i = 0; i < amount; i++)
        {
            // Making the coins transparent before disabling hides them at once when the system is
            // shown again.
            m_Particles[i].startColor = new Color32(255, 255, 255, 0);
        }
        coinsParticleSystem.SetParticles(m_Particles, amount);

        coinsParticlesGo.SetActive(false);
    }
}

[System.Serializable]
internal class DailyQuestCard
{
    public Text descriptionText;
    public GameObject descriptionGo;
    public RectTransform progressFill;
    public Text progresCount;
    public GameObject playButton;
    public GameObject adsButton;
    public GameObject getButton;
    public Text rewardCountText;
    public GameObject completeInfo;
    public GameObject baseInfo;
    public Text timerText;
    public TextStrikethrough striked;
    public bool skipped;
    public Image image;
}
