/// <summary>
/// Chooses EmitKnife's particle set: Thrust picks thrust particles, Fall picks fall particles.
/// </summary>
public enum ParticlesType
{
    Thrust,
    Fall
}
