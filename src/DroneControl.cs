using UnityEngine;

public class DroneControl : MonoBehaviour
{
}
