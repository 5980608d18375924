// Stand-in for the Unity engine: Input, the one finger that the host sets through Engine.SetTouch.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Reports at most one touch, which the host sets and clears, unlike Unity, which tracks
    /// several fingers.
    /// </summary>
    public static class Input
    {
        private static bool touching;
        private static Vector2 touchPosition;

        public static int touchCount => touching ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return new Touch { position = touchPosition };
        }

        internal static void SetTouch(Vector2 position)
        {
            touching = true;
            touchPosition = position;
        }

        internal static void ClearTouch()
        {
            touching = false;
        }
    }
}
