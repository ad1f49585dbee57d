/*
 * Runs stage 07: get money from the mother, open the bag to take the wallet, put the money in it
 * and leave the house, with an input step ended by InputAfter leading to the clear. Progress is
 * held in flags rather than one counter. ismoney, iswalet and iswaletin choose which line OnMama,
 * OnBagSt07, OnUpBag and OnOutSide show, and OnOutSide only moves to screen 6 once the money is in
 * the wallet. InputAfter raises clearcnt to 1, and the following back press closes the upscreen
 * and starts StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager07 : GameManager
{
    //### 　ステージシーン変数 ###

    [Header("St07変数")]
    [SerializeField]
    St07Obj st07;
    [SerializeField]
    St07UpObj st07up;
    [SerializeField]
    St07ColObj st07col;
    [SerializeField]
    St07TweenObj st07tween;

    //共通変数
    int clearcnt = 0;
    /// <summary>
    /// ismoney is set on the first OnMama tap and also gates leaving in OnOutSide.
    /// </summary>
    bool ismoney = false;
    bool iswalet = false;
    bool iswaletin = false;
    bool isyaoya = false;
    //### ステージシーン変数終 ###

    //### 　Startコルーチン ###
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);

        yield return new WaitForSeconds(0.01f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ07セリフ", 0);
    }
    //### コルーチン終 ###

    //### 　ステージシーン限定関数 ###
    //Update系
    protected override void StageUpdate()
    {
        base.StageUpdate();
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

        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);
            StartCoroutine(StageClear());
        }
    }

    public void OnMama()
    {
        if (!ismoney)
        {
            ismoney = true;
            ItemGet("item_money_st07", false, true);
            UpscreenShow("item_money_st07", "upscreen", true);
            TextShow("ステージ07セリフ", 2);
        }
        else
        {
            UpscreenShow("item_money_st07", "upscreen", true);
            TextShow("ステージ07セリフ", 5);
        }
    }

    public void OnBagSt07()
    {
        // Once iswalet is set, tapping the bag does nothing.
        if (!iswalet)
        {
            UpscreenShow("Up_Scr05_Bag", "upscreen", true);
            if (!st07up.bagopen.activeSelf)
            {
                TextShow("ステージ07セリフ", 7);
            }
            else
            {
                TextShow("ステージ07セリフ", 9);
            }
        }
    }

    public void OnUpBag()
    {
        // Takes two taps. The first swaps bagclose for bagopen and plays st7_fastener; the second
        // grants the wallet and sets iswalet, after which both bag handlers do nothing.
        if (!iswalet)
        {
            if (!st07up.bagopen.activeSelf)
            {
                AudioController.Play("st7_fastener");
                st07up.bagclose.SetActive(false);
                st07up.bagopen.SetActive(true);
                TextShow("ステージ07セリフ", 9);
            }
            else
            {
                iswalet = true;
                ItemGet("item_walet_st07", false, true);
                UpscreenShow("item_walet_st07", "upscreen", true);
                TextShow("ステージ07セリフ", 11);
            }
        }
    }

    public void OnMoneyInWalet()
    {
        if (item.item_state.Contains("item_money_st07"))
        {
            iswaletin = true;
            ItemUse("item_money_st07");
            UpscreenClose(false);
            UpscreenShow("item_walet_st07", "upscreen", true);
            TextShow("ステージ07セリフ", 13);
        }
    }

    public void OnYaoya()
    {
        if (!isyaoya)
        {
            isyaoya = true;
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ07セリフ", 15);
        }
        else
        {
            UpscreenShow("Up_Scr08_Yaoya_Time", "upscreen", true);
            TextShow("ステージ07セリフ", 22);
        }
    }

    public void InputAfter()
    {
        // clearcnt going from 0 to 1 arms BackBtnAction, so the clear starts on the next back
        // press rather than here.
        clearcnt++;
        UpscreenClose(true);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ07セリフ", 26);
    }

    public void OnBusStop()
    {
        TextShow("ステージ07セリフ", 24);
    }

    public void OnOutSide()
    {
        // Checks run in order: without money the line is 34, with money not yet in the wallet it
        // is 32, otherwise OnScrTapMove(6) moves on.
        if (!ismoney)
        {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ07セリフ", 34);
        }
        else if (!iswaletin)
        {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ07セリフ", 32);               
        }
        else
        {
            OnScrTapMove(6);
        }
    }
    //### 　ここまで ###

    [System.Serializable]
    public class St07Obj
    {
    }

    [System.Serializable]
    public class St07UpObj
    {
        public GameObject itemwalet;
        public GameObject bagopen;
        public GameObject bagclose;
    }

    [System.Serializable]
    public class St07ColObj
    {
    }

    [System.Serializable]
    public class St07TweenObj
    {
    }
}
