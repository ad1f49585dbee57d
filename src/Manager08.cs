/*
 * Runs stage 08: cut the tape on the entrance box with the cutter, open the box, take the medicine
 * box, enter its code and use it to clear. The active state of the tape and boxopen objects serves
 * as the entrance box's progress. Two counters feed BackBtnAction. inputcnt reaches 1 in
 * InputAfter, and the next back press reshows the medicine box. clearcnt reaches 1 once the
 * unlocked box is used, and the next back press hides the move tool and starts StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager08 : GameManager
{
    //### 　ステージシーン変数 ###

    [Header("St08変数")]
    [SerializeField]
    St08Obj st08;
    [SerializeField]
    St08UpObj st08up;
    [SerializeField]
    St08ColObj st08col;
    [SerializeField]
    St08TweenObj st08tween;

    //共通変数
    int clearcnt = 0;
    /// <summary>
    /// inputcnt and clearcnt each act only at the value 1 and are moved to 2 at once, so each
    /// back-press action happens a single time.
    /// </summary>
    int inputcnt = 0;
    bool isinput = false;
    //### ステージシーン変数終 ###

    //### 　Startコルーチン ###
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);

        yield return new WaitForSeconds(0.01f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ08セリフ", 0);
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

        // Both counters are checked on every back press. The clear branch also hides
        // ui.tool.move.obj, which Start turned on.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(StageClear());
        }
        // After InputAfter, the first back press takes inputcnt from 1 to 2 and reopens the
        // medicine box view.
        if (inputcnt == 1)
        {
            inputcnt++;
            UpscreenShow("item_medicinebox_st08", "upscreen", true);
        }
    }

    public void OnItemCutter()
    {
        st08.itemcutter.SetActive(false);
        ItemGet("item_cutter_st08", false, true);
        UpscreenShow("item_cutter_st08", "upscreen", true);
        TextShow("ステージ08セリフ", 6);
    }

    public void OnBoxGenkan()
    {
        UpscreenShow("Up_Scr02_Box", "upscreen", true);
        // With the tape still on the line is 2; otherwise it is 9, whether or not the box is open.
        if (st08up.tape.activeSelf)
        {
            TextShow("ステージ08セリフ", 2);
        }
        else
        {
            TextShow("ステージ08セリフ", 9);
        }
    }

    public void OnUpBox()
    {
        // The box has three states: taped, cut but closed, and open. While it is taped, a tap
        // without item_cutter_st08_u does nothing, and once it is open this handler does nothing.
        if (st08up.tape.activeSelf)
        {
            if (item.item_state.Contains("item_cutter_st08_u"))
            {
                st08up.tape.SetActive(false);
                ItemUse("item_cutter_st08");
                TextShow("ステージ08セリフ", 17);
            }
        }
        else if (!st08up.boxopen.activeSelf)
        {
            st08up.boxopen.SetActive(true);
            TextShow("ステージ08セリフ", 9);
        }
    }

    public void OnItemMedicBox()
    {
        st08up.itemmedic.SetActive(false);
        ItemGet("item_medicinebox_st08", false, true);
        UpscreenShow("item_medicinebox_st08", "upscreen", true);
        TextShow("ステージ08セリフ", 21);
    }

    public void OnItemPicture()
    {
        st08up.itempic.SetActive(false);
        ItemGet("item_picture_st08", false, true);
        UpscreenShow("item_picture_st08", "upscreen", true);
        TextShow("ステージ08セリフ", 11);
    }

    public void OnUpItemMedic()
    {
        // Before the code is entered, a tap opens Up_Medic_Input and closes the text. After
        // InputAfter, a tap consumes the box, shows Up_Medic and sets clearcnt to 1.
        if (!isinput)
        {
            UpscreenShow("Up_Medic_Input", "upscreen", true);
            TextClose();
        }
        else
        {
            clearcnt++;
            ItemUse("item_medicinebox_st08");
            UpscreenClose(true);
            UpscreenShow("Up_Medic", "upscreen", true);
            TextShow("ステージ08セリフ", 13);
        }
    }

    public void InputAfter()
    {
        isinput = true;
        inputcnt++;
        TextShow("共通セリフ", 14);
    }
    //### 　ここまで ###

    [System.Serializable]
    public class St08Obj
    {
        public GameObject itemcutter;
    }

    [System.Serializable]
    public class St08UpObj
    {
        public GameObject tape;
        public GameObject boxopen;
        public GameObject itemmedic;
        public GameObject itempic;
    }

    [System.Serializable]
    public class St08ColObj
    {
    }

    [System.Serializable]
    public class St08TweenObj
    {
    }
}
