// Stand-in for the Unity engine: Input, the one finger that the host sets through Engine.SetTouch.
using System;

namespace UnityEngine
{
    public static class Input
    {
        private static bool touching;
        private static Vector2 touchPosition;
        private static Vector2 touchDelta;
        private static TouchPhase touchPhase;
        private static int touchFrame;

        public static int touchCount => touching ? 1 : 0;

        public static Touch[] touches => touching ? new[] { GetTouch(0) } : new Touch[0];

        /// <summary>The finger; its phase (Began, Moved) holds for the frame after it was set, then it is Stationary.</summary>
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            bool fresh = Time.frameCount <= touchFrame + 1;
            return new Touch
            {
                position = touchPosition,
                deltaPosition = fresh ? touchDelta : Vector2.zero,
                phase = fresh ? touchPhase : TouchPhase.Stationary
            };
        }

        internal static void SetTouch(Vector2 position)
        {
            touchDelta = touching ? new Vector2(position.x - touchPosition.x, position.y - touchPosition.y) : Vector2.zero;
            touchPhase = !touching ? TouchPhase.Began : touchDelta.sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
            touching = true;
            touchPosition = position;
            touchFrame = Time.frameCount;
        }

        internal static void ClearTouch()
        {
            touching = false;
        }
    }
}
