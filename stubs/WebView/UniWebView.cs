// Stand-in for the UniWebView plug-in: holds its URL or HTML and visibility, fetches the page over HTTP when loaded, prints it and raises the load-complete event.
using System.Collections.Generic;
using UnityEngine;

public enum UniWebViewOrientation { Portrait, LandScape }

public struct UniWebViewEdgeInsets
{
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) { top = aTop; left = aLeft; bottom = aBottom; right = aRight; }
}

public struct UniWebViewMessage
{
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;

    public string url { get; set; }
    public string html { get; private set; }
    public bool IsVisible { get; private set; }
    public UniWebViewEdgeInsets insets { get; set; }
    public bool backButtonEnable { get; set; } = true;
    public bool autoShowWhenLoadComplete { get; set; }
    public bool bouncesEnable { get; set; }

    public void Load()
    {
        System.Console.WriteLine("UniWebView load " + url);
        var page = new Http(url, "GET", null, null);
        html = System.Text.Encoding.UTF8.GetString(page.bytes);
        Engine.Later(0f, () =>
        {
            if (autoShowWhenLoadComplete && page.error == null) Show();
            if (OnLoadComplete != null) OnLoadComplete(this, page.error == null, page.error);
        });
    }

    public void LoadHTMLString(string htmlString, string baseUrl)
    {
        System.Console.WriteLine("UniWebView html " + baseUrl);
        html = htmlString;
        Engine.Later(0f, () => { if (OnLoadComplete != null) OnLoadComplete(this, true, null); });
    }

    public void Reload() { Load(); }
    /// <summary>
    /// Clearing the cache and adding a URL scheme do nothing in this stub, while UniWebView passes
    /// both to the native web view; the message, should-close and JavaScript events are declared
    /// here but never raised.
    /// </summary>
    public void CleanCache() { }
    public void AddUrlScheme(string scheme) { }
    public void Show() { IsVisible = true; }
    public void Hide() { IsVisible = false; }
}
