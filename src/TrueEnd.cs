/*
 * Steps through an ending built from three frames and an art overlay. edcnt selects the step.
 * OnTapBtn hides btn, reverses the current frame and starts IFrameChange, which shows the next
 * frame, increments edcnt and shows btn again. After the third frame, IFrameChange loads the
 * Result scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrueEnd : MonoBehaviour
{
    public GameObject btn;
    public TweenAlpha fade;
    public TweenAlpha art;
    public List<TweenAlpha> frames = new List<TweenAlpha>();
    /// <summary>
    /// edcnt is incremented only inside IFrameChange while btn is hidden, and it stops at 2.
    /// </summary>
    int edcnt = 0;

    void Start()
    {
        fade.PlayForward();
        StartCoroutine(IFadeAfterEvent());
    }

    IEnumerator IFadeAfterEvent()
    {
        yield return new WaitForSeconds(3.2f);

        frames[0].PlayForward();

        yield return new WaitForSeconds(2.0f);

        btn.SetActive(true);
        yield break;
    }

    public void OnTapBtn()
    {
        switch (edcnt)
        {
            case 0:
                btn.SetActive(false);
                frames[0].PlayReverse();
                // The new 1-second duration stays on the tween, so the fade.PlayForward in
                // IFrameChange step 0 also runs over 1 second.
                fade.duration = 1.0f;
                fade.PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            case 1:
                btn.SetActive(false);
                frames[1].PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            case 2:
                btn.SetActive(false);
                frames[2].PlayReverse();
                fade.duration = 3.0f;
                fade.PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Every step starts with a 2-second wait. At step 2, Result loads 2 + 2 = 4 seconds after the
    /// tap. frames needs at least three entries.
    /// </summary>
    IEnumerator IFrameChange()
    {
        yield return new WaitForSeconds(2.0f);

        switch (edcnt)
        {
            case 0:
                art.PlayForward();

                yield return new WaitForSeconds(2.0f);

                art.PlayReverse();

                yield return new WaitForSeconds(2.0f);

                fade.PlayForward();

                yield return new WaitForSeconds(1.0f);

                frames[1].PlayForward();

                edcnt++;

                yield return new WaitForSeconds(2.0f);

                btn.SetActive(true);
                break;
            case 1:
                frames[2].PlayForward();

                yield return new WaitForSeconds(2.0f);

                edcnt++;

                btn.SetActive(true);
                break;
            case 2:
                yield return new WaitForSeconds(2.0f);

                UnityEngine.SceneManagement.SceneManager.LoadScene("Result");
                yield break;
            default:
                break;
        }
        yield break;
    }
}
