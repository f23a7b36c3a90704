// Stand-in for Unity's UnityEngine.TextAsset: the text of a shipped data file.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }
}
