/*
 * Holds one knife's tuning as a plain serializable record. The constructor fills every field in
 * one step by copying each argument to the field of the same name, and the public fields can still
 * be read or changed directly.
 */
using System;

/// <summary>
/// A knife's tuning, as KnifeControl.GetParametrs exports it and SetParametrs reads it back.
/// </summary>
[Serializable]
public class KnifeParametrs
{
    public string name;
    public float forceRatio;
    public float torqueRatio;
    /// <summary>
    /// The thrust angle limits come in minimum and maximum pairs, one pair for each side.
    /// </summary>
    public float minLeftThrustAngle;
    public float maxLeftThrustAngle;
    public float minRightThrustAngle;
    public float maxRightThrustAngle;
    public int particlesAmount;
    public float addAngle;

    public KnifeParametrs(string name, float forceRatio, float torqueRatio, float minLeftThrustAngle, float maxLeftThrustAngle,
        float minRightThrustAngle, float maxRightThrustAngle, int particlesAmount, float addAngle)
    {
        this.name = name;
        this.forceRatio = forceRatio;
        this.torqueRatio = torqueRatio;
        this.minLeftThrustAngle = minLeftThrustAngle;
        this.maxLeftThrustAngle = maxLeftThrustAngle;
        this.minRightThrustAngle = minRightThrustAngle;
        this.maxRightThrustAngle = maxRightThrustAngle;
        this.particlesAmount = particlesAmount;
        this.addAngle = addAngle;
    }
}
