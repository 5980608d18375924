/*
 * A Unity component with no members, so it does nothing itself.
 */
using UnityEngine;

public class RewardWindow : MonoBehaviour
{
}
