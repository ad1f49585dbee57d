using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Manager02 : GameManager {

    [Header("St02変数")]

    [SerializeField]
    St02Obj st02;

    [SerializeField]
    St02UpObj st02up;

    [SerializeField]
    St02ColObj st02col;

    [SerializeField]
    St02TweenObj st02tween;

    int clearcnt;

    #region オブジェクトコンポーネント変数

    [Serializable]
    public class St02Obj {

        public GameObject itempot;
        public GameObject glasswater;
    }

    [Serializable]
    public class St02UpObj {
        public GameObject podopen;
        public GameObject podclose;
    }

    [Serializable]
    public class St02ColObj {

    }

    [Serializable]
    public class St02TweenObj {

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
        TextShow("ステージ02セリフ", 0, true);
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

    public void OnItemPot() {
        st02.itempot.SetActive(false);
        ItemGet("item_pot_st02", false, true);
        UpscreenShow("item_pot_st02", "upscreen", false);
        TextShow("アイテムゲット時St02", 0, true);
    }
    public void OnUpItemPot() {
        AudioController.Play("st2_pod");
        st02up.podclose.SetActive(!st02up.podclose.activeSelf);
        st02up.podopen.SetActive(!st02up.podopen.activeSelf);
    }
    public void OnScr01WaterSt02() {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ02セリフ",4,true);
    }
    public void OnGlass() {
        if (item.item_state.Contains("item_pot_st02_u")) {
            if (st02up.podopen.activeSelf) {
                AudioController.Play("st2_water");
                clearcnt++;
                ItemUse("item_pot_st02");
                st02.glasswater.SetActive(true);
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ02セリフ", 8, true);
            } else {
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("ステージ02セリフ", 6, true);
            }
        } else {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ02セリフ", 2, true);
        }
    }
}
