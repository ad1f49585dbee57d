// Stand-in for the Google Mobile Ads SDK: requests, interstitials, rewarded video and banners that load on the next frame and print.
using System;
using System.Collections.Generic;
using AdStandIn;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdSize
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public AdSize(int width, int height) { Width = width; Height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);
    }

    public class AdRequest
    {
        public List<string> TestDevices { get; private set; }

        public class Builder
        {
            readonly List<string> devices = new List<string>();
            public Builder AddTestDevice(string deviceId) { devices.Add(deviceId); return this; }
            public AdRequest Build() { return new AdRequest { TestDevices = new List<string>(devices) }; }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class InterstitialAd
    {
        readonly string unitid;
        bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { unitid = adUnitId; }
        public void LoadAd(AdRequest request)
        {
            AdLog.Print("google", "load interstitial", unitid);
            // Here every load succeeds on the next frame and OnAdFailedToLoad is never raised,
            // whereas the real SDK loads over the network and can fail.
            AdLog.NextFrame(() => { loaded = true; if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); });
        }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (destroyed) throw new InvalidOperationException("interstitial " + unitid + " was destroyed");
            if (!loaded) return;
            AdLog.Print("google", "show interstitial", unitid);
            loaded = false;
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            AdLog.NextFrame(() => { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); });
        }
        public void Destroy() { loaded = false; destroyed = true; }
    }

    public class RewardBasedVideoAd
    {
        string unitid;
        bool loaded;
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            unitid = adUnitId;
            AdLog.Print("google", "load rewarded", unitid);
            AdLog.NextFrame(() => { loaded = true; if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); });
        }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            AdLog.Print("google", "show rewarded", unitid);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            AdLog.NextFrame(() =>
            {
                // The reward is always one "coin" here, whereas the real SDK passes the reward
                // type and amount set for the ad unit.
                if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coin", Amount = 1 });
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
    }

    public class BannerView
    {
        readonly string unitid;
        internal bool visible = true;
        /// <summary>
        /// Size and position are ignored here, whereas the real SDK sizes and places the native
        /// banner by them.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position) { unitid = adUnitId; }
        public void LoadAd(AdRequest request) { AdLog.Print("google", "load banner", unitid); }
        public void Show() { if (!visible) AdLog.Print("google", "show banner", unitid); visible = true; }
        public void Hide() { if (visible) AdLog.Print("google", "hide banner", unitid); visible = false; }
        public void Destroy() { visible = false; }
    }
}
