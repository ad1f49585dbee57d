/*
 * Runs stage 06, where the fish box carried over from stage 05 is cut free and unlocked to reach
 * the clear. Start grants item_fishbox_st05 before base.Start runs. With the scissors picked up
 * and item_scissors_st06_u present, tapping the roped box consumes both and gives
 * item_fishbox_st06. After the rope is gone, taps open a code input screen until InputAfter sets
 * isinput. A further tap yields the fish and sets clearcnt to 1, and the next back press starts
 * StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager06 : GameManager
{
    //### 　ステージシーン変数 ###

    [Header("St06変数")]
    [SerializeField]
    St06Obj st06;
    [SerializeField]
    St06UpObj st06up;
    [SerializeField]
    St06ColObj st06col;
    [SerializeField]
    St06TweenObj st06tween;

    //共通変数
    int clearcnt = 0;
    bool isinput = false;
    //### ステージシーン変数終 ###

    //### 　Startコルーチン ###
    protected override IEnumerator Start()
    {
        // Granted before base.Start, so the box is already in the inventory while the base setup
        // runs.
        ItemGet("item_fishbox_st05", false, false);

        yield return StartCoroutine(base.Start());

        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);

        yield return new WaitForSeconds(0.01f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ06セリフ", 0);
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

        // Only the exact value 1 starts the clear. Moving the counter to 2 keeps later back
        // presses from starting StageClear again.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(false);
            StartCoroutine(StageClear());
        }
    }

    public void OnItemScissors()
    {
        st06.itemscissors.SetActive(false);
        ItemGet("item_scissors_st06", false, true);
        UpscreenShow("item_scissors_st06", "upscreen", true);
        TextShow("ステージ06セリフ", 2);
    }

    public void OnUpItemFishbox()
    {
        // The rope object's active state holds the box's progress: while it is active only cutting
        // is possible, and it is hidden only by the cut below.
        if (st06up.fishboxrope.activeSelf)
        {
            if (item.item_state.Contains("item_scissors_st06_u"))
            {
                AudioController.Play("st6_scissors");
                ItemUse("item_fishbox_st05");
                ItemUse("item_scissors_st06");
                ItemGet("item_fishbox_st06", false, false);
                UpscreenClose(false);
                UpscreenShow("item_fishbox_st06", "upscreen", false);
                st06up.fishboxrope.SetActive(false);
                TextShow("ステージ06セリフ", 4);
            }
            else
            {
                TextShow("ステージ06セリフ", 0);
            }
        }
        else if (!isinput)
        {
            UpscreenShow("Up_FishBoxInput", "upscreen", true);
        }
        else
        {
            // Consumes the st06 box and shows the fish. clearcnt goes from 0 to 1, so the next
            // back press clears the stage.
            ItemUse("item_fishbox_st06");
            UpscreenClose(false);
            UpscreenShow("item_fish", "upscreen", true);
            TextShow("ステージ06セリフ", 6);
            clearcnt++;
        }
    }

    public void InputAfter()
    {
        // isinput makes the next box tap hand out the fish. UpscreenBack leaves the input screen,
        // and the open-box object is hidden.
        isinput = true;
        UpscreenBack();
        st06up.fishboxopen.SetActive(false);
    }
    //### 　ここまで ###

    [System.Serializable]
    public class St06Obj
    {
        public GameObject itemscissors;
    }

    [System.Serializable]
    public class St06UpObj
    {
        public GameObject fishboxrope;
        public GameObject fishboxopen;
    }

    [System.Serializable]
    public class St06ColObj
    {
    }

    [System.Serializable]
    public class St06TweenObj
    {
    }
}
