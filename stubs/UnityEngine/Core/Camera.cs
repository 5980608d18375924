// Stand-in for the Unity engine: Camera, which maps the screen to the world (nothing is drawn).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>Width over height: the screen's.</summary>
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components)
                {
                    if (c is Camera camera && camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>The ray from the screen point through the near plane (straight ahead for an orthographic camera).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 local = ViewPoint(position.x, position.y, nearClipPlane);
            Quaternion rotation = transform.rotation;
            return new Ray(transform.position + rotation * local, orthographic ? rotation * Vector3.forward : rotation * local);
        }

        private float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0);
        }

        /// <summary>The point in the camera's own frame seen at screen (x, y) at that depth.</summary>
        private Vector3 ViewPoint(float x, float y, float depth)
        {
            float halfHeight = HalfHeight(depth);
            float halfWidth = halfHeight * aspect;
            return new Vector3((x / Screen.width * 2f - 1f) * halfWidth, (y / Screen.height * 2f - 1f) * halfHeight, depth);
        }
    }
}
