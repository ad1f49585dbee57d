/*
 * Wraps a label so that setting Text resets alpha to 1 and starts a pop coroutine. The coroutine
 * eases the scale from 1.5 down to 1 over 0.1 seconds of level time. IsFinish stays false until it
 * ends.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ポップアップする文字(一文字ずつUILabelに表示する)
/// 文字を入れると少し拡大して出て、元の大きさに戻ると IsFinish になる
/// </summary>
public class NumberTextScript : BaseObject
{
    [SerializeField]
    private UILabel label;

    /// <summary>
    /// 一文字の幅
    /// </summary>
    public int Width
    {
        get { return label.width; }
    }

    public string Text
    {
        get { return label.text; }
        set
        {
            label.text = value;
            label.alpha = 1f;
            StartCoroutine(IPop());
        }
    }

    public float Alpha
    {
        get { return label.alpha; }
        set { label.alpha = value; }
    }

    public bool IsFinish { get; private set; }

    private IEnumerator IPop()
    {
        IsFinish = false;
        float starttime = Time.timeSinceLevelLoad;
        float interval = 0.1f;
        float diff = 0f;
        while (diff < interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            // Mathf.Lerp clamps t, so the scale ends at exactly 1 even when diff overshoots 0.1.
            // For example, a diff of 0.05 gives a scale of 1.25.
            label.transform.localScale = Vector3.one * Mathf.Lerp(1.5f, 1f, diff / interval);
            yield return null;
        }
        IsFinish = true;
    }
}
