// Stand-in for the Unity engine: Font, a font asset (never drawn, only named).
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
