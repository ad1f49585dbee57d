using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Manager01 : GameManager {

    [Header("St01変数")]

    [SerializeField]
    St01Obj st01;

    [SerializeField]
    St01UpObj st01up;

    [SerializeField]
    St01ColObj st01col;

    [SerializeField]
    St01TweenObj st01tween;

    public GameObject turtorial1;

    public GameObject turtorial2;

    public GameObject turtorial3;

    int clearcnt;
    bool isfirstgenkan;
    bool isfirstkachan;
    bool isturtoriallimit;

    #region オブジェクトコンポーネント変数

    [Serializable]
    public class St01Obj {

        public TweenPosition window;
            
    }

    [Serializable]
    public class St01UpObj {

    }

    [Serializable]
    public class St01ColObj {

    }

    [Serializable]
    public class St01TweenObj {

    }

    #endregion

    protected override IEnumerator Start() {

        yield return StartCoroutine(base.Start());

        // ツール類のみ最初から出しておく
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);

        // アイテムとギミックとフラグの初期化
        yield return new WaitForSeconds(0.01f);
#if UNITY_EDITOR
        Debug.Log("<color=magenta>"+stage_scene+":ステージ開始：アイテムとギミックとフラグの初期化処理</color>");
#endif

        // アド表示
        if (AdManager.Instance != null) {
            AdManager.Instance.BannerHide("上段バナー");
            AdManager.Instance.BannerHide("下段バナー");
            AdManager.Instance.BannerHide("下段バナーUP");
        }

        up_screen.allblocker.SetActive(true);
        turtorial1.SetActive(true);
    }

    protected override void StageUpdate() {
    }
    protected override void Gimmic(Transform obj3d = null , Transform obj2d = null) {
        base.Gimmic(obj3d,obj2d);

        string obj3dname = string.Empty;
        string obj2dname = string.Empty;
        if (obj3d != null)
            obj3dname = obj3d.name;
        if (obj2d != null)
            obj2dname = obj2d.name;
    }

    public override void LocationEvent(int screen_num) {

        base.LocationEvent(screen_num);
        if (!isfirstgenkan && screen_num == 2) {
            isfirstgenkan = true;
            UpscreenShow("Up_Text", "upscreen", true);
            TextShow("ステージ01セリフ",4,true);
        }else if (!isfirstkachan && screen_num == 3) {
            isfirstkachan = true;
            UpscreenShow("Up_Text", "upscreen", true);
            TextShow("ステージ01セリフ",7,true);
        }
        
    }

    public override void TapBtnAction(string text_gimmic = "") {

        base.TapBtnAction(text_gimmic);
    }

    public override void BackBtnAction() {
        base.BackBtnAction();
        // ステージ処理
        if (clearcnt == 1) {
            clearcnt++;
            StartCoroutine(StageClear());
        }
    }

    public void OnTurtorialStart() {
        turtorial1.GetComponent<TweenAlpha>().PlayReverse();
        turtorial2.SetActive(true);
        turtorial2.GetComponent<TweenAlpha>().PlayForward();
        isturtoriallimit = true;
        StartCoroutine(ITurtorialStartAfter());
    }

    IEnumerator ITurtorialStartAfter() {
        yield return new WaitForSeconds(0.6f);
        turtorial1.SetActive(false);
        isturtoriallimit = false;
    }

    public void OnTurtorialNext() {
        if (!isturtoriallimit) {
            isturtoriallimit = true;
            turtorial2.GetComponent<TweenAlpha>().PlayReverse();
            turtorial3.SetActive(true);
            turtorial3.GetComponent<TweenAlpha>().PlayForward();
            StartCoroutine(ITurtorial2());
        }
    }

    IEnumerator ITurtorial2() {
        yield return new WaitForSeconds(0.6f);
        turtorial2.SetActive(false);
        isturtoriallimit = false;
    }

    public void OnTurtorialBack() {
        if (!isturtoriallimit) {
            isturtoriallimit = true;
            turtorial2.SetActive(true);
            turtorial2.GetComponent<TweenAlpha>().PlayForward();
            turtorial3.GetComponent<TweenAlpha>().PlayReverse();
            StartCoroutine(ITurtorial1());
        }
    }

    IEnumerator ITurtorial1() {
        yield return new WaitForSeconds(0.6f);
        turtorial3.SetActive(false);
        isturtoriallimit = false;
    }

    public void OnTurtorialClose() {
        turtorial3.GetComponent<TweenAlpha>().PlayReverse();
        StartCoroutine(ITurtorialEnd());
    }

    IEnumerator ITurtorialEnd() {
        yield return new WaitForSeconds(1f);
        // アド表示
        if (AdManager.Instance != null) {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
            AdManager.Instance.BannerShow("下段バナーUP");
        }
        up_screen.allblocker.SetActive(false);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ01セリフ", 0, true);
    }

    public void OnWindow() {
        AudioController.Play("windowclose");
        ui.tool.move.obj.SetActive(false);
        st01.window.PlayForward();
        UpEventStop(true);
        StartCoroutine(IWindowAfter());
    }

    IEnumerator IWindowAfter() {
        yield return new WaitForSeconds(1);
        UpEventStop(false);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ01セリフ", 11, true);
        clearcnt++;
    }
}
