using UnityEngine;

/// <summary>
/// Crosses out the text it sits on with a line object over it.
/// </summary>
public class TextStrikethrough : MonoBehaviour
{
    [SerializeField]
    private GameObject strikeLine;

    public bool Enabled
    {
        get => strikeLine.activeSelf;
        set => strikeLine.SetActive(value);
    }
}
