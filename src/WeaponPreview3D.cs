/*
 * Shows one weapon as a spinning 3D model with its own camera and ambient light. SetWeapon picks
 * the model, gives it open or closed materials from its ItemState and makes it the target of every
 * later rotation, so it must run before Enable or any drag. Dragging turns the model directly, and
 * releasing hands the last drag step to AutoRotate, which eases to a steady idle spin until End
 * stops every coroutine on this object. Enable and Disable show and hide the weapons root and
 * camera and swap the scene's ambient light in and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Scripts.Utilities;

public class WeaponPreview3D : Singleton<WeaponPreview3D>
{
    [SerializeField] private GameObject[] weapons;
    [SerializeField] private GameObject[] chests;
    [SerializeField] private float speed;
    [SerializeField] private float idleSpeed;
    [SerializeField] private float maxIdlespeed;
    [SerializeField] private float swipeSens;
    [SerializeField] private AnimationCurve curve;
    [SerializeField] private Material openMaterial;
    [SerializeField] private Material closeMaterial;
    [SerializeField] private Material transparentMaterial;
    [SerializeField] private Material unlitMaterial;
    [SerializeField] private Color ambientColor;

    private List<Renderer> curWeaponSwapedRenderers;
    private Transform rotateTransfrom;
    private float ratioScreenX;
    private float rotX;
    private GameObject camGameObject;
    private GameObject weaponsGameObject;
    private Color lastAmbient;
    private float startClickTime;
    private float endClickTime;

    void Awake()
    {
        WeaponPreview3D instance = Instance;

        ratioScreenX = 1000f / Screen.width;

        // The parent of the first weapon is treated as the root that Enable and Disable switch on
        // and off.
        weaponsGameObject = weapons[0].transform.parent.gameObject;
        camGameObject = GetComponentInChildren<Camera>(true).gameObject;

        // Saved here too, so a Disable while the root starts active restores the scene's light.
        lastAmbient = RenderSettings.ambientLight;

        curWeaponSwapedRenderers = new List<Renderer>();
    }

    #region Drag
    public void OnDrag(BaseEventData eventData)
    {
        // The handlers take BaseEventData and cast it, so a non-pointer event throws
        // InvalidCastException.
        PointerEventData pointerEventData = (PointerEventData)eventData;

        float deltaX = pointerEventData.delta.x;
        // A 20-pixel move on a 1000-pixel screen with speed 10 gives about 3.5 degrees about the
        // local up axis; rotX keeps this last step for the release momentum.
        rotX = deltaX * speed * Mathf.Deg2Rad * ratioScreenX;
        rotateTransfrom.Rotate(Vector3.up, -rotX);
    }

    public void OnBeginDrag(BaseEventData eventData)
    {
        PointerEventData pointerEventData = (PointerEventData)eventData;
        startClickTime = pointerEventData.clickTime;

        // Stops any auto-rotation so only the finger turns the model.
        End();
    }

    public void OnEndDrag(BaseEventData eventData)
    {
        PointerEventData pointerEventData = (PointerEventData)eventData;
        endClickTime = pointerEventData.clickTime;

        bool fastSwipe = true;
        if (fastSwipe == true)
        {
            // Starts from the last drag step capped at ±maxIdlespeed and settles at idleSpeed in
            // that step's direction; rotX 5 with a cap of 3 and idleSpeed 0.5 starts at 3 and ends
            // at 0.5.
            float clamp = Mathf.Clamp(rotX, -maxIdlespeed, maxIdlespeed);
            float dir = rotX > 0 ? idleSpeed : -idleSpeed;
            Begin(clamp, dir);
        }
        else
        {
            Begin(0f, 0f);
        }
    }
    #endregion

    #region Rotate
    public void Begin(float startSpeed = 0f, float targetSpeed = 0f)
    {
        // A zero target is replaced by idleSpeed signed by the last drag step, with zero counting
        // as negative.
        if (targetSpeed == 0f)
            targetSpeed = rotX > 0 ? idleSpeed : -idleSpeed;

        StartCoroutine(AutoRotate(startSpeed, targetSpeed));
    }

    public void End()
    {
        StopAllCoroutines();
    }
    #endregion

    #region SetupParams
    public void Enable()
    {
        lastAmbient = RenderSettings.ambientLight;
        RenderSettings.ambientLight = ambientColor;

        weaponsGameObject.SetActive(true);
        camGameObject.SetActive(true);

        Begin(0f, 0f);
    }

    public void Disable()
    {
        // Only acts while the preview is shown, so the ambient restore pairs with the light saved
        // by Enable or Awake.
        if (!weaponsGameObject.activeSelf)
            return;

        RenderSettings.ambientLight = lastAmbient;

        End();
        weaponsGameObject.SetActive(false);
        camGameObject.SetActive(false);
    }
    #endregion

    IEnumerator AutoRotate(float startSpeed, float targetSpeed)
    {
        float time = Time.time;

        while (true)
        {
            // Lerp clamps the curve value to 0..1, so once the curve reaches 1 the speed holds at
            // targetSpeed.
            float newSpeed = Mathf.Lerp(startSpeed, targetSpeed, curve.Evaluate(Time.time - time));

            // The spin rate in degrees per second is the speed times 100, so idleSpeed 0.5 turns
            // the model 50 degrees a second.
            rotateTransfrom.Rotate(Vector3.up, -newSpeed * Time.deltaTime * 100);

            yield return null;
        }
    }

    public void SetWeapon(int index, ItemState previewState, ItemState weaponState)
    {
        End();

        foreach (var item in weapons)
        {
            item.SetActive(false);
        }

        // The model is the first child of the chosen weapon entry; its children named "particles",
        // "transparent" or "unlit" get extra handling below, and others are left as they are.
        Transform currentWeapon = weapons[index].transform.GetChild(0);

        curWeaponSwapedRenderers.Clear();
        // Covers the model's own renderer plus each skinned renderer under it, all of which get
        // the state's material.
        curWeaponSwapedRenderers.Add(currentWeapon.GetComponent<Renderer>());

        SkinnedMeshRenderer[] rends = currentWeapon.GetComponentsInChildren<SkinnedMeshRenderer>();
        curWeaponSwapedRenderers.AddRange(rends);

        SetMaterials(ref curWeaponSwapedRenderers, previewState, index);

        if (currentWeapon.childCount > 0)
        {
            foreach (Transform child in currentWeapon)
            {
                Transform temp = child;

                if (child.name == "particles")
                {
                    SetParticles(ref temp, previewState);
                }
                else if (child.name == "transparent")
                {
                    SetTransparent(ref temp, previewState);
                }
                else if (child.name == "unlit")
                {
                    SetUnlit(ref temp, previewState);
                }
            }
        }

        weapons[index].SetActive(true);

        rotateTransfrom = weapons[index].transform;
        // Each newly shown weapon starts from its default rotation before the idle spin begins.
        rotateTransfrom.rotation = Quaternion.identity;

        Begin(0f, 0f);
    }

    private void SetMaterials(ref List<Renderer> renderer, ItemState state, int index)
    {
        // This and the helpers below change nothing for states other than Open and Closed.
        switch (state)
        {
            case ItemState.Open:
                foreach (var item in renderer)
                    item.material = openMaterial;
                break;

            case ItemState.Closed:
                foreach (var item in renderer)
                    item.material = closeMaterial;
                break;
        }
    }

    private void SetParticles(ref Transform particles, ItemState state)
    {
        switch (state)
        {
            case ItemState.Open:
                particles.gameObject.SetActive(true);
                break;

            case ItemState.Closed:
                particles.gameObject.SetActive(false);
                break;
        }
    }

    private void SetTransparent(ref Transform transparent, ItemState state)
    {
        switch (state)
        {
            case ItemState.Open:
                transparent.GetComponent<Renderer>().material = transparentMaterial;
                break;

            case ItemState.Closed:
                transparent.GetComponent<Renderer>().material = closeMaterial;
                break;
        }
    }

    private void SetUnlit(ref Transform unlit, ItemState state)
    {
        switch (state)
        {
            case ItemState.Open:
                unlit.GetComponent<Renderer>().material = unlitMaterial;
                break;

            case ItemState.Closed:
                unlit.GetComponent<Renderer>().material = closeMaterial;
                break;
        }
    }
}
