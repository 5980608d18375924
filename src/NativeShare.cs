/*
 * An empty MonoBehaviour that declares no fields, methods or behaviour.
 */
using UnityEngine;

public class NativeShare : MonoBehaviour
{
}
