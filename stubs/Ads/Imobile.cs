// Stand-in for the i-mobile SDK plug-in: registers spots, and answers start and show by messages to the observers on the next frame.
using System.Collections.Generic;
using AdStandIn;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
    public enum AdType { BANNER, BIG_BANNER, TALL_BANNER, MEDIUM_RECTANGLE }
    public enum AdAlignPosition { LEFT, CENTER, RIGHT }
    public enum AdValignPosition { TOP, MIDDLE, BOTTOM }

    static readonly List<string> observers = new List<string>();
    static int views;

    public static void addObserver(string gameObjectName) { if (!observers.Contains(gameObjectName)) observers.Add(gameObjectName); }
    /// <summary>
    /// Empty body: the flag is ignored here, while the plug-in puts the SDK into test mode.
    /// </summary>
    public static void setTestMode(bool testMode) { }
    public static void registerInline(string publisherId, string mediaId, string spotId) { AdLog.Print("imobile", "register inline", spotId); }
    public static void registerFullScreen(string publisherId, string mediaId, string spotId) { AdLog.Print("imobile", "register fullscreen", spotId); }

    public static void start(string spotId)
    {
        AdLog.Print("imobile", "load", spotId);
        // Every spot reports ready one frame later without any request; the SDK may send
        // imobileSdkAdsSpotDidFail instead.
        AdLog.NextFrame(() => Send("imobileSdkAdsSpotDidReady", spotId));
    }

    /// <summary>Shows an inline ad and gives its view id.</summary>
    public static int show(string spotId, AdType adType, AdAlignPosition align, AdValignPosition valign, bool animation)
    {
        AdLog.Print("imobile", "show " + adType, spotId);
        return views++;
    }

    public static void show(string spotId)
    {
        AdLog.Print("imobile", "show", spotId);
        Send("imobileSdkAdsSpotDidShow", spotId);
        AdLog.NextFrame(() => Send("imobileSdkAdsSpotDidClose", spotId));
    }

    public static void setVisibility(int adViewId, bool visible)
    {
        AdLog.Print("imobile", visible ? "visible" : "hidden", adViewId.ToString());
    }

    static void Send(string method, string spotId)
    {
        foreach (var name in observers)
        {
            var go = GameObject.Find(name);
            if (go != null) go.SendMessage(method, spotId, SendMessageOptions.DontRequireReceiver);
        }
    }
}
