// Stand-in for the Zucks SDK's interstitial: loads on the next frame after Init and prints its show.
using AdStandIn;
using UnityEngine;

namespace Zucks
{
    public class ZucksAdInterstitial : MonoBehaviour
    {
        string frameid;
        bool loaded;

        /// <summary>Takes the game's interstitial setting; its FrameID names the ad frame.</summary>
        public void Init(object setting)
        {
            var property = setting.GetType().GetProperty("FrameID");
            frameid = property == null ? setting.ToString() : (string)property.GetValue(setting, null);
            AdLog.Print("zucks", "load", frameid);
            AdLog.NextFrame(() => loaded = true);
        }

        public void Show()
        {
            if (!loaded) return;
            AdLog.Print("zucks", "show", frameid);
        }
    }
}
