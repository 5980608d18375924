// Stand-in for Unity UI: Graphic, MaskableGraphic, Image, RawImage and Text (kept, not drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
    }

    public class Text : MaskableGraphic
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
