using UnityEngine;

public class Generator : MonoBehaviour
{
    [SerializeField]
    private int goldenBugStep;

    private GameManager gameManager;

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;
    }

    /// <summary>
    /// Endless throws still left before the golden bug.
    /// </summary>
    public int GetDistanceToGoldenBug()
    {
        return goldenBugStep - gameManager.playerData.endlessThrustCountFromGoldenBag;
    }
}
