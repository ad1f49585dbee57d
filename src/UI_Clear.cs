/*
 * Coroutines for the stage-clear display. ClearShow activates the panel and then the clear button,
 * and enables the button's collider only after two one-second waits, so it can't be tapped while
 * animating. The two hide routines wait for a given time or for a random time drawn from ranges
 * stored in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Clear : MonoBehaviour
{
    public GameObject obj;
    //クリアボタン
    public GameObject btn_clear;

    /// <summary>
    /// クリア表示
    /// </summary>
    public IEnumerator ClearShow(int stage_num)
    {
        obj.SetActive(true);

        //アニメーション終わりまで待機
        yield return new WaitForSeconds(1f);
        btn_clear.SetActive(true);

        //ボタンアニメーションが終わるまで待機
        yield return new WaitForSeconds(1f);
        btn_clear.GetComponent<Collider2D>().enabled = true;

    }

    /// <summary>
    /// クリアボタン演出 消し 時間指定が無い場合fade時間からランダムに選ぶ。
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator ClearHide_A(float time = -1.0f)
    {
        float min = PlayerPrefs.GetFloat("fade_min", 1.4f);
        float max = PlayerPrefs.GetFloat("fade_max", 2.0f);
        // Passing -1 (the default) picks a random duration; with the default range,
        // Random.Range(1.4, 2.0) gives, for example, 1.7 seconds, waited after the one-second
        // fade.
        if (time == -1.0f)
        {
            time = Random.Range(min, max);
        }
        btn_clear.GetComponent<TweenAlpha>().from = 1.0f;
        btn_clear.GetComponent<TweenAlpha>().to = 0.0f;
        btn_clear.GetComponent<TweenAlpha>().ResetToBeginning();
        btn_clear.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(1.0f);
        // The button is deactivated only after the one-second alpha tween has had time to run.
        btn_clear.SetActive(false);

        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// クリアボタン演出 消し 時間指定が無い場合waitの時間からランダムに選ぶ。
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator ClearHide_B(float time = -1.0f)
    {
        float min = PlayerPrefs.GetFloat("wait_min", 0.2f);
        float max = PlayerPrefs.GetFloat("wait_max", 0.4f);
        if (time == -1.0f)
        {
            time = Random.Range(min, max);
        }
      
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// クリア後に一定時間待機する
    /// </summary>
    /// <param name="stage_num"></param>
    public IEnumerator IClearHide(int stage_num)
    {
        // Waits a fixed 1.5 seconds; stage_num is not read.
        yield return new WaitForSeconds(1.5f);
    }
}
