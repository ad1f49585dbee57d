// Stand-in for the maio SDK: Start initializes on the next frame; Show plays, finishes and closes.
using System;
using AdStandIn;

public static class Maio
{
    public enum FailReason { Unknown, AdStockOut, NetworkConnection, NetworkClient, NetworkServer, Sdk, DownloadCancelled, VideoPlayback }

    static bool ready;
    static string media;
    public static event Action OnInitialized;
    public static event Action<string> OnStartAd;
    public static event Action<string, int, bool, string> OnFinishedAd;
    public static event Action<string> OnClickedAd;
    public static event Action<string> OnClosedAd;
    public static event Action<string, FailReason> OnFailed;

    public static void Start(string mediaId)
    {
        media = mediaId;
        AdLog.Print("maio", "load", mediaId);
        AdLog.NextFrame(() => { ready = true; if (OnInitialized != null) OnInitialized(); });
    }

    public static bool CanShow() { return ready; }
    public static bool CanShow(string zoneId) { return ready; }
    public static void Show() { Show(media); }
    public static void Show(string zoneId)
    {
        if (!ready) return;
        AdLog.Print("maio", "show", zoneId);
        if (OnStartAd != null) OnStartAd(zoneId);
        AdLog.NextFrame(() =>
        {
            // Every show finishes unskipped with a playtime of 30 and closes a frame later; the
            // SDK reports the real playtime and whether the user skipped.
            if (OnFinishedAd != null) OnFinishedAd(zoneId, 30, false, "");
            if (OnClosedAd != null) OnClosedAd(zoneId);
        });
    }
}
