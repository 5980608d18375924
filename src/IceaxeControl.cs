/*
 * Shows the ice particle object while this component is enabled and hides it when disabled.
 * OnDisable checks for null because the particle object may already be destroyed.
 */
using UnityEngine;

public class IceaxeControl : MonoBehaviour
{
    [SerializeField] private GameObject particlesIceGo;

    private GameManager gameManager;

    bool run;

    private void Awake()
    {
        gameManager = ServiceProvider.GameManager;
        run = false;
    }

    private void OnEnable()
    {
        particlesIceGo.SetActive(true);
    }

    private void OnDisable()
    {
        if (particlesIceGo != null)
        {
            particlesIceGo.SetActive(false);
        }
    }

}
