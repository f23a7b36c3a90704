// Stand-in for Unity's UnityEngine.GUILayout (immediate-mode debug GUI): there is no screen to draw on.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text)
        {
        }
    }
}
