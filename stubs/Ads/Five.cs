// Stand-in for the Five SDK's Unity base: the ad formats and the Java class that the game's Five ads call.
using UnityEngine;

public enum FiveAdFormat { INTERSTITIAL_PORTRAIT, INTERSTITIAL_LANDSCAPE, W320_H180, CUSTOM_LAYOUT, IN_FEED }

public abstract class FiveAdBase
{
    static int next;
    protected readonly AndroidJavaClass java = new AndroidJavaClass("com.five_corp.ad.unity.FiveUnity");
    protected readonly int objId;

    protected FiveAdBase(string slotId) { objId = next++; }
}
