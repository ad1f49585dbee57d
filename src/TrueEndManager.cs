/*
 * Plays the true ending as a scripted sequence driven by BackBtnAction. tecnt counts steps 1 to 6,
 * and each step hides the move tool and advances tecnt before showing text or starting a
 * coroutine. The text coroutines wait one second before showing text, and the fade coroutines swap
 * scene objects while the screen is faded out. The last step ends by showing result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UI = UnityEngine.UI;

public class TrueEndManager : GameManager
{
    public GameObject boytObj01;
    public GameObject girltobj01;
    public GameObject boytobj02;
    public GameObject girltobj02;
    public GameObject boytobj03;
    public GameObject boytobj04;
    public GameObject truemask;
    public TweenAlpha black;
    public TweenAlpha moya;

    public GameObject result;
    public GameObject uiblocker;

    /// <summary>
    /// tecnt becomes 1 only at the end of Start. Before that, and once it reaches 7, BackBtnAction
    /// adds nothing to the base call.
    /// </summary>
    private int tecnt = 0;

    private string line_url;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        line_url = "http://links.example/end";

        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(false);
        yield return new WaitForSeconds(0.01f);
        this.tecnt++;
        this.UpscreenShow("Up_Text", "upscreen", false);
        this.TextShow("トゥルーエンドセリフ", 0, true);
        AudioController.PlayMusic("end");
    }

    protected override void StageUpdate()
    {

    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string no_3d = string.Empty;
        string no_2d = string.Empty;
        if (obj3d != null)
        {
            no_3d = obj3d.name;
        }
        if (obj2d != null)
        {
            no_2d = obj2d.name;
        }
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();

        // Because tecnt is incremented before the coroutine starts, a further call during its
        // waits moves on to the next step rather than repeating this one.
        if (tecnt == 1)
        {
            this.tecnt++;
            ui.tool.move.obj.SetActive(false);
            this.UpscreenShow("Up_Text", "upscreen", false);
            this.TextShow("トゥルーエンドセリフ", 14, true);
            boytObj01.GetComponent<TweenAlpha>().PlayForward();
            girltobj01.GetComponent<TweenAlpha>().PlayForward();
            // The second pair is only activated here; ILastBack deactivates both.
            boytobj02.SetActive(true);
            girltobj02.SetActive(true);
        }
        else if (tecnt == 2)
        {
            this.tecnt++;
            ui.tool.move.obj.SetActive(false);

            StartCoroutine(IGirlTalk());
        }
        else if (tecnt == 3)
        {
            this.tecnt++;
            ui.tool.move.obj.SetActive(false);

            StartCoroutine(IGirlTalk2());
        }
        else if (tecnt == 4)
        {
            this.tecnt++;
            ui.tool.move.obj.SetActive(false);

            StartCoroutine(ITrueBackMove());
        }
        else if (tecnt == 5)
        {
            this.tecnt++;
            ui.tool.move.obj.SetActive(false);

            StartCoroutine(IGirlNoneTime());
        }
        else if (tecnt == 6)
        {
            this.tecnt++;
            ui.tool.move.obj.SetActive(false);

            StartCoroutine(ILastBack());
        }
    }

    IEnumerator IGirlTalk()
    {
        yield return new WaitForSeconds(1.0f);

        this.UpscreenShow("Up_Text", "upscreen", false);
        this.TextShow("トゥルーエンドセリフ", 18, true);
    }

    IEnumerator IGirlTalk2()
    {
        yield return new WaitForSeconds(1.0f);

        this.UpscreenShow("Up_Text", "upscreen", false);
        this.TextShow("トゥルーエンドセリフ", 25, true);
    }

    IEnumerator IGirlNoneTime()
    {
        yield return new WaitForSeconds(1.0f);

        this.UpscreenShow("Up_Text", "upscreen", false);
        this.TextShow("トゥルーエンドセリフ", 36, true);
    }

    /// <summary>
    /// Objects change only while the screen is faded out: boytobj02 fades away and moya appears.
    /// The screen fades back in after 1 second, and text index 31 shows 1 second later.
    /// </summary>
    IEnumerator ITrueBackMove()
    {
        yield return StartCoroutine(ui.fade.FadeOut(2.0f));

        boytobj02.GetComponent<TweenAlpha>().PlayReverse();
        moya.PlayForward();

        yield return new WaitForSeconds(1.0f);

        yield return StartCoroutine(ui.fade.FadeIn(2.0f));

        yield return new WaitForSeconds(1.0f);

        this.UpscreenShow("Up_Text", "upscreen", false);
        this.TextShow("トゥルーエンドセリフ", 31, true);
    }

    /// <summary>
    /// Taking the fades at their passed durations, result appears about 2 + 1.5 + 2 + 2 + 2.5 + 3 =
    /// 13 seconds after the call. boytObj01 fades out behind the faded screen and fades back in 2
    /// seconds after the fade-in, followed by boytobj03 and then boytobj04.
    /// </summary>
    IEnumerator ILastBack()
    {
        yield return StartCoroutine(ui.fade.FadeOut(2.0f));

        girltobj02.SetActive(false);
        boytobj02.SetActive(false);
        boytObj01.GetComponent<TweenAlpha>().PlayReverse();
        truemask.SetActive(true);
        moya.PlayReverse();

        yield return new WaitForSeconds(1.5f);

        yield return StartCoroutine(ui.fade.FadeIn(2.0f));

        yield return new WaitForSeconds(2.0f);

        boytObj01.GetComponent<TweenAlpha>().PlayForward();
        boytobj03.SetActive(true);

        yield return new WaitForSeconds(2.5f);

        boytobj03.GetComponent<TweenAlpha>().PlayReverse();
        boytobj04.SetActive(true);

        yield return new WaitForSeconds(3.0f);

        result.SetActive(true);
        // uiblocker stays active for the first 1.5 seconds after result appears and is then turned
        // off.
        uiblocker.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        uiblocker.SetActive(false);
    }

    public void OnLineFriends()
    {
        Application.OpenURL(line_url);
    }
}
