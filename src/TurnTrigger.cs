using UnityEngine;

public class TurnTrigger : MonoBehaviour
{
    private void OnTriggerExit(Collider other)
    {
        // Fires on leaving the tagged collider, so a turn counts once when contact ends rather
        // than on entry.
        if (other.CompareTag("TurnTrigger")) { EventManager.KnifeTurned(); }
    }
}
