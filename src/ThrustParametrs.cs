using System;
using UnityEngine;

/// <summary>
/// Landing window of one knife collider: the base angles, and the Lose angles that a complexity
/// ratio of 0 gives.
/// </summary>
[Serializable]
public class ThrustParametrs
{
    public float minLeftThrustAngle;
    public float maxLeftThrustAngle;
    public float minRightThrustAngle;
    public float maxRightThrustAngle;

    public float minLoseLeftThrustAngle;
    public float maxLoseLeftThrustAngle;
    public float minLoseRightThrustAngle;
    public float maxLoseRightThrustAngle;

    public Collider contactCollider;
}
