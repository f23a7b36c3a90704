/*
 * Forwards a tracking-point string to Umeng analytics as a named event.
 */
using UnityEngine;

public static class GlobalTool
{

    public static void WritePoint(string str)
    {
        Umeng.Analytics.Event(str);

    }
}
