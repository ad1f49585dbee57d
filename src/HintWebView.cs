/*
 * Shows a per-stage hint web page through the WebViewObject on the same game object, with an
 * optional frame object toggled alongside it. Awake sets up the web view and hides the frame, Init
 * loads the stage page only once, and Reload loads a page again for any stage. Show makes the view
 * visible, hides the rectangle ad and then runs show_delegate. Hide shows the ad again and clears
 * visibility only after hide_delegate's coroutine has finished. Visibility is held in the static
 * IsView, so every instance reports the same state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AdExtension;
using UnityEngine;

[RequireComponent(typeof(WebViewObject))]
public class HintWebView : MonoBehaviour
{
    [SerializeField] private GameObject frame;

    [SerializeField] private bool isanswer = true;

    /// <summary>
    /// Holds the last URL built by Init or Reload.
    /// </summary>
    public string __url;

    /// <summary>
    /// Coroutine factory that Show starts after the view is made visible; when null it is skipped.
    /// </summary>
    public Func<IEnumerator> show_delegate = null;

    /// <summary>
    /// Coroutine factory that Hide waits on before hiding; when null the view hides at once.
    /// </summary>
    public Func<IEnumerator> hide_delegate = null;

    WebViewObject webviewobj;

    /// <summary>
    /// Set only after both the load and the margin setup succeed, so a later Init retries if either
    /// step throws.
    /// </summary>
    bool isinit;

    int top;

    static Action<string> pc = null;

    public bool IsVisibility
    {
        set
        {
            // Without a web view component IsView is forced back to false, so the frame never
            // shows without a page.
            IsView = value;
            if (webviewobj != null)
                webviewobj.SetVisibility(value);
            else
                IsView = false;
            if (frame != null)
                frame.SetActive(IsView);
        }
        get { return HintWebView.IsView; }
    }

    public static bool IsView { get; private set; }

    void Awake()
    {
        webviewobj = gameObject.GetComponent<WebViewObject>();
        // The callback only logs messages sent from the page's JavaScript.
        if (webviewobj != null)
            webviewobj.Init((msg) =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            }, false, string.Empty, null, null, true);
        if (frame != null)
            frame.SetActive(false);
    }

    void Start()
    {
        // Needs an object tagged UICamera that has a Camera, or this line throws.
        var ui = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        var pos = ui.WorldToScreenPoint(transform.position);
        // Converts the bottom-up screen y to a distance from the top, e.g. height 1920 and y
        // 1500.4 give ceil(419.6) = 420.
        top = Mathf.CeilToInt(Screen.height - pos.y);
    }

    public void Init(int id)
    {
        if (webviewobj == null || isinit)
            return;
        try
        {
            // Example result: the base URL, then hint.php?os=<OS>&stage=<id>&adenable=adon when
            // ads are enabled, or adoff otherwise.
            var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "hint.php", "?os=", Constans.OS, "&stage=",
                id, "&adenable=", AdUtility.IsAd ? "adon" : "adoff");
            __url = url;
            webviewobj.LoadURLWithData(url);
            Debug.Log(url);
            try
            {
                // Leaves 100 pixels free above the page.
                webviewobj.SetMargins(0, 100, 0, 0);
                isinit = true;
            }
            catch (Exception e)
            {
                Debug.LogWarning(e);
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning(ex);
        }
    }

    /// <summary>
    /// Unlike Init, ignores isinit and never sets it, so it reloads on every call.
    /// </summary>
    public void Reload(int id)
    {
        if (webviewobj != null)
        {
            try
            {
                var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "hint.php", "?os=", Constans.OS, "&stage=",
                    id, "&adenable=", AdUtility.IsAd ? "adon" : "adoff");
                __url = url;
                webviewobj.LoadURLWithData(url);
                Debug.Log(url);
                try
                {
                    webviewobj.SetMargins(0, 100, 0, 0);
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e);
                }
            }
            catch (Exception ex)
            {
                Debug.LogWarning(ex);
            }
        }
    }

    public void Show()
    {
        IsVisibility = true;
        AdManager.Instance.RectangleHide("レクタングル");
        if (show_delegate != null)
            StartCoroutine(IShowEventStart());
    }

    IEnumerator IShowEventStart()
    {
        yield return StartCoroutine(show_delegate());
    }

    public void Hide()
    {
        AdManager.Instance.RectangleShow("レクタングル");
        StartCoroutine(IHideEventStart());
    }

    IEnumerator IHideEventStart()
    {
        // IsVisibility is cleared only after the delegate's coroutine completes.
        if (hide_delegate != null) yield return StartCoroutine(hide_delegate());
        IsVisibility = false;
    }
}
