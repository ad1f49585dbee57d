/*
 * Drives stage 05 as a chain of shop visits. Tapping the greengrocer, post, pharmacy and fish shop
 * shows dialogue lines and sets flags or counters, but the rewards are handed out later in
 * BackBtnAction, when the player backs out of the screen. The chain runs greengrocer (letter),
 * post (letter used), greengrocer (strawberry), pharmacy (strawberry traded for candy), fish shop
 * (candy traded), then two back presses show the fish box and start StageClear. The item checks
 * here look in item.item_state for the id with a _u suffix.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager05 : GameManager
{
    //### 　ステージシーン変数 ###

    [Header("St05変数")]
    [SerializeField]
    St05Obj st05;
    [SerializeField]
    St05UpObj st05up;
    [SerializeField]
    St05ColObj st05col;
    [SerializeField]
    St05TweenObj st05tween;

    //共通変数
    int yaoyacnt = 0;
    /// <summary>
    /// kusuricnt and sakanacnt are step counters read by BackBtnAction. An odd value means a reward
    /// or step is waiting for the next back press.
    /// </summary>
    int kusuricnt = 0;
    int sakanacnt = 0;
    bool issakana = false;
    bool isyaoya = false;
    bool iskusuri = false;
    bool isletter = false;
    bool isstrawberry = false;
    bool iscandy = false;
    //### ステージシーン変数終 ###

    //### 　Startコルーチン ###
    protected override IEnumerator Start()
    {
        // base.Start must finish before the tool buttons are turned on and the opening line is
        // shown.
        yield return StartCoroutine(base.Start());

        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);

        yield return new WaitForSeconds(0.01f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ05セリフ", 0);
    }
    //### コルーチン終 ###

    //### 　ステージシーン限定関数 ###
    //Update系
    protected override void StageUpdate()
    {

    }
    //ギミック開始
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string name3 = string.Empty;
        string name2 = string.Empty;

        if (obj3d != null)
        {
            name3 = obj3d.name;
        }

        if (obj2d != null)
        {
            name2 = obj2d.name;
        }
    }
    //位置イベント開始
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }
    //タップボタン開始
    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }
    //戻るボタン
    public override void BackBtnAction()
    {
        base.BackBtnAction();

        // yaoyacnt goes 0 to 1 on the first greengrocer visit and 1 to 2 here, when the letter is
        // given. It then goes 2 to 3 on the strawberry visit and 3 to 4 in the next branch, when
        // the strawberry is given.
        if (yaoyacnt == 1)
        {
            yaoyacnt++;
            ItemGet("item_letter_st05", false, true);
            UpscreenShow("item_letter_st05", "upscreen", true);
            TextShow("ステージ05セリフ", 8);
        }
        else if (yaoyacnt == 3)
        {
            yaoyacnt++;
            ItemGet("item_strawberry_st05", false, true);
            UpscreenShow("item_strawberry_st05", "upscreen", true);
            TextShow("ステージ05セリフ", 17);
        }
        // Checked separately from the yaoyacnt branch, so a single back press hands out both
        // rewards if both are pending.
        if (kusuricnt == 1)
        {
            kusuricnt++;
            ItemGet("item_candy_st05", false, true);
            UpscreenShow("item_candy_st05", "upscreen", true);
            TextShow("ステージ05セリフ", 31);
        }
        // sakanacnt 1 shows the fish box and moves to 2. The next back press takes it from 2 to 3
        // and starts StageClear, so the clear needs two back presses after the candy trade.
        if (sakanacnt == 1)
        {
            sakanacnt++;
            UpscreenShow("item_fishbox", "upscreen", true);
            TextShow("ステージ05セリフ", 41);
        }
        else if (sakanacnt == 2)
        {
            sakanacnt++;
            UpscreenClose(true);
            StartCoroutine(StageClear());
        }
    }

    public void OnSakanya()
    {
        if (!issakana)
        {
            issakana = true;
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ05セリフ", 33);
        }
        else
        {
            if (item.item_state.Contains("item_candy_st05_u"))
            {
                ItemUse("item_candy_st05");
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ05セリフ", 39);
                sakanacnt++;
            }
            else
            {
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ05セリフ", 37);
            }
        }
    }

    public void OnYaoya()
    {
        if (!isyaoya)
        {
            isyaoya = true;
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ05セリフ", 4);
            yaoyacnt++;
        }
        else
        {
            if (!isletter)
            {
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ05セリフ", 11);
            }
            else if (!isstrawberry)
            {
                isstrawberry = true;
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ05セリフ", 15);
                yaoyacnt++;
            }
            else
            {
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ05セリフ", 44);
            }
        }
    }

    public void OnKusuriya()
    {
        // Like the fish shop, the first tap is only the introduction, even when the strawberry is
        // already held.
        if (!iskusuri)
        {
            iskusuri = true;
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ05セリフ", 19);
        }
        else
        {
            if (item.item_state.Contains("item_strawberry_st05_u"))
            {
                ItemUse("item_strawberry_st05");
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ05セリフ", 27);
                iscandy = true;
                kusuricnt++;
            }
            else if (iscandy)
            {
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ05セリフ", 46);
            }
            else
            {
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ05セリフ", 25);
            }
        }
    }

    public void OnUpPost()
    {
        // Taps on the post do nothing unless item_state holds the letter with the _u suffix.
        // ItemUse consumes the letter, and isletter unlocks the greengrocer's second step.
        if (item.item_state.Contains("item_letter_st05_u"))
        {
            AudioController.Play("st5_post");
            ItemUse("item_letter_st05");
            TextShow("ステージ05セリフ", 13);
            isletter = true;
        }
    }
    //### 　ここまで ###

    [System.Serializable]
    public class St05Obj
    {
    }

    [System.Serializable]
    public class St05UpObj
    {
    }

    [System.Serializable]
    public class St05ColObj
    {
    }

    [System.Serializable]
    public class St05TweenObj
    {
    }
}
