/*
 * Runs stage 12 on top of GameManager. It shows the opening dialogue, answers taps with dialogue
 * lines, and keeps the drink behind an input screen until InputAfter sets isinput. OnJoy raises
 * clearcnt to 1, after which the next back-button press closes the upper screen and starts the
 * stage-clear coroutine once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Manager12 : GameManager
{

    [Header("St12変数")]
    [SerializeField] St12Obj st12;
    [System.Serializable]
    public class St12Obj
    {
      
    }
    [SerializeField] St12UpObj st12up;
    [System.Serializable]
    public class St12UpObj
    {

    }
    [SerializeField] St12ColObj st12col;
    [System.Serializable]
    public class St12ColObj
    {

    }
    [SerializeField] St12TweenObj st12tween;
    [System.Serializable]
    public class St12TweenObj
    {

    }

    /// <summary>
    /// 0 until OnJoy, 1 while waiting for the back press, and 2 after StageClear has started.
    /// </summary>
    private int clearcnt = 0;
    bool isinput;
    bool iskusuri;

    protected override IEnumerator Start()
    {
        //ステージ固有変数初期化処理（例：アイテム持ち越し処理など）
        //↓下記処理必須(イベント初期化シーケンスに移行する場合を除く)



        yield return StartCoroutine(base.Start());
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);

        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ12セリフ", 0, true); //イベント開始時の会話
    }

    protected override void StageUpdate()
    {
        //ステージ進行中処理がある場合はここに記述
        //例：タッチしたらテキスト進行　など
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        //ステージ固有ギミック呼び出し。引数で3Dか2DobjのTrnasformを持つ。

        base.Gimmic(obj3d, obj2d); //レイヤー外タグのobjは記読みに行く

        string tag3d = "";
        string tag2d = "";

        if (obj3d != null)
        {
            tag3d = obj3d.name;
        }
        if (obj2d != null)
        {
            tag2d = obj2d.name;
        }
    }

    public override void LocationEvent(int screen_num)
    {
        //ステージ固有背景遷移イベント記入場所

        base.LocationEvent(screen_num);
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        //ステージ固有テキスト進行時の挙動
        base.TapBtnAction(text_gimmic);
    }

    public override void BackBtnAction()
    {
        //ステージ固有戻るボタン処理

        base.BackBtnAction();

        // Only a back press that sees exactly 1 starts the clear; incrementing first stops a
        // second press from repeating it.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);

            StartCoroutine(StageClear());

        }
    }

    public void OnKusuriGirl()
    {
        if(!iskusuri)
        {
            iskusuri = true;
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ12セリフ", 3, true);
        }
        else
        {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ12セリフ", 7, true);
        }
    }

    public void OnKusuriDrink()
    {
        // Before InputAfter has set isinput, the tap opens the input screen; after it, the tap
        // goes to OnScr08Drink.
        if(!isinput)
        {
            UpscreenShow("Up_Scr08_Drink_Input", "upscreen", true);
        }
        else
        {
            OnScr08Drink();
        }
    }

    public void OnKeroKnit()
    {
        TextShow("ステージ12セリフ", 9, true);
    }

    public void InputAfter()
    {
        isinput = true;
        TextShow("共通セリフ", 14, true);
    }

    public void OnJoy()
    {
        // Every call raises clearcnt, and BackBtnAction triggers the clear only when the count is
        // exactly 1.
        UpscreenShow("Up_Joy", "upscreen", true);
        TextShow("ステージ12セリフ", 11, true);

        //クリア回数加算
        clearcnt++;
    }

}
