using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Manager03 : GameManager {

    [Header("St03変数")]

    [SerializeField]
    St03Obj st03;

    [SerializeField]
    St03UpObj st03up;

    [SerializeField]
    St03ColObj st03col;

    [SerializeField]
    St03TweenObj st03tween;

    int dustcnt;

    int clearcnt;

    #region オブジェクトコンポーネント変数

    [Serializable]
    public class St03Obj {

        public GameObject dust1;
        public GameObject dust2;
        public GameObject dust3;
        public GameObject itemchair;
    }

    [Serializable]
    public class St03UpObj {
        public GameObject itemcloth;
    }

    [Serializable]
    public class St03ColObj {

    }

    [Serializable]
    public class St03TweenObj {

    }

    #endregion

    protected override IEnumerator Start() {

        yield return StartCoroutine(base.Start());

        // ツール類のみ最初から出しておく
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);


        // アイテムとギミックとフラグの初期化
        yield return new WaitForSeconds(0.01f);
#if UNITY_EDITOR
        Debug.Log("<color=magenta>" + stage_scene + ":ステージ開始：アイテムとギミックとフラグの初期化処理</color>");
#endif

        // ステージ処理
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ03セリフ", 0, true);
    }

    protected override void StageUpdate() {
    }
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
        base.Gimmic(obj3d, obj2d);

        string obj3dname = string.Empty;
        string obj2dname = string.Empty;
        if (obj3d != null)
            obj3dname = obj3d.name;
        if (obj2d != null) {
            obj2dname = obj2d.name;
            Debug.Log(obj2dname);
        }
    }

    public override void LocationEvent(int screen_num) {
        base.LocationEvent(screen_num);
    }

    public override void BackBtnAction() {
        base.BackBtnAction();
        // ステージ処理
        if (clearcnt == 1)
        {
            clearcnt++;
            StartCoroutine(StageClear());
        }
    }

    public void OnItemChair() {
        st03.itemchair.SetActive(false);
        ItemGet("item_chair_st03", false, true);
        UpscreenShow("item_chair_st03", "upscreen", true);
        TextShow("アイテムゲット時St03", 0, true);
    }

    public void OnItemCloth() {
        if (item.item_state.Contains("item_chair_st03_u")) {
            ItemUse("item_chair_st03");
            st03up.itemcloth.SetActive(false);
            ItemGet("item_cloth_st03", false, true);
            UpscreenShow("item_cloth_st03", "upscreen", true);
            TextShow("アイテムゲット時St03", 2, true);
        } else {
            TextShow("ステージ03セリフ", 4, true);
        }
    }

    public void OnDust(int num) {
        if (item.item_state.Contains("item_cloth_st03_u")) {
            switch (num) {
                case 1:
                    st03.dust1.SetActive(false);
                    dustcnt++;
                    if (dustcnt == 3) {
                        ItemUse("item_cloth_st03");
                        DustAfter();
                    }
                    break;
                case 2:
                    st03.dust2.SetActive(false);
                    dustcnt++;
                    if (dustcnt == 3) {
                        ItemUse("item_cloth_st03");
                        DustAfter();
                    }
                    break;
                case 3:
                    st03.dust3.SetActive(false);
                    dustcnt++;
                    if (dustcnt == 3) {
                        ItemUse("item_cloth_st03");
                        DustAfter();
                    }
                    break;
                default:
                    break;
            }
        }else {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ03セリフ", 2, true);
        }
    }

    void DustAfter() {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ03セリフ", 6, true);
        clearcnt++;
    }
}
