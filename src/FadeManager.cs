/*
 * Fades an NGUI sprite's alpha around scene changes and runs a looping "now loading" dot
 * animation. LoadLevel chains two coroutines. Darkly ramps alpha to 1, unloads unused assets and
 * loads the scene. Brightly then hides the loading parts and ramps alpha back to 0. The static
 * SetActive, LoadingStart and LoadingStop forward to the singleton Instance, and the fade and
 * loading-start paths use ngui without a null check.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : Singleton<FadeManager>
{
    public enum Type
    {
        NGUI,
        Texture_未実装,
    }

    public Type type;

    public UISprite NGUISprite
    {
        get
        {
            return ngui;
        }
        set
        {
            ngui = value;
        }
    }
    [SerializeField]
    private UISprite ngui;
    public UISprite NowLoading
    {
        get
        {
            return nowloading;
        }

        set
        {
            nowloading = value;
        }
    }
    [SerializeField]
    private UISprite nowloading;
    public UILabel NowLoadingLabel
    {
        get
        {
            return nowloading_label;
        }

        set
        {
            nowloading_label = value;
        }
    }
    [SerializeField]
    private UILabel nowloading_label;
    public UILabel NowLoadingDot
    {
        get
        {
            return nowloading_dot;
        }

        set
        {
            nowloading_dot = value;
        }
    }
    [SerializeField]
    private UILabel nowloading_dot;
    public bool isFading { get; set; }

    void Awake()
    {
        // An existing panel keeps its own depth; only a panel added here gets depth 50.
        var panel = base.gameObject.GetComponent<UIPanel>();

        if (panel == null)
        {
            var newpanel = base.gameObject.AddComponent<UIPanel>();
            newpanel.depth = 50;
        }
    }

    public static void SetActive(bool active, float alpha = 1.0f)
    {
        Instance._SetActive(active, alpha);
    }

    void _SetActive(bool active, float alpha)
    {
        ngui.SetActive(active);
        ngui.SetColor(alpha);
    }
    
    public void LoadLevel(string scene, float intime, float outtime)
    {
        StartCoroutine(TransScene(scene, intime, outtime));
    }
    
    /// <summary>
    /// Brightly starts only after Darkly has called LoadLevel, so the fade-out runs only if this
    /// object still exists after the scene change.
    /// </summary>
    private IEnumerator TransScene(string scene, float intime, float outtime)
    {
        yield return StartCoroutine(Darkly(scene, intime, null));
        yield return StartCoroutine(Brightly(outtime));
    }

    public IEnumerator Darkly(string scene, float interval, System.Action action = null)
    {
        ngui.SetActive(true);
        ngui.SetColor(0.0f);
        yield return null;
        float time = 0;
        // Alpha follows elapsed time over interval, and Mathf.Lerp clamps its third argument to
        // 0..1. With interval 0.5 at 60 fps the loop runs about 31 frames. With interval 0 the
        // first step makes time/interval infinite, so alpha jumps to 1 in one frame.
        while (time <= interval)
        {
            time += Time.deltaTime;
            var alpha = Mathf.Lerp(0f, 1f, time / interval);
            ngui.SetColor(alpha);
            yield return null;
        }
        ngui.SetColor(1.0f);

        yield return Resources.UnloadUnusedAssets();
        if (action != null)
            action();

        Application.LoadLevel(scene);
    }
    
    public static void LoadingStart()
    {
        Instance._LoadingStart();
    }
    public static void LoadingStop()
    {
        Instance._LoadingStop();
    }
    void _LoadingStart()
    {
        // Started by name so that _LoadingStop can end it with the string overload of
        // StopCoroutine, which only matches coroutines started by name.
        StartCoroutine("ILoading");
    }
    void _LoadingStop()
    {
        this.StopCoroutine("ILoading");
        if (nowloading != null)
            nowloading.SetActive(false);
        if (nowloading_label != null)
            nowloading_label.SetActive(false);
        if (nowloading_dot != null)
            nowloading_dot.text = string.Empty;
    }

    IEnumerator ILoading()
    {
        ngui.SetActive(true);
        ngui.SetColor(1f);
        if (nowloading != null)
            nowloading.SetActive(true);
        if (nowloading_label != null)
            nowloading_label.SetActive(true);
        // Dots advance every fifth frame, starting from an empty label. Counts 5, 10, 15 and 20
        // give one to four dots, and count 25 makes five, which clears the label, so one cycle
        // lasts 25 frames.
        int count = 1;
        while (true)
        {
            // The dot only animates while at least one of the other two loading parts is assigned;
            // count still advances either way.
            if (nowloading != null || nowloading_label != null)
            {
                if (nowloading_dot != null)
                {
                    if (count % 5 == 0)
                    {
                        nowloading_dot.text += ".";
                        if (nowloading_dot.text.Length >= 5)
                            nowloading_dot.text = string.Empty;
                    }
                }
            }
            count++;
            yield return null;
        }
    }

    public IEnumerator Brightly(float interval)
    {
        ngui.SetActive(true);
        ngui.SetColor(1.0f);
        yield return null;

        // The loading indicator is hidden while the sprite is still fully opaque, before the
        // fade-out begins.
        _LoadingStop();
        float time = 0f;

        while (time <= interval)
        {
            time += Time.deltaTime;
            var alpha = Mathf.Lerp(1f, 0f, time / interval);
            ngui.SetColor(alpha);
            yield return null;
        }
        ngui.SetColor(0.0f);
        ngui.SetActive(false);

        yield return null;
    }
}
