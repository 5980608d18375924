using UnityEngine;

/// <summary>
/// The boom mode level: its breakable objects, the TNT blast and the buy-rockets window.
/// </summary>
public class BoomGeneration : MonoBehaviour
{
    [SerializeField]
    private Transform currentLevel;

    [SerializeField]
    private GameObject buyRocketsWindow;

    private GameManager gameManager;

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;
    }

    public IBoomCrashedObjects[] GetCurrentCrashedObjects()
    {
        return currentLevel.GetComponentsInChildren<IBoomCrashedObjects>();
    }

    public BoomObject[] GetCurrentBoomObjects()
    {
        return currentLevel.GetComponentsInChildren<BoomObject>();
    }

    /// <summary>
    /// A TNT blast breaks every current crashed object.
    /// </summary>
    public void Explosion()
    {
        SoundManager.Play("tntExplosion");

        foreach (IBoomCrashedObjects crashed in GetCurrentCrashedObjects())
        {
            crashed.BulletBreak();
        }

        BoomEffects();
        Scripts.Utilities.Singleton<DailyQuestsControl>.Instance.BoomTnt();
    }

    public void BoomEffects()
    {
        gameManager.CameraShake();
    }

    public void SetBuyRocketsWindow()
    {
        buyRocketsWindow.SetActive(true);
    }
}
