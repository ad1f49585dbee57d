/*
 * Runs the ending scene. Awake prepares a white fade, and Start fades in, starts the music and
 * shows the first ending panel. Each OnNextBtn call hides the current panel and shows the next
 * one. The last panel plays on its own and leads into the result panels, whose buttons switch
 * between result1, result2, result3 and resultbtn. edcnt is the index into eds that OnNextBtn and
 * the coroutines share, and blocktap is activated while a transition runs and deactivated when it
 * ends; OnHome fades out and loads the Title scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ending : MonoBehaviour
{
    public GameObject blocktap;
    public GameObject ed;
    public GameObject result;
    public GameObject edbtn;

    /// <summary>
    /// Ending panels are shown in index order; edcnt starts at 0, so Start shows eds[0].
    /// </summary>
    public List<TweenAlpha> eds;

    public GameObject result1;
    public GameObject result2;
    public GameObject result3;
    public GameObject resultbtn;

    public UI_Fade fade;

    private int edcnt;

    private string line_stamp_url = "https://line.me/S/sticker/1213550";

    /// <summary>
    /// 起動時処理
    /// </summary>
    private void Awake()
    {
        fade.Init();
        // These colors are set before Start runs FadeIn, so the scene begins under opaque white
        // that fades to transparent white.
        fade.i_fade.color = Color.white;

        fade.i_fade.start_color = Color.white;
        fade.i_fade.end_color = new Color(1, 1, 1, 0);
    }

    /// <summary>
    /// 起動時処理
    /// </summary>
    IEnumerator Start()
    {
        //フェードイン
        yield return StartCoroutine(fade.FadeIn(3));

        AudioController.PlayMusic("title_result");
        ed.SetActive(true);
        yield return new WaitForSeconds(1);
        eds[edcnt].PlayForward();
        yield return new WaitForSeconds(1);
        edbtn.SetActive(true);
        blocktap.SetActive(false);
    }

    /// <summary>
    /// EDを次に進める
    /// </summary>
    public void OnNextBtn()
    {
        edbtn.SetActive(false);
        blocktap.SetActive(true);
        eds[edcnt].PlayReverse();
        edcnt++;

        // The last panel is shown by IResultGo instead of waiting for a press. With four panels,
        // the third press makes edcnt 3, which equals Count - 1, so eds[3] plays and the result
        // screens follow.
        if (edcnt == eds.Count - 1)
        {
            StartCoroutine(IResultGo());
        }
        else
        {
            StartCoroutine(IEdMove());
        }
    }

    /// <summary>
    /// EDの推移
    /// </summary>
    IEnumerator IEdMove()
    {
        yield return new WaitForSeconds(1);
        eds[edcnt].PlayForward();
        yield return new WaitForSeconds(1);
        blocktap.SetActive(false);
        edbtn.SetActive(true);
    }

    /// <summary>
    /// Result画面への推移
    /// </summary>
    IEnumerator IResultGo()
    {
        yield return new WaitForSeconds(1);
        eds[edcnt].PlayForward();
        // The last panel stays for 4 seconds and is then reversed without any press; edbtn is not
        // reactivated on this path.
        yield return new WaitForSeconds(4);
        eds[edcnt].PlayReverse();
        yield return new WaitForSeconds(1);
        ed.SetActive(false);
        result.SetActive(true);
        yield return new WaitForSeconds(1);
        result1.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        blocktap.SetActive(false);
    }

    /// <summary>
    /// レビューで5★を押した時
    /// </summary>
    public void OnResultYes()
    {
        result1.SetActive(false);
        result2.SetActive(true);
        blocktap.SetActive(true);
        StartCoroutine(IFrameChange());
    }

    /// <summary>
    /// レビューで5★を押さなかった時
    /// </summary>
    public void OnResultNo()
    {
        result1.SetActive(false);
        result3.SetActive(true);
        blocktap.SetActive(true);
        StartCoroutine(IFrameChange());
    }

    /// <summary>
    /// レビューと、お問い合わせを表示しない
    /// </summary>
    public void OnReview_MailNo()
    {
        result2.SetActive(false);
        result3.SetActive(false);
        resultbtn.SetActive(true);
        blocktap.SetActive(true);
        StartCoroutine(IFrameChange());
    }

    /// <summary>
    /// The three result handlers share this coroutine; it deactivates blocktap 0.6 seconds after
    /// they activate it.
    /// </summary>
    IEnumerator IFrameChange()
    {
        yield return new WaitForSeconds(0.6f);
        blocktap.SetActive(false);
    }

    /// <summary>
    /// ホームボタンを押下
    /// </summary>
    public void OnHome()
    {
        blocktap.SetActive(true);
        StartCoroutine(IStageMove());
    }

    IEnumerator IStageMove()
    {
        AudioController.Play("tap");
        AudioController.StopMusic(2);
        // The scene loads only after the 2-second fade-out coroutine has finished.
        yield return StartCoroutine(fade.FadeOut(2));
        SceneManager.LoadScene("Title");
    }

    /// <summary>
    /// LINEスタンプに移動する
    /// </summary>
    public void OnLineStamp()
    {
        AudioController.Play("itemget");

        Application.OpenURL(line_stamp_url);
    }
}
