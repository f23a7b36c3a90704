// Stand-in for Unity's UnityEngine.UI.Selectable: the base of Button, Toggle, Slider and InputField (interactable).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }
}
