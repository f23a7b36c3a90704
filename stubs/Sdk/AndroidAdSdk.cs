// Stand-in for the Android rewarded-video ad SDK used by LeDouManager: a video is always ready, and a shown video
// finishes at once with the reward message to the registered callback, on the main thread (next frame).
using System;
using UnityEngine;

public class AndroidAdSdk
{
    public delegate void VideoAdCallback(string msg, string blockid);

    private VideoAdCallback videoAdCallback;

    public void sdkInit(string appid)
    {
        Console.WriteLine("[AndroidAdSdk] sdkInit " + appid);
    }

    public void initVideoAd(VideoAdCallback callback)
    {
        videoAdCallback = callback;
    }

    public bool getVideoAdCacheReady(string blockid)
    {
        return true;
    }

    public void showVideoAd(string blockid)
    {
        Console.WriteLine("[AndroidAdSdk] showVideoAd " + blockid);
        VideoAdCallback callback = videoAdCallback;
        EngineHost.Post(() => callback("AggregationVideoAdCanSendReward", blockid));
    }
}
