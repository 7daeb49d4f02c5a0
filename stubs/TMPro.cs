// Stand-in for the engine's TextMeshPro text: a font asset, and a text component with a font and a colour.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object
    {
    }

    public class TextMeshPro : Component
    {
        public TMP_FontAsset font { get; set; }
        public Color color { get; set; }
    }
}
