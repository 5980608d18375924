// Stand-in for the Unity engine: Camera, which maps the screen to the world (nothing is drawn).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private float aspectRatio = -1f;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        /// <summary>Width over height: the screen's unless set.</summary>
        public float aspect
        {
            get => aspectRatio > 0f ? aspectRatio : (float)Screen.width / Screen.height;
            set => aspectRatio = value;
        }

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

        /// <summary>The world point at the screen point, position.z units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ViewPoint(position.x, position.y, position.z);
        }

        /// <summary>Screen pixels of the world point; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeight(local.z);
            float halfWidth = halfHeight * aspect;
            return new Vector3((local.x / halfWidth + 1f) * 0.5f * Screen.width, (local.y / halfHeight + 1f) * 0.5f * Screen.height, local.z);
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
