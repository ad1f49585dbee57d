/*
 * Runs stage 15 on top of GameManager, and gives the photo item before the base start coroutine
 * runs. The first OnYaoyaSt15 tap sets yaoyacnt to 1, and the next back press gives the pick. The
 * pick sets ishokori on the shelf, the key then sets iskeylock, and later taps open the shelf
 * door. The back of the photo frame opens after three pins are removed, and placing the photo
 * raises clearcnt to 1, so the next back press starts the stage-clear coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Manager15 : GameManager
{

    [Header("St15変数")]
    [SerializeField] St15Obj st15;
    [System.Serializable]
    public class St15Obj
    {
        public GameObject itemkey;
        public GameObject itemframe;
        public GameObject appleobj;
    }
    [SerializeField] St15UpObj st15up;
    [System.Serializable]
    public class St15UpObj
    {
        public GameObject framepin01;
        public GameObject framepin02;
        public GameObject framepin03;
        public GameObject pinopen01;
        public GameObject pinopen02;
        public GameObject pinopen03;
        public GameObject frameback;
        public GameObject frameopen;
    }
    [SerializeField] St15ColObj st15col;
    [System.Serializable]
    public class St15ColObj
    {

    }
    [SerializeField] St15TweenObj st15tween;
    [System.Serializable]
    public class St15TweenObj
    {

    }

    /// <summary>
    /// 0 before the first OnYaoyaSt15 tap, 1 until the next back press, and 2 once the pick has
    /// been given.
    /// </summary>
    int yaoyacnt;
    private int clearcnt = 0;
    bool iskeylock;
    bool ishokori;
    bool isyaoya;

    protected override IEnumerator Start()
    {
        //ステージ固有変数初期化処理（例：アイテム持ち越し処理など）
        //↓下記処理必須(イベント初期化シーケンスに移行する場合を除く)
        ItemGet("item_photo_st15", false, false);

        yield return StartCoroutine(base.Start());
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);

        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ15セリフ", 0, true); //イベント開始時の会話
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

        // Both checks run on the same back press, independently of each other. Raising yaoyacnt to
        // 2 means the pick is given only once.
        if(yaoyacnt == 1)
        {
            yaoyacnt++;
            ItemGet("item_pick_st15", false, true);
            UpscreenClose(false);
            UpscreenShow("item_pick_st15", "upscreen", true);
            TextShow("ステージ15セリフ", 18, true);
        }

        // Set to 1 only by placing the photo in OnUpFrameBack; raising it to 2 first makes
        // StageClear start once.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);

            StartCoroutine(StageClear());
        }
    }

    public void OnMamaSt15()
    {
        UpscreenShow("Up_Text", "upscreen", false);
        // Unity's integer Random.Range excludes its upper bound, so rnd is 1, 2 or 3 and one of
        // the three lines is always shown.
        int rnd = Random.Range(1, 4);
        if(rnd == 1)
        {
            TextShow("ステージ15セリフ", 2, true);
        }
        else if (rnd == 2)
        {
            TextShow("ステージ15セリフ", 6, true);
        }
        else if (rnd == 3)
        {
            TextShow("ステージ15セリフ", 8, true);
        }
    }

    public void OnItemkey()
    {       
        st15.itemkey.SetActive(false);
        ItemGet("item_key_st11", false, true);
        UpscreenShow("item_key_st11", "upscreen", true);
        TextShow("ステージ15セリフ", 10, true);
    }

    public void OnYaoyaSt15()
    {
        if(!isyaoya)
        {
            yaoyacnt++;
            isyaoya = true;
            UpscreenShow("Up_Apple", "upscreen", true);
            TextShow("ステージ15セリフ", 14, true);
        }
        else
        {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ15セリフ", 20, true);
        }
    }

    public void OnScr01ShelfSt15()
    {
        if (!iskeylock)
        {
            if(!ishokori)
            {
                if(item.item_state.Contains("item_pick_st15_u"))
                {
                    ItemUse("item_pick_st15");
                    ishokori = true;
                    UpscreenShow("Up_Text", "upscreen", false);
                    TextShow("ステージ15セリフ", 22, true);
                }
                else
                {
                    UpscreenShow("Up_Text", "upscreen", false);
                    TextShow("ステージ15セリフ", 12, true);
                }
            }
            else if (item.item_state.Contains("item_key_st11_u"))
            {
                ItemUse("item_key_st11");
                iskeylock = true;
            }
            else
            {
                
            }
        }
        else
        {
            OnScr01ShelfDoor();
        }
    }

    public void OnItemFrame()
    {
        st15.itemframe.SetActive(false);
        ItemGet("item_photoframe_st15", false, true);
        UpscreenShow("item_photoframe_st15", "upscreen", true);
        TextShow("ステージ15セリフ", 24, true);
    }

    public void OnUpItemFrame()
    {
        UpscreenShow("item_photoframe_Back", "upscreen",true);
    }

    public void OnUpFrameBack(int num)
    {
        // Cases 0 to 2 each swap one pin for its open object; case 3 is a tap on the frame itself.
        switch(num)
        {
            case 0:
                st15up.framepin01.SetActive(false);
                st15up.pinopen01.SetActive(true);
                break;
            case 1:
                st15up.framepin02.SetActive(false);
                st15up.pinopen02.SetActive(true);
                break;
            case 2:
                st15up.framepin03.SetActive(false);
                st15up.pinopen03.SetActive(true);
                break;
            case 3:
                if (st15up.pinopen01.activeSelf && st15up.pinopen02.activeSelf && st15up.pinopen03.activeSelf)
                {
                    if(!st15up.frameopen.activeSelf)
                    {
                        st15up.frameback.SetActive(false);
                        st15up.frameopen.SetActive(true);
                    }
                    else if(item.item_state.Contains("item_photo_st15_u"))
                    {
                        // Raised to 1 here, so the next back press starts StageClear.
                        clearcnt ++;
                        ItemUse("item_photo_st15");
                        UpscreenClose(true);
                        UpscreenShow("Up_Frame_Picin", "upscreen", true);
                        TextShow("ステージ15セリフ", 26, true);
                    }
                }
                else
                {
                    TextShow("ステージ15セリフ", 28, true);
                }
                break;
        }
    }
}
