// Stand-in for the nend SDK: interstitial, full board, interstitial video and rewarded video, loading on the next frame and printing.
using System;
using AdStandIn;
using NendUnityPlugin.Common;
using UnityEngine;

namespace NendUnityPlugin.Common
{
    public enum NendAdInterstitialStatusCode { SUCCESS, INVALID_RESPONSE_TYPE, FAILED_AD_REQUEST, FAILED_AD_DOWNLOAD }
    public enum NendAdInterstitialClickType { DOWNLOAD, CLOSE, INFORMATION }
    public enum NendAdInterstitialShowResult
    {
        AD_SHOW_SUCCESS, AD_LOAD_INCOMPLETE, AD_REQUEST_INCOMPLETE, AD_DOWNLOAD_INCOMPLETE, AD_FREQUENCY_NOT_RECHABLE, AD_SHOW_ALREADY
    }

    public class NendAdInterstitialLoadEventArgs : EventArgs
    {
        public NendAdInterstitialStatusCode StatusCode { get; set; }
    }

    public class NendAdInterstitialClickEventArgs : EventArgs
    {
        public NendAdInterstitialClickType ClickType { get; set; }
    }

    public class NendAdInterstitialShowEventArgs : EventArgs
    {
        public NendAdInterstitialShowResult ShowResult { get; set; }
    }
}

namespace NendUnityPlugin.Platform
{
    /// <summary>The stand-in's own bookkeeping: the plug-in has no native platform here.</summary>
    internal static class NendPlatform
    {
        public static void Print(string what, string spotid) { AdLog.Print("nend", what, spotid); }
    }
}

namespace NendUnityPlugin.AD
{
    public class NendAdInterstitial_Custom : MonoBehaviour
    {
        bool loaded;
        public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
        public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;
        public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;

        public void Load(string apiKey, string spotId)
        {
            Platform.NendPlatform.Print("load interstitial", spotId);
            // Loading always succeeds a frame later; the SDK can report FAILED_AD_REQUEST or
            // FAILED_AD_DOWNLOAD instead.
            AdLog.NextFrame(() =>
            {
                loaded = true;
                if (AdLoaded != null) AdLoaded(this, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.SUCCESS });
            });
        }

        public void Show(string spotId)
        {
            var result = loaded ? NendAdInterstitialShowResult.AD_SHOW_SUCCESS : NendAdInterstitialShowResult.AD_LOAD_INCOMPLETE;
            Platform.NendPlatform.Print("show interstitial", spotId);
            if (AdShown != null) AdShown(this, new NendAdInterstitialShowEventArgs { ShowResult = result });
            // The CLOSE click follows a successful show by itself a frame later; in the SDK it
            // comes from the user's tap.
            if (loaded)
                AdLog.NextFrame(() => { if (AdClicked != null) AdClicked(this, new NendAdInterstitialClickEventArgs { ClickType = NendAdInterstitialClickType.CLOSE }); });
        }
    }
}

namespace NendUnityPlugin.AD.FullBoard
{
    public class NendAdFullBoard : IDisposable
    {
        public enum FullBoardAdErrorType { FailedAdRequest, FailedDownloadImage, InvalidAdSpaces }

        readonly string spotid;
        bool loaded;
        public event Action<NendAdFullBoard> AdLoaded;
        public event Action<NendAdFullBoard, FullBoardAdErrorType> AdFailedToLoad;
        public event Action<NendAdFullBoard> AdShown;
        public event Action<NendAdFullBoard> AdClicked;
        public event Action<NendAdFullBoard> AdDismissed;

        NendAdFullBoard(string spotId) { spotid = spotId; }
        public static NendAdFullBoard NewFullBoardAd(string spotId, string apiKey) { return new NendAdFullBoard(spotId); }

        public void Load()
        {
            Platform.NendPlatform.Print("load fullboard", spotid);
            // Every load succeeds a frame later, so AdFailedToLoad never fires, unlike in the SDK
            // on a failed request.
            AdLog.NextFrame(() => { loaded = true; if (AdLoaded != null) AdLoaded(this); });
        }

        public void Show()
        {
            if (!loaded) return;
            Platform.NendPlatform.Print("show fullboard", spotid);
            if (AdShown != null) AdShown(this);
            AdLog.NextFrame(() => { if (AdDismissed != null) AdDismissed(this); });
        }

        public void Dispose() { loaded = false; }
    }
}

namespace NendUnityPlugin.AD.Video
{
    public class NendAdRewardedItem
    {
        public string CurrencyName { get; set; }
        public int CurrencyAmount { get; set; }
    }

    public abstract class NendAdVideo
    {
        protected readonly string spotid;
        readonly string kind;
        bool loaded;
        public event Action<NendAdVideo> AdLoaded;
        public event Action<NendAdVideo, int> AdFailedToLoad;
        public event Action<NendAdVideo> AdShown;
        public event Action<NendAdVideo> AdClicked;
        public event Action<NendAdVideo> AdClosed;

        protected NendAdVideo(string spotId, string kind) { spotid = spotId; this.kind = kind; }

        public void Load()
        {
            Platform.NendPlatform.Print("load " + kind, spotid);
            // As with the full board, AdFailedToLoad, which the SDK raises with an error code,
            // never fires.
            AdLog.NextFrame(() => { loaded = true; if (AdLoaded != null) AdLoaded(this); });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Platform.NendPlatform.Print("show " + kind, spotid);
            if (AdShown != null) AdShown(this);
            AdLog.NextFrame(() =>
            {
                Played();
                if (AdClosed != null) AdClosed(this);
            });
        }

        /// <summary>What happens between the show and the close.</summary>
        protected virtual void Played() { }

        public void Release() { loaded = false; }
    }

    public class NendAdInterstitialVideo : NendAdVideo
    {
        NendAdInterstitialVideo(string spotId) : base(spotId, "interstitial video") { }
        public static NendAdInterstitialVideo NewVideoAd(string spotId, string apiKey) { return new NendAdInterstitialVideo(spotId); }
        /// <summary>
        /// Empty body: the fallback is ignored, while the SDK shows the full board when no video is
        /// available.
        /// </summary>
        public void AddFallbackFullboard(string spotId, string apiKey) { }
    }

    public class NendAdRewardedVideo : NendAdVideo
    {
        public event Action<NendAdVideo> AdCompleted;
        public event Action<NendAdVideo, NendAdRewardedItem> Rewarded;

        NendAdRewardedVideo(string spotId) : base(spotId, "rewarded video") { }
        public static NendAdRewardedVideo NewVideoAd(string spotId, string apiKey) { return new NendAdRewardedVideo(spotId); }

        protected override void Played()
        {
            if (AdCompleted != null) AdCompleted(this);
            // Always one "coin"; the SDK passes the reward set up for the spot.
            if (Rewarded != null) Rewarded(this, new NendAdRewardedItem { CurrencyName = "coin", CurrencyAmount = 1 });
        }
    }
}
