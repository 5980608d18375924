// Stand-in for the Unity engine: Material, a material asset (never drawn, only named).
namespace UnityEngine
{
    public class Material : Object
    {
        internal Material()
        {
        }
    }
}
