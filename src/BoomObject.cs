using UnityEngine;

/// <summary>
/// A boom mode object whose rigidbodies blasts push.
/// </summary>
public class BoomObject : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody[] rigidbodys;

    private void Awake()
    {
        rigidbodys = GetComponentsInChildren<Rigidbody>(true);
    }
}
