// Stand-in for Unity's UnityEngine.UI.Graphic and MaskableGraphic: the base of Text and Image (color, material).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Material material;
    }

    public class MaskableGraphic : Graphic
    {
    }
}
