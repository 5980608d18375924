// Stand-in for Unity UI: Graphic, Image, RawImage and Text (kept, not drawn).
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
    }

    public class Text : Graphic
    {
        private string m_Text = string.Empty;

        /// <summary>
        /// As in Unity, null is kept as the empty string.
        /// </summary>
        public string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }

        public Font font { get; set; }
        public FontStyle fontStyle { get; set; }
    }
}
