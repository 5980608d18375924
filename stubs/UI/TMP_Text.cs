// Stand-in for TextMesh Pro: TMP_Text, TextMeshProUGUI and TextMeshPro (the text is kept, not drawn).
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public string text { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
