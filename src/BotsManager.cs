using UnityEngine;

public class BotsManager : MonoBehaviour
{
}
