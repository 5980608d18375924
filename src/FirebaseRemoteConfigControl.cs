using UnityEngine;

public class FirebaseRemoteConfigControl : MonoBehaviour
{
}
