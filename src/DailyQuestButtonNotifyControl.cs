using System.Collections;
using System.Collections.Generic;
using Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class DailyQuestButtonNotifyControl : MonoBehaviour
{
    [SerializeField] private Image notifyImage = null;
    [SerializeField] private Sprite[] notifyImages = null;

    [SerializeField] private float repeatNotify;
    [SerializeField] private float waveNotify;

    private Animator animator;

    private WaitForSeconds waitRepeat;
    private WaitForSeconds waitWave;

    private GameManager gameManager;

    private void Awake()
    {
        waitRepeat = new WaitForSeconds(repeatNotify);
    }

    private void Start()
    {
        gameManager = ServiceProvider.GameManager;

        UpdateNotify();

        waitWave = new WaitForSeconds(waveNotify);

        animator = GetComponent<Animator>();
        // The wave hint only plays before this tutorial flag is set.
        if (!gameManager.playerData.gotoNextModsTutor)
        { 
            StartCoroutine(WaveCoroutine());
        }
    }

    /// <summary>
    /// Restarts on every enable because disabling the object stops its coroutines; the wait field
    /// is set in Awake, which runs before the first enable.
    /// </summary>
    private void OnEnable() => StartCoroutine(RepeatCoroutine());

    public void UpdateNotify()
    {
        List<DailyQuest> currentDayQuests = Singleton<DailyQuestsControl>.Instance.CurrentDayQuests;

        int count = 0;

        foreach (DailyQuest quest in currentDayQuests)
        {
            if (!quest.rewarded) {  count++; }
        }

        if (count == 0)
        {
            notifyImage.enabled = false;
        }
        else
        {
            notifyImage.enabled = true;
            // Sprite index is count minus one, so the array needs at least as many sprites as
            // there are quests, e.g. 3 unclaimed shows the third sprite.
            notifyImage.sprite = notifyImages[count - 1];
        }
    }

    #region Coroutines
    private IEnumerator RepeatCoroutine()
    {
        while (true)
        {
            yield return waitRepeat;
            animator.SetTrigger("Action");
        }
    }

    private IEnumerator WaveCoroutine()
    {
        yield return waitWave;

        foreach (DailyQuest quest in Singleton<DailyQuestsControl>.Instance.CurrentDayQuests)
        {
            // Any claimed quest cancels the wave, so it only plays while nothing has been claimed
            // today.
            if (quest.rewarded) { yield break; }
        }

        animator.SetTrigger("Wave");
    }
    #endregion
}
