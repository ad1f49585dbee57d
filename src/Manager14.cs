/*
 * Runs stage 14 on top of GameManager. The three flowers can be picked in any order: flowercnt
 * counts pickups, and the third pickup uses up the two earlier flower items and gives the combined
 * item_flowerrrr_st14 instead of its own. Pairing that item with the ribbon on the upper screen
 * makes the bouquet. Giving the bouquet in OnMamaSt14 raises clearcnt to 1, and the next
 * back-button press closes the upper screen and starts the stage-clear coroutine once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Manager14 : GameManager
{

    [Header("St14変数")]
    [SerializeField] St14Obj st14;
    [System.Serializable]
    public class St14Obj
    {
        public GameObject redflower;
        public GameObject blueflower;
        public GameObject yellowflower;
        public GameObject ribbon;
    }
    [SerializeField] St14UpObj st14up;
    [System.Serializable]
    public class St14UpObj
    {

    }
    [SerializeField] St14ColObj st14col;
    [System.Serializable]
    public class St14ColObj
    {

    }
    [SerializeField] St14TweenObj st14tween;
    [System.Serializable]
    public class St14TweenObj
    {

    }

    /// <summary>
    /// Flower pickups so far; a count of exactly 3 triggers the combine in whichever handler
    /// reaches it.
    /// </summary>
    int flowercnt;
    private int clearcnt = 0;

    protected override IEnumerator Start()
    {
        //ステージ固有変数初期化処理（例：アイテム持ち越し処理など）
        //↓下記処理必須(イベント初期化シーケンスに移行する場合を除く)



        yield return StartCoroutine(base.Start());
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);

        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ14セリフ", 0, true); //イベント開始時の会話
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

        // Only OnMamaSt14 sets the count to 1; raising it to 2 first stops StageClear from
        // starting twice.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);

            StartCoroutine(StageClear());

        }
    }

    public void OnYaoyaSt14()
    {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ14セリフ", 3, true);
    }

    public void OnSakanaSt14()
    {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ14セリフ", 5, true);
    }

    public void OnKusuriSt14()
    {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ14セリフ", 7, true);
    }
     
    public void OnItemRedFlower()
    {
        st14.redflower.SetActive(false);
        flowercnt ++;
        // Example: picking blue then yellow gives counts 1 and 2 and their own items. Red then
        // makes 3, so blue and yellow are used and item_flowerrrr_st14 is given in place of a red
        // flower.
        if(flowercnt == 3)
        {
            ItemUse("item_flowerblue_st14");
            ItemUse("item_floweryellow_st14");
            ItemGet("item_flowerrrr_st14", false, true);
            UpscreenShow("item_flowerrrr_st14", "upscreen", true);
            TextShow("ステージ14セリフ", 11, true);
        }
        else
        {
            ItemGet("item_flowerred_st14", false, true);
            UpscreenShow("item_flowerred_st14", "upscreen", true);
            TextShow("ステージ14セリフ", 9, true);
        }
    }


    public void OnItemBlueFlower()
    {
        st14.blueflower.SetActive(false);
        flowercnt++;
        // Mirrors OnItemRedFlower; on the third pickup it uses the red and yellow items, the two
        // picked before it.
        if (flowercnt == 3)
        {
            ItemUse("item_flowerred_st14");
            ItemUse("item_floweryellow_st14");
            ItemGet("item_flowerrrr_st14", false, true);
            UpscreenShow("item_flowerrrr_st14", "upscreen", true);
            TextShow("ステージ14セリフ", 11, true);
        }
        else
        {
            ItemGet("item_flowerblue_st14", false, true);
            UpscreenShow("item_flowerblue_st14", "upscreen", true);
            TextShow("ステージ14セリフ", 9, true);
        }
    }

    public void OnItemYellowFlower()
    {
        st14.yellowflower.SetActive(false);
        flowercnt++;
        // On the third pickup it uses the red and blue items, so the combined item replaces all
        // three flowers.
        if (flowercnt == 3)
        {
            ItemUse("item_flowerred_st14");
            ItemUse("item_flowerblue_st14");
            ItemGet("item_flowerrrr_st14", false, true);
            UpscreenShow("item_flowerrrr_st14", "upscreen", true);
            TextShow("ステージ14セリフ", 11, true);
        }
        else
        {
            ItemGet("item_floweryellow_st14", false, true);
            UpscreenShow("item_floweryellow_st14", "upscreen", true);
            TextShow("ステージ14セリフ", 9, true);
        }
    }

    public void OnItemRibbon()
    {
        st14.ribbon.SetActive(false);
        ItemGet("item_ribbon_st14", false, true);
        UpscreenShow("item_ribbon_st14", "upscreen", true);
        TextShow("ステージ14セリフ", 13, true);
    }

    public void OnUpRibbonHantaba()
    {
        // Works in either order. With the ribbon on the upper screen it needs the combined flower
        // marked "_u"; with the combined flower shown it needs the ribbon marked "_u". Any other
        // case does nothing.
        if (up_screen.now_up == "item_ribbon_st14" && item.item_state.Contains("item_flowerrrr_st14_u"))
        {
            HanatabaChange();
        }
        else if (up_screen.now_up == "item_flowerrrr_st14" && item.item_state.Contains("item_ribbon_st14_u"))
        {
            HanatabaChange();
        }
    }

    /// <summary>
    /// Uses both parts, gives the bouquet, and closes the current upper screen before showing the
    /// bouquet screen.
    /// </summary>
    void HanatabaChange()
    {
        ItemUse("item_flowerrrr_st14");
        ItemUse("item_ribbon_st14");
        ItemGet("item_bouquet_st14", false, true);
        UpscreenClose(false); 
        UpscreenShow("item_bouquet_st14", "upscreen", true);
        TextShow("ステージ14セリフ", 15, true);
    }

    public void OnMamaSt14()
    {
        // Without the bouquet entry marked "_u", this tap does nothing.
        if(item.item_state.Contains("item_bouquet_st14_u"))
        {
            // Raised before the bouquet is used, so the next back press sees 1 and starts
            // StageClear.
            clearcnt++;
            ItemUse("item_bouquet_st14");
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ14セリフ", 17, true);
        }
        else
        {

        }
    }
}
