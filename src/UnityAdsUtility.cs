/*
 * Exposes ad switches read from Act.ActData string and int keys, plus static rewarded-ad events
 * and readiness and show methods.
 */
using UnityEngine;
using DravoLix;

public class AdUtility
{
    public static bool IsAd
    {
        get
        {
            // True only when the adenable key holds exactly adon.
            return (Act.ActData.GetString("adenable") == "adon");
        }
    }

    public static int ActAdRate
    {
        get
        {
            return Act.ActData.GetInt("actadrate");
        }
    }

    public static bool IsJapan
    {
        get
        {
            // True on a Japanese system language or when the worldisad key is off; either
            // condition alone is enough.
            bool rabo = Application.systemLanguage == SystemLanguage.Japanese;
            if (Act.ActData.GetString("worldisad") == "off") rabo = true;
            return rabo;
        }
    }
}

public class UnityAdsUtility
{
    public delegate void UnityAdsReceiver();
    public static event UnityAdsReceiver OnFailed;
    public static event UnityAdsReceiver OnSkipped;
    public static event UnityAdsReceiver OnFinished;

    //Unity_Ads
    public static void Init()
    {

    }

    /// <summary>
    /// Setting the events to null drops every subscriber at once, so handlers must be added again
    /// afterward.
    /// </summary>
    public static void Release()
    {
        OnFailed = null;
        OnSkipped = null;
        OnFinished = null;
    }

    public static string rewardedid = "rewardedVideo";

    public static bool IsReady()
    {
        // Forwards with a null zone id.
        return IsReady(null);
    }


    public static bool IsReady(string zoneid)
    {
        bool result = false;

        return result;
    }


    public static bool UnityAdsShow()
    {
        bool result = false;

        return result;
    }

    public static bool UnityAdsShow_Rewarded()
    {
        bool result = false;

        return result;
    }

}
