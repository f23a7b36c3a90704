// Stand-in for Unity's UnityEngine.UI.Outline (a text/image outline effect); only switched on and off.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Outline : UIBehaviour
    {
    }
}
