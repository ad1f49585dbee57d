/*
 * Drives a scene's play flow: Awake reads the stage number from the active scene name and
 * initialises the managers, then public methods called by other scripts open and close the zoomed
 * up screen, run text events line by line, handle item pickup and selection, show menus, hints and
 * logs, and run fades, stage clear and scene changes. Most methods switch the same shared pieces
 * together: the blockers on screen and up_screen, the tool bar's button mode and action, and the
 * ad banners. The static stage_num, -1 outside stage scenes, gates the banner swaps and fade setup
 * that only stage scenes get. text_pointer and ui.text.now_event carry the current line of a text
 * event between TextShow, TextChange, TextRun and TextClose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameEngine : MonoBehaviour
{
    [Header("共通")]
    // メインカメラ
    public GameObject main_camera;
    // UIカメラ
    public GameObject ui_camera;
    //UIマネージャー参照
    public UIManager ui;
    //ボタンマネージャー参照
    public BtnManager btn;
    //スクリーンマネージャー参照
    public ScreenManager screen;
    //アップスクリーンマネージャー参照
    public UpscreenManager up_screen;
    //アイテムマネージャー参照
    public ItemManager item;
    //クリアマネージャー参照
    public ClearManager clear;
    //ステージテキスト用
    public List<TextEvent> stage_text;
    //ステージ数取得
    public static int stage_num { get; private set; }
    //テキストポインター
    public int text_pointer { get; set; }
    //アップスクリーンでの広告制限
    public bool ads_limiter { get; set; }

    /// <summary>
    /// Runs once per scene load and rewrites the static stage_num each time, so its value always
    /// belongs to the scene that loaded last.
    /// </summary>
    public virtual void Awake()
    {
        //シーン名Stage番号ならそのステージ数を取得
        if (SceneManager.GetActiveScene().name.Contains("Stage"))
        {
            // The number is whatever follows the first five characters, the length of "Stage", so
            // a scene named "Stage07" gives "07" and stage_num 7. The managers are initialised
            // only in stage scenes, and screen and up screen before items and names.
            stage_num = int.Parse(SceneManager.GetActiveScene().name.Substring(5));
            ui.InitUI();
            screen.InitScreen();
            up_screen.InitUpscreen();
            item.InitItem();
            ui.chara.InitName(stage_num);
        }
        else//それ以外はマイナス値になる
        {
            // -1 is the marker that the fade, banner and scene-move methods test to tell a
            // non-stage scene apart.
            stage_num = -1;
        }
    }

    //アップスクリーンを表示させる
    public void UpscreenShow(string upscreen_name, string situation = "upscreen", bool issound = true)
    {
        // issound lets a caller open an up screen without the "up" sound.
        if (issound)
        {
            //SE再生
            AudioController.Play("up");
        }
        screen.blocker.SetActive(true);
        up_screen.Show(upscreen_name);
        // Any up screen whose name contains "item_" is treated as an item view, whatever situation
        // the caller passed.
        if (upscreen_name.Contains("item_") is true)// << 変化させたら毎回要確認する事
        {
            UpscreenSituation("item");
        }
        else
        {
            UpscreenSituation(situation);
        }
        // The tool bar switches to action mode with "back" as its action, so the next press steps
        // back through up screens rather than moving.
        ui.tool.ChangeBtnMode("action");
        //クローズ状態にしておく
        ui.tool.ChangeBtnAction("back");
        // Runs on its own; the limiter object is shown for 0.05 seconds right after the up screen
        // appears.
        StartCoroutine(UpscreenLimiter());
        //ステージ画面のみ
        if (stage_num != -1 && !ads_limiter)
        {
            // When ads_limiter is set the banners are left alone, and UpscreenClose checks the
            // same flag so a swap is never undone without having been made.
            AdManager.Instance.BannerHide("下段バナー");
            AdManager.Instance.BannerShow("下段バナーUP");
        }
    }

    //アップスクリーンを切り替える
    public void UpscreenChange(string upscreen_name)
    {
        // An empty now_up means no up screen is open, so the full show path runs with its sound,
        // blocker, buttons and banner swap; otherwise only the displayed screen changes.
        if (up_screen.now_up == string.Empty)
        {
            UpscreenShow(upscreen_name);
        }
        else
        {
            up_screen.Change(upscreen_name);
        }
    }

    //アップスクリーンを一つ前に戻す
    public void UpscreenBack()
    {
        // With no previous up screen to return to, stepping back closes the up screen entirely.
        if (up_screen.prev_up == string.Empty)
        {
            UpscreenClose();
        }
        else
        {
            up_screen.Back();
        }
    }

    //アップスクリーンを非表示にする
    public void UpscreenClose(bool all = false)
    {
        // While a text frame is open a plain call only closes the text and leaves the up screen
        // showing, so a second call is needed to close the screen itself.
        if (ui.tool.bottom.text_frame.activeSelf)
        {
            TextClose();
        }
        else
        {
            if (AudioController.IsPlaying("river"))
            {
                AudioController.Stop("river", 0.2f);//SE停止
            }
            // These steps undo UpscreenShow: blocker off, every button action back and the tool
            // bar in move mode again.
            screen.blocker.SetActive(false);
            up_screen.Close();
            ui.tool.ChangeBtnAction("all");
            ui.tool.ChangeBtnMode("move");
            //ステージ画面のみ
            if (stage_num != -1 && ads_limiter == false)
            {
                AdManager.Instance.BannerHide("下段バナーUP");
                AdManager.Instance.BannerShow("下段バナー");
            }
        }

        // With all set, the text and the up screen both close in one call, even when the first
        // branch only closed the text.
        if (all)
        {
            TextClose();
            if (AudioController.IsPlaying("river"))
            {
                AudioController.Stop("river", 0.2f);//SE停止
            }
            screen.blocker.SetActive(false);
            up_screen.Close();
            ui.tool.ChangeBtnAction("all");
            ui.tool.ChangeBtnMode("move");
            //ステージ画面のみ
            if (stage_num != -1 && ads_limiter == false)
            {
                AdManager.Instance.BannerHide("下段バナーUP");
                AdManager.Instance.BannerShow("下段バナー");
            }
        }
    }

    //テキストイベントを実行させる
    public void TextShow(string text_name, int text_num = -1, bool btnact = true)
    {
        // A text_num of -1, the default, starts the event from its first line; any other value
        // starts from that index.
        if (text_num == -1)
        {
            text_pointer = 0;
        }
        else
        {
            text_pointer = text_num;
        }

        // Raising item_limiter here and lowering it in TextClose or at the end of TextRun keeps
        // the flag up for as long as text is on screen.
        btn.item_limiter = true;
        ui.tool.bottom.text_frame.SetActive(true);
        ui.tool.ChangeBtnAction("tap");
        // The action button stays hidden until TextRun finishes scrolling a line, when it is shown
        // again if btnact is set.
        ui.tool.action.obj.SetActive(false);
        up_screen.blocker.SetActive(true);

        // Only the first event whose event_name matches runs; if none matches, the frame is still
        // shown and item_limiter stays raised.
        for (int a = 0; a < stage_text.Count; a++)
        {
            if (stage_text[a].event_name == text_name)
            {
                StartCoroutine(TextRun(stage_text[a], text_pointer, "scroll", btnact));
                break;
            }
        }
    }

    //選んだテキストにチェンジ
    public void TextChange()
    {
        // Called on each tap during text: a finished line moves text_pointer to the next line and
        // scrolls it, while an unfinished one is shown in full at once without moving the pointer.
        TextEvent now_event = ui.text.now_event;
        if (ui.text.text_completed)
        {
            text_pointer++;
            ui.tool.action.obj.SetActive(false);
            StartCoroutine(TextRun(now_event, text_pointer, "scroll", true));
        }
        else if (ui.text.text_completed == false)
        {
            StartCoroutine(TextRun(now_event, text_pointer, "skip", true));
        }
    }

    //テキストを非表示にする
    public void TextClose()
    {
        // Clearing now_event and the pointer means the next TextShow starts fresh.
        text_pointer = 0;
        btn.item_limiter = false;
        ui.tool.bottom.text_frame.SetActive(false);
        ui.text.now_event = null;
    }

    //アイテム入手
    public void ItemGet(string item_name, bool use = false, bool issound = true)
    {
        // use is passed on to ItemEnable unchanged.
        if (issound)
        {
            //アイテム入手SE
            AudioController.Play("itemget");
        }
        item.ItemEnable(item_name, use);
    }

    //アイテム選択
    public void ItemSelect(int item_num)
    {
        //ステートをクローズ状態にしておく
        item.ChangeItemState(item_num, string.Empty);
        //SE
        AudioController.Play("itemuseon");
        //スプライトが_upのみで動作するようになっている
        if (item.item_state.Contains("_up"))
        {
            // The up screen to open is named after the atlas sprite of the selected slot.
            string up_name = item.item_sprite[item_num].GetAtlasSprite().name;
            // If an item up screen is already open it is closed first, so the new item's screen
            // replaces it and the opening steps run once more.
            if (up_screen.now_up.Contains("item") || up_screen.now_up.Contains("Item"))
            {
                UpscreenClose();
                UpscreenShow(up_name);
            }
            else
            {
                UpscreenShow(up_name);
            }

            //テキスト
            UILabel label = ui.text.text_labels;
            //リスト読み込み
            ItemDataList data_list = item.item_setting.data;
            // The first data entry whose sprite_name matches the slot's box_state supplies the
            // caption; with no match text_name stays empty and the frame is hidden.
            string text_name = string.Empty;
            for (int a = 0; a < data_list.Count; a++)
            {
                if (data_list[a].sprite_name == item.box_state[item_num])
                {
                    text_name = data_list[a].text;
                    break;
                }
            }
            label.text = text_name;
            if (text_name != string.Empty)
            {
                ui.tool.bottom.text_frame.SetActive(true);
                //横矢印で閉じれるようにする
                ui.tool.ChangeBtnAction("back");
            }
            else
            {
                ui.tool.bottom.text_frame.SetActive(false);
            }
        }
    }

    //アイテム使用
    public void ItemUse(string item_name)
    {
        item.ItemDisable(item_name);
    }

    //メニュー表示
    public void MenuShow()
    {   
        //ステージ画面のみ
        if (DeviceInfo.IsTablet is false)
        {
            AdManager.Instance.BannerHide("上段バナー");
        }
        AdManager.Instance.BannerHide("下段バナー");
        AdManager.Instance.BannerHide("下段バナーUP");
        AdManager.Instance.RectangleShow("レクタングル");
        screen.blocker.SetActive(true);
        // Both blockers go up so neither the main screen nor an open up screen takes input behind
        // the menu.
        up_screen.blocker.SetActive(true);
        ui.menu.MenuChange(true);
    }

    //メニュー非表示
    public void MenuClose()
    {
        //ステージ画面のみ
        if (DeviceInfo.IsTablet is false)
        {
            AdManager.Instance.BannerShow("上段バナー");
        }
        AdManager.Instance.BannerShow("下段バナー");
        AdManager.Instance.RectangleHide("レクタングル");
        // The main blocker is lowered only when no up screen is open, since an open up screen
        // keeps it raised from UpscreenShow.
        if (up_screen.now_up == string.Empty)
        {
            screen.blocker.SetActive(false);
        }
        up_screen.blocker.SetActive(false);
        ui.menu.MenuChange(false);
    }

    //編集中用
    public IEnumerator ShowJoint()
    {
        // Waits for the clear panel to hide before input is released and the joint panel appears.
        yield return StartCoroutine(ui.clear.IClearHide(stage_num));
        btn.system_limiter = false;
        ui.joint.obj.SetActive(true);
        //ステージ画面のみ
        AdManager.Instance.RectangleShow("レクタングル");
    }

    //ヒント表示
    public void HintMenuShow()
    {
        //ステージ画面のみ
        if (DeviceInfo.IsTablet is false)
        {
            AdManager.Instance.BannerHide("上段バナー");
        }
        AdManager.Instance.BannerHide("下段バナー");
        AdManager.Instance.BannerHide("下段バナーUP");
        AdManager.Instance.RectangleHide("レクタングル");
        AdManager.Instance.RectangleShow("上段レクタングル");
        // Raises the up screen's blocker as well when one is open, so input behind the hint panel
        // is held on both layers.
        if (up_screen.isUp)
        {
            screen.blocker.SetActive(true);
            up_screen.blocker.SetActive(true);
        }
        else
        {
            screen.blocker.SetActive(true);
        }
        ui.hint.obj.SetActive(true);
    }

    //ヒント非表示
    public void HintMenuClose()
    {
        if (DeviceInfo.IsTablet is false)
        {
        }
        AdManager.Instance.RectangleHide("上段レクタングル");
        AdManager.Instance.RectangleShow("レクタングル");
        // Either way the up screen blocker is lowered; the main blocker is left up while an up
        // screen is open because that screen still needs it.
        if (up_screen.isUp)
        {
            up_screen.blocker.SetActive(false);
        }
        else
        {
            up_screen.blocker.SetActive(false);
            screen.blocker.SetActive(false);
        }
        ui.hint.obj.SetActive(false);
    }

    //ログ表示
    public void BackLogShow()
    {
        //ステージ画面のみ
        if (DeviceInfo.IsTablet is false)
        {
            AdManager.Instance.BannerHide("上段バナー");
        }
        AdManager.Instance.BannerHide("下段バナー");
        AdManager.Instance.BannerHide("下段バナーUP");
        ui.log.BackLogActive(true);
    }

    //ログ非表示
    public void BackLogClose()
    {
        //ステージ画面のみ
        if (DeviceInfo.IsTablet is false)
        {
            AdManager.Instance.BannerShow("上段バナー");
        }
        AdManager.Instance.BannerShow("下段バナー");
        ui.log.BackLogActive(false);
    }

    //メインフェードイン
    public IEnumerator MainFadeIn(float time)
    {
        // Outside stage scenes the fade object is not activated here, so it has to be active
        // already. Both branches wait one second before fading, so the whole call takes 1 + time
        // seconds.
        if (stage_num != -1)
        {
            ui.fade.gameObject.SetActive(true);
            ui.fade.col2d.enabled = true;
            yield return new WaitForSeconds(1.0f);
            ui.fade.i_fade.start_color = Color.black;
            ui.fade.i_fade.end_color = new Color(0, 0, 0, 0);
            yield return StartCoroutine(ui.fade.FadeIn(time));
        }
        else
        {
            ui.fade.col2d.enabled = true;
            yield return new WaitForSeconds(1.0f);
            ui.fade.i_fade.start_color = Color.black;
            ui.fade.i_fade.end_color = new Color(0, 0, 0, 0);
            yield return StartCoroutine(ui.fade.FadeIn(time));
        }
    }

    //メインフェードアウト
    public IEnumerator MainFadeOut(float time)
    {
        // Uses the same FadeIn routine as MainFadeIn with the colours swapped, going from
        // transparent to black.
        if (stage_num != -1)
        {
            ui.fade.gameObject.SetActive(true);
            ui.fade.col2d.enabled = true;
            yield return new WaitForSeconds(1.0f);
            ui.fade.i_fade.start_color = new Color(0, 0, 0, 0);
            ui.fade.i_fade.end_color = Color.black;
            yield return StartCoroutine(ui.fade.FadeIn(time));
        }
        else
        {
            ui.fade.col2d.enabled = true;
            yield return new WaitForSeconds(1.0f);
            ui.fade.i_fade.start_color = new Color(0, 0, 0, 0);
            ui.fade.i_fade.end_color = Color.black;
            yield return StartCoroutine(ui.fade.FadeIn(time));
        }
    }

    //メインフェードリセット
    public void MainFadeReset()
    {
        ui.fade.FadeReset();
    }

    //ステージのクリア
    public IEnumerator StageClear()
    {
        //フェード取り出し
        ImageFade top_fade = ui.tool.top.obj.GetComponent<ImageFade>();
        ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
        //ブロッカー表示
        ScreenActive(false);
        //移動行動消す
        ui.tool.move.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);
        //広告表示隠す
        if (DeviceInfo.IsTablet is false)
        {
            AdManager.Instance.BannerHide("上段バナー");
        }
        AdManager.Instance.BannerHide("下段バナー");
        AdManager.Instance.BannerHide("下段バナーUP");
        //BGM切る
        AudioController.StopMusic(1.0f);
        yield return new WaitForSeconds(1.0f);
        //フェードと演出入れとく
        StartCoroutine(top_fade.FadeReverse(0.5f));
        StartCoroutine(bottom_fade.FadeReverse(0.5f));
        yield return new WaitForSeconds(0.5f);
        // The server send runs on its own and is not waited for; StageSave and the clear display
        // go ahead at once.
        StartCoroutine(clear.ServerSend());
        clear.StageSave();
        //クリア呼び出し
        yield return StartCoroutine(ui.clear.ClearShow(stage_num));
    }

    //シーン移動
    public IEnumerator SceneMove(string scene_name)
    {
        // The calls without a name hide every banner and rectangle before the fade.
        AudioController.StopMusic(2.00f);
        AdManager.Instance.BannerHide();
        AdManager.Instance.RectangleHide();

        // Stage scenes fade out over one second, others over two, each after MainFadeOut's
        // one-second wait.
        if (stage_num != -1)
        {
            yield return StartCoroutine(MainFadeOut(1.0f));
        }
        else
        {
            yield return StartCoroutine(MainFadeOut(2.0f));
        }

        // Any name containing "Stage" is loaded as is before the switch is reached.
        if (scene_name.Contains("Stage"))
        {
            SceneManager.LoadScene(scene_name);
        }
        else
        {
            // "Next" and "Retry" build a stage scene name from stage_num; any name not listed
            // loads nothing, leaving the screen faded out.
            switch (scene_name)
            {
                case "Title":
                    SceneManager.LoadScene("Title");
                    break;
                case "Select":
                    SceneManager.LoadScene("Select");
                    break;
                case "Next":
                    Next_Retry("next");
                    break;
                case "Retry":
                    Next_Retry("retry");
                    break;
                case "Result":
                    SceneManager.LoadScene("Result");
                    break;
                case "Ending":
                    SceneManager.LoadScene("Ending");
                    break;
                case "Stage01":
                    //テスト用ステージ1に飛ぶやつ
                    SceneManager.LoadScene("Stage01");
                    break;
                case "NormalEnd":
                    SceneManager.LoadScene("NormalEnd");
                    break;
                case "TrueEnd":
                    SceneManager.LoadScene("TrueEnd");
                    break;
                default:
                    break;
            }
        }
    }

    //ネクストとリトライ
    private void Next_Retry(string mode)
    {
        // Builds a two-digit name: next from stage 9 gives tens (10 / 10) % 10 = 1 and units 10 %
        // 10 = 0, so "Stage10"; retry on stage 7 gives "Stage07". Only the last two digits are
        // kept.
        int tens_num = 0;
        int unit_num = 0;
        if (mode == "next")
        {
            tens_num = ((stage_num + 1) / 10) % 10;
            unit_num = (stage_num + 1) % 10;
        }
        if (mode == "retry")
        {
            tens_num = (stage_num / 10) % 10;
            unit_num = stage_num % 10;
        }
        SceneManager.LoadScene("Stage" + tens_num + "" + unit_num);
    }

    //カーソルを表示させる
    public void ScreenActive(bool enable)
    {
        // The flag is inverted: true lowers both blockers so the screens take input, false raises
        // them.
        screen.blocker.SetActive(!enable);
        up_screen.blocker.SetActive(!enable);
    }

    //イベントの表示非表示
    public void EventMode(bool enabled)
    {
        // true hides the top and bottom tool bars and raises both blockers, handing the screen
        // over to an event; false restores both.
        ui.tool.top.obj.SetActive(!enabled);
        ui.tool.bottom.obj.SetActive(!enabled);
        ScreenActive(!enabled);
    }

    //アップスクリーンの動作状況
    private void UpscreenSituation(string situation)
    {
        switch (situation)
        {
            case "upscreen":
                //移動ボタンと行動ボタンが出現
                break;
            case "item":
                //移動ボタンと行動ボタンが出現しない
                break;
            default:
                break;
        }
    }

    //アップスクリーン出現時にタッチ回数リセット
    private IEnumerator UpscreenLimiter()
    {
        // The limiter object is active for 0.05 seconds and then hidden again.
        up_screen.limiter.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        up_screen.limiter.SetActive(false);
    }

    //テキストイベント実行
    private IEnumerator TextRun(TextEvent text_event, int text_num, string mode, bool btnact)
    {
        UILabel label = ui.text.text_labels;
        // The speaker, face, situation and colour of the current line all come from
        // parameters[text_num].
        SelectCharacter chara = text_event.parameters[text_num].character;
        SelectCharaFace face = text_event.parameters[text_num].charaface;
        SelectSituation situ = text_event.parameters[text_num].situation;
        Color text_color = text_event.parameters[text_num].text_color;
        TextCharacter(chara, situ, face);
        ui.text.now_event = text_event;
        label.color = text_color;
        if (mode == "scroll")
        {
            // In scroll mode this waits for the scroll; the action button reappears only if the
            // line finished and the caller allowed it.
            yield return StartCoroutine(ui.text.TextScrollShow(label, text_event, text_num));
            if (ui.text.text_completed && btnact)
            {
                ui.tool.action.obj.SetActive(true);
            }
        }
        else if (mode == "skip")
        {
            ui.text.TextSkipShow(label, text_event, text_num);
        }

        //テキスト終了時に処理
        if (text_event.parameters[text_num + 1].character == SelectCharacter.None)
        {
            up_screen.blocker.SetActive(false);
            ui.tool.ChangeBtnAction("close");
            btn.item_limiter = false;
        }
    }

    //未使用
    private void TextLog(TextEvent text_event, int text_num)
    {
        //名前
        string text = text_event.parameters[text_num].text;
        SelectCharacter character = text_event.parameters[text_num].character;
        string chara_name = string.Empty;
        //使用を設定していたら実行する
        if (text_event.text_log == true)
        {
            if (character != SelectCharacter.System)
            {
                string chara_set = ui.chara.CharacterName(character);
                chara_name = chara_set + ":";
            }
            ui.log.label_log.text += (chara_name + "\n" + text + "\n\n");
        }
    }

    //キャラクター表示非表示
    private void TextCharacter(SelectCharacter select_chara, SelectSituation select_situ, SelectCharaFace select_face)
    {
        string chara = string.Empty;
        chara = ui.chara.CharacterName(select_chara);
        // The name label is updated before the layout switch, for every situation.
        ui.chara.name_labels.text = chara;

        // Single cases clear every portrait first, Multi cases clear only the slot they fill, so
        // other speakers stay on screen.
        switch (select_situ)
        {
            case SelectSituation.Single_Left:
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow(select_chara, "Left");
                //テキスト左寄せ
                ui.text.text_labels.leftAnchor.absolute = 160;
                ui.text.text_labels.pivot = UIWidget.Pivot.Left;
                break;
            case SelectSituation.Single_Right:
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow(select_chara, "Right");
                break;
            case SelectSituation.Single_Center:
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow(select_chara, "Center");
                break;
            case SelectSituation.Multi_Left:
                ui.chara.CharacterHide("left");
                ui.chara.CharacterShow(select_chara, "Left");
                break;
            case SelectSituation.Multi_Right:
                ui.chara.CharacterHide("right");
                ui.chara.CharacterShow(select_chara, "Right");
                break;
            case SelectSituation.Multi_Center:
                ui.chara.CharacterHide("center");
                ui.chara.CharacterShow(select_chara, "Center");
                break;
            case SelectSituation.TextOnly:
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow(select_chara, "TextOnly");
                ui.text.text_labels.leftAnchor.absolute = 0;
                //テキスト中央寄せ
                ui.text.text_labels.pivot = UIWidget.Pivot.Center;
                break;
            default:
                break;
        }
    }
}
