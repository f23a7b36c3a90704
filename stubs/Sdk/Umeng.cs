// Stand-in for the Umeng analytics SDK (namespace Umeng, class Analytics): each call is printed.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Console.WriteLine("[Umeng] Start " + appKey + " " + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Console.WriteLine("[Umeng] SetLogEnabled " + value);
        }

        public static void Event(string eventId)
        {
            Console.WriteLine("[Umeng] Event " + eventId);
        }
    }
}
