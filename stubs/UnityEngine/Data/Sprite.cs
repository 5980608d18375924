// Stand-in for the Unity engine: Sprite, an image asset (never drawn, only named).
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Sprite()
        {
        }
    }
}
