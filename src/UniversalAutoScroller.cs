/*
 * Turns a horizontal row of equal-width pages into a swipe carousel with page dots. Init sizes and
 * positions the content from the active children, drags move it freely between the first and last
 * page, and a finished drag starts an eased scroll one page left or right of the last settled
 * position. When that scroll ends, the dot index follows the direction moved and savedPosX becomes
 * the new settled position.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class UniversalAutoScroller : MonoBehaviour, IDragHandler, IEndDragHandler
{
    [SerializeField] private RectTransform contentRect;
    [SerializeField] private AnimationCurve curve;
    [SerializeField] private float groupWidth;

    [SerializeField] private bool haveSelectedBar;
    [SerializeField] private RectTransform selectedBarRect;
    [SerializeField] private Sprite selectSprite;
    [SerializeField] private Sprite unselectSprite;

    private int selectBarIndex;
    private int enabledChildCount;

    private float curveLenght;
    private float ratioScreenX;
    private float posX;
    private float width;
    private float savedPosX;

    private Coroutine scrollCoroutine;

    void Awake()
    {
        curveLenght = curve.keys[curve.length - 1].time;
        // Scales pointer pixels to a 1000-unit reference width; on a 2000-pixel-wide screen it is
        // 0.5.
        ratioScreenX = 1000f / Screen.width;
    }

    void OnEnable()
    {
        // A scroll stopped by a disable left its handle set, which would block every later swipe.
        scrollCoroutine = null;
        Init();
    }

    public void Init()
    {
        enabledChildCount = 0;

        foreach (RectTransform child in contentRect)
        {
            if (child.gameObject.activeSelf)
                enabledChildCount++;
        }

        // With 3 pages of width 1000, posX is 1000 and width 3000, so pages sit at 1000, 0 and
        // -1000, and starting at +posX shows the first.
        posX = (enabledChildCount - 1) * (groupWidth * 0.5f);
        width = enabledChildCount * groupWidth;

        contentRect.anchoredPosition = new Vector2(posX, contentRect.anchoredPosition.y);
        contentRect.sizeDelta = new Vector2(width, contentRect.sizeDelta.y);

        savedPosX = contentRect.anchoredPosition.x;
        // Each dot is given 30 units of bar width.
        selectedBarRect.sizeDelta = new Vector2(enabledChildCount * 30, selectedBarRect.sizeDelta.y);

        selectBarIndex = 0;
        SetSelectedBar(selectBarIndex);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 delta = eventData.delta * ratioScreenX;

        float lastPosX = contentRect.anchoredPosition.x;
        contentRect.anchoredPosition =
            new Vector2(Mathf.Clamp(lastPosX + delta.x, -posX, posX), contentRect.anchoredPosition.y);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Press minus release: negative when the finger moved right, which shifts the content
        // right to the previous page.
        float deltaX = (eventData.pressPosition.x - eventData.position.x) * ratioScreenX;

        float toShift = deltaX < 0 ? groupWidth : -groupWidth;
        float result = savedPosX + toShift;
        result = Mathf.Clamp(result, -posX, posX);

        // No scroll starts when the target equals the current rounded position, such as a swipe
        // past an end page, or while one is already running.
        if (result != Mathf.RoundToInt(contentRect.anchoredPosition.x) && scrollCoroutine == null)
            scrollCoroutine = StartCoroutine(Scroll(result));
    }

    IEnumerator Scroll(float pos)
    {
        float startPos = contentRect.anchoredPosition.x;
        float time = Time.time;

        while (Time.time - time <= curveLenght)
        {
            yield return null;

            // Elapsed seconds index the curve, and Lerp clamps its value to 0..1, so the curve's
            // last key time sets the duration.
            float progress = curve.Evaluate(Time.time - time);
            float newPos = Mathf.Lerp(startPos, pos, progress);

            contentRect.anchoredPosition = new Vector2(newPos, contentRect.anchoredPosition.y);
        }

        // Snaps to the exact target, since the last frame may stop short of it.
        contentRect.anchoredPosition = new Vector2(pos, contentRect.anchoredPosition.y);

        // Moving the content left means the next page, right the previous; an equal position
        // keeps the page.
        if (contentRect.anchoredPosition.x < savedPosX)  
            selectBarIndex++;
        else if (contentRect.anchoredPosition.x > savedPosX)
            selectBarIndex--;

        SetSelectedBar(selectBarIndex);

        savedPosX = contentRect.anchoredPosition.x;
        scrollCoroutine = null;
    }

    void SetSelectedBar(int index)
    {
        int barsCount = enabledChildCount;

        // Dots beyond the active page count are switched off rather than given a sprite; the
        // others are switched on, since an earlier Init may have had fewer pages.
        for (int i = 0; i < selectedBarRect.childCount; i++)
        {
            if (i == index)
                selectedBarRect.GetChild(i).GetComponent<Image>().sprite = selectSprite;

            else if (i < barsCount)
                selectedBarRect.GetChild(i).GetComponent<Image>().sprite = unselectSprite;

            selectedBarRect.GetChild(i).gameObject.SetActive(i < barsCount);
        }
    }
}
