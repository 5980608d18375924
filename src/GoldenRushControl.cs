/*
 * Drives this object's Animator: the enter trigger plays when SetGoldenRush is called, and reset
 * plays whenever EventManager reports a mode switch.
 */
using UnityEngine;

public class GoldenRushControl : MonoBehaviour
{
    Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
        EventManager.onSwitchMode += OnSwitchMode;
    }

    void OnDestroy()
    {
        EventManager.onSwitchMode -= OnSwitchMode;
    }

    void OnSwitchMode(GameMode mode)
    {
        anim.SetTrigger("reset");
    }

    public void SetGoldenRush()
    {
        anim.SetTrigger("enter");
    }
}
