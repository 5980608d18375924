// Stand-in for Unity UI: Button (no input of its own; the host calls its targets).
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
