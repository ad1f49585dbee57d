/*
 * Runs stage 11 on top of GameManager. The start coroutine shows the opening dialogue, and public
 * handlers pick up the memo, key and wool, open the input screen or the shelves, and show dialogue
 * lines. Picking up the wool raises clearcnt to 1, and the next back-button press closes the upper
 * screen and starts the stage-clear coroutine. istenkey and islock remember the solved shelves, so
 * later taps go straight to the door handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Manager11 : GameManager
{

    [Header("St08変数")]
    [SerializeField] St11Obj st11;
    [System.Serializable]
    public class St11Obj
    {
        public GameObject itemmemo;
        public GameObject itemkey;
        public GameObject itemwool;
    }
    [SerializeField] St11UpObj st11up;
    [System.Serializable]
    public class St11UpObj
    {

    }
    [SerializeField] St11ColObj st11col;
    [System.Serializable]
    public class St11ColObj
    {

    }
    [SerializeField] St11TweenObj st11tween;
    [System.Serializable]
    public class St11TweenObj
    {

    }

    /// <summary>
    /// 0 before the wool, 1 while waiting for the back press, and 2 once StageClear has started.
    /// </summary>
    private int clearcnt = 0;
    bool istenkey;
    bool islock;

    protected override IEnumerator Start()
    {
        //ステージ固有変数初期化処理（例：アイテム持ち越し処理など）
        //↓下記処理必須(イベント初期化シーケンスに移行する場合を除く)



        yield return StartCoroutine(base.Start());
        // Runs only after the base start coroutine has finished, so the tool buttons appear after
        // base setup.
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);

        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ11セリフ", 0, true); //イベント開始時の会話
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

        // Checked after the base handler runs. Raising the count to 2 first keeps later back
        // presses from starting StageClear again.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);

            StartCoroutine(StageClear());

        }
    }

    public void OnItemMemo()
    {
        st11.itemmemo.SetActive(false);
        ItemGet("item_memo_st11", false, true);
        UpscreenShow("item_memo_st11", "upscreen", true);
        TextShow("ステージ11セリフ", 2, true);
    }

    public void OnScr01ShelfSt11()
    {
        // Until InputAfter sets istenkey, a tap opens the input screen; after that it goes to the
        // shelf door.
        if (!istenkey)
        {
            UpscreenShow("Up_Scr01_Input", "upscreen", true);
        }
        else
        {
            OnScr01ShelfDoor();
        }
    }

    public void InputAfter()
    {
        istenkey = true;
        TextShow("共通セリフ", 14, true);
    }

    public void OnItemKey()
    {
        st11.itemkey.SetActive(false);
        ItemGet("item_key_st11", false, true);
        UpscreenShow("item_key_st11", "upscreen", true);
        TextShow("ステージ11セリフ", 4, true);
    }

    public void OnScr00ShelfSt11()
    {
        // The first tap needs the key entry with the "_u" suffix in item_state; it uses the key
        // and sets islock without opening the door. The next tap opens it. Without the key the tap
        // does nothing.
        if (!islock)
        {
            if (item.item_state.Contains("item_key_st11_u"))
            {
                ItemUse("item_key_st11");
                islock = true;
            }
            else
            {
                
            }
        }
        else
        {
            OnScr00ShelfDoor();
        }
    }

    public void OnItemWool()
    {
        st11.itemwool.SetActive(false);

        UpscreenShow("Up_Wool", "upscreen", true);

        TextShow("ステージ11セリフ", 6, true);

        //クリア回数加算
        clearcnt++;

    }

}
