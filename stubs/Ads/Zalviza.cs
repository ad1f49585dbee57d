// Stand-in for the Zalviza video SDK: loads on the next frame, and a show displays, rewards and closes.
using System;
using AdStandIn;

namespace DravoLix.AD
{
    public class ZalvizaAd
    {
        public enum ZalvizaAdErrorType { Unknown, NoFill, Network }

        readonly string unitid;
        public bool IsReady { get; private set; }
        public event Action<ZalvizaAd> LoadCompleted;
        public event Action<ZalvizaAd, ZalvizaAdErrorType, string> LoadFailed;
        public event Action<ZalvizaAd> ShowVideoFailed;
        public event Action<ZalvizaAd> VideoDisplayed;
        public event Action<ZalvizaAd, string, int> RewardCompleted;
        public event Action<ZalvizaAd> VideoClosed;

        ZalvizaAd(string unitId) { unitid = unitId; }
        public static ZalvizaAd NewInstance(string unitId) { return new ZalvizaAd(unitId); }

        public void Load()
        {
            AdLog.Print("zalviza", "load", unitid);
            AdLog.NextFrame(() => { IsReady = true; if (LoadCompleted != null) LoadCompleted(this); });
        }

        public void Show()
        {
            if (!IsReady) { if (ShowVideoFailed != null) ShowVideoFailed(this); return; }
            IsReady = false;
            AdLog.Print("zalviza", "show", unitid);
            if (VideoDisplayed != null) VideoDisplayed(this);
            AdLog.NextFrame(() =>
            {
                if (RewardCompleted != null) RewardCompleted(this, "coin", 1);
                if (VideoClosed != null) VideoClosed(this);
            });
        }

        public void Pause() { }
        public void Resume() { }
        public void Release() { IsReady = false; }
    }
}
