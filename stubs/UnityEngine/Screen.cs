// Stand-in for Unity's UnityEngine.Screen and SleepTimeout: the screen sleep setting is only kept.
namespace UnityEngine
{
    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
