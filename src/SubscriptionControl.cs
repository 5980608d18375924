using UnityEngine;

public class SubscriptionControl : MonoBehaviour
{
}
