/*
 * Routes UI button presses to GameManager, playing a sound and guarding each action with one of
 * four public flags. Each handler checks its flag, calls into game, then starts a coroutine that
 * raises the flag for a short wait, so a second press in the same moment is ignored. Move, tap,
 * back and close share bottom_limiter; menu, hint and item buttons use top_limiter; dialogs, back
 * log, ads and scene changes use system_limiter. Scene-change handlers set system_limiter with no
 * timed release, so system buttons stay blocked until something clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BtnManager : MonoBehaviour
{
	/// <summary>
	/// The flags are public so other scripts can also block a whole group of buttons.
	/// </summary>
	public bool top_limiter { get; set; }//上スクリーンのボタンを制限する
    public bool bottom_limiter { get; set; }//下スクリーンのボタンを制限する
    public bool system_limiter { get; set; }//システム操作のボタンを制限する
    /// <summary>
    /// item_limiter is only read, in BtnItemSelect; nothing in this class sets it.
    /// </summary>
    public bool item_limiter { get; set; }//アイテムボタンのみ制限する

    /// <summary>
    /// Every handler forwards its action to this GameManager.
    /// </summary>
    public GameManager game;

	public void BtnMoveLeft()
	{
        // Stop before Play restarts the move sound; the sound plays even when bottom_limiter
        // rejects the move.
        AudioController.Stop("move");
		AudioController.Play("move");
		if (!bottom_limiter)
		{
			game.LocationMove("left");

			// Blocks all bottom buttons for the default 0.01 s so a double press runs the move
			// only once.
			StartCoroutine(BottomButtonLimiter());
		}
	}

	public void BtnMoveRight()
	{
		AudioController.Stop("move");
		AudioController.Play("move");
		if (!bottom_limiter)
		{
			game.LocationMove("right");

			StartCoroutine(BottomButtonLimiter());
		}
	}

	public void BtnMoveCenter()
	{
		AudioController.Stop("move");
		AudioController.Play("move");
		if (!bottom_limiter)
		{
			game.LocationMove("center");

			StartCoroutine(BottomButtonLimiter());
		}
	}

	public void BtnTap()
	{
		// The tap sound plays whether or not the press is accepted.
		AudioController.Play("tap");
        if (!bottom_limiter)
        {
            game.TextChange();
            game.TapBtnAction(string.Empty);

            StartCoroutine(BottomButtonLimiter());
        }
    }

	public void BtnBack()
	{
		AudioController.Play("tap");
        if (!bottom_limiter)
        {
            game.UpscreenBack();
            game.BackBtnAction();

            StartCoroutine(BottomButtonLimiter());
        }
    }


	public void BtnClose()
	{
        AudioController.Play("tap");
        if (!bottom_limiter)
        {
            // Unlike BtnBack, this closes the upper screen with UpscreenClose(false) before the
            // same BackBtnAction.
            game.UpscreenClose(false);
            game.BackBtnAction();

            StartCoroutine(BottomButtonLimiter());
		}
	}

    public void BtnClear()	//クリアシーンに移行
	{
		AudioController.Stop("clear",1f);
		AudioController.Play("tap");
        if (!system_limiter)
        {
			StartCoroutine(game.ShowJoint());
            // The flag is set here with no coroutine to clear it, so every system button stays
            // blocked through the transition.
            system_limiter = true;			
        }
    }

    public void BtnItemSelect(GameObject item_box)//アイテムを選択したとき
    {
        // Takes the number from the object's name by deleting non-digits: "item_box12" becomes
        // "12", then 12. With no digits the string is empty, TryParse fails and num becomes 0, not
        // -1.
        string name = item_box.transform.name;
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[^0-9]");
        int num = -1;
        int.TryParse(regex.Replace(name, string.Empty), out num);
        
		// An item is selected only when both top_limiter and item_limiter are clear.
		if (!top_limiter && !item_limiter)
		{
			game.ItemSelect(num);

			StartCoroutine(TopButtonLimiter());
		}        
    }

	public void BtnMenuShow()//メニューボタンを押したとき
	{

		// Showing the menu is guarded by top_limiter, while closing it is guarded by
		// system_limiter.
		if (!top_limiter)
		{
			AudioController.Play("menu_btn");
			game.MenuShow();
			StartCoroutine(TopButtonLimiter());
		}
    }

    public void BtnMenuClose()//メニューボタンを閉じるとき
    {
        AudioController.Play("tap");
        if (!system_limiter)
        {
            game.MenuClose();

            StartCoroutine(SystemButtonLimiter());
        }
    }
	
    public void BtnCharaBtn()//キャラ用イベントボタン
    {
        AudioController.Play("tap");
        if (!system_limiter)
        {
            // Only blocks system buttons briefly; no game call is made here.
            StartCoroutine(SystemButtonLimiter());
        }
    }

    public void BtnTitle()
    {
        if (!system_limiter)
        {
            AudioController.Play("tap");
            StartCoroutine(game.SceneMove("Title"));
            // Leaves system_limiter set so no other scene change or system button starts while
            // this SceneMove coroutine runs.
            SystemLimiter();
        }
    }

    public void BtnSelect()
    {
        if (!system_limiter)
        {
            AudioController.Play("tap");
            StartCoroutine(game.SceneMove("Select"));
            SystemLimiter();
        }
	}

	public void BtnNext()
	{
		if (!system_limiter)
		{
			AudioController.Play("tap");
			StartCoroutine(game.SceneMove("Next"));
			SystemLimiter();
		}        
    }

    public void BtnRetry()
    {
        if (!system_limiter)
        {
            AudioController.Play("tap");
            StartCoroutine(game.SceneMove("Retry"));
            SystemLimiter();
        }
    }

    public void BtnHintMenuShow()
    {
        if (!top_limiter)
        {
            AudioController.Play("tap");

            game.HintMenuShow();
            StartCoroutine(TopButtonLimiter());
        }
    }

    public void BtnHintMenuClose()
    {
        AudioController.Play("tap");
        if (!system_limiter)
        {
            game.HintMenuClose();
            StartCoroutine(SystemButtonLimiter());
        }
    }

    /// <summary>
    /// 会話ログ
    /// </summary>
    public void BtnBackLogShow()
    {
        if (!system_limiter)
        {
            game.BackLogShow();
            StartCoroutine(SystemButtonLimiter());
        }
    }

    public void BtnBackLogClose()
    {
        if (!system_limiter)
        {
            game.BackLogClose();
            StartCoroutine(SystemButtonLimiter());
        }
    }

    public void BtnMoreApp()
    {
        if (!system_limiter)
        {
            // Shows an interstitial ad through the AdInterstitial singleton.
            AdExtension.Singleton<AdInterstitial>.Instance.InterstitialShow();
            StartCoroutine(SystemButtonLimiter());
        }
    }

    /// <summary>
    /// Raises the flag, waits wait_time seconds of scaled game time, then clears it.
    /// </summary>
    IEnumerator TopButtonLimiter(float wait_time = 0.01f)
    {
        top_limiter = true;

		yield return new WaitForSeconds(wait_time);

        top_limiter = false;
    }

    IEnumerator BottomButtonLimiter(float wait_time = 0.01f)
    {
        bottom_limiter = true;

        yield return new WaitForSeconds(wait_time);

        bottom_limiter = false;
    }

    IEnumerator SystemButtonLimiter(float wait_time = 0.01f)
    {
        system_limiter = true;

        yield return new WaitForSeconds(wait_time);

        system_limiter = false;
    }

    /// <summary>
    /// Unlike the three coroutines, this leaves system_limiter set.
    /// </summary>
    void SystemLimiter()
    {
        system_limiter = true;
    }

	/// <summary>
	/// Calls CollecClose with no sound and no limiter check.
	/// </summary>
	public void BtnCollecClose()
	{
		game.CollecClose();
	}
}
