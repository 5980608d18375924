using UnityEngine;

public class ScissorsControl : MonoBehaviour
{
    [SerializeField]
    private GameObject whole;

    [SerializeField]
    private GameObject broken;

    /// <summary>
    /// Shows the whole scissors again and hides the broken ones.
    /// </summary>
    public void ResetBreak()
    {
        whole.SetActive(true);
        broken.SetActive(false);
    }
}
