// Stand-in for the Unity engine: CanvasGroup (its alpha is kept, not drawn).
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
