/*
 * Drives a machine-gun button. After a growing timeout, it becomes ready once a rewarded video is
 * loaded or no-ads has been bought. A tap then fires, either through the video's reward callback
 * or directly for no-ads buyers. Shooting snapshots the current crashed objects and breaks one
 * every half second, then starts the next reload. The ready flag keeps a second shooting run from
 * starting while one is pending.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class MachineGunControl : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    #region SerializableData

    [SerializeField]
    GameObject particlesBulletGo;
    [SerializeField]
    GameObject particlesFireGo;
    [SerializeField]
    float touchSens;
    [SerializeField]
    float startTimeOut;
    #endregion SerializableData

    #region PrivateVars

    float ratioScreenY;

    float timeOut;

    GameManager gameManager;
    BoomGeneration boomGeneration;
    Animator animator;

    WaitForSeconds wait05s;
    WaitForSeconds wait1s;
    WaitForSeconds wait2s;
    WaitForSeconds wait10s;

    bool ready;

    Coroutine shootingCoroutine;
    Coroutine reloadCoroutine;

    int? soundLink;
    #endregion PrivateVars

    #region UnityMethods

    void Awake()
    {
        animator = GetComponent<Animator>();
        gameManager = ServiceProvider.GameManager;
        boomGeneration = ServiceProvider.BoomGeneration;

        // Integer division truncates; for a screen 1920 pixels high this gives 19, so a touchSens
        // of 5 allows 95 pixels of vertical drag.
        ratioScreenY = Screen.height / 100;

        wait05s = new WaitForSeconds(0.5f);
        wait1s = new WaitForSeconds(1f);
        wait2s = new WaitForSeconds(2f);
        wait10s = new WaitForSeconds(10f);

        timeOut = startTimeOut;
    }

    void OnEnable()
    {
        // Reload starts on enable only when the gun is not ready and the player-data flag
        // newModsTutor is false.
        if (!ready && !gameManager.playerData.newModsTutor)
        {
            reloadCoroutine = StartCoroutine(Reload());
        }
    }

    void OnDisable()
    {
        particlesBulletGo.SetActive(false);
        particlesFireGo.SetActive(false);
        ready = false;
        if (shootingCoroutine != null)
        {
            StopCoroutine(shootingCoroutine);
        }
        if (reloadCoroutine != null)
        {
            StopCoroutine(reloadCoroutine);
        }

        SoundManager.Stop(soundLink);
        soundLink = null;
    }
    #endregion UnityMethods

    #region IPointerHandlers

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A tap counts only if the finger moved vertically no more than touchSens percent of the
        // screen height between press and release.
        if (!ready || Mathf.Abs(eventData.position.y - eventData.pressPosition.y) > touchSens * ratioScreenY)
        {
            return;
        }
        // With an ad loaded and no purchase, firing waits for the video's reward callback. With no
        // ad and no purchase, the tap does nothing.
        if (gameManager.IsRewardedVideoLoaded() && !gameManager.IsNoAdsPurchased())
        {
            gameManager.ShowRewardedVideo(GetShootingReward, "BoomMachineGun");
            gameManager.ShowNoadsPopUp();
        }
        else if (gameManager.IsNoAdsPurchased())
        {
            GetShootingReward();
        }
    }
    #endregion IPointerHandlers
    #region PrivateMethods

    void GetShootingReward()
    {
        // This guard stops a reward callback from starting a second run after shooting has already
        // begun.
        if (!ready)
        {
            return;
        }
        ready = false;
        shootingCoroutine = StartCoroutine(Shooting());
        Scripts.Utilities.Singleton<DailyQuestsControl>.Instance.BoomGun();
    }
    IEnumerator Reload()
    {
        yield return new WaitForSeconds(timeOut);
        // The new timeout applies to the next reload. With a startTimeOut of 20, the waits are 20,
        // 30, 40, 50 and then 60 seconds from then on. After a no-ads purchase every later wait is
        // 60 seconds.
        timeOut = gameManager.IsNoAdsPurchased() ? 60f : Mathf.Clamp(timeOut + 10, 0, 60);
        particlesBulletGo.SetActive(false);
        particlesFireGo.SetActive(false);
        // Polls every 10 seconds until an ad is loaded or no-ads is bought.
        while (!gameManager.IsRewardedVideoLoaded() && !gameManager.IsNoAdsPurchased())
        {
            yield return wait10s;
        }

        ready = true;
        if (animator != null)
        {
            animator.SetTrigger("Ready");
        }
        SoundManager.Play("machineGunReload");
        // Clearing the handle lets Shooting start a fresh reload afterwards.
        reloadCoroutine = null;
    }

    IEnumerator Shooting()
    {
        SoundManager.Play("machineGunReload");
        yield return wait2s;
        // The list is taken after the two-second wind-up, so objects spawned later in the burst
        // are not hit.
        IBoomCrashedObjects[] crashedObjects = boomGeneration.GetCurrentCrashedObjects();
        if (animator != null)
        {
            animator.SetTrigger("Shooting");
        }
        if (gameManager.playerDataU1.sound)
        {
            soundLink = SoundManager.PlayLooped("machineGunFire");
        }
        particlesBulletGo.SetActive(true);
        particlesFireGo.SetActive(true);

        for (int i = 0; i < crashedObjects.Length; ++i)
        {
            yield return wait05s;
            crashedObjects[i].BulletBreak();
            gameManager.CameraShake();
        }

        particlesBulletGo.SetActive(false);
        particlesFireGo.SetActive(false);

        SoundManager.Stop(soundLink);
        soundLink = null;

        if (animator != null)
        {
            animator.SetTrigger("Deactivate");
        }
        SoundManager.Play("machineGunCD");
        // Starts a reload only if none is already running.
        if (reloadCoroutine == null)
        {
            reloadCoroutine = StartCoroutine(Reload());
        }
    }

    #endregion PrivateMethods
}
