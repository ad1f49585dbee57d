/*
 * Opening stage built on GameManager: after the base Start it shows only the action tool, displays
 * opening text index 0 and starts the music. Back-button presses then step opcnt. The first press
 * moves to Screen_01 and shows text index 5 after 1.5 seconds, and the second loads Stage01
 * through SceneMove. StageUpdate is empty, and the other overrides call their base versions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpeningManager : GameManager
{
    private int opcnt;

    /// <summary>
    /// 起動時処理
    /// </summary>
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(false);
        yield return new WaitForSeconds(0.01f);

        // opcnt becomes 1 only here, so a back press before Start reaches this point runs only the
        // base action.
        opcnt++;
        UpscreenShow("Up_Text", "upscreen");
        TextShow("オープニングセリフ", 0, true);

        AudioController.PlayMusic("bgm_insects");
    }

    /// <summary>
    /// 起動後に毎回実行する処理
    /// </summary>
    protected override void StageUpdate()
    {
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string obj3d_name = string.Empty;
        string obj2d_name = string.Empty;

        if (obj3d != null)
        {
            obj3d_name = obj3d.name;
        }

        if (obj2d != null)
        {
            obj2d_name = obj2d.name;
        }
    }

    /// <summary>
    /// フレーム移動イベント
    /// </summary>
    /// <param name="screen_num"></param>スクリーンナンバー
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    /// <summary>
    /// アクションボタンを実行
    /// </summary>
    /// <param name="text_gimmic"></param>テキスト操作が入っている文字列
    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    /// <summary>
    /// 戻る矢印ボタンを実行
    /// </summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // The base action always runs first; after the second press opcnt is 3, so later presses
        // add nothing.
        if(opcnt==1)
        {
            opcnt++;
            LocationMove("Screen_01");
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(IEventStop());
        }
        else if(opcnt==2)
        {
            opcnt++;
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(SceneMove("Stage01"));
        }
    }

    IEnumerator IEventStop()
    {
        yield return new WaitForSeconds(1.5f);
        UpscreenShow("Up_Text", "upscreen");
        TextShow("オープニングセリフ", 5, true);
    }
}
