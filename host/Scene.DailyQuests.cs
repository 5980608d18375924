/*
 * Adds DailyQuestsControl, attaches three components to the existing DailyQuests panel, and builds
 * one card for each quest counted in DailyQuestsData. It also builds the total-reward group, the
 * coins effect, the home button and the notice. Both DailyQuestsControl and DailyQuestUIManager
 * receive the same notice control, and the UI manager also gets the home button's notifier. Each
 * card's timer text is collected in card order and handed to DailyQuestsTimer.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// DailyQuestsControl on Managers. The daily quests panel (Canvas/DailyQuests) with
    /// DailyQuestUIManager, DailyQuestDragControl and DailyQuestsTimer: Cards (one card a daily
    /// quest, with the children DailyQuestUIManager.Init finds), Congrats (the total reward),
    /// CoinsParticles and CoinsTarget. The quests button on the home screen and the completion
    /// notice on PopUps.
    /// </summary>
    static partial void BuildDailyQuests()
    {
        DailyQuestsControl control = Manager<DailyQuestsControl>();

        GameObject panel = DailyQuests;
        // The components go onto the existing panel object rather than a new child, so they share
        // its active state.
        DailyQuestUIManager ui = panel.AddComponent<DailyQuestUIManager>();
        panel.AddComponent<DailyQuestDragControl>();
        DailyQuestsTimer timer = panel.AddComponent<DailyQuestsTimer>();

        GameObject cards = Make("Cards", panel);
        int count = Resources.Load<DailyQuestsData>("DailyQuests/DailyQuestsData").DailyQuestsCount;
        Text[] timerTexts = new Text[count];
        for (int i = 0; i < count; i++)
        {
            GameObject card = Make("Card" + i, cards);
            GameObject complete = Make("CompleteInfo", card);
            // timerTexts[i] is card i's CompleteInfo/TimerText, so the timer's array lines up with
            // the cards by index.
            timerTexts[i] = Make("TimerText", complete, typeof(Text)).GetComponent<Text>();
            GameObject baseInfo = Make("BaseInfo", card);
            GameObject description = Make("DescriptionText", baseInfo, typeof(Text), typeof(TextStrikethrough));
            // The strike line is an Image child of the description, and it is passed as its
            // GameObject.
            Set(description.GetComponent<TextStrikethrough>(), "strikeLine", Make("Strike", description, typeof(Image)));
            // Builds the nested path BaseInfo/Progress/Bar, with Background/Fill and Count under
            // Bar.
            GameObject bar = Make("Bar", Make("Progress", baseInfo));
            Make("Fill", Make("Background", bar), typeof(Image));
            Make("Count", bar, typeof(Text));
            Make("GetButton", baseInfo, typeof(Button));
            Make("PlayButton", baseInfo, typeof(Button));
            Make("AdsButton", baseInfo, typeof(Button));
            Make("CountText", Make("RewardGroup", baseInfo), typeof(Text));
            Make("QuestsImage", card, typeof(Image));
        }

        GameObject congrats = Make("Congrats", panel);
        GameObject totalButton = Make("GetTotalRewardButton", congrats, typeof(Button));
        Text totalText = Make("TotalRewardText", congrats, typeof(Text)).GetComponent<Text>();
        // The total-reward group starts hidden, as do the coin particles below; CoinsTarget stays
        // active.
        congrats.SetActive(false);
        GameObject coins = Make("CoinsParticles", panel, typeof(ParticleSystem));
        coins.SetActive(false);
        GameObject target = Make("CoinsTarget", panel);

        GameObject button = Make("DailyQuestsButton", Home, typeof(Animator), typeof(DailyQuestButtonNotifyControl));
        DailyQuestButtonNotifyControl buttonNotify = button.GetComponent<DailyQuestButtonNotifyControl>();
        Set(buttonNotify, "notifyImage", Make("Notify", button, typeof(Image)).GetComponent<Image>());
        // Three sprites are loaded by name; a resource that cannot be found leaves a null entry in
        // the array.
        Set(buttonNotify, "notifyImages", new[] { Resources.Load<Sprite>("DailyQuests/Notify1"), Resources.Load<Sprite>("DailyQuests/Notify2"), Resources.Load<Sprite>("DailyQuests/Notify3") });
        Set(buttonNotify, "repeatNotify", 10f);
        Set(buttonNotify, "waveNotify", 3f);

        GameObject notify = Make("DailyQuestNotify", PopUps, typeof(Animator), typeof(DailyQuestNotifyControl));
        DailyQuestNotifyControl notifyControl = notify.GetComponent<DailyQuestNotifyControl>();
        Set(notifyControl, "notifyText", Make("Text", notify, typeof(Text)).GetComponent<Text>());
        Set(notifyControl, "pauseTime", 3f);

        Set(control, "dailyQuestNotifyControl", notifyControl);
        Set(control, "dailyQuestUIManager", ui);

        Set(ui, "cardsGroup", cards);
        Set(ui, "congratsGroup", congrats);
        Set(ui, "coinsParticlesGo", coins);
        // Passed as a transform, not as its Button component.
        Set(ui, "getTotalRewardButtonGo", totalButton.transform);
        Set(ui, "coinsMovingCurve", AnimationCurve.EaseInOut(0f, 0f, 1f, 1f));
        Set(ui, "coinsTarget", target.transform);
        Set(ui, "dailyQuestButtonNotifyControl", buttonNotify);
        Set(ui, "dailyQuestNotifyControl", notifyControl);
        Set(ui, "totalRewardText", totalText);
        // Fixed at 500 here, not read from the data asset.
        Set(ui, "totalRewardCount", 500);

        Set(timer, "cardTexts", timerTexts);
    }
}
