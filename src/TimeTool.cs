/*
 * Formats seconds as a TimeSpan string. Convert.ToInt32 rounds to the nearest second, and 86400 or
 * more adds a day part, e.g. "1.00:00:00".
 */
using System;
using UnityEngine;

public static class TimeTool
{
    /// <summary>
    /// 1000.4745 s => 00:16:40
    /// </summary>
    public static string TranslateTimeFormat(float time)
    {
        TimeSpan dt = new TimeSpan(0, 0, Convert.ToInt32(time));
        return dt.ToString();
    }
}
