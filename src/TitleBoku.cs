/*
 * Plays the jump animation on tap and ignores further taps, with the collider disabled, until
 * BokuAnimaEnd returns to the wait animation and re-enables both.
 */
using UnityEngine;

public class TitleBoku : MonoBehaviour
{
    public Animator boku;

    private bool isanima;

    /// <summary>
    /// ぼくをタップした時
    /// </summary>
    public void OnBoku()
    {
        if (!isanima)
        {
            AudioController.Play("title_boku");
            boku.GetComponent<Collider>().enabled = false;
            boku.Play("jump");
            isanima = true;
        }
    }

    /// <summary>
    /// ぼくアニメーション終了時
    /// </summary>
    public void BokuAnimaEnd()
    {
        boku.Play("wait");
        boku.GetComponent<Collider>().enabled = true;
        isanima = false;
    }
}
