using UnityEngine;

public class FightGeneration : MonoBehaviour
{
}
