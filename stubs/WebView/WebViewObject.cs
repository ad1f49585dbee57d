// Stand-in for the WebViewObject web-view plug-in: holds its URL and visibility, fetches the page over HTTP when loaded, prints it and reports the load or the error.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    Action<string> on_loaded, on_error;
    public string Url { get; private set; }
    public bool IsVisible { get; private set; }

    public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
    {
        on_loaded = ld;
        on_error = err;
    }

    public void LoadURL(string url)
    {
        Url = url;
        Console.WriteLine("WebViewObject load " + url);
        var page = new Http(url, "GET", null, null);
        Engine.Later(0f, () =>
        {
            if (page.error == null) { if (on_loaded != null) on_loaded(url); }
            else if (on_error != null) on_error(page.error);
        });
    }

    public void LoadURLWithData(string url) { LoadURL(url); }

    public void SetMargins(int left, int top, int right, int bottom) { }
    public void SetVisibility(bool visibility) { IsVisible = visibility; }
}
