/*
 * Drives one stage's puzzle on top of GameManager: tapping a character, getting an egg, an
 * in-scene final sequence, then collecting a bowl and sugar and cooking in the bowl and pan.
 * BackBtnAction is the hub; whenever a message is closed it checks yaoyacnt and clearcnt and moves
 * the stage on. Tap handlers advance the private counters and flags, and later handlers check
 * them, so the steps only work in order. The final sequence steps through the lasts panels with
 * coroutines, with OnLastBtn as the only way forward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AdExtension;

/// <summary>
/// 『ヤオヤさんのたまごやき』ステージ16:卵焼全ステージ
/// </summary>
public class Manager16 : GameManager
{
	#region[変数]
	//--セイビ変数
    [HeaderAttribute("St15変数")]
    [SerializeField] St16Obj st16;
    [SerializeField] St16UpObj st16up;
    [SerializeField] St16ColObj st16col;
    [SerializeField] St16TweenObj st16tween;

    /// <summary>
    /// Root of the final sequence; activated when it starts and faded out through its own
    /// TweenAlpha when the last panel is dismissed.
    /// </summary>
    public GameObject last;
    /// <summary>
    /// Panels of the final sequence, addressed by lastcnt; entries 4 to 7 are shown together as one
    /// group.
    /// </summary>
    public List<TweenAlpha> lasts;
    public GameObject lastbtn;
    /// <summary>
    /// Index of the lasts panel now shown; it starts at 0 and only grows.
    /// </summary>
    private int lastcnt;

    /// <summary>
    /// 0 at start, 1 after the first OnYaoyaSt16 tap, 2 once the egg is given in BackBtnAction, 3
    /// once the final sequence starts.
    /// </summary>
    private int yaoyacnt;
    /// <summary>
    /// Set to 1 by the last frying-pan tap; BackBtnAction then raises it to 2 and loads the ending.
    /// </summary>
    private int clearcnt;
    /// <summary>
    /// Counts finished egg taps on the bowl; the egg counts as added at exactly 3.
    /// </summary>
    private int eggcnt;
    /// <summary>
    /// Cooking progress: 0 to 2 through mixing taps on the bowl, 2 to 5 through taps on the pan.
    /// </summary>
    private int mixcnt;
    private bool isegg;
    private bool issugarin;
    private bool iseggin;

    /// <summary>
    /// Set when the final sequence starts and never cleared here, so OnOutside keeps its
    /// final-phase behaviour afterwards.
    /// </summary>
    private bool islastphase;
    #endregion

    #region[基礎]
    /// <summary>スタート</summary>
    protected override IEnumerator Start()
    {
        // The base setup finishes before the tool buttons are enabled and, after a 0.01-second
        // pause, the opening text is shown.
        yield return StartCoroutine(base.Start());
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds (0.01f);
        UpscreenShow("Up_Text", "upscreen");
        TextShow("スタート16セリフ", 0, true);
    }

    /// <summary>シーンの常時行うアップデート</summary>
    protected override void StageUpdate()
    {
    }

    /// <summary>ギミック</summary>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string obj3dname = string.Empty;
        string obj2dname = string.Empty;
        if (obj3d != null) obj3dname = obj3d.name;
        if (obj2d != null) obj2dname = obj2d.name;

    }
    #endregion

    #region[基礎操作]
    /// <summary>箇所移動イベント</summary>
    /// <param name="screen_num">移動先の画面配置番号</param>
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    /// <summary>タップ可→ボタン稼働</summary>
    /// <param name="text_gimmic">Notags Only テキストギミック発火</param>
    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    /// <summary>次ステージ移動</summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // Each close of a message advances at most one yaoyacnt step: from 1 the egg is given and
        // a message shown, and closing that message (count 2) starts the final sequence.
        if (yaoyacnt == 1) { 
            yaoyacnt++;
            ItemGet("item_egg_st16");
            UpscreenClose();
            UpscreenShow("item_egg_st16", "upscreen");
            TextShow("スタート16セリフ", 8, true);
        } else if (yaoyacnt == 2) {
            yaoyacnt++;
            // Final phase: stops up-events, hides moving, the other character and the named
            // banners, then starts the panel sequence.
            UpEventStop(true);
            last.SetActive(true);
            UpscreenClose();
            ui.tool.move.obj.SetActive(false);
            st16.mother.SetActive(false);
            if (AdManager.Instance != null)
            {
                AdManager.Instance.BannerHide(new string[] { "上段バナー" });
                AdManager.Instance.BannerHide(new string[] { "下段バナー" });
                AdManager.Instance.BannerHide(new string[] { "下段バナーUP" });
            }
            islastphase = true;
            StartCoroutine(ILastStart());
        }

        // Checked separately from yaoyacnt, so closing the message shown at the final pan tap
        // sends the result, saves the stage and loads the Ending scene.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);
            StartCoroutine(clear.ServerSend());
            clear.StageSave();
            StartCoroutine(SceneMove("Ending")); //エンディング
        }
    }

    /// <summary>最終スタート</summary>
    private IEnumerator ILastStart()
    {
        yield return new WaitForSeconds(1.0f);
        AudioController.PlayMusic("ending");
        // lastcnt is still 0, so this shows the first panel; the button appears a second later.
        lasts[lastcnt].PlayForward();
        yield return new WaitForSeconds(1.0f);
        lastbtn.SetActive(true);
    }

    /// <summary>最終スタート</summary>
    public void OnLastBtn()
    {
        lastbtn.SetActive(false);
        // At index 3, panel 3 is hidden and ILast03 shows panels 4 to 7 in turn, leaving lastcnt
        // at 8; at 8 the whole group is hidden and panel 9 fades in.
        if (lastcnt == 3) {
            lasts[lastcnt].PlayReverse();
            lastcnt++;
            StartCoroutine(ILast03());
        } else if (lastcnt == 8) {
            lasts[4].PlayReverse();
            lasts[5].PlayReverse();
            lasts[6].PlayReverse();
            lasts[7].PlayReverse();
            lastcnt++;
            StartCoroutine(ILastFade());
        } else if (lastcnt < lasts.Count - 1) {
            lasts[lastcnt].PlayReverse();
            lastcnt++;
            StartCoroutine(ILastFade());
        } else {
            lasts[lastcnt].PlayReverse();
            st16.itembowl.SetActive(true);
            st16.itemsugar.SetActive(true);
            LocationMove("00");
            last.GetComponent<TweenAlpha>().PlayReverse();
            AudioController.StopMusic(1f);
            StartCoroutine(ILastEnd());
        }
    }

    /// <summary>最終フェイド</summary>
    private IEnumerator ILastFade()
    {
        yield return new WaitForSeconds(1.0f);
        lasts[lastcnt].PlayForward();
        yield return new WaitForSeconds(1.0f);
        lastbtn.SetActive(true);
    }

    /// <summary>最終3-6</summary>
    private IEnumerator ILast03()
    {
        // Starting with lastcnt at 4, one panel appears each second (4, 5, 6, 7), leaving lastcnt
        // at 8 for OnLastBtn.
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(1.0f);
            lasts[lastcnt].PlayForward();
            lastcnt++;
        }
        yield return new WaitForSeconds(1.0f);
        lastbtn.SetActive(true);
    }

    /// <summary>最終エンド</summary>
    private IEnumerator ILastEnd()
    {
        yield return new WaitForSeconds(1.0f);
        if (AdManager.Instance != null)
        {
            AdManager.Instance.BannerHide(new string[] { "上段バナー" });
            AdManager.Instance.BannerHide(new string[] { "下段バナー" });
        }
        UpEventStop(false);
        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ16セリフ", 0, true);
    }

    /// <summary>
    /// Before the final phase this moves the screen with OnScrTapMove(6); from then on it only
    /// shows a message.
    /// </summary>
    public void OnOutside()
    {
        if (!islastphase)
        {
            OnScrTapMove(6);
        } else {
            UpscreenShow("Up_Text", "upscreen");
            TextShow("ステージ16セリフ", 20, true);
        }
    }

    /// <summary>卵を追うやよ</summary>
    public void OnYaoyaSt16()
    {
        // Only the first tap raises yaoyacnt to 1; later taps show a different message.
        if (!isegg) {
            isegg = true;
            yaoyacnt++;
            UpscreenShow("Up_Text", "upscreen");
            TextShow("スタート16セリフ", 5, true);
        } else {
            UpscreenShow("Up_Text", "upscreen");
            TextShow("スタート16セリフ", 10, true);
        }
    }

    public void OnItemSugar()
    {
        st16.itemsugar.SetActive(false);
        ItemGet("item_sugar_st16");
        UpscreenShow("item_sugar_st16", "upscreen");
        TextShow("ステージ16セリフ", 13, true);
    }

    public void OnItemBowl()
    {
        st16.itembowl.SetActive(false);
        ItemGet("item_bowl_st16");
        UpscreenShow("item_bowl_st16", "upscreen");
        TextShow("ステージ16セリフ", 3, true);
    }

    /// <summary>調理器具設定</summary>
    public void OnUpItemBowl()
    {
        // Sugar is accepted only after the egg is in, so selecting sugar first falls through to
        // the later branches.
        if ((item.item_state.Contains("item_sugar_st16_u"))  &&
            (!issugarin) && (iseggin)) {
            issugarin = true;
            ItemUse("item_sugar_st16");
            st16up.bowlsugar.SetActive(true);
            TextShow("ステージ16セリフ", 15, true);
        } else if ((item.item_state.Contains("item_egg_st16_u")) && (!iseggin)) {
            st16up.bowleff.SetActive(true);
            StartCoroutine(IEggUse());
        } else if ((iseggin)  && (!issugarin))
        {
            TextShow("ステージ16セリフ", 9, true);
        } else if ((iseggin) && (issugarin))
        {
            // Two taps with egg and sugar in: the first shows bowlmix1, the second swaps it for
            // bowlmix2 and leaves mixcnt at 2, which OnUpFlyPan needs.
            if (mixcnt == 0)
            {
                st16up.bowlmix1.SetActive(true);
                mixcnt++;
            } else if (mixcnt == 1)
            {
                st16up.bowlmix1.SetActive(false);
                st16up.bowlmix2.SetActive(true);
                mixcnt++;
                TextShow("ステージ16セリフ", 5, true);
            }
        }
    }

    /// <summary>卵の設定</summary>
    private IEnumerator IEggUse()
    {
        yield return new WaitForSeconds(0.1f);
        st16up.bowleff.SetActive(false);
        eggcnt++;
        // Only the third finished tap uses the egg item and marks it added.
        if (eggcnt == 3) { 
            iseggin = true;
            ItemUse("item_egg_st16");
            st16up.bowlegg.SetActive(true);
        }
    }

    public void OnFlypanSt16()
    {
        UpscreenShow("Up_Flypan", "upscreen", true);
        TextShow("ステージ16セリフ", 7, true);
    }

    /// <summary>フライパンタップ</summary>
    public void OnUpFlyPan()
    {
        // The selected bowl is accepted only after mixing (mixcnt 2); the next two taps advance
        // through frymix and edd1, and the third shows the result and sets clearcnt to 1.
        if (item.item_state.Contains("item_bowl_st16_u") && (mixcnt == 2))
        {
            ItemUse("item_bowl_st16");
            st16up.frymix.SetActive(true);
            mixcnt++;
        } else if (mixcnt == 3) {
            st16up.frymix.SetActive(false);
            st16up.edd1.SetActive(true);
            mixcnt++;
        } else if (mixcnt == 4) {
            st16up.edd1.SetActive(false);
            UpscreenShow("Up_Eggyaki", "upscreen", true);
            TextShow("ステージ16セリフ", 17 , true);
            mixcnt++;
            clearcnt++;
        }
    }
    #endregion

    /// <summary>
    /// Scene objects of the stage: the two pickups shown at the end of the final sequence and the
    /// character hidden during it.
    /// </summary>
    [System.Serializable]
    public class St16Obj
    {
        public GameObject itemsugar;
        public GameObject itembowl;
        public GameObject mother;
    }

    /// <summary>
    /// Close-up objects switched on and off as the bowl and pan steps progress.
    /// </summary>
    [System.Serializable]
    public class St16UpObj
    {
        public GameObject bowlsugar;
        public GameObject bowlegg;
        public GameObject bowlmix1;
        public GameObject bowlmix2;
        public GameObject frymix;
        public GameObject edd1;
        public GameObject bowleff;
    }

    [System.Serializable]
    public class St16ColObj
    {
    }

    [System.Serializable]
    public class St16TweenObj
    {
    }
}
