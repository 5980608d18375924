// Stand-in for the Unity engine: ParticleSystem (no simulation; it keeps the particles emitted).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear,
        StopEmitting
    }

    public class ParticleSystem : Component
    {
        private readonly List<Particle> particles = new List<Particle>();
        private bool playing;
        private int maxParticles = 1000;
        private bool emissionEnabled = true;

        public bool isPlaying => playing;

        public MainModule main => new MainModule(this);

        public EmissionModule emission => new EmissionModule(this);

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
                system.playing = true;
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.playing = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
                    system.particles.Clear();
            }
        }

        /// <summary>
        /// Emits count particles at the system's position, white, as far as maxParticles allows.
        /// </summary>
        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < maxParticles; i++)
                particles.Add(new Particle { position = transform.position, startColor = new Color32(255, 255, 255, 255) });
        }

        public int GetParticles(Particle[] particles)
        {
            int count = Mathf.Min(particles.Length, this.particles.Count);
            this.particles.CopyTo(0, particles, 0, count);
            return count;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles.Clear();
            for (int i = 0; i < size && i < maxParticles; i++)
                this.particles.Add(particles[i]);
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public int maxParticles
            {
                get => system.maxParticles;
                set => system.maxParticles = value;
            }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get => system.emissionEnabled;
                set => system.emissionEnabled = value;
            }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Color32 startColor { get; set; }
        }
    }
}
