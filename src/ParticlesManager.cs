using UnityEngine;

/// <summary>
/// Plays the knife's landing and fall particles, and the reward coins.
/// </summary>
public class ParticlesManager : MonoBehaviour
{
    [SerializeField]
    private ParticlesEffects particlesEffects;

    /// <summary>
    /// The special particles bound to col, else the thrust or fall particles by type, moved to
    /// point and turned by angleZ.
    /// </summary>
    public void EmitKnife(int amount, ref Vector3 point, float angleZ, ref Collider col, ParticlesType type)
    {
        bool thrust = type == ParticlesType.Thrust;
        ParticleSystem particles = thrust ? particlesEffects.thrustParticles : particlesEffects.fallParticles;
        SpecialParticles[] specials = thrust ? particlesEffects.specialThrustParticles : particlesEffects.specialFallParticles;

        foreach (SpecialParticles special in specials)
        {
            if (special.collider == col)
            {
                particles = special.particles;
                break;
            }
        }

        Transform tr = particles.transform;
        tr.position = point;
        tr.eulerAngles = new Vector3(tr.eulerAngles.x, tr.eulerAngles.y, angleZ);

        if (particlesEffects.play)
        {
            particles.Play();
        }
        else
        {
            particles.Emit(amount);
        }
    }

    public void EmitCoins(ParticleSystem particles)
    {
        particles.Play();
    }
}
