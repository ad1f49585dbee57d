/*
 * Runs stage 13 on top of GameManager. Tapping the shelf before the code is entered stops
 * upper-screen events and shows the keyboard object and a prompt line. InputAfter or InputMiss
 * then undoes both, and only InputAfter sets isinput, so later taps open the shelf door. Using the
 * tape, once marked "_u", on the damaged wall raises clearcnt to 1, and the next back press starts
 * the stage-clear coroutine once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Manager13 : GameManager
{

    [Header("St13変数")]
    [SerializeField] St13Obj st13;
    [System.Serializable]
    public class St13Obj
    {
        public GameObject itemtape;
        public GameObject tapeuse;
    }
    [SerializeField] St13UpObj st13up;
    [System.Serializable]
    public class St13UpObj
    {

    }
    [SerializeField] St13ColObj st13col;
    [System.Serializable]
    public class St13ColObj
    {

    }
    [SerializeField] St13TweenObj st13tween;
    [System.Serializable]
    public class St13TweenObj
    {

    }

    /// <summary>
    /// Shown while the code is entered, and hidden again by InputAfter or InputMiss.
    /// </summary>
    public GameObject keyboard;
    private int clearcnt = 0;
    bool isinput;

    protected override IEnumerator Start()
    {
        //ステージ固有変数初期化処理（例：アイテム持ち越し処理など）
        //↓下記処理必須(イベント初期化シーケンスに移行する場合を除く)



        yield return StartCoroutine(base.Start());
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);

        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ13セリフ", 0, true); //イベント開始時の会話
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

        // Count 1 comes only from OnWallDamage; raising it to 2 first makes StageClear start once.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);

            StartCoroutine(StageClear());

        }
    }

    public void OnScr05_Memo()
    {
        TextShow("ステージ13セリフ", 4, true);
    }

    public void OnScr01ShelfSt13()
    {
        if (!isinput)
        {
            // Paired with UpEventStop(false) in both InputAfter and InputMiss, so either result
            // restores upper-screen events.
            UpEventStop(true);
            keyboard.SetActive(true);
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("共通セリフ", 12, true);
        }
        else
        {
            OnScr01ShelfDoor();
        }
    }

    public void InputAfter()
    {
        UpEventStop(false);
        keyboard.SetActive(false);
        isinput = true;
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("共通セリフ", 14, true);
    }

    public void InputMiss()
    {
        UpEventStop(false);
        keyboard.SetActive(false);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("共通セリフ", 16, true);
    }

    public void OnItemTape()
    {
        st13.itemtape.SetActive(false);
        ItemGet("item_tape_st13", false, true);
        UpscreenShow("item_tape_st13", "upscreen", true);
        TextShow("ステージ13セリフ", 6, true);
    }

    public void OnWallDamage()
    {
        if(item.item_state.Contains("item_tape_st13_u"))
        {
            // Raised before the tape is used, so the next back press sees 1 and starts StageClear.
            clearcnt++;
            ItemUse("item_tape_st13");
            st13.tapeuse.SetActive(true);
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ13セリフ", 10, true);
        }
        else
        {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ13セリフ", 8, true);
        }
    }

}
