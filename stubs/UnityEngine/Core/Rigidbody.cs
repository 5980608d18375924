// Stand-in for the Unity engine: Rigidbody, a body moved each physics step by gravity and its velocities.
using System;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        /// <summary>Radians per second about each axis.</summary>
        public Vector3 angularVelocity { get; set; }

        public float mass { get; set; } = 1f;

        public float drag { get; set; }

        public float angularDrag { get; set; } = 0.05f;

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public float maxAngularVelocity { get; set; } = 7f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                velocity += Change(force, mode);
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        /// <summary>The body's inertia is taken as its mass about every axis.</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                angularVelocity += Change(torque, mode);
            }
        }

        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddTorque(new Vector3(x, y, z), mode);
        }

        /// <summary>Pushes away from the point (seen upwardsModifier below it), falling off linearly to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 position = transform.position;
            float distance = Vector3.Distance(position, explosionPosition);
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            Vector3 direction = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            if (direction == Vector3.zero)
            {
                direction = Vector3.up;
            }
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(direction * (explosionForce * falloff), mode);
        }

        private Vector3 Change(Vector3 amount, ForceMode mode)
        {
            // Unity's Acceleration and VelocityChange modes ignore mass, and VelocityChange also
            // ignores the time step. This stub treats every mode except Impulse as Force, dividing
            // by mass and scaling by fixedDeltaTime.
            return mode == ForceMode.Impulse ? amount / mass : amount * (Time.fixedDeltaTime / mass);
        }

        /// <summary>One physics step: gravity, drag and the angular limit, then position and rotation move.</summary>
        internal void Integrate(float dt)
        {
            if (isKinematic)
            {
                return;
            }
            Vector3 linearVelocity = velocity;
            Vector3 spin = angularVelocity;
            if (useGravity)
            {
                linearVelocity += Physics.gravity * dt;
            }
            linearVelocity *= Math.Max(0f, 1f - drag * dt);
            spin *= Math.Max(0f, 1f - angularDrag * dt);
            if (spin.magnitude > maxAngularVelocity)
            {
                spin = spin.normalized * maxAngularVelocity;
            }
            velocity = linearVelocity;
            angularVelocity = spin;
            transform.position += linearVelocity * dt;
            if (spin != Vector3.zero)
            {
                transform.rotation = Quaternion.AngleAxis(spin.magnitude * dt * (float)(180.0 / Math.PI), spin.normalized) * transform.rotation;
            }
        }
    }
}
