// Stand-in for Unity's UnityEngine.UI.Text: holds the string it shows.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text = "";
    }
}
