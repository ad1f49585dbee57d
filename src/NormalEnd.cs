/*
 * Shows a two-step ending. The fade and frames[0] play on start, and the first button press swaps
 * frames[0] for frames[1]. The second press reverses frames[1] and the fade, then loads Title.
 * edcnt, shared by OnTapBtn and IFrameChange, selects the step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NormalEnd : MonoBehaviour
{
    public GameObject btn;
    public TweenAlpha fade;

    private int edcnt;

    public List<TweenAlpha> frames = new List<TweenAlpha>();

    /// <summary>
    /// 起動時処理
    /// </summary>
    private void Start()
    {
        fade.PlayForward();
        StartCoroutine(IFadeAfterEvent());
    }

    IEnumerator IFadeAfterEvent()
    {
        yield return new WaitForSeconds(3.2f);
        frames[0].PlayForward();
        yield return new WaitForSeconds(2);
        btn.SetActive(true);
    }

    /// <summary>
    /// タップしたボタンを押した時
    /// </summary>
    public void OnTapBtn()
    {
        // edcnt is 0 on the first press and 1 on the second; btn is hidden in both cases, and any
        // other value does nothing.
        switch(edcnt)
        {
            case 0:
                btn.SetActive(false);
                frames[0].PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            case 1:
                btn.SetActive(false);
                frames[1].PlayReverse();
                fade.PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            default:
                break;
        }
    }

    IEnumerator IFrameChange()
    {
        yield return new WaitForSeconds(2);
        switch(edcnt)
        {
            case 0:
                frames[1].PlayForward();
                yield return new WaitForSeconds(2);
                // edcnt is raised before btn reappears, so the next press takes case 1.
                edcnt++;
                btn.SetActive(true);
                break;
            case 1:
                yield return new WaitForSeconds(2);
                SceneManager.LoadScene("Title");
                break;
            default:
                break;
        }
    }
}
