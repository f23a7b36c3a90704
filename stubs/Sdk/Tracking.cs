// Stand-in for the Tracking analytics SDK (Tracking.Instance: init, register, login, setEvent, getDeviceId): each call is printed.
using System;

public class Tracking
{
    public static readonly Tracking Instance = new Tracking();

    public void init(string appKey, string channelId)
    {
        Console.WriteLine("[Tracking] init " + appKey + " " + channelId);
    }

    public void register(string accountId)
    {
        Console.WriteLine("[Tracking] register " + accountId);
    }

    public void login(string accountId)
    {
        Console.WriteLine("[Tracking] login " + accountId);
    }

    public void setEvent(string eventName)
    {
        Console.WriteLine("[Tracking] setEvent " + eventName);
    }

    // The same id on every run on this machine
    public string getDeviceId()
    {
        return "device-" + Environment.MachineName;
    }
}
