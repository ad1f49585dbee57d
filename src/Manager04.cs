using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Manager04 : GameManager {

    [Header("St04変数")]

    [SerializeField]
    St04Obj st04;

    [SerializeField]
    St04UpObj st04up;

    [SerializeField]
    St04ColObj st04col;

    [SerializeField]
    St04TweenObj st04tween;

    int clearcnt;
    bool istenkey;
    bool ismama;

    #region オブジェクトコンポーネント変数

    [Serializable]
    public class St04Obj {

        public GameObject itemremocon;
        public GameObject tvscreen;
    }

    [Serializable]
    public class St04UpObj {
    }

    [Serializable]
    public class St04ColObj {

    }

    [Serializable]
    public class St04TweenObj {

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
        TextShow("ステージ04セリフ", 0, true);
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
        if (clearcnt == 1) {
            clearcnt++;
            StartCoroutine(StageClear());
        }
    }

    public void OnMamaSt04() {
        if (!ismama) {
            ismama = true;
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ04セリフ", 2, true);
        }else {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ04セリフ", 13, true);
        }
    }

    public void OnScr01ShelfSt04() {
        if (!istenkey) {
            UpscreenShow("Up_Scr01_Shelfbtn", "upscreen", true);
        }else {
            OnScr00ShelfDoor();
        }
        
    }

    public void InputAfter() {
        UpEventStop(true);
        StartCoroutine(IInputAfter());
    }

    IEnumerator IInputAfter() {
        yield return new WaitForSeconds(0.8f);
        UpscreenClose(false);
        ui.tool.move.obj.SetActive(false);
        istenkey = true;
        yield return new WaitForSeconds(0.5f);
        OnScr00ShelfDoor();
        UpEventStop(false);
    }

    public void OnItemRemocon() {
        st04.itemremocon.SetActive(false);
        ItemGet("item_controller_st04", false, true);
        UpscreenShow("item_controller_st04", "upscreen", true);
        TextShow("ステージ04セリフ", 15, true);
    }

    public void OnScr00TV() {
        if(item.item_state.Contains("item_controller_st04_u")) {
            clearcnt++;
            ItemUse("item_controller_st04");
            st04.tvscreen.SetActive(true);
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ04セリフ", 11, true);
        }else {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ04セリフ", 19, true);
        }
    }
}
