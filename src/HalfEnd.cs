/*
 * Plays four text tweens on a fixed timer after the scene starts, then shows btn; pressing it
 * reverses the fade, moves the background and loads Stage11 three seconds later. texts must hold
 * at least four entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HalfEnd : MonoBehaviour
{
    public TweenAlpha fade;
    public GameObject btn;
    public TweenPosition back;

    public List<TweenAlpha> texts = new List<TweenAlpha>();

    /// <summary>
    /// 起動時処理
    /// </summary>
    private void Start()
    {
        StartCoroutine(IFadeAfterEvent());
    }

    IEnumerator IFadeAfterEvent()
    {
        yield return new WaitForSeconds(2);
        texts[0].PlayForward();
        yield return new WaitForSeconds(2);
        fade.PlayForward();
        texts[0].PlayReverse();
        // texts[0] fades out while fade plays, and the 3.2-second wait lets both finish before
        // texts[1] appears.
        yield return new WaitForSeconds(3.2f);
        texts[1].PlayForward();
        yield return new WaitForSeconds(2);
        texts[2].PlayForward();
        yield return new WaitForSeconds(2);
        texts[3].PlayForward();
        yield return new WaitForSeconds(2);
        btn.SetActive(true);
    }

    /// <summary>
    /// タップしたボタンを押した時
    /// </summary>
    public void OnTapBtn()
    {
        btn.SetActive(false);
        fade.PlayReverse();
        back.PlayForward();
        StartCoroutine(IFrameChange());
    }

    IEnumerator IFrameChange()
    {
        // The three seconds give the fade and background tweens time to run before the scene
        // changes.
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("Stage11");
    }
}
