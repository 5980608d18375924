// Stand-in for the Unity engine: Ray, an origin and a direction.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 rayDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            rayDirection = direction.normalized;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction
        {
            get => rayDirection;
            set => rayDirection = value.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + rayDirection * distance;
    }
}
