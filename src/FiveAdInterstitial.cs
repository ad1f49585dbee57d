/*
 * Registers an interstitial slot under objId at construction; Show returns the bool answer of
 * showInterstitial.
 */
using UnityEngine;

public class FiveAdInterstitial : FiveAdBase
{
    public FiveAdInterstitial(string slotId) : base(slotId)
    {
        java.CallStatic("putInterstitial", objId, slotId);
    }

    public bool Show()
    {
        return java.CallStatic<bool>("showInterstitial", objId);
    }
}
