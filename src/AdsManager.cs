using UnityEngine;

public class AdsManager : MonoBehaviour
{
}
