// Stand-in for the Unity engine: TextAsset, a text file asset.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text => content;

        public override string ToString() => content;
    }
}
