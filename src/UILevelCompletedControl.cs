/*
 * Styles a row of level markers to show progress: markers up to the given index are open and
 * checked, the next one is styled as upcoming, and the rest as locked. Init caches each marker's
 * components once and must run before UpdateState.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelCompletedControl : MonoBehaviour
{
    [SerializeField]
    private Sprite lockedSprite;
    [SerializeField]
    private Sprite nextSprite;
    [SerializeField]
    private Sprite openSprite;
    [SerializeField]
    private Color32 lockedColor;
    [SerializeField]
    private Color32 nextColor;
    [SerializeField]
    private Color32 openColor;
    [SerializeField]
    private Transform groupTr;

    private UIObject[] uiObjects;
    private bool inited;
    
    public void Init()
    {
        if (inited)
        {
            return;
        }

        // The last child of groupTr is left out. Each other child supplies its own Image, its
        // first Text found in children, and its second child's Image as the check mark.
        uiObjects = new UIObject[groupTr.childCount - 1];
        for (int i = 0; i < uiObjects.Length; i++)
        {
            Transform child = groupTr.GetChild(i);
            uiObjects[i] = new UIObject(
                child.GetComponent<Image>(),
                child.GetComponentInChildren<Text>(),
                child.GetChild(1).GetComponent<Image>());
        }

        inited = true;
    }

    /// <summary>
    /// level is the zero-based index of the last finished marker; with five markers and level 2,
    /// markers 0 to 2 are open, 3 is next and 4 is locked.
    /// </summary>
    public void UpdateState(int level)
    {
        for (int i = 0; i <= level; i++)
        {
            uiObjects[i].image.sprite = openSprite;
            uiObjects[i].text.color = openColor;
            uiObjects[i].check.enabled = true;
        }

        // When the final marker is finished, there is no next or locked marker left to style.
        if (level + 1 == uiObjects.Length)
        {
            //Complete
            return;
        }

        uiObjects[level + 1].image.sprite = nextSprite;
        uiObjects[level + 1].text.color = nextColor;
        uiObjects[level + 1].check.enabled = false;

        for (int i = level + 2; i < uiObjects.Length; i++)
        {
            uiObjects[i].image.sprite = lockedSprite;
            uiObjects[i].text.color = lockedColor;
            uiObjects[i].check.enabled = false;
        }
    }

    private class UIObject
    {
        public Image image;
        public Text text;
        public Image check;

        public UIObject(Image image, Text text, Image check)
        {
            this.image = image;
            this.text = text;
            this.check = check;
        }
    }
}
