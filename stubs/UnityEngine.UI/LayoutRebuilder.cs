// Stand-in for Unity's UnityEngine.UI.LayoutRebuilder: nothing is laid out without a screen.
namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
