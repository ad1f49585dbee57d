/*
 * Drives the two-step hint panel. After a one-second delay it loads the stage's hint01 and answer
 * texts through text_dl and sizes the answer label's collider to fit the text. OnHint01, OnAnswer
 * and OnLookNo swap which icons are active. The answer text stays behind an ad section until a
 * movie ad finishes or closes, or until no movie is available; after that, ismovielook keeps the
 * answer revealed. MovieEvent receives AdInterstitial's static movie event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一つ目のヒントと二つ目のヒント（答え）UI
/// </summary>
public class UI_Hint : MonoBehaviour
{
    public GameObject obj;
    //ヒントのプレハブオブジェクト
    public GameObject hint01;   //ヒントアイコン1つ目
    public GameObject answer;   //ヒントアイコン2つ目(答え)
    public GameObject hint01on;
    public GameObject answeron; //答えアイコンon
    public GameObject answerad; //広告ありの部分
    public GameObject answerobj;//広告なし（または動画を見た後）
    public UILabel hintmenu;    //ヒント項目
    public EscapeSystem.HintTextDL text_dl;

    //アイコン押したときに表示するヒント項目
    public UILabel hint01_label;//ヒント１番目
    public UILabel answer_label;//ヒント2つ目（答え）

    //ADパート
    bool isadlook = false;
    bool ismovielook = false;

    /// <summary>
    /// ヒント1と2を初期化する．
    /// </summary>
    public void Init()
    {
        StartCoroutine(IInit());
    }

    private IEnumerator IInit()
    {
        yield return new WaitForSeconds(1.0f);//スタートのたびエラー文がでるので、1.0秒待機させる
        // The handler is attached to a static event once, however often Init runs.
        AdInterstitial.OnMovieEvent -= MovieEvent;
        AdInterstitial.OnMovieEvent += MovieEvent;
        //シーンのテキストを読みこむ
        yield return text_dl.Init(GameEngine.stage_num, new string[] { "hint01", "answer" });
        // The texts are loaded for GameEngine.stage_num, and the labels are filled only after the
        // yielded load returns.
        hint01_label.text = text_dl.GetData("hint01");
        answer_label.text = text_dl.GetData("answer");

        //ラベルをラップしてコライダーをラベルサイズに合わせる
        hint01_label.overflowMethod = UILabel.Overflow.ResizeHeight;
        answer_label.overflowMethod = UILabel.Overflow.ResizeHeight;
        // With ResizeHeight set, localSize follows the wrapped text. The offset moves the box
        // center down by half the height, so a label 200 units tall gets an offset of (0, -100).
        answer_label.GetComponent<BoxCollider2D>().offset = new Vector2(0.0f, answer_label.localSize.y / -2f);
        answer_label.GetComponent<BoxCollider2D>().size = answer_label.localSize;
    }

    private void OnDestroy()
    {
        AdExtension.Singleton<AdInterstitial>.Instance.MovieDispose();
    }

    /// <summary>
    /// ヒント1つ目を表示するコールバック
    /// </summary>
    public void OnHint01()
    {
        hint01.SetActive(false);
        hint01on.SetActive(true);
        answer.SetActive(true);
        answeron.SetActive(false);
    }

    /// <summary>
    /// ヒント2つ目を表示するコールバック
    /// </summary>
    public void OnAnswer()
    {
        hint01.SetActive(true);
        hint01on.SetActive(false);
        answer.SetActive(false);
        answeron.SetActive(true);

        // Once the movie has been watched, or skipped because none was available, reopening the
        // answer shows the text part instead of the ad prompt.
        if (!ismovielook)
        {
            answerad.SetActive(true);
        }
        else
        {
            answerobj.SetActive(true);
        }
    }

    /// <summary>
    /// ヒントを閉じるコールバック
    /// </summary>
    public void OnHintClose()
    {
        AudioController.Play("tap");
        obj.SetActive(false);
    }

    /// <summary>
    /// 動画を見るコールバック
    /// </summary>
    public void OnMovieLook()
    {
        //広告
        if (AdExtension.Singleton<AdInterstitial>.Instance != null)
        {
            Debug.Log("動画再生------------------------------->" + AdInterstitial.IsMovie);
            // When a movie can play, audio is paused and the reveal waits for MovieEvent;
            // otherwise the answer is revealed at once.
            if (AdInterstitial.IsMovie)
            {
                //動画再生
                AudioController.PauseAll();
                AdExtension.Singleton<AdInterstitial>.Instance.MovieShow();
            }
            else
            {
                ismovielook = true;
                answerad.SetActive(false);
                answer_label.gameObject.SetActive(true);
                answer_label.overflowMethod = UILabel.Overflow.ResizeHeight;
            }
        }

        // Set on every tap, whether or not a movie was shown.
        AdInterstitial.IsExclusion = true;
    }

    /// <summary>
    /// 動画を見ない
    /// </summary>
    public void OnLookNo()
    {
        hint01.SetActive(true);
        answer.SetActive(false);
        hint01on.SetActive(true);
        answeron.SetActive(false);
    }

    private void MovieEvent(string movietype, AdExtension.MovieState state, object log)
    {

        // Both a finished and a closed movie unlock the answer, so closing the movie early still
        // reveals it.
        if (state == AdExtension.MovieState.FINISH||state== AdExtension.MovieState.CLOSE)//動画が終了
        {
            StartCoroutine(IMovieAfter());
        }
        Debug.Log(movietype + "----------------->movieevent\n" + log);
    }

    private IEnumerator IMovieAfter()
    {
        // Waits one frame before resuming audio and showing the answer label.
        yield return null;
        AudioController.UnpauseAll();
        ismovielook = true;
        answerad.SetActive(false);
        answer_label.gameObject.SetActive(true);
        answer_label.overflowMethod = UILabel.Overflow.ResizeHeight;
    }
}
