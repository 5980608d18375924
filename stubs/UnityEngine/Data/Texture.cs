// Stand-in for the Unity engine: Texture, an image asset (never drawn, only named).
namespace UnityEngine
{
    public class Texture : Object
    {
        internal Texture()
        {
        }
    }
}
