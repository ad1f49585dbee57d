using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectManager : MonoBehaviour
{
    public UI_Fade fade;

    /// <summary>
    /// クリア状態
    /// </summary>
    public GameObject[] clears;

    /// <summary>
    /// アンロック状態
    /// </summary>
    public GameObject[] gray;

    /// <summary>
    /// ステージ状態
    /// </summary>
    public Collider2D[] stagecols;

    /// <summary>
    /// ボタンアクションの判定
    /// </summary>
    private bool btn_limiter;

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
    void Start()
    {
        Init();

        if (AdInterstitial.Instance != null)
        {
            AdInterstitial.Instance.StageSelectAdShow();
        }

        // Init is called again with alpha 0, so the white cover set in Awake is cleared before the
        // screen starts.
        fade.Init(0f);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Init()
    {
        //アンロックとクリア状態を取得
        for (int i = 1; i < 16; i++)
        {
            if(PlayerPrefs.HasKey("ClearStage"+i.ToString()))
            {
                stagecols[i].enabled = true;
                gray[i].SetActive(false);
            }
        }

        // The first stage is always unlocked, whatever is saved.
        stagecols[0].enabled = true;
        gray[0].SetActive(false);

        for (int i = 0; i < 16; i++)
        {
            // Here index i shows the clear mark for stage i+1, one step apart from the unlock
            // loop.
            if (PlayerPrefs.HasKey("ClearStage" + (i+1).ToString()))
            {
                clears[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// ホームボタンを押下
    /// </summary>
    public void OnHomeBtn()
    {
        if (!btn_limiter)
        {
            StartCoroutine(SceneMove("Title"));
            StartCoroutine(ButtonLimiter());
        }
    }

    /// <summary>
    /// ステージボタンを押下
    /// </summary>
    /// <param name="obj"></param>ステージボタンオブジェクト
    public void OnStageBtn(GameObject obj)
    {
        if (!btn_limiter)
        {
            // The button object's name is used as the scene name, so stage buttons must be named
            // after their scenes.
            StartCoroutine(SceneMove(obj.name));
            StartCoroutine(ButtonLimiter());
        }
    }

    /// <summary>
    /// シーン遷移
    /// </summary>
    /// <param name="scene_name"></param>シーン名
    public IEnumerator SceneMove(string scene_name)
    {
        AudioObject audio = AudioController.Play("tap");
        yield return StartCoroutine(fade.FadeOut(audio.clipLength));

        if (scene_name.Contains("Stage"))
        {
            SceneManager.LoadScene(scene_name);

            yield break;
        }

        // Only "Title" is handled; any other name without "Stage" fades out and loads nothing.
        switch (scene_name)
        {
            case "Title":
                SceneManager.LoadScene("Title");

                break;
        }

        yield break;
    }

    /// <summary>
    /// ボタンを押した後の数秒間、再び押下できないようにする
    /// </summary>
    IEnumerator ButtonLimiter(float wait_time = 0.01f)
    {
        // The default wait is 0.01 s, so this only stops presses in the same few frames; a later
        // press can still start a second transition.
        btn_limiter = true;
        yield return new WaitForSeconds(wait_time);
        btn_limiter = false;
    }
}
