// Stand-in for Unity's UnityEngine.Input: there is no mouse or touch screen, so nothing is ever pressed.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return 0; } }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }
    }
}
