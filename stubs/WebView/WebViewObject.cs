// Stand-in for the WebViewObject web-view plug-in: holds its URL and visibility, prints what it loads and reports the load as done.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    Action<string> on_loaded;
    public string Url { get; private set; }
    public bool IsVisible { get; private set; }

    public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
    {
        on_loaded = ld;
    }

    public void LoadURL(string url)
    {
        Url = url;
        Console.WriteLine("WebViewObject load " + url);
        if (on_loaded != null) Engine.Later(0f, () => on_loaded(url));
    }

    public void SetMargins(int left, int top, int right, int bottom) { }
    public void SetVisibility(bool visibility) { IsVisible = visibility; }
}
