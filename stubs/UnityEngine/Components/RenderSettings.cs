// Stand-in for the Unity engine: RenderSettings (the scene's lighting values, kept, not applied).
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }
}
