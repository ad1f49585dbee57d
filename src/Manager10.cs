/*
 * Runs a stage where green, red and yellow blocks are collected from the scene and then placed in
 * an up view. Each OnXBlock hides the scene block, grants its item and shows its close-up.
 * OnUpBlock uses the selected block item, reveals the matching up-view block and, at the third
 * placement, hides boxcol. Each MoveAfter handler sets its colour flag and disables that block's
 * collider. When all three flags are set, clearcnt becomes 1, so the next BackBtnAction closes the
 * up screen and runs StageClear once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager10 : GameManager
{
    [System.Serializable]
    public class St10Obj
    {
        public GameObject greenblock;
        public GameObject yellowblock;
        public GameObject redblock;
    }
    [System.Serializable]
    public class St10UpObj
    {
        public GameObject greenblock;
        public GameObject yellowblock;
        public GameObject redblock;
    }
    [System.Serializable]
    public class St10ColObj
    {
        public GameObject boxcol;
    }
    [System.Serializable]
    public class St10TweenObj
    {
    }
    [Header("St08変数")]
    [SerializeField]
    St10Obj st10;
    [SerializeField]
    St10UpObj st10up;
    [SerializeField]
    St10ColObj st10col;
    [SerializeField]
    St10TweenObj st10tween;
    /// <summary>
    /// Counts blocks placed in the up view; at 3, boxcol is deactivated.
    /// </summary>
    int blockcnt;
    int clearcnt;
    /// <summary>
    /// Set by the MoveAfter handlers; clearing needs all three, in any order.
    /// </summary>
    bool isred, isgreen, isyellow;

    // Use this for initialization
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        //ステージ固有初期化処理
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ10セリフ", 0);
    }

    //stage固有のアップデート
    protected override void StageUpdate()
    {

    }

    //ギミック時のイベントを各ステージで記述
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        //ギミックタップ判定
        string gimmic_name = string.Empty;
        string gimmic_name2 = string.Empty;


        if (obj3d != null)
        {
            gimmic_name = obj3d.name;
        }
        if (obj2d != null)
        {
            gimmic_name2 = obj2d.name;
        }
    }

    //ロケーション時のイベントを各ステージで記述
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    //タップボタンイベントを各ステージで記述
    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    //バックボタン時のイベントを各ステージで記述
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // Incrementing clearcnt to 2 stops later back presses from starting StageClear again.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);
            StartCoroutine(StageClear());
        }
    }

    public void OnGreenBlock()
    {
        st10.greenblock.SetActive(false);
        ItemGet("item_blockgreen_st10", false, true);
        UpscreenShow("item_blockgreen_st10", "upscreen", true);
        TextShow("ステージ10セリフ", 2);
    }
    public void OnRedBlock()
    {
        st10.redblock.SetActive(false);
        ItemGet("item_blockred_st10", false, true);
        UpscreenShow("item_blockred_st10", "upscreen", true);
        TextShow("ステージ10セリフ", 2);
    }
    public void OnYellowBlock()
    {
        st10.yellowblock.SetActive(false);
        ItemGet("item_blockyellow_st10", false, true);
        UpscreenShow("item_blockyellow_st10", "upscreen", true);
        TextShow("ステージ10セリフ", 2);
    }
    public void OnBlockSt10()
    {
        TextShow("ステージ10セリフ", 4);
    }
    /// <summary>
    /// Checks green, then red, then yellow item states; if none is present, nothing is placed or
    /// counted.
    /// </summary>
    public void OnUpBlock()
    {
        if (item.item_state.Contains("item_blockgreen_st10_u"))
        {
            blockcnt++;
            // For example, after green and red the count is 2, and placing yellow makes it 3 and
            // hides boxcol.
            if (blockcnt == 3)
            {
                st10col.boxcol.SetActive(false);
            }
            ItemUse("item_blockgreen_st10");
            st10up.greenblock.SetActive(true);
        }
        else if (item.item_state.Contains("item_blockred_st10_u"))
        {
            blockcnt++;
            if (blockcnt == 3)
            {
                st10col.boxcol.SetActive(false);
            }
            ItemUse("item_blockred_st10");
            st10up.redblock.SetActive(true);
        }
        else if (item.item_state.Contains("item_blockyellow_st10_u"))
        {
            blockcnt++;
            if (blockcnt == 3)
            {
                st10col.boxcol.SetActive(false);
            }
            ItemUse("item_blockyellow_st10");
            st10up.yellowblock.SetActive(true);
        }
    }
    /// <summary>
    /// Disabling the collider keeps this block from receiving further collider hits after its move.
    /// </summary>
    public void RedBlockMoveAfter()
    {
        isred = true;
        st10up.redblock.GetComponent<Collider>().enabled = false;
        // Only the handler that completes the set of three flags raises clearcnt to 1 and shows
        // the clear line.
        if (isyellow && isgreen)
        {
            clearcnt++;
            TextShow("ステージ10セリフ", 6);
        }
    }
    public void YellowMoveAfter()
    {
        isyellow = true;
        st10up.yellowblock.GetComponent<Collider>().enabled = false;
        if (isred && isgreen)
        {
            clearcnt++;
            TextShow("ステージ10セリフ", 6);
        }
    }
    public void GreenMoveAfter()
    {
        isgreen = true;
        st10up.greenblock.GetComponent<Collider>().enabled = false;
        // Same completion check as the red and yellow handlers, seen from the green side.
        if (isyellow && isred)
        {
            clearcnt++;
            TextShow("ステージ10セリフ", 6);
        }
    }
}
