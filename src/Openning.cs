/*
 * Opening scene that fades in from black. Each screen tap reverses the current oplabel entry and
 * some backobj entries, raises opcnt and starts a coroutine that shows the entries for the new
 * index. scrtap is deactivated on every tap and reactivated by that coroutine once the next label
 * is shown. After the label at index 9 the scene fades out, stops the music and loads Stage01.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Openning : MonoBehaviour
{
    /// <summary>
    /// Labels are read at indices 0 to 9.
    /// </summary>
    public List<TweenAlpha> oplabel;
    /// <summary>
    /// Backgrounds are read at indices 0 to 7; index 7 is only shown from IBackChange.
    /// </summary>
    public List<TweenAlpha> backobj;

    public GameObject scrtap;

    public UI_Fade fade;

    private int opcnt;
    private int backcnt;

    /// <summary>
    /// 起動時処理
    /// </summary>
    private void Awake()
    {
        fade.Init();
        fade.i_fade.color = Color.black;

        fade.i_fade.start_color = Color.black;
        fade.i_fade.end_color = new Color(0, 0, 0, 0);
    }

    /// <summary>
    /// 起動時処理
    /// </summary>
    private IEnumerator Start()
    {
        //フェードイン
        yield return StartCoroutine(fade.FadeIn(3));

        AudioController.PlayMusic("talk_start");
        yield return new WaitForSeconds(1.0f);
        backobj[opcnt].PlayForward();
        yield return new WaitForSeconds(0.5f);
        oplabel[opcnt].PlayForward();
        yield return new WaitForSeconds(0.2f);
        scrtap.SetActive(true);
    }

    /// <summary>
    /// 画面をタップしたら、描画を進める
    /// </summary>
    public void TapScreen()
    {
        scrtap.SetActive(false);

        //テキストの変更
        if (opcnt != 0 && opcnt != 1 && opcnt != 2 && opcnt != 3 && opcnt != 4 && opcnt < 5)
        {
            oplabel[opcnt].PlayReverse();
            backobj[opcnt].PlayReverse();
            opcnt++;
            StartCoroutine(IOpMove());
        }
        else if (opcnt == 0)
        {
            // At index 0, backobj[0] stays visible; the next tap reverses it together with
            // backobj[1].
            oplabel[opcnt].PlayReverse();
            opcnt++;
            StartCoroutine(IOpMove());
        }
        else if (opcnt == 1)
        {
            backobj[0].PlayReverse();
            backobj[opcnt].PlayReverse();
            oplabel[opcnt].PlayReverse();
            opcnt++;
            StartCoroutine(IOpMove());
        }
        else if (opcnt == 2)
        {
            oplabel[opcnt].PlayReverse();
            opcnt++;
            StartCoroutine(IOpMove());
        }
        else if (opcnt == 3)
        {
            oplabel[opcnt].PlayReverse();
            backobj[opcnt].PlayReverse();
            backobj[opcnt - 1].PlayReverse();
            opcnt++;
            StartCoroutine(IOpMove());
        }
        else if (opcnt == 4)
        {
            // Trace from opcnt 4: backobj[5] and oplabel[4] fade out, opcnt becomes 5 and
            // backobj[6] plays. IOpMove then shows oplabel[5] and reverses backobj[6] after 0.6
            // seconds.
            backobj[opcnt + 1].PlayReverse();
            oplabel[opcnt].PlayReverse();
            opcnt++;
            backobj[opcnt+1].PlayForward();
            StartCoroutine(IOpMove());
        }
        else if (opcnt == 5)
        {
            // Clears backobj[4] and backobj[5] and hands over to IBackChange, which brings in
            // backobj[7] with oplabel[6].
            backobj[opcnt].PlayReverse();
            backobj[4].PlayReverse();
            oplabel[opcnt].PlayReverse();
            opcnt++;
            StartCoroutine(IBackChange());
        }
        else if (opcnt >= 6 && opcnt != 9)
        {
            // Indices 6 to 8 only swap labels; the background from IBackChange stays.
            oplabel[opcnt].PlayReverse();
            opcnt++;
            StartCoroutine(IOpMove());
        }
        else if(opcnt==9)
        {
            oplabel[opcnt].PlayReverse();
            opcnt++;
            StartCoroutine(IStageMove());
        }
    }

    IEnumerator IOpMove()
    {
        // For opcnt 1 to 3, the matching background plays before its label; index 4 plays
        // backobj[4] and backobj[5] together.
        if (opcnt != 4 && opcnt != 5 && opcnt < 6)
        {
            yield return new WaitForSeconds(0.5f);
            backobj[opcnt].PlayForward();
            yield return new WaitForSeconds(0.5f);
            oplabel[opcnt].PlayForward();
            yield return new WaitForSeconds(0.6f);
            scrtap.SetActive(true);
        }
        else if (opcnt == 4)
        {
            yield return new WaitForSeconds(0.5f);
            backobj[opcnt].PlayForward();
            backobj[opcnt+1].PlayForward();
            yield return new WaitForSeconds(0.5f);
            oplabel[opcnt].PlayForward();
            yield return new WaitForSeconds(0.6f);
            scrtap.SetActive(true);
        }
        else if (opcnt == 5)
        {
            yield return new WaitForSeconds(0.5f);
            oplabel[opcnt].PlayForward();
            yield return new WaitForSeconds(0.6f);
            backobj[opcnt + 1].PlayReverse();
            scrtap.SetActive(true);
        }
        else if (opcnt >= 6)
        {
            yield return new WaitForSeconds(0.5f);
            oplabel[opcnt].PlayForward();
            yield return new WaitForSeconds(0.6f);
            scrtap.SetActive(true);
        }
    }

    IEnumerator IBackChange()
    {
        // The label waits 1.2 seconds after backobj[7] starts, longer than the 0.5 seconds used in
        // IOpMove.
        backobj[7].PlayForward();
        yield return new WaitForSeconds(1.2f);

        oplabel[opcnt].PlayForward();
        yield return new WaitForSeconds(0.6f);
        scrtap.SetActive(true);
    }

    IEnumerator IStageMove()
    {
        // The music stop starts only after the 2-second fade-out finishes, and loading follows 2
        // seconds later.
        yield return StartCoroutine(fade.FadeOut(2));
        AudioController.StopMusic(2);
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("Stage01");
    }
}
