/*
 * Panel that offers a mode: Close plays its "exit" trigger and calls FadeScreen(false) on the
 * GuiManager two parents up; StartNewMode closes, presses play, then switches to modeIndex.
 */
using UnityEngine;

public class UpdateControl : MonoBehaviour
{
    [SerializeField] private int modeIndex;

    private Animator animator;
    private GuiManager guiManager;

    void Awake()
    {
        animator = GetComponent<Animator>();
        guiManager = transform.parent.parent.GetComponent<GuiManager>();
    }

    public void Close()
    {
        animator.SetTrigger("exit");
        guiManager.FadeScreen(false);
    }

    public void StartNewMode()
    {
        Close();
        guiManager.ButtonPlay();
        guiManager.ButtonSwitchMode(modeIndex);
    }
}
