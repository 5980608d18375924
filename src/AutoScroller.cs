/*
 * Lets the player drag a wide RectTransform horizontally and snaps it to one of eleven fixed
 * pages. Each page is stored as a pair of offsetMin.x and offsetMax.x values. A release beyond
 * swipeSens moves one page in the swipe direction; a shorter drag springs back to the current
 * page. While the shop tutorial flag is set, dragging and index jumps are ignored, and enabling
 * the object plays a short demonstration scroll. SetScrolState jumps to the page covering a given
 * item index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using Scripts.Utilities;
using System.Collections.Generic;

public class AutoScroller : MonoBehaviour
{
    [SerializeField]
    RectTransform rect;
    [SerializeField]
    AnimationCurve curve;
    [SerializeField]
    Toggle[] toggles;
    [SerializeField]
    float swipeSens;

    /// <summary>
    /// Current page. Every snap chooses its target relative to this value.
    /// </summary>
    ScrolState state;

    float curveLenght;
    float ratioScreenX;

    GameManager gameManager;
    Dictionary<ScrolState, Vector2> scrollCoordinates;
    float cacheRectRight;

    void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        // The time of the last key is the duration of a scroll animation.
        curveLenght = curve.keys[curve.length - 1].time;
        state = ScrolState.L;
        // Scales pointer pixels to a 1000-unit-wide reference. On a 2000-pixel screen, a 100-pixel
        // drag moves 50 units.
        ratioScreenX = 1000f / Screen.width;

        // The starting right offset sets how far either edge may travel while dragging.
        cacheRectRight = rect.offsetMax.x;

        scrollCoordinates = new Dictionary<ScrolState, Vector2>();
        CacheCoordinates();
    }

    /// <summary>
    /// Each pair is the left and right offset of one page. In every pair the right minus the left
    /// is 6632, so snapping keeps the width constant. For example, 5982 minus -650 gives 6632.
    /// </summary>
    void CacheCoordinates()
    {
        scrollCoordinates.Add(ScrolState.L, new Vector2(0, 6632));
        scrollCoordinates.Add(ScrolState.L2, new Vector2(-650, 5982));
        scrollCoordinates.Add(ScrolState.M, new Vector2(-1321, 5311));
        scrollCoordinates.Add(ScrolState.H, new Vector2(-1987, 4645));
        scrollCoordinates.Add(ScrolState.M2, new Vector2(-2653, 3979));
        scrollCoordinates.Add(ScrolState.M3, new Vector2(-3324, 3308));
        scrollCoordinates.Add(ScrolState.M4, new Vector2(-3995, 2637));
        scrollCoordinates.Add(ScrolState.M5, new Vector2(-4656, 1976));
        scrollCoordinates.Add(ScrolState.M6, new Vector2(-5322, 1310));
        scrollCoordinates.Add(ScrolState.M7, new Vector2(-5988, 644));
        scrollCoordinates.Add(ScrolState.L3, new Vector2(-6632, 0));
    }

    void OnEnable()
    {
        if (gameManager.playerData.shopThirdTutor)
        {
            StartCoroutine(TutorScroll());
        }
    }

    public void OnDrag(BaseEventData eventData)
    {
        if (gameManager.playerData.shopThirdTutor)
        {
            return;
        }

        PointerEventData pointer = (PointerEventData)eventData;
        Vector2 offset = pointer.delta * ratioScreenX;
        // Both edges move by the same amount, and each is clamped to its own range, so the content
        // cannot be dragged past either end.
        rect.offsetMin = new Vector2(Mathf.Clamp(rect.offsetMin.x + offset.x, -cacheRectRight, 0), rect.rect.yMin);
        rect.offsetMax = new Vector2(Mathf.Clamp(rect.offsetMax.x + offset.x, 0, cacheRectRight), rect.rect.yMax);
    }

    public void OnEndDrag(BaseEventData eventData)
    {
        if (gameManager.playerData.shopThirdTutor)
        {
            return;
        }

        PointerEventData pointer = (PointerEventData)eventData;
        // Positive when the finger moved left, measured from the press to the release. For
        // example, pressing at 600 and releasing at 400 on a 1000-pixel screen gives 200, which
        // advances one page if swipeSens is smaller.
        var delta = (pointer.pressPosition.x - pointer.position.x) * ratioScreenX;
        if (Mathf.Abs(delta) < swipeSens)
        {
            // A short drag snaps back to the current page.
            switch (state)
            {
                case ScrolState.L:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.L]));
                    break;
                case ScrolState.L2:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.L2]));
                    break;
                case ScrolState.M:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M]));
                    break;
                case ScrolState.H:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.H]));
                    break;
                case ScrolState.M2:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M2]));
                    break;
                case ScrolState.M3:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M3]));
                    break;
                case ScrolState.M4:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M4]));
                    break;
                case ScrolState.M5:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M5]));
                    break;
                case ScrolState.M6:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M6]));
                    break;
                case ScrolState.M7:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M7]));
                    break;
                case ScrolState.L3:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.L3]));
                    break;
            }
        }
        else if (delta > 0)
        {
            switch (state)
            {
                // Positive delta moves to the next page. L3 is the last page and has no case here,
                // so a further left swipe leaves the content where it was dragged.
                case ScrolState.L:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.L2]));
                    this.state = ScrolState.L2;
                    break;
                case ScrolState.L2:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M]));
                    this.state = ScrolState.M;
                    break;
                case ScrolState.M:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.H]));
                    this.state = ScrolState.H;
                    break;
                case ScrolState.H:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M2]));
                    this.state = ScrolState.M2;
                    break;
                case ScrolState.M2:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M3]));
                    this.state = ScrolState.M3;
                    break;
                case ScrolState.M3:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M4]));
                    this.state = ScrolState.M4;
                    break;
                case ScrolState.M4:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M5]));
                    this.state = ScrolState.M5;
                    break;
                case ScrolState.M5:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M6]));
                    this.state = ScrolState.M6;
                    break;
                case ScrolState.M6:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M7]));
                    this.state = ScrolState.M7;
                    break;
                case ScrolState.M7:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.L3]));
                    this.state = ScrolState.L3;
                    // Reaching the last page by swiping notifies the achievement control.
                    AchivmentsControl.Instance.CheckLogoTap();
                    break;

            }
        }
        else
        {
            switch (state)
            {
                // Negative delta moves to the previous page. L is the first page and has no case,
                // so a right swipe there does not snap back.
                case ScrolState.L2:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.L]));
                    this.state = ScrolState.L;
                    break;
                case ScrolState.M:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.L2]));
                    this.state = ScrolState.L2;
                    break;
                case ScrolState.H:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M]));
                    this.state = ScrolState.M;
                    break;
                case ScrolState.M2:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.H]));
                    this.state = ScrolState.H;
                    break;
                case ScrolState.M3:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M2]));
                    this.state = ScrolState.M2;
                    break;
                case ScrolState.M4:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M3]));
                    this.state = ScrolState.M3;
                    break;
                case ScrolState.M5:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M4]));
                    this.state = ScrolState.M4;
                    break;
                case ScrolState.M6:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M5]));
                    this.state = ScrolState.M5;
                    break;
                case ScrolState.M7:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M6]));
                    this.state = ScrolState.M6;
                    break;
                case ScrolState.L3:
                    StartCoroutine(Scroll(scrollCoordinates[ScrolState.M7]));
                    this.state = ScrolState.M7;
                    break;
            }
        }
    }

    /// <summary>
    /// Animates both edges from their current offsets to the target over the curve's length. The
    /// curve value is used as the lerp factor. The exact target is set at the end because the last
    /// frame may stop short of it.
    /// </summary>
    IEnumerator Scroll(Vector2 offset)
    {
        var startLeft = rect.offsetMin.x;
        var startRight = rect.offsetMax.x;
        var left = offset.x;
        var right = offset.y;

        var time = Time.time;
        while (Time.time - time <= curveLenght)
        {
            var progress = curve.Evaluate(Time.time - time);
            var newLeft = Mathf.Lerp(startLeft, left, progress);
            var newRight = Mathf.Lerp(startRight, right, progress);
            rect.offsetMin = new Vector2(newLeft, rect.rect.yMin);
            rect.offsetMax = new Vector2(newRight, rect.rect.yMax);

            yield return null;
        }
        rect.offsetMin = new Vector2(left, rect.rect.yMin);
        rect.offsetMax = new Vector2(right, rect.rect.yMax);
    }

    /// <summary>
    /// Jumps to page H, waits half a second, then scrolls back to L one page at a time. Each step
    /// waits for the previous one to finish.
    /// </summary>
    IEnumerator TutorScroll()
    {
        rect.offsetMin = new Vector2(scrollCoordinates[ScrolState.H].x, rect.rect.yMin);
        rect.offsetMax = new Vector2(scrollCoordinates[ScrolState.H].y, rect.rect.yMax);

        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(Scroll(scrollCoordinates[ScrolState.M]));
        yield return StartCoroutine(Scroll(scrollCoordinates[ScrolState.L2]));
        yield return StartCoroutine(Scroll(scrollCoordinates[ScrolState.L]));
    }

    /// <summary>
    /// Coroutines cannot start on an inactive object, so the call returns early in that case and
    /// during the tutorial.
    /// </summary>
    public void SetScrolState(int index)
    {
        if (!gameObject.activeInHierarchy || gameManager.playerData.shopThirdTutor)
        {
            return;
        }

        // Maps the index to a page, mostly in bands of 12. For example, index 30 falls in 25–36
        // and goes to M. The band 61–66 covers only six indices, and anything above 114 goes to
        // the last page.
        if (index <= 12)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.L]));
            this.state = ScrolState.L;
        }
        if (index > 12 && index <= 24)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.L2]));
            this.state = ScrolState.L2;
        }
        else if (index > 24 && index <= 36)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.M]));
            this.state = ScrolState.M;
        }
        else if (index > 36 && index <= 48)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.H]));
            this.state = ScrolState.H;
        }
        else if (index > 48 && index <= 60)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.M2]));
            this.state = ScrolState.M2;
        }
        else if (index > 60 && index <= 66)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.M3]));
            this.state = ScrolState.M3;
        }
        else if (index > 66 && index <= 78)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.M4]));
            this.state = ScrolState.M4;
        }
        else if (index > 78 && index <= 90)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.M5]));
            this.state = ScrolState.M5;
        }
        else if (index > 90 && index <= 102)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.M6]));
            this.state = ScrolState.M6;
        }
        else if (index > 102 && index <= 114)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.M7]));
            this.state = ScrolState.M7;
        }
        else if (index > 114)
        {
            StartCoroutine(Scroll(scrollCoordinates[ScrolState.L3]));
            this.state = ScrolState.L3;
        }
    }
}
