/*
 * Menu handlers that open an outside destination: the store review page, a more-games page, or a
 * mail client with a prefilled support subject. When ads are enabled, each Pre handler sets
 * AdInterstitial.IsExclusion before opening, and the review and report handlers also play a sound.
 * Start must run first to fill the URLs, address and subject.
 */
using System;
using UnityEngine;

public class Review : MonoBehaviour
{
    private string review_url;
    private string asobi_url;

    public string email = "None";
    public string subject;


    void Start()
    {
        // The review URL comes from the ActData key reviewurl.
        review_url = Act.ActData.GetString("reviewurl");
        asobi_url = "https://more-games.example/";
        email = "support@game-studio.example";
        subject = "神吶，請幫幫我～_android：不具合報告";
        // EscapeURL turns spaces into "+", so they are replaced with %20 to reach the mail subject
        // as spaces, e.g. "a b" becomes "a+b" and then "a%20b".
        subject = WWW.EscapeURL(subject).Replace("+", "%20");
        // Added after escaping, so this suffix is not encoded.
        subject += "ver100";
    }

    public void PreReview()
    {
        AudioController.Play("up");
        if (AdUtility.IsAd) AdInterstitial.IsExclusion = true;
        ReviewAction("Review");
    }

    public void PreAsobi()
    {
        if (AdUtility.IsAd) AdInterstitial.IsExclusion = true;
        ReviewAction("Asobi");
    }

    public void PreReport()
    {
        AudioController.Play("up");
        if (AdUtility.IsAd) AdInterstitial.IsExclusion = true;
        ReviewAction("Report");
    }

    private void ReviewAction(string menu)
    {
        switch (menu)
        {
            case "Review":
                // Records in PlayerPrefs that the review page has been opened; the URL opens on
                // every call.
                if (PlayerPrefs.GetInt("ReviewFin") != 1)
                {
                    PlayerPrefs.SetInt("ReviewFin", 1);
                    Application.OpenURL(review_url);
                }
                else if (PlayerPrefs.GetInt("ReviewFin") == 1)
                {
                    Application.OpenURL(review_url);
                }

                break;
            case "Report":
                // A menu string that matches no case opens nothing.
                Application.OpenURL("mailto:" + email + "?subject=" + subject);
                break;
            case "Asobi":
                Application.OpenURL(asobi_url);
                break;
        }
    }
}
