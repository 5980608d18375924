// Stand-in for the Unity engine: Material, named colours and a main texture (never drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material()
        {
        }

        /// <summary>A copy of source: its name, colours and main texture.</summary>
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            mainTexture = source.mainTexture;
        }

        public Texture mainTexture { get; set; }

        /// <summary>The "_Color" property.</summary>
        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        /// <summary>The colour set under name; clear when none was set.</summary>
        public Color GetColor(string name)
        {
            return colors.TryGetValue(name, out Color value) ? value : Color.clear;
        }
    }
}
