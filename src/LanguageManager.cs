/*
 * An empty Unity component that adds no behaviour of its own.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
}
