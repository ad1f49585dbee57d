/*
 * Plays the normal ending as a scripted sequence. necnt counts the steps taken through
 * BackBtnAction. Each step hides the move tool and advances necnt, then shows text, plays tweens
 * or starts a timed coroutine. IBlackAfter runs the black-screen caption segments, which are
 * advanced by OnBlackBackBtn and its bbbtn counter; the fourth such tap leads to the result
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UI = UnityEngine.UI;

public class NormalEndManager : GameManager
{
    public GameObject boynObj01;
    public GameObject girlnobj01;
    public GameObject boynobj02;
    public GameObject girlnobj02;
    public GameObject neobj;

    public TweenAlpha black;
    public TweenAlpha moya;
    public TweenAlpha label01;
    public TweenAlpha label02;
    public TweenAlpha label03;
    public TweenAlpha label04;
    public TweenAlpha label05;

    public GameObject blackbackbtn;
    public GameObject result;

    /// <summary>
    /// necnt stays 0 until the end of Start, so earlier BackBtnAction calls do only the base work.
    /// After step 5 it is 6, and later calls also add nothing here.
    /// </summary>
    private int necnt = 0;
    private int bbbtn = 0;

    private string line_url;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        line_url = "http://links.example/end";

        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(false);
        yield return new WaitForSeconds(0.01f);
        this.necnt++;
        this.UpscreenShow("Up_Text", "upscreen", false);
        this.TextShow("ノーマルエンドセリフ", 0, true);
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

        // Each branch increments necnt before starting any coroutine, so every call advances
        // exactly one step.
        if (necnt == 1)
        {
            this.necnt++;
            ui.tool.move.obj.SetActive(false);
            this.UpscreenShow("Up_Text", "upscreen", false);
            this.TextShow("ノーマルエンドセリフ", 8, true);
            boynObj01.GetComponent<TweenAlpha>().PlayForward();
            girlnobj01.GetComponent<TweenAlpha>().PlayForward();
            boynobj02.SetActive(true);
            girlnobj02.SetActive(true);
        }
        else if (necnt == 2)
        {
            this.necnt++;
            ui.tool.move.obj.SetActive(false);
            boynobj02.GetComponent<TweenAlpha>().PlayReverse();
            StartCoroutine(IGirlTalkEvent());
        }
        else if (necnt == 3)
        {
            this.necnt++;
            ui.tool.move.obj.SetActive(false);
            this.black.PlayForward();
            // Step 3 opens the first caption run: IBlackAfter(0), then OnBlackBackBtn taps 1 to 3.
            // Tap 3 lifts the black screen and resumes the text at index 16, leaving steps 4 and 5
            // to BackBtnAction.
            StartCoroutine(IBlackAfter(0));
        }
        else if (necnt == 4)
        {
            this.necnt++;
            ui.tool.move.obj.SetActive(false);
            this.UpscreenShow("Up_Text", "upscreen", false);
            this.TextShow("ノーマルエンドセリフ", 23, true);
            moya.PlayForward();
        }
        else if (necnt == 5)
        {
            this.necnt++;
            ui.tool.move.obj.SetActive(false);
            this.black.PlayForward();
            // bbbtn is already 3 here, so the next OnBlackBackBtn tap makes it 4 and ends the
            // sequence.
            StartCoroutine(IBlackAfter(4));
        }
    }

    IEnumerator IGirlTalkEvent()
    {
        yield return new WaitForSeconds(1.5f);

        this.UpscreenShow("Up_Text", "upscreen", false);
        this.TextShow("ノーマルエンドセリフ", 13, true);
    }

    /// <summary>
    /// num selects a segment. Segments 0 and 4 fade captions in, 1 and 2 swap one caption for the
    /// next after a 1-second gap, and 3 removes label03 and the black screen. For example, num 4
    /// waits 3.2, 1.5 and 1.0 seconds, then the shared 1.2 seconds, so the button appears 6.9
    /// seconds after the call.
    /// </summary>
    IEnumerator IBlackAfter(int num)
    {
        if (num == 0)
        {
            yield return new WaitForSeconds(2.2f);

            girlnobj02.SetActive(false);
            label01.PlayForward();
        }
        else if (num == 1)
        {
            label01.PlayReverse();

            yield return new WaitForSeconds(1.0f);

            label02.PlayForward();
        }
        else if (num == 2)
        {
            label02.PlayReverse();

            yield return new WaitForSeconds(1.0f);

            label03.PlayForward();
        }
        else if (num == 3)
        {
            label03.PlayReverse();

            yield return new WaitForSeconds(1.5f);

            black.PlayReverse();

            AudioController.StopMusic(1.5f);
        }
        else if (num == 4)
        {
            yield return new WaitForSeconds(3.2f);

            label04.PlayForward();

            yield return new WaitForSeconds(1.5f);

            label05.PlayForward();

            yield return new WaitForSeconds(1.0f);
        }

        // Every segment except 3 ends by showing blackbackbtn. Segment 3 instead restarts the
        // music and text after 2 seconds, shows no button, and leaves the next step to
        // BackBtnAction.
        if (num != 3)
        {
            yield return new WaitForSeconds(1.2f);

            blackbackbtn.SetActive(true);
        }
        else if(num == 3)
        {
            yield return new WaitForSeconds(2.0f);

            AudioController.PlayMusic("bgm");
            AudioController.Play("bgm_insects");

            this.UpscreenShow("Up_Text", "upscreen", false);
            this.TextShow("ノーマルエンドセリフ", 16, true);
        }
    }

    /// <summary>
    /// The button is hidden on each tap and is shown again only by IBlackAfter once its waits
    /// finish. At bbbtn 4, both remaining captions fade out, label05 over 1 second, and IResult
    /// runs instead.
    /// </summary>
    public void OnBlackBackBtn()
    {
        AudioController.Play("up");
        bbbtn++;

        blackbackbtn.SetActive(false);

        if (bbbtn != 4)
        {
            StartCoroutine(IBlackAfter(bbbtn));
        }
        else
        {
            label04.PlayReverse();
            label05.duration = 1.0f;
            label05.PlayReverse();

            StartCoroutine(IResult());
        }
    }

    /// <summary>
    /// black is deactivated and result and neobj are shown while the screen is faded out, and then
    /// it fades back in over 3 seconds.
    /// </summary>
    IEnumerator IResult()
    {
        yield return StartCoroutine(ui.fade.FadeOut(2.0f));

        black.gameObject.SetActive(false);

        result.SetActive(true);
        neobj.SetActive(true);

        yield return StartCoroutine(ui.fade.FadeIn(3.0f));
    }

    public void OnLineFriends()
    {
        Application.OpenURL(line_url);
    }
}
