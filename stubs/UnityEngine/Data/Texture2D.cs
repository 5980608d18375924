// Stand-in for the Unity engine: Texture2D, a 2D image asset (never drawn).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            pixelWidth = width;
            pixelHeight = height;
        }
    }
}
