/*
 * Runs a timed loot chest: a countdown since the last spin gates opening, then a roll decides
 * whether the chest holds one weapon or several coins, and taps reveal them one by one.
 * ButtonGacha rolls with GetStuff and drops the box; ButtonTapGacha steps through opening,
 * spawning and collecting; SetGachaClose may offer an ad-paid bonus chest before RewardGachaClose
 * and GachaFinishClose restart the timer through Init. The fields stuffAmount, tapIndex and
 * additionalCoins carry state between these steps and are reset as each chest closes. Skip and
 * reminder pop-ups use rewarded video or push notifications to cut or report the wait.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GachaControl : MonoBehaviour
{
    #region Variables

    [SerializeField] private Animator gachaButtonAnim;
    [SerializeField] private Text gachaSpanTextH;
    [SerializeField] private Text gachaSpanTextM;
    [SerializeField] private Text gachaSpanTextS;
    [SerializeField] private Image fadeImage;
    [SerializeField] private RawImage renderImage;

    [SerializeField] private GameObject gachaPack;
    [SerializeField] private GameObject tapToScreen;
    [SerializeField] private Animator boxAnimator;

    [SerializeField] private GameObject[] coins;
    [SerializeField] private Transform gachaWeapons;
    [SerializeField] private int minCoins;

    [SerializeField] private Transform coinsParticles;
    [SerializeField] private TextMesh coinsCountText;
    [SerializeField] private int coinCost;
    [SerializeField] private AnimationCurve curve;

    [SerializeField] private Transform coinsTarget;
    [SerializeField] private Transform popUpRemind;
    [SerializeField] private Transform popUpSkip;
    [SerializeField] private Color32 upColor;
    [SerializeField] private Color32 downColor;
    [SerializeField] private ParticleSystem boomParticles;
    /// <summary>
    /// Cached in Awake from coinsParticles so CoinsCollet can read and move its live particles.
    /// </summary>
    ParticleSystem coinsParticleSystem;
    Coroutine coinsCountCoroutine;
    /// <summary>
    /// Running coin total for the open chest; CoinsCount adds coinCost per coin and CoinsCollet
    /// credits it before SetGachaClose zeroes it.
    /// </summary>
    int additionalCoins;
    int curCoins;
    float curveLength;
    /// <summary>
    /// Set when a paid spin opens and cleared by SetRewardGacha, so only the first chest of a spin
    /// can lead to the bonus chest offer.
    /// </summary>
    bool needReward;
    [SerializeField] private GameObject gachaGameplayNotify;
    [SerializeField] private GameObject buttonSkipYesGo;
    [SerializeField] private string[] gachaTexts;
    [SerializeField] private GameObject rewardNewChest;

    TimeSpan gachaSpan = new TimeSpan(0, 30, 0); // 00:30:00 - 30 min
    Coroutine timeGacha;
    /// <summary>
    /// Cached yield objects, reused by every coroutine instead of allocating a new wait each time.
    /// </summary>
    WaitForSeconds wait5s = new WaitForSeconds(5f);
    WaitForSeconds wait2s = new WaitForSeconds(2f);
    WaitForSeconds wait1s = new WaitForSeconds(1f);
    WaitForSeconds wait05s = new WaitForSeconds(.5f);

    Coroutine gameplayGachaNotify;

    GameManager gameManager;
    ShopManager shopManager;
    GuiManager guiManager;
    PushNotificationManager pushNotificationManager;

    /// <summary>
    /// Tap step within the open chest: 0 means the box is still closed, 1..stuffAmount spawn items,
    /// and anything above finishes the chest.
    /// </summary>
    int tapIndex;
    /// <summary>
    /// A value of 1 means a weapon; larger values are the number of coins to reveal.
    /// </summary>
    int stuffAmount;
    /// <summary>
    /// Keeps the alarm animation to the first ready Init; later Inits while ready fire the ready
    /// trigger instead.
    /// </summary>
    bool isAlarmed;
    bool canOpenGacha;
    bool canTapGacha;
    bool canTapStuffGacha;

    #endregion

    #region Initialization

    void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        shopManager = ServiceProvider.ShopManager;
        guiManager = ServiceProvider.GuiManager;
        pushNotificationManager = ServiceProvider.PushNotificationManager;

        coinsParticleSystem = coinsParticles.GetComponent<ParticleSystem>();
        // Takes the time of the curve's last key as the length of every curve-driven animation
        // here, so the curve needs at least one key.
        curveLength = curve.keys[curve.length - 1].time;
    }

    #endregion

    #region Logic

    #region Gacha Timer

    public TimeSpan GetGachaSpan()
    {
        return gachaSpan;
    }

    /// <summary>
    /// Stops the on-screen countdown and, unless the chest is already ready, starts a slower
    /// background check that can show a notification during play.
    /// </summary>
    public void StopCounter()
    {
        if (timeGacha != null) StopCoroutine(timeGacha);
        if (!isAlarmed)
        {
            if (gameplayGachaNotify != null) StopCoroutine(gameplayGachaNotify);
            gameplayGachaNotify = StartCoroutine(GamePlayCheckTimeGacha());
        }

        gachaGameplayNotify.SetActive(false);
    }

    /// <summary>
    /// Chooses between ready and counting states by comparing the time since lastGachaSpinDate with
    /// gachaSpan; TimeGacha calls it again when its countdown ends.
    /// </summary>
    public void Init()
    {
        if (gameplayGachaNotify != null) StopCoroutine(gameplayGachaNotify);
        DateTime now = DateTime.UtcNow;
        TimeSpan currentSpan = now - gameManager.playerData.lastGachaSpinDate;

        if (currentSpan >= gachaSpan)
        {
            if (gachaButtonAnim.isInitialized && !isAlarmed)
            {
                gachaButtonAnim.SetTrigger("alarm");
                isAlarmed = true;
            }
            else if (gachaButtonAnim.isInitialized && isAlarmed)
            {
                gachaButtonAnim.SetTrigger("ready");
            }

            canOpenGacha = true;

            // Shows 00:00:00 while the chest can be opened.
            gachaSpanTextH.text = GetVerifyValue(0);
            gachaSpanTextM.text = GetVerifyValue(0);
            gachaSpanTextS.text = GetVerifyValue(0);
            if (timeGacha != null) StopCoroutine(timeGacha);
        }
        else
        {
            if (gachaButtonAnim.isInitialized)
            {
                gachaButtonAnim.SetTrigger("idle");
                isAlarmed = false;
            }
            timeGacha = StartCoroutine(TimeGacha());
        }
    }

    /// <summary>
    /// Recomputes the remaining time each second from the stored spin date rather than decrementing
    /// a counter, so a moved spin date takes effect on the next tick.
    /// </summary>
    IEnumerator TimeGacha()
    {
        canOpenGacha = false;
        TimeSpan currentSpan = TimeSpan.MaxValue;
        while (currentSpan.TotalSeconds > 0)
        {
            currentSpan = gachaSpan - (DateTime.UtcNow - gameManager.playerData.lastGachaSpinDate);

            // Hours is the TimeSpan hour component (0–23), which covers the 30-minute span.
            gachaSpanTextH.text = GetVerifyValue(currentSpan.Hours);
            gachaSpanTextM.text = GetVerifyValue(currentSpan.Minutes);
            gachaSpanTextS.text = GetVerifyValue(currentSpan.Seconds);

            yield return wait1s;
        }

        Init();
    }

    /// <summary>
    /// Polls every five seconds; the notification is only shown if the player is in gameplay or
    /// game over when the wait ends.
    /// </summary>
    IEnumerator GamePlayCheckTimeGacha()
    {
        TimeSpan currentSpan = TimeSpan.MaxValue;
        while (currentSpan.TotalSeconds > 0)
        {
            currentSpan = gachaSpan - (DateTime.UtcNow - gameManager.playerData.lastGachaSpinDate);
            yield return wait5s;
        }

        if (guiManager.GetCurrentGuiState() == GuiState.GamePlay || guiManager.GetCurrentGuiState() == GuiState.GameOver)
        {
            gachaGameplayNotify.SetActive(true);
        }
    }

    #endregion

    #region Gacha Shop

    /// <summary>
    /// Opening stamps the spin time before rolling, so the countdown for the next chest starts as
    /// this one opens.
    /// </summary>
    public void ButtonGacha()
    {
        SoundManager.Play("guiTap");
        if (!canOpenGacha)
        {
            // While the chest is not ready, pressing the button offers to skip the wait instead.
            ActivateSkip();
            return;
        }

        DateTime now = DateTime.UtcNow;
        TimeSpan currentSpan = now - gameManager.playerData.lastGachaSpinDate;

        // Checks the clock again even when canOpenGacha is set; if the span has not passed it
        // stamps a new spin time and restarts the countdown without opening.
        if (currentSpan < gachaSpan)
        {
            gameManager.playerData.lastGachaSpinDate = DateTime.UtcNow;
            canOpenGacha = false;
            Init();
            return;
        }

        canOpenGacha = false;
        needReward = true;
        gachaButtonAnim.SetTrigger("open");

        gameManager.playerData.lastGachaSpinDate = DateTime.UtcNow;

        gachaPack.SetActive(true);
        renderImage.enabled = true;

        // The roll must happen before GachaAction enables tapping, since ButtonTapGacha reads
        // stuffAmount.
        GetStuff();

        StartCoroutine(GachaAction());
    }

    /// <summary>
    /// Sets stuffAmount from gachaOpenCount and gachaWeaponsCount: early opens give coins,
    /// guaranteed weapons come at open 5 and open 15 for players with zero or one weapon, and later
    /// opens have random weapon chances.
    /// </summary>
    void GetStuff()
    {
        int openCount = gameManager.playerData.gachaOpenCount;
        int weaponsCount = gameManager.playerData.gachaWeaponsCount;

        // first try - 1 min coins
        if (openCount == 0)
        {
            // Random.Range with ints excludes the maximum, so this gives minCoins up to
            // coins.Length coins.
            stuffAmount = UnityEngine.Random.Range(minCoins, coins.Length + 1);
        }
        // second try - weapon can be here with 50%
        else if (openCount > 0 && openCount < 5)
        {
            if (weaponsCount == 0)
            {
                int chance = UnityEngine.Random.Range(0, 100);
                // Range(0, 100) yields 0–99, so the weapon result comes from values 51 to 99.
                stuffAmount = chance > 50 ? 1 : UnityEngine.Random.Range(minCoins, coins.Length + 1);
            }
            else
            {
                stuffAmount = UnityEngine.Random.Range(minCoins, coins.Length + 1);
            }
        }
        // 5th try - need get weapon
        else if (openCount == 5)
        {
            if (weaponsCount == 0)
            {
                stuffAmount = 1;
            }
            else
            {
                stuffAmount = UnityEngine.Random.Range(minCoins, coins.Length + 1);
            }
        }
        else if (openCount > 5 && openCount < 15)
        {
            if (weaponsCount == 1)
            {
                int chance = UnityEngine.Random.Range(0, 100);
                stuffAmount = chance > 70 ? 1 : UnityEngine.Random.Range(minCoins, coins.Length + 1);
            }
            else
            {
                stuffAmount = UnityEngine.Random.Range(minCoins, coins.Length + 1);
            }
        }
        // 15th try = need another weapon
        else if (openCount == 15)
        {
            if (weaponsCount == 1)
            {
                stuffAmount = 1;
            }
            else
            {
                stuffAmount = UnityEngine.Random.Range(minCoins, coins.Length + 1);
            }
        }
        else if (openCount > 15)
        {
            int chance = UnityEngine.Random.Range(0, 100);
            // Only values 96 to 99 give a weapon here.
            stuffAmount = chance > 95 ? 1 : UnityEngine.Random.Range(minCoins, coins.Length + 1);
        }

        if (stuffAmount == 1)
        {
            // Counted at roll time, before SpawnStuff picks which weapon is shown.
            gameManager.playerData.gachaWeaponsCount ++;
        }
    }

    IEnumerator GachaAction()
    {
        yield return wait05s;
        boxAnimator.SetTrigger("falling");
        SoundManager.Play("chestFall");
        yield return guiManager.FadeScreenCoroutine(true);
        // Taps are accepted only after the fade finishes; the tap hint appears for the first four
        // opens (counts 0 to 3).
        canTapGacha = true;
        if (gameManager.playerData.gachaOpenCount < 4)
        {
            tapToScreen.SetActive(true);
        }
    }

    /// <summary>
    /// Example with stuffAmount 3: the first tap opens the box, taps two to four reveal coins[0],
    /// coins[1] and coins[2], and the fifth tap collects; a weapon needs three taps in all.
    /// </summary>
    public void ButtonTapGacha()
    {
        if (!canTapGacha) return;

        if (tapIndex > stuffAmount)
        {
            if (stuffAmount == 1)
            {
                SetGachaClose();
            }
            else
            {
                StartCoroutine(CoinsCollet());
            }
            canTapGacha = false;
            canTapStuffGacha = false;
            // Reset here so a bonus chest starts from the closed-box step again.
            tapIndex = 0;
        }
        else if (tapIndex == 0)
        {
            boxAnimator.SetTrigger("open");
            SoundManager.Play("chestOpen");
            canTapStuffGacha = true;
            tapIndex++;
        }
        else if (tapIndex <= stuffAmount && canTapStuffGacha)
        {
            boxAnimator.SetTrigger("coins");
            SpawnStuff();
            tapIndex++;
        }
    }

    #endregion

    #region Stuff Spawning

    /// <summary>
    /// Coins are revealed one per tap using tapIndex - 1 as the coin index; a weapon is picked at
    /// random among gachaWeapons' children.
    /// </summary>
    void SpawnStuff()
    {
        if (stuffAmount > 1)
        {
            coins[tapIndex - 1].SetActive(true);
            SoundManager.Play("chestCoin");
            CoinsCountUp();
        }
        else
        {
            int childWeaponsCount = gachaWeapons.childCount;
            int rand = UnityEngine.Random.Range(0, childWeaponsCount);
            
            int loop = 1;
            // Redraws while the drawn weapon already exists in the shop; draws can repeat, so the
            // loop stops after childWeaponsCount draws rather than after trying each weapon.
            while (shopManager.Exists(rand))
            {
                if (loop == childWeaponsCount)
                {
                    // When no unowned weapon is found, the chest turns into a full coin chest and
                    // this same tap shows the first coin; later taps show the rest because
                    // ButtonTapGacha compares against the new stuffAmount.
                    stuffAmount = coins.Length;
                    SpawnStuff();
                    return;
                }
                rand = UnityEngine.Random.Range(0, childWeaponsCount);
                loop++;
            }
            // GetComponentsInChildren includes gachaWeapons' own Transform at index 0 and skips
            // inactive children, so index 1 is the first visible descendant, which is hidden
            // before the new weapon is shown.
            Transform[] weapons = gachaWeapons.GetComponentsInChildren<Transform>();
            if (weapons.Length > 1)
            {
                weapons[1].gameObject.SetActive(false);
            }
            SoundManager.Play("chestPrize");
            gachaWeapons.GetChild(rand).gameObject.SetActive(true);
            gachaWeapons.gameObject.SetActive(true);
            shopManager.SetNew(rand);
            Scripts.Utilities.Singleton<AchivmentsControl>.Instance.WinWeapon();
        }
    }

    #region Coin Counter

    /// <summary>
    /// Restarts the count animation on each coin; the total still grows per coin because CoinsCount
    /// adds coinCost before its first yield.
    /// </summary>
    void CoinsCountUp()
    {
        if (coinsCountCoroutine != null)
        {
            StopCoroutine(coinsCountCoroutine);
        }

        coinsCountCoroutine = StartCoroutine(CoinsCount());
    }

    /// <summary>
    /// Shows the old total, pulses the text along the curve for twice its length, switches to the
    /// new total once the first curve length has passed, then sets the falling color.
    /// </summary>
    IEnumerator CoinsCount()
    {
        int startSize = 1; float endSize = 1.5f;

        Transform coinsCountTextTransform = coinsCountText.transform;

        coinsCountText.text = string.Format("{0}", additionalCoins);

        curCoins = additionalCoins;
        additionalCoins += coinCost;

        coinsCountText.color = upColor;

        float time = Time.time;
        while (Time.time - time <= curveLength * 2)
        {
            float newValue = Mathf.Lerp(startSize, endSize, curve.Evaluate(Time.time - time));
            coinsCountTextTransform.localScale = new Vector2(newValue, newValue);
            if (Time.time - time >= curveLength && curCoins != additionalCoins)
            {
                curCoins = additionalCoins;

                coinsCountText.text = string.Format("{0}", additionalCoins);
            }
            else if (Time.time - time >= curveLength)
            {
                coinsCountText.color = downColor;
            }
            yield return null;
        }
    }

    #endregion

    #region Coin Gather

    /// <summary>
    /// Shrinks the counter, then gathers the live coin particles toward coinsTarget, hides them,
    /// credits additionalCoins and saves; crediting must come before SetGachaClose, which zeroes
    /// additionalCoins.
    /// </summary>
    IEnumerator CoinsCollet()
    {
        yield return wait05s;
        coinsParticles.gameObject.SetActive(true);
        SoundManager.Play("chestBoom");
        StartCoroutine(WhiteFade());
        Transform coinsCountTextTransform = coinsCountText.transform;
        float time = Time.time;
        while (Time.time - time <= curveLength)
        {
            yield return null;
            float newValue = Mathf.Lerp(1, 0, curve.Evaluate(Time.time - time));
            coinsCountTextTransform.localScale = new Vector2(newValue, newValue);
        }
        coinsCountText.text = string.Empty;

        yield return wait1s;

        ParticleSystem.Particle[] m_Particles =
            new ParticleSystem.Particle[coinsParticleSystem.main.maxParticles];
        // Works on a snapshot of the particles alive at this moment; amount may be below
        // maxParticles.
        int amount = coinsParticleSystem.GetParticles(m_Particles);
        Vector3[] startPos = new Vector3[amount];
        for (int i = 0; i < amount; i++)
        {
            startPos[i] = m_Particles[i].position;
        }

        time = Time.time;
        while (Time.time - time <= curveLength)
        {
            yield return null;
            for (int i = 0; i < amount; i++)
            {
                m_Particles[i].position = Vector3.Lerp(startPos[i], coinsTarget.localPosition, curve.Evaluate(Time.time - time));
            }
            coinsParticleSystem.SetParticles(m_Particles, amount);
        }
        for (int i = 0; i < amount; i++)
        {
            // Alpha 0 hides the gathered particles without removing them.
            m_Particles[i].startColor = new Color32(255, 255, 255, 0);
        }
        coinsParticleSystem.SetParticles(m_Particles, amount);

        gameManager.SetMoney(additionalCoins);
        gameManager.SavePlayerData();
        SetGachaClose();
    }

    void SetGachaClose()
    {
        tapToScreen.SetActive(false);
        coinsParticles.gameObject.SetActive(false);
        additionalCoins = 0;
        curCoins = 0;

        boxAnimator.SetTrigger("close");
        
        // With no rewarded video loaded, the bonus chest is not offered and the spin finishes at
        // once.
        if (needReward && gameManager.IsRewardedVideoLoaded())
        {
            StartCoroutine(SetRewardGacha());
        }
        else
        {
            RewardGachaClose();
        }
    }

    IEnumerator SetRewardGacha()
    {
        needReward = false;
        yield return wait2s;
        boxAnimator.SetTrigger("falling");
        SoundManager.Play("chestFall");
        rewardNewChest.SetActive(true);
    }

    /// <summary>
    /// The bonus chest is only opened from the ad completion callback.
    /// </summary>
    public void ButtonRewardGachaOk()
    {
        gameManager.ShowRewardedVideo(() =>
        {
            RewardNewGacha();
        }, "SecondGachaReward");
    }

    /// <summary>
    /// Runs only from the ad completion callback; tapIndex was reset when the first chest finished.
    /// The bonus chest's contents are rolled here, so a declined offer rolls and counts nothing.
    /// </summary>
    void RewardNewGacha()
    {
        GetStuff();
        rewardNewChest.GetComponent<Animator>().SetTrigger("exit");
        canTapGacha = true;
        if (gameManager.playerData.gachaOpenCount < 4)
        {
            tapToScreen.SetActive(true);
        }
    }

    public void ButtonRewardGachaNo()
    {
        rewardNewChest.GetComponent<Animator>().SetTrigger("exit");
        boxAnimator.SetTrigger("fastClose");
        RewardGachaClose();
    }

    /// <summary>
    /// Finishes directly with a delay when the span has already passed or on the first two opens;
    /// otherwise it first offers a reminder notification.
    /// </summary>
    void RewardGachaClose()
    {
        int openCount = gameManager.playerData.gachaOpenCount;
        TimeSpan currentSpan = DateTime.UtcNow - gameManager.playerData.lastGachaSpinDate;

        bool isNeedResetGachaTime = (currentSpan >= gachaSpan || openCount <= 1);

        if (isNeedResetGachaTime)
        {
            StartCoroutine(GachaFinishClose(true));
        }
        else
        {
            StartCoroutine(WaitToActiveRemind());
        }
    }

    IEnumerator WaitToActiveRemind()
    {
        yield return new WaitForSeconds(1.8f);
        popUpRemind.gameObject.SetActive(true);
        SoundManager.Play("guiReminderGacha");
    }

    public void ButtonNo()
    {
        ButtonRemind();
    }

    public void ButtonYes()
    {
        // Picks a random localization key from gachaTexts, so the array must not be empty.
        string notifyText = Scripts.Utilities.Singleton<LocalizationManager>.Instance.GetTextByKey(gachaTexts[UnityEngine.Random.Range(0, gachaTexts.Length)]);
        pushNotificationManager.GachaShedule(gachaSpan, notifyText);
        ButtonRemind();
    }

    void ButtonRemind()
    {
        SoundManager.Play("guiTap");
        popUpRemind.GetComponent<Animator>().SetTrigger("exit");

        StartCoroutine(GachaFinishClose(false));
    }

    public void SetSkipButtonYes(bool available)
    {
        buttonSkipYesGo.SetActive(available);
    }

    /// <summary>
    /// Ignores repeat presses while the skip pop-up is open, and shows the watch option only if an
    /// ad is loaded now.
    /// </summary>
    void ActivateSkip()
    {
        if (popUpSkip.gameObject.activeInHierarchy)
        {
            return;
        }

        if (!gameManager.IsRewardedVideoLoaded())
        {
            buttonSkipYesGo.SetActive(false);
        }
        else
        {
            buttonSkipYesGo.SetActive(true);
        }

        guiManager.FadeScreen(true);
        popUpSkip.gameObject.SetActive(true);
        SoundManager.Play("guiReminderGacha");
    }

    public void ButtonSkipNo()
    {
        ButtonSkip();
    }

    public void ButtonSkipYes()
    {
        // Availability is checked again at press time; without an ad the pop-up closes and a
        // no-connection message is shown.
        if (gameManager.IsRewardedVideoLoaded())
        {
            gameManager.ShowRewardedVideo(()=>GetReward(), "SkipVideo");
        }
        else
        {
            ButtonSkip();
            guiManager.SetNoConnectionPopUp();
        }
    }

    void GetReward()
    {
        // Moving the last spin back by gachaSpan lets the running countdown reach zero on its next
        // tick.
        gameManager.playerData.lastGachaSpinDate -= gachaSpan;

        ButtonSkip();
    }

    void ButtonSkip()
    {
        SoundManager.Play("guiTap");
        popUpSkip.GetComponent<Animator>().SetTrigger("exit");
        guiManager.FadeScreen(false);
    }

    /// <summary>
    /// Fades out, opens the weapons screen when the last chest held a weapon, hides the pack,
    /// restarts the timer through Init and then counts the open.
    /// </summary>
    IEnumerator GachaFinishClose(bool wait = true)
    {
        if (wait)
            yield return wait2s;

        yield return guiManager.FadeScreenCoroutine(false);
        renderImage.enabled = false;
        // Uses stuffAmount from the last chest shown, so after a bonus chest its roll decides.
        if (stuffAmount == 1)
        {
            guiManager.ButtonWeapons();
        }

        yield return wait1s;
        gachaPack.SetActive(false);

        Init();

        // increment gachaOpenCount
        gameManager.playerData.gachaOpenCount++;
        Scripts.Utilities.Singleton<AchivmentsControl>.Instance.CheckGachaCount();
    }

    /// <summary>
    /// Clamps negatives to zero and pads to two digits: 7 becomes "07" and 12 stays "12".
    /// </summary>
    string GetVerifyValue(int value)
    {
        if (value < 0) value = 0;
        return value >= 10 ? string.Format("{0}", value) : string.Format("0{0}", value);
    }

    /// <summary>
    /// Shifts the fade image from black to white along the curve while keeping its current alpha.
    /// </summary>
    IEnumerator WhiteFade()
    {
        float time = Time.time;
        float alpha = fadeImage.color.a;
        while (Time.time - time <= curveLength * 2)
        {
            Color iColor = Color.Lerp(Color.black, Color.white, curve.Evaluate(Time.time - time));
            fadeImage.color = new Color(iColor.r, iColor.g, iColor.b, alpha);
            yield return null;
        }
    }

    #endregion
    
    /// <summary>
    /// Fades black alpha between 0 and 200 over one second; Lerp clamps once elapsed time passes 1,
    /// and the image is enabled before fading in and disabled after fading out.
    /// </summary>
    IEnumerator Fade(bool value = true)
    {
        int start = value ? 0 : 200;
        int end = value ? 200 : 0;
        float time = Time.time;

        fadeImage.raycastTarget = true;
        if (value)
        {
            fadeImage.color = new Color32(0, 0, 0, 0);
            fadeImage.enabled = true;
        }
        while (Time.time - time <= 1)
        {
            float prcnt = Mathf.Lerp(start, end, Time.time - time);
            fadeImage.color = new Color32(0, 0, 0, (byte)prcnt);
            yield return null;
        }
        if (!value)
        {
            fadeImage.enabled = false;
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Returns to the home screen before running the normal chest button logic.
    /// </summary>
    public void ButtonGamePlayNotification()
    {
        guiManager.ButtonHome();
        ButtonGacha();
    }
}
