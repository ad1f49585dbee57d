/*
 * Wraps a UniWebView so that it is created on demand, fitted to a RectTransform on a uGUI canvas,
 * and shown, hidden or reloaded through simple calls. Init adds the UniWebView to this GameObject
 * and hooks its four callbacks to private handlers that forward to this class's public events. It
 * then sets the screen insets and starts loading. Until Init has run, the Load, Reload and margin
 * calls do nothing. IsShow holds the wanted visibility, which OnApplicationPause uses to hide the
 * view during a pause and restore it on resume.
 */
using UnityEngine;

public class UGUIWebView : MonoBehaviour
{
    // URLのタイプ
    public enum URLType { WEB, LOCAL }
    // 呼び出しイベント
    public delegate void LoadCompleteDelegate(UniWebView webview, bool issuccess, string errmsg);
    public delegate void ReceivedMessageDelegate(UniWebView webview, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webview);
    public delegate void EvalJavaScriptFinishDelegate(UniWebView webview, string result);

    //==========================================================================================
    // 自動表示フラグ
    [SerializeField]
    private bool autoshow = false;
    // 呼び出すURL
    public string url = "";

    /// <summary>
    /// This is the wanted visibility. Setting it before Init only stores the flag, and Init does
    /// not read it later.
    /// </summary>
    private bool isshow = false;

    // 描画サイズ用キャンバス
    [SerializeField]
    private Canvas canvas = null;
    // 描画エリア
    [SerializeField]
    private RectTransform showrange = null;

    //==========================================================================================

    // 呼び出しオブジェクト
    private UniWebView self = null;
    private UniWebViewEdgeInsets insets;

    //==========================================================================================

    // Webview呼び出しイベント
    public event LoadCompleteDelegate OnLoadCompleted;
    public event ReceivedMessageDelegate OnReceiveMessage;
    public event WebViewShouldCloseDelegate OnClose;
    public event EvalJavaScriptFinishDelegate OnJavaScriptFinishe;

    // プロパティ
    public bool IsShow
    {
        get { return isshow; }
        set
        {
            isshow = value;
            if (self != null)
            {
                if (isshow == true)
                {
                    self.Show();
                }
                else
                {
                    self.Hide();
                }
            }
        }
    }

    // ポーズフラグ
    public bool IsPuse { get; private set; }
    // ロード完了判定用フラグ
    public bool IsComplete { get; private set; }


    // Awake
    void Awake()
    {
        // Canvas layout is forced first so that showrange has its final position and size when
        // Init computes the margins.
        Canvas.ForceUpdateCanvases();
        // 自動表示
        if (autoshow == true)
        {
            Init();
        }
    }

    void OnDestroy()
    {
        if (this.gameObject == null) return;
        if (self != null)
        {
            self.Hide();
        }
    }

    // 初期化イベント
    public void Init()
    {
        Init(null);
    }
    public void Init(string scheme)
    {
        // Only the first call creates and wires the UniWebView. Later calls just recompute
        // margins, load again and add the scheme, so the handlers are attached once.
        if (self == null)
        {
            self = gameObject.AddComponent<UniWebView>();
            self.OnReceivedMessage += OnReceivedMessage;
            self.OnLoadComplete += OnLoadComplete;
            self.OnWebViewShouldClose += OnWebViewShouldClose;
            self.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            self.backButtonEnable = false;
            // With autoshow on, the view appears by itself once loading completes.
            self.autoShowWhenLoadComplete = autoshow;
            self.bouncesEnable = true;
            self.url = url;
        }
        SetUniWebViewMargin();
        Load();
        if (string.IsNullOrEmpty(scheme) == false)
        {
            self.AddUrlScheme(scheme);
        }
    }
    // 表示エリア補正メソッド
    public void SetUniWebViewMargin()
    {
        //描画できない場合
        if (showrange == null)
        {
            Debug.LogWarning("showrange is null");
            return;
        }
        // コンポーネントの位置から余白を計算
        Vector2 rect_pos = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, showrange.position);
        float width = showrange.sizeDelta.x * canvas.scaleFactor / 2.0f;
        float height = showrange.sizeDelta.y * canvas.scaleFactor / 2.0f;
        int left = (int)(rect_pos.x - width);
        int top = (int)(rect_pos.y - height);
        int right = Screen.width - (int)(rect_pos.x + width);
        int bottom = Screen.height - (int)(rect_pos.y + height);
        // Insets are stored and applied only once the web view exists, which is why Init calls
        // this after creating it.
        if (self != null)
        {
            insets = new UniWebViewEdgeInsets(bottom, left, top, right);
            self.insets = insets;
        }
    }
    public void Load()
    {
        if (self == null) return;
        self.Load();
    }
    public void LoadHTMLString(string html, string baseurl)
    {
        if (self == null) return;
        self.LoadHTMLString(html, baseurl);
    }

    // 表示イベント
    public void Reload()
    {
        Reload(null);
    }
    public void Reload(string reloadurl)
    {
        if (self == null) return;
        // A non-empty reloadurl replaces the target URL for this load and later ones. Null or
        // empty keeps the current URL.
        if (string.IsNullOrEmpty(reloadurl) == false)
        {
            self.url = reloadurl;
        }
        self.CleanCache();
        self.Reload();
    }
    public void Show()
    {
        IsShow = true;
    }
    public void Show(bool isreload)
    {
        // This passes the Inspector url field, so a reload through this overload points the view
        // back at it unless that field is empty.
        Show(isreload, url);
    }
    public void Show(bool isreload, string reloadurl)
    {
        if (isreload)
        {
            Reload(reloadurl);
        }
        IsShow = true;
    }
    public void Hide()
    {
        IsShow = false;
    }

    //==========================================================================================

    // ロード完了イベント
    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        // IsComplete reflects only the latest load; a failed load sets it back to false.
        IsComplete = success;
        if (OnLoadCompleted != null)
        {
            OnLoadCompleted(webView, success, errorMessage);
        }
    }

    // 通信終了イベント
    private bool OnWebViewShouldClose(UniWebView webView)
    {
        if (OnClose != null)
        {
            OnClose(webView);
        }
        // This returns true only for the web view this component created. OnClose listeners are
        // notified in either case.
        if (webView == self)
        {
            return true;
        }
        return false;
    }

    // JavaScriptイベント
    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        if (OnReceiveMessage != null)
        {
            OnReceiveMessage(webView, message);
        }
    }

    // JavaScriptコールバックイベント
    private void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        if (OnJavaScriptFinishe != null)
        {
            OnJavaScriptFinishe(webView, result);
        }
    }

    // 表示エリアの再取得(多分使われない)
    private UniWebViewEdgeInsets OnInsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        return insets;
    }


    private void OnApplicationPause(bool pause)
    {
        // IsPuse ignores repeated pause or resume messages. Visibility is changed on the
        // UniWebView directly, so IsShow keeps the wanted state for the resume.
        if (pause == true && IsPuse == false)
        {
            IsPuse = true;
            if (IsShow == true && self != null)
            {
                self.Hide();
            }
        }
        else if (pause == false && IsPuse == true)
        {
            IsPuse = false;
            if (IsShow == true && self != null)
            {
                self.Show();
            }
        }
    }
}
