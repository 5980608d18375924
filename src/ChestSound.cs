/*
 * Exposes two public methods that each play one named sound through SoundManager.
 */
using UnityEngine;

public class ChestSound : MonoBehaviour
{
    public void SoundJump()
    {
        SoundManager.Play("chestJump");
    }

    public void SoundClose()
    {
        SoundManager.Play("chestClose");
    }
}
