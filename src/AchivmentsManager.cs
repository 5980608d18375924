/*
 * Manages a list of achievements: it loads their definitions and saved states, shows their
 * progress and details, and runs a pop-up that hands out each unlocked reward in turn.
 * LoadAchivmentsData must run first. It binds each data entry to a toggle in the UI, and until it
 * has run, NewAchivment does nothing. InitAchivments refreshes the visuals and queues every Open
 * entry in notRewarded. PrepareForReward and NextReward then take the entries off that queue one
 * at a time. RewardButton or the rewarded-video callback grants the reward, marks the entry
 * Rewarded and saves the states back into the player data.
 */
using System.Collections;
using System.Collections.Generic;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class AchivmentsManager : MonoBehaviour
{
    [SerializeField]
    BetterToggleGroup toggleGroup;
    [SerializeField]
    Transform group;
    [SerializeField]
    Button rewardButton;
    [SerializeField]
    Button x2rewardButton;
    [SerializeField]
    Button knifeRewardButton;
    [SerializeField]
    Text rewardText;
    [SerializeField]
    Text x2rewardText;
    [SerializeField]
    Text popUpDiscription;
    [SerializeField]
    Text amountText;
    [SerializeField]
    Text rewardCoinsCount;
    [SerializeField]
    Image popUpPreview;
    [SerializeField]
    Text discription;
    [SerializeField]
    Image preview;
    [SerializeField]
    Image fadeImage;
    [SerializeField]
    Image previewImage;
    [SerializeField]
    Image progressFillImage;
    [SerializeField]
    Animator popUpAnim;
    [SerializeField]
    Transform popUpUnlocked;
    [SerializeField]
    Transform popUp;
    [SerializeField]
    Toggle rateToggle;
    [SerializeField]
    Toggle fbToggle;
    [SerializeField]
    Toggle instToggle;
    [SerializeField]
    Toggle twToggle;

    [SerializeField]
    ParticleSystem rewardParticles;
    [SerializeField]
    ParticleSystem x2rewardParticles;
    [SerializeField]
    ParticleSystem knifeRewardParticles;

    [SerializeField]
    GameObject progressGo;
    [SerializeField]
    GameObject rewardPreviewGo;
    [SerializeField]
    GameObject rewardCoinsGo;
    [SerializeField]
    GameObject takeRewardButtonGo;
    [SerializeField]
    GameObject x2takeRewardButtonGo;
    [SerializeField]
    GameObject takeKnifeRewardButtonGo;

    [SerializeField]
    CanvasGroup takeRewardButtonCanvasGroup;
    [SerializeField]
    float takeRewardButtonPauseValue;
    WaitForSeconds takeRewardButtonPause;
    Coroutine takeRewardActivatorCoroutine;

    AchivmentsItems achivmentsData;
    Achivment curAchivment;

    List<Achivment> notRewarded = new List<Achivment>();

    GameManager gameManager;
    GuiManager guiManager;
    ShopManager shopManager;
    ParticlesManager particlesManager;

    public AchivmentsItems AchivmentsItems
    {
        get { return achivmentsData; }
    }

    int initIndex;

    bool inited = false;

    bool needOpenShop;

    /// <summary>
    /// Caches the service references. It also subscribes to the toggle group so that a tap selects
    /// an entry with a click sound. The pause is built once here, so later changes to
    /// takeRewardButtonPauseValue have no effect.
    /// </summary>
    void                                                            Awake           ()
    {
        gameManager = ServiceProvider.GameManager;
        guiManager = ServiceProvider.GuiManager;
        particlesManager = ServiceProvider.ParticlesManager;
        shopManager = ServiceProvider.ShopManager;

        toggleGroup.OnChange += (newActive) => { TglGroupOnChange(newActive, true); };

        takeRewardButtonPause = new WaitForSeconds(takeRewardButtonPauseValue);
    }

    public void                                                     LoadAchivmentsData      ()
    {
        // Steps run in order: load the asset, pad the saved states, copy them into the entries by
        // index, then bind the UI. InitGroup needs the loaded entries to exist.
        achivmentsData = (AchivmentsItems)Resources.Load("Achivments/AchivmentsItems");

        List<AchivmentState> states = gameManager.playerData.achivmentStates;
        AchievementVersionAdaptation(states);
        for (int i = 0; i < states.Count; i++)
            achivmentsData[i].state = states[i];

        // initIndex is reset so InitGroup numbers the children from entry 0.
        initIndex = 0;

        InitGroup(group);

        inited = true;
    }

    /// <summary>
    /// Adds Closed states until the saved list is as long as the data. With 50 saved states and 54
    /// entries, the difference is 4, so four Closed states are appended. If the saved list is as
    /// long as the data or longer, nothing changes.
    /// </summary>
    void                                                            AchievementVersionAdaptation(List<AchivmentState> states)
    {
        if (states.Count != achivmentsData.Length)
        {
            int difference = achivmentsData.Length - states.Count;
            for (int i = 0; i < difference; i++)
            {
                states.Add(AchivmentState.Closed);
            }
        }
    }

    /// <summary>
    /// On a first save the list is empty, so every state is appended. Otherwise each slot is
    /// overwritten in place, which relies on the padding done at load having made the list at least
    /// as long as the data.
    /// </summary>
    void                                                            SaveAchivmentsData      ()
    {
        List<AchivmentState> states = gameManager.playerData.achivmentStates;
        if (states.Count > 0)
            for (int i = 0; i < achivmentsData.Length; i++)
                states[i] = achivmentsData[i].state;
        else
            for (int i = 0; i < achivmentsData.Length; i++)
                states.Add(achivmentsData[i].state);
        gameManager.SavePlayerData();
    }

    /// <summary>
    /// Binds the children of the group, in hierarchy order, to consecutive data entries. The child
    /// order must therefore match the entry order. Each child needs a "New" child and a
    /// "Background" with "Icon" and "Checkmark" children.
    /// </summary>
    void                                                            InitGroup               (Transform group)
    {
        foreach (Transform t in group)
        {
            Achivment achivment = achivmentsData[initIndex];
            achivment.toggle = t.GetComponent<Toggle>();
            achivment.isNewImage = t.Find("New").GetComponent<Image>();
            Transform background = t.Find("Background");
            achivment.stateImage = background.Find("Icon").GetComponent<Image>();
            achivment.checkImage = background.Find("Checkmark").GetComponent<Image>();
            initIndex++;
        }
    }

    /// <summary>
    /// Rebuilds the queue from scratch, so an entry is never queued twice. setProgress first
    /// refreshes the progress values from the player statistics.
    /// </summary>
    public void                                                     InitAchivments          (bool setProgress = false)
    {
        notRewarded.Clear();
        if (setProgress)
        {
            SetAchievementsProgress();
        }

        for (int i = 0; i < achivmentsData.Length; i++)
        {
            Achivment achivment = achivmentsData[i];

            switch (achivment.state)
            {
                case AchivmentState.Rewarded:
                    achivment.stateImage.sprite = achivment.imageOpened;
                    achivment.checkImage.color = achivmentsData.availableColor;
                    break;
                case AchivmentState.Open:
                    notRewarded.Add(achivment);
                    break;
                case AchivmentState.Closed:
                    achivment.checkImage.color = achivmentsData.nonAvailableColor;
                    break;
            }
            if (achivment.isNew)
                achivment.isNewImage.enabled = true;
            else
                achivment.isNewImage.enabled = false;

            // Re-applies the details of the currently selected entry without a sound, so the panel
            // shows its new state.
            if (achivment.toggle.isOn)
                TglGroupOnChange(achivment.toggle, false);
        }
        SetAmount();
        // Opens the reward pop-up if any Open entry was queued.
        PrepareForReward();
    }

    /// <summary>
    /// Shows the details of the entry that owns the toggle and stores it as curAchivment.
    /// RewardButton, GetAdsReward and DescriptionButton all act on curAchivment.
    /// </summary>
    void                                                            TglGroupOnChange        (Toggle newActive, bool sound = true, bool description = true)
    {
        Achivment achive = achivmentsData.GetAchivment(newActive);
        preview.sprite = achive.stateImage.sprite;
        // An entry with a preview sprite shows that picture; any other entry shows its reward as a
        // coin count.
        if (achive.imagePreview != null)
        {
            previewImage.sprite = achive.imagePreview;
            rewardCoinsGo.SetActive(false);
            rewardPreviewGo.SetActive(true);
        }
        else
        {
            rewardCoinsCount.text = string.Format("{0}", achive.reward);
            rewardPreviewGo.SetActive(false);
            rewardCoinsGo.SetActive(true);
        }
        // The bar appears only for still-Closed entries with a target. For example, a progress of
        // 30 with a target of 100 scales the fill to 0.3, and a progress of 150 is clamped to 1.
        if (achive.target != 0 && achive.state == AchivmentState.Closed)
        {
            float fill = achive.curProgress / (float)achive.target;
            fill = Mathf.Clamp01(fill);
            progressFillImage.rectTransform.localScale = new Vector3(fill, 1, 1);
            progressGo.SetActive(true);
        }
        else
        {
            progressGo.SetActive(false);
        }

        if (description)
        {
            discription.text = LocalizationManager.Instance.GetTextByKey(achive.name);
            discription.fontStyle = achive.descriptionFontStyle;
            discription.color = achive.descriptionFontColor;
        }
        else
            discription.text = string.Empty;

        curAchivment = achive;

        if (sound)
            SoundManager.Play("guiTap");
    }

    /// <summary>
    /// Does nothing if the queue is empty or the pop-up is already showing. An entry queued while
    /// the pop-up is open waits for NextReward to reach it.
    /// </summary>
    void                                                            PrepareForReward        ()
    {
        if (notRewarded.Count == 0 || popUp.gameObject.activeInHierarchy) return;

        guiManager.FadeScreen(true);
        popUpUnlocked.gameObject.SetActive(true);
        popUp.gameObject.SetActive(true);
        // Cleared so that only a knife reward taken during this pop-up session sends the player to
        // the shop.
        needOpenShop = false;
        NextReward();
    }

    /// <summary>
    /// Shows the next queued entry in first-in order. It closes the pop-up once the queue is empty
    /// or once a knife reward has been taken.
    /// </summary>
    public void                                                     NextReward              ()
    {
        if (notRewarded.Count == 0 || needOpenShop)
        {
            guiManager.FadeScreen(false);
            popUp.gameObject.SetActive(false);
            popUpUnlocked.gameObject.SetActive(false);
            // The achievements sign is cleared only when nothing is left to reward. After a knife
            // reward, any entries still queued remain in the list.
            if (notRewarded.Count == 0)
                guiManager.SignAchivments(false);

            if (needOpenShop)
            {
                // Any modal window is closed first so the weapons screen can be shown. If that
                // screen is already current, the shop is only asked to rebuild so it includes the
                // new item.
                if (guiManager.IsAnyModalWindowOpened())
                {
                    guiManager.ButtonCloseGoldenShop();
                }

                if (guiManager.GetCurrentGuiState() != GuiState.Weapons)
                {
                    guiManager.ButtonWeapons();
                }
                else
                {
                    shopManager.NeedInitShop(true);
                }
            }
            else
                InitAchivments();
            return;
        }
        Achivment achive = notRewarded[0];
        notRewarded.Remove(achive);
        // Selects the entry without a sound and with the description text cleared.
        TglGroupOnChange(achive.toggle, false, false);
        popUpDiscription.text = LocalizationManager.Instance.GetTextByKey(achive.name);
        popUpPreview.sprite = achive.imageOpened;

        if (achive.rewardType == RewardType.Gold)
        {

            // Starts the fade-in of the take-reward button. FinishReward stops it.
            takeRewardActivatorCoroutine = StartCoroutine(TakeRewardButtonActivator());
            takeKnifeRewardButtonGo.SetActive(false);
            takeRewardButtonGo.SetActive(true);
            // An earlier entry's reward left its buttons disabled.
            rewardButton.interactable = true;
            x2rewardButton.interactable = true;

            // The video button is shown only when a rewarded video is already loaded.
            x2takeRewardButtonGo.SetActive(gameManager.IsRewardedVideoLoaded());

            rewardText.text = string.Format("{0}", achive.reward);
            // The video option displays, and GetAdsReward grants, three times the base reward.
            x2rewardText.text = string.Format("{0}", achive.reward * 3);
        }
        else if (achive.rewardType == RewardType.Knife)
        {
            takeKnifeRewardButtonGo.SetActive(true);
            knifeRewardButton.interactable = true;
            takeRewardButtonGo.SetActive(false);
            x2takeRewardButtonGo.SetActive(false);
        }

        popUpAnim.SetTrigger("open");
        SoundManager.Play("guiAchOpen");
    }

    public void                                                     AdsRewardButton         ()
    {
        // Disabled before the video so repeated taps cannot request it again; the reward comes
        // only through the completion callback. NextReward enables it again for the next entry.
        x2rewardButton.interactable = false;
        gameManager.ShowRewardedVideo(() => { GetAdsReward(); }, "Achievement");
    }

    /// <summary>
    /// Runs only as the completion callback of the rewarded video. It grants three times the reward
    /// of whatever entry is current at that moment.
    /// </summary>
    void                                                            GetAdsReward            ()
    {
        curAchivment.state = AchivmentState.Rewarded;
        gameManager.SetMoney(curAchivment.reward * 3);
        particlesManager.EmitCoins(x2rewardParticles);
        FinishReward();
    }



    /// <summary>
    /// For a knife entry, reward is passed to the shop as the item to mark as new instead of a coin
    /// amount. needOpenShop then makes the next NextReward close the pop-up and go to the weapons
    /// screen.
    /// </summary>
    public void                                                     RewardButton            ()
    {
        curAchivment.state = AchivmentState.Rewarded;
        if (curAchivment.rewardType == RewardType.Gold)
        {
            gameManager.SetMoney(curAchivment.reward);

            rewardButton.interactable = false;
            particlesManager.EmitCoins(rewardParticles);
        }
        else if (curAchivment.rewardType == RewardType.Knife)
        {
            shopManager.SetNew(curAchivment.reward);

            knifeRewardButton.interactable = false;
            particlesManager.EmitCoins(knifeRewardParticles);
            AchivmentsControl.Instance.CheckAhievementWeapons();

            needOpenShop = true;
        }
        FinishReward();
    }

    /// <summary>
    /// Shared ending for both reward paths. It stops the button fade, records the achievement for
    /// daily quests, saves the states and plays the close animation.
    /// </summary>
    void                                                            FinishReward            ()
    {
        ResetTakeRewardButtonActivator();

        SoundManager.Play("guiAchGet");
        DailyQuestsControl.Instance.AchievementGet();
        SaveAchivmentsData();
        popUpAnim.SetTrigger("close");
        // Once no entry is left Open, the achievements button animation is stopped.
        if (achivmentsData.GetAchivment(AchivmentState.Open) == null)
            guiManager.AchivmentsButtonAnim(false);
    }

    /// <summary>
    /// Opens a Closed entry and queues it. Entries that are already Open or Rewarded are ignored,
    /// so repeated calls have no effect. When the notification is suppressed or the swipe tutorial
    /// flag is set, the entry stays queued without a pop-up. The state is saved both locally and to
    /// the cloud.
    /// </summary>
    public void                                                     NewAchivment            (int index, bool showNotification = true)
    {
        if (!inited) return;
        Achivment achive = achivmentsData[index];
        if (achive.state == AchivmentState.Closed)
        {
            achive.state = AchivmentState.Open;
            notRewarded.Add(achive);
            if(showNotification && !gameManager.playerData.swipeTutor)
            {
                PrepareForReward();
            }

            SoundManager.Play("guiAchive");
            SaveAchivmentsData();
            gameManager.SaveInCloud();
        }
    }

    /// <summary>
    /// Only the four social or rate toggles have an action; tapping the description of any other
    /// entry does nothing.
    /// </summary>
    public void                                                     DescriptionButton       ()
    {
        if (curAchivment.toggle == rateToggle)
        {
            guiManager.ButtonRate();
        }
        else if (curAchivment.toggle == fbToggle)
        {
            guiManager.ButtonFaceBook();
        }
        else if (curAchivment.toggle == twToggle)
        {
            guiManager.ButtonTwitter();
        }
        else if (curAchivment.toggle == instToggle)
        {
            guiManager.ButtonInstagram();
        }
    }

    /// <summary>
    /// Counts the knife-reward entries that have already been claimed.
    /// </summary>
    public int                                                      GetAchievementOpenWeaponsCount()
    {
        int value = 0;

        for (int i = 0; i < achivmentsData.Length; i++)
        {
            if (achivmentsData[i].rewardType == RewardType.Knife && achivmentsData[i].state == AchivmentState.Rewarded)
            {
                value++;
            }
        }

        return value;
    }

    void                                                            SetAmount               ()
    {
        // Shows claimed over total, for example "12/54".
        amountText.text = string.Format("{0}/{1}", achivmentsData.GetRewardedCount(), achivmentsData.Length);
    }

    public int                                                      GetAchievementsCount    ()
    {
        return achivmentsData.Length;
    }

    #region Take Reward Button Activator

    /// <summary>
    /// Hides the button, waits for the cached pause, then raises alpha by the frame time. The
    /// fade-in therefore takes about one second, and the final alpha is set to exactly 1.
    /// </summary>
    IEnumerator                                                     TakeRewardButtonActivator()
    {
        takeRewardButtonCanvasGroup.alpha = 0;

        yield return takeRewardButtonPause;

        while (takeRewardButtonCanvasGroup.alpha < 1f)
        {
            takeRewardButtonCanvasGroup.alpha += Time.deltaTime;
            yield return null;
        }

        takeRewardButtonCanvasGroup.alpha = 1f;
    }

    /// <summary>
    /// Stopping the routine mid-fade would leave the button partly transparent, so the alpha is
    /// forced back to 1.
    /// </summary>
    void                                                            ResetTakeRewardButtonActivator()
    {
        if (takeRewardActivatorCoroutine != null)
        {
            StopCoroutine(takeRewardActivatorCoroutine);
        }

        takeRewardButtonCanvasGroup.alpha = 1;
    }

    #endregion

    /// <summary>
    /// Copies the player's statistics into fixed entry indices, which must match the order of
    /// entries in the asset. Several entries read the same counter and differ only in their own
    /// target.
    /// </summary>
    void                                                            SetAchievementsProgress()
    {
        // Throw.
        achivmentsData[0].curProgress = gameManager.playerData.throws;
        achivmentsData[1].curProgress = gameManager.playerData.throws;
        achivmentsData[2].curProgress = gameManager.playerData.throws;
        achivmentsData[3].curProgress = gameManager.playerData.throws;

        // Meditation.
        achivmentsData[8].curProgress = gameManager.playerData.meditationMaxThrust;
        achivmentsData[23].curProgress = gameManager.playerData.meditationMaxThrust;
        achivmentsData[24].curProgress = gameManager.playerData.meditationMaxThrust;
        achivmentsData[25].curProgress = gameManager.playerData.meditationMaxThrust;

        // Trees.
        achivmentsData[9].curProgress = (int)gameManager.playerData.treesMaxHeight;
        achivmentsData[38].curProgress = (int)gameManager.playerData.treesMaxHeight;
        achivmentsData[39].curProgress = (int)gameManager.playerData.treesMaxHeight;
        achivmentsData[40].curProgress = (int)gameManager.playerData.treesMaxHeight;

        // Endless.
        achivmentsData[10].curProgress = gameManager.playerData.endlessTotalObjects;
        achivmentsData[26].curProgress = gameManager.playerData.endlessTotalObjects;
        achivmentsData[27].curProgress = gameManager.playerData.endlessTotalObjects;
        achivmentsData[28].curProgress = gameManager.playerData.endlessTotalObjects;

        // Target.
        achivmentsData[11].curProgress = gameManager.playerData.targetMaxCombo;
        achivmentsData[32].curProgress = gameManager.playerData.targetMaxCombo;
        achivmentsData[33].curProgress = gameManager.playerData.targetMaxCombo;
        achivmentsData[16].curProgress = gameManager.playerData.rowThrows;
        achivmentsData[17].curProgress = gameManager.playerData.gameVisit;
        achivmentsData[53].curProgress = gameManager.playerData.gachaOpenCount;

        
        // Drone.
        achivmentsData[29].curProgress = gameManager.playerDataU2.droneKickedCount;
        achivmentsData[30].curProgress = gameManager.playerDataU2.droneKickedCount;
        achivmentsData[31].curProgress = gameManager.playerDataU2.droneKickedCount;

        // Bag.
        achivmentsData[35].curProgress = gameManager.playerDataU2.goldenBagCount;
        achivmentsData[36].curProgress = gameManager.playerDataU2.goldenBagCount;
        achivmentsData[37].curProgress = gameManager.playerDataU2.goldenBagCount;

        // Rich.
        achivmentsData[42].curProgress = gameManager.playerDataU2.allEarnedCoins;
        achivmentsData[43].curProgress = gameManager.playerDataU2.allEarnedCoins;
        achivmentsData[44].curProgress = gameManager.playerDataU2.allEarnedCoins;
        achivmentsData[45].curProgress = gameManager.playerDataU2.allEarnedCoins;

        // Race.
        achivmentsData[46].curProgress = gameManager.playerDataU2.raceTotalObjects;
        achivmentsData[47].curProgress = gameManager.playerDataU2.raceTotalObjects;
        achivmentsData[48].curProgress = gameManager.playerDataU2.raceTotalObjects;
        achivmentsData[49].curProgress = gameManager.playerDataU2.raceTotalObjects;
        achivmentsData[50].curProgress = gameManager.playerDataU2.raceTotalWeapons;
        achivmentsData[51].curProgress = gameManager.playerDataU2.raceTotalWeapons;
        achivmentsData[52].curProgress = gameManager.playerDataU2.raceTotalWeapons;


    }
}
