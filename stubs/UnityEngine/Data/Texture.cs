// Stand-in for the Unity engine: Texture, the base of image assets (never drawn).
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int pixelWidth;
        protected int pixelHeight;

        protected Texture()
        {
        }

        public virtual int width => pixelWidth;

        public virtual int height => pixelHeight;
    }
}
