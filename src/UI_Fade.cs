using System.Collections;
using UnityEngine;

public class UI_Fade : MonoBehaviour
{
    public GameObject obj;

    /// <summary>
    /// 画像フェード
    /// </summary>
    public ImageFade i_fade { get; set; }

    /// <summary>
    /// タップ防止用の2Dコライダー
    /// </summary>
    public Collider2D col2d { get; set; }

    /// <summary>
    /// フェード(白または黒のタップ防止のパネル)を初期化する
    /// </summary>
    public void Init()
    {
        //UIを表示する
        obj.SetActive(true);

        //画像フェードを初期化する
        i_fade = obj.GetComponent<ImageFade>();

        //2Dコライダーを初期化する(コルーチン途中で使っているのでno)
        col2d = obj.GetComponent<Collider2D>();
    }

    /// <summary>
    /// アルファ値を指定して初期化する
    /// </summary>
    public void Init(float alpha)
    {
        //UIを表示する
        this.Init();
        
        // Color is a struct, so the copy is changed and then assigned back.
        Color tmp = i_fade.color;
        tmp.a = alpha;
        i_fade.color = tmp;
    }

    /// <summary>
    /// フェードインを実行する
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator FadeIn(float time)
    {
        //2Dコライダーをオンにする
        col2d.enabled = true;

        //フェードインを開始する
        yield return StartCoroutine(i_fade.FadeStart(time));

        //2Dコライダーをオフにする
        col2d.enabled = false;
    }

    /// <summary>
    /// フェードアウトを実行する
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator FadeOut(float time)
    {
        //2Dコライダーをオンにする
        col2d.enabled = true;

        //フェードアウトを開始する
        yield return StartCoroutine(i_fade.FadeReverse(time));
    }
    
    /// <summary>
    /// フェードをリセットする．
    /// </summary>
    public void FadeReset()
    {
        i_fade.FadeReset();
    }
}
