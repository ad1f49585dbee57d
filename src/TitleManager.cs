/*
 * Runs the title scene. After one frame it initialises whichever ad singletons exist, asks
 * actpackage whether to display, fades in from white and starts the music. If the PlayerPrefs
 * string checked in Start matches, it overwrites that string and steps through the oparts panels
 * with opbtn. Otherwise, or after the last panel, it shows opframe and then either the actpackage
 * web view or the title and buttons. SceneMove stores the 初回起動 key, which the web view path
 * requires along with ispackage; block is activated during transitions and while the web view is
 * up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// タイトルシーンのマネージャーモデル
/// </summary>
public class TitleManager : MonoBehaviour
{
    public UI_Fade fade;

    /// <summary>
    /// アクトパッケージ
    /// </summary>
    public ActPackage_ actpackage;
    /// <summary>
    /// 広告脱却バナー
    /// </summary>
    public AdEscapeBanner escape;

    public GameObject block;
    public TweenAlpha titles;
    public TweenAlpha btns;
    public TweenAlpha opframe;
    public List<TweenAlpha> oparts;
    public GameObject opbtn;

    /// <summary>
    /// Index into oparts, shared by Start, OnOpNext and IOpChange.
    /// </summary>
    private int opcnt;
    private bool ispackage;

    private string line_stamp_url = "https://line.me/S/sticker/1213550";

    /// <summary>
    /// 起動時処理
    /// </summary>
    private void Awake()
    {
        fade.Init();
        fade.i_fade.color = Color.white;
    }

    /// <summary>
    /// 起動時処理
    /// </summary>
    private IEnumerator Start()
    {
        yield return null;

        if (AdInterstitial.Instance != null)
        {
            AdInterstitial.Instance.Init();
        }
        if (AdManager.Instance != null)
        {
            AdManager.Instance.Init();
        }

        //アクトパッケージを表示する
        ispackage = actpackage.EnableDisplay();
        //フェードイン
        yield return StartCoroutine(fade.FadeIn(3));
        AudioController.PlayMusic("title_result");

        //最初の起動のフラグを立てる
        if (PlayerPrefs.GetString("最初の起動") == "最初")
        {
            // The value is overwritten before the panels play, so this branch is skipped on later
            // launches unless the value is set back.
            PlayerPrefs.SetString("最初の起動", "それ以降");
            oparts[opcnt].PlayForward();
            yield return new WaitForSeconds(1.0f);
            opbtn.SetActive(true);
        }
        else
        {
            opframe.PlayForward();
            yield return new WaitForSeconds(1.0f);

            // This is the same check as in IOpEnd: the web view shows only when actpackage allows
            // display and the 初回起動 key exists. In that case block stays active until IActClose
            // deactivates it.
            if (ispackage && PlayerPrefs.HasKey("初回起動"))
            {
                block.SetActive(true);
                actpackage.LoadUniWebView();
            }
            else
            {
                titles.PlayForward();
                yield return new WaitForSeconds(1.2f);
                btns.PlayForward();
                //イヤホン忠告ボタンを押下できなくする
                block.SetActive(false);
            }
        }
    }

    /// <summary>
    /// OPを次に進める
    /// </summary>
    public void OnOpNext()
    {
        AudioController.Play("tap");
        opbtn.SetActive(false);
        oparts[opcnt].PlayReverse();
        opcnt++;

        // With three panels, the third press makes opcnt 3, which equals Count, so IOpEnd runs
        // instead of showing another panel.
        if (opcnt < oparts.Count)
        {
            StartCoroutine(IOpChange());
        }
        else
        {
            StartCoroutine(IOpEnd());
        }
    }

    /// <summary>
    /// OPの変更
    /// </summary>
    IEnumerator IOpChange()
    {
        yield return new WaitForSeconds(0.6f);
        oparts[opcnt].PlayForward();
        yield return new WaitForSeconds(0.6f);
        opbtn.SetActive(true);
    }

    /// <summary>
    /// OPの終了
    /// </summary>
    IEnumerator IOpEnd()
    {
        yield return new WaitForSeconds(0.8f);
        opframe.PlayForward();
        yield return new WaitForSeconds(1.0f);

        if (ispackage && PlayerPrefs.HasKey("初回起動"))
        {
            block.SetActive(true);
            actpackage.LoadUniWebView();
        }
        else
        {
            titles.PlayForward();
            yield return new WaitForSeconds(1.2f);
            btns.PlayForward();
            //イヤホン忠告ボタンを押下できなくする
            block.SetActive(false);
        }
    }

    /// <summary>
    /// The three buttons differ only in the scene name passed to SceneMove.
    /// </summary>
    public void OnStartBtn()
    {
        StartCoroutine(SceneMove("Stage01"));
    }

    public void OnSelectBtn()
    {
        StartCoroutine(SceneMove("Select"));
    }

    public void OnCollection()
    {
        StartCoroutine(SceneMove("Collection"));
    }

    /// <summary>
    /// アクトパッケージ広告を閉じる
    /// </summary>
    public void OnActPackageClose()
    {
        AudioController.Play("tap");

        actpackage.Close();

        StartCoroutine(IActClose());
    }

    IEnumerator IActClose()
    {
        yield return new WaitForSeconds(0.5f);
        titles.PlayForward();
        yield return new WaitForSeconds(1.2f);
        btns.PlayForward();
        // Unlike the other paths, block stays active for an extra 1.2 seconds after the buttons
        // start to appear.
        yield return new WaitForSeconds(1.2f);
        //イヤホン忠告ボタンを押下できなくする
        block.SetActive(false);
    }

    /// <summary>
    /// シーン移動用処理
    /// </summary>
    /// <param name="scene_name"></param>シーン名
    public IEnumerator SceneMove(string scene_name)
    {
        // block is activated and the key is written before the fade, so the key exists from this
        // point even if no scene loads.
        block.SetActive(true);
        PlayerPrefs.SetString("初回起動", "起動");

        AudioObject audio = AudioController.Play("tap");
        // The fade lasts as long as the tap sound's clip, then the music stops and the scene waits
        // 2 more seconds.
        yield return StartCoroutine(fade.FadeOut(audio.clipLength));
        AudioController.StopMusic(2);
        yield return new WaitForSeconds(2); //広告写す用

        // Names containing Stage load directly. Other names load only if listed below; otherwise
        // the coroutine ends after the fade with no scene load.
        if(scene_name.Contains("Stage"))
        {
            SceneManager.LoadScene(scene_name);

            yield break;
        }

        switch (scene_name)
        {
            case "Title":
                SceneManager.LoadScene("Title");
                break;
            case "Select":
                SceneManager.LoadScene("Select");
                break;
            case "Openning":
                SceneManager.LoadScene("Openning");
                break;
            case "Stage01":
                SceneManager.LoadScene("Stage01");
                break;
            case "Collection":
                SceneManager.LoadScene("Collection");
                break;
            default:
                break;
        }

        yield break;
    }

    /// <summary>
    /// プライバシーポリシーに移動する
    /// </summary>
    public void OnPrivacy()
    {
        AudioController.Play("itemget");

        // The IsExclusion flag on AdInterstitial is set only when AdUtility.IsAd is true, before
        // the external page opens.
        if (AdUtility.IsAd)
        {
            AdInterstitial.IsExclusion = true;
        }

        string privacy_url = "https://game-studio.example/api/template/escape/privacypolicy.html";
        Application.OpenURL(privacy_url);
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
