/*
 * A Unity component with no members; it adds no behaviour.
 */
using UnityEngine;

public class RaceGeneration : MonoBehaviour
{
}
