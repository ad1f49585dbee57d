// Stand-in for NGUI's tweens: an enabled tween moves its value from `from` to `to` over `duration` each frame, then calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    float direction = 1f;
    float delay_left = -1f;

    public float tweenFactor { get { return factor; } set { factor = Mathf.Clamp01(value); Sample(factor, false); } }

    void Update()
    {
        if (delay_left < 0f) delay_left = delay;
        if (delay_left > 0f) { delay_left -= Time.deltaTime; return; }
        // The factor advances by Time.deltaTime, so tweens halt while Time.timeScale is 0; NGUI's
        // UITweener ignores the time scale by default.
        factor += direction * (duration > 0f ? Time.deltaTime / duration : 1f);
        bool finished = false;
        if (style == Style.Loop) { if (factor > 1f) factor -= 1f; }
        else if (style == Style.PingPong)
        {
            if (factor > 1f) { factor = 2f - factor; direction = -direction; }
            else if (factor < 0f) { factor = -factor; direction = -direction; }
        }
        else if (factor >= 1f || factor <= 0f) { factor = Mathf.Clamp01(factor); finished = true; }
        Sample(factor, finished);
        if (!finished) return;
        enabled = false;
        var before = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = before;
    }

    /// <summary>
    /// The factor goes to OnUpdate unchanged, so every tween is linear; NGUI's Sample first applies
    /// its easing method and animation curve.
    /// </summary>
    public void Sample(float at, bool isFinished) { OnUpdate(Mathf.Clamp01(at), isFinished); }
    protected abstract void OnUpdate(float at, bool isFinished);

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Play() { Play(true); }
    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        delay_left = -1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        delay_left = -1f;
        factor = direction < 0f ? 1f : 0f;
        Sample(factor, false);
    }

}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public float value
    {
        get { var rect = gameObject.Held<UIRect>(); if (rect != null) return rect.alpha; var sr = gameObject.Held<SpriteRenderer>(); return sr != null ? sr.color.a : 1f; }
        set
        {
            var rect = gameObject.Held<UIRect>();
            if (rect != null) { rect.alpha = value; return; }
            var sr = gameObject.Held<SpriteRenderer>();
            if (sr != null) { var c = sr.color; c.a = value; sr.color = c; }
        }
    }
    protected override void OnUpdate(float at, bool isFinished) { value = Mathf.Lerp(from, to, at); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void OnUpdate(float at, bool isFinished) { value = Vector3.Lerp(from, to, at); }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    public Color value
    {
        get { var w = gameObject.Held<UIWidget>(); if (w != null) return w.color; var sr = gameObject.Held<SpriteRenderer>(); return sr != null ? sr.color : Color.white; }
        set
        {
            var w = gameObject.Held<UIWidget>();
            if (w != null) { w.color = value; return; }
            var sr = gameObject.Held<SpriteRenderer>();
            if (sr != null) sr.color = value;
        }
    }
    protected override void OnUpdate(float at, bool isFinished) { value = Color.Lerp(from, to, at); }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
    protected override void OnUpdate(float at, bool isFinished) { value = Quaternion.Euler(Vector3.Lerp(from, to, at)); }
}
