using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DailyQuestNotifyControl : MonoBehaviour
{
    [SerializeField] private Text notifyText = null;
    [SerializeField] private float pauseTime = 0;

    private GuiManager guiManager;
    private Animator animator;

    private WaitForSeconds waitPause;

    private bool active;

    private Coroutine closeCoroutine;

    private void Awake()
    {
        guiManager = ServiceProvider.GuiManager;
        animator = GetComponent<Animator>();
        waitPause = new WaitForSeconds(pauseTime);
    }

    public void ButtonOpenDailyQuests()
    {
        CloseNotify();
        guiManager.ButtonShowDailyQuests();
    }

    public void ShowDailyQuestNotify(string text)
    {
        SoundManager.Play("dailyQuestsComplete");

        notifyText.text = text;
        animator.SetTrigger("Enter");
        // Each call restarts the timer, so a second pop-up within the pause gets its full pause.
        if (closeCoroutine != null) { StopCoroutine(closeCoroutine); }
        closeCoroutine = StartCoroutine(CloseNotifyPause());
        active = true;
    }

    public void CloseNotify()
    {
        // Guards against firing the Exit trigger twice when both the button and the timer close
        // it.
        if (!active) { return; }

        animator.SetTrigger("Exit");
        active = false;
    }

    private IEnumerator CloseNotifyPause()
    {
        yield return waitPause;
        CloseNotify();
    }
}
