/*
 * Checks the scenes outside the stages: title, opening, select, collection, ending, result and the
 * end frames. PlayerPrefs values stored before a load decide which branch a scene takes, such as
 * first start, cleared stages or collected memories. Server settings such as actadrate control the
 * title's package panel. Results are read from the scene managers' fields, the Active scene name,
 * AudioController, the AdInterstitial flag and "OpenURL:" lines in Printed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void TitleOnFirstStartPlaysTheCaptionsThenTheTitleAndButtons()
    {
        // A rate of 0 keeps the package panel off, so this run tests only the first-start path.
        StartServer("actadrate=0");
        Run("set TitleManager.oparts 2", "set TitleManager.btns false", "load ServerCheck", "wait 6");
        var title = Find<TitleManager>();

        // On a first start the title records "最初の起動" as "それ以降", so later starts skip this path.
        Assert.Equal("それ以降", PlayerPrefs.GetString("最初の起動"));
        Assert.True(title.opbtn.activeSelf);
        Assert.Equal("title_result", AudioController.Music);
        // Two OnOpNext calls step through the two caption parts. After the last part, the button
        // tween runs to 1 and the blocker goes away.
        Run("call TitleManager.OnOpNext", "wait 2", "call TitleManager.OnOpNext", "wait 5");
        Assert.Equal(1f, title.btns.tweenFactor);
        Assert.False(title.block.activeSelf);

        Run("call TitleBoku.OnBoku");
        Assert.Equal("jump", Find<TitleBoku>().boku.state);
        // After these outside pages open, the asserts expect AdInterstitial.IsExclusion to be set.
        Run("call TitleManager.OnPrivacy", "call TitleManager.OnLineStamp");
        Assert.Contains("OpenURL: https://game-studio.example/api/template/escape/privacypolicy.html", Printed);
        Assert.Contains("OpenURL: https://line.me/S/sticker/1213550", Printed);
        Assert.True(AdInterstitial.IsExclusion);

        // Going to Select is when "初回起動" is saved as "起動". The next two tests preset that value to
        // start past the first-start path.
        Run("call TitleManager.OnSelectBtn", "wait 3");
        Assert.Equal("Select", Active);
        Assert.Equal("起動", PlayerPrefs.GetString("初回起動"));
    }

    [Fact]
    public void TitleShowsTheActPackagePanelAtItsRateAndCloses()
    {
        StartServer("actadrate=100");
        PlayerPrefs.SetString("初回起動", "起動");
        // ServerCheck runs first, then Title is loaded again with the first-start value already
        // saved. This makes the title take the path that can show the package panel.
        Run("set TitleManager.oparts 2", "load ServerCheck", "wait 6", "load Title", "wait 6");
        var title = Find<TitleManager>();
        var panel = title.actpackage.GetComponent<UniWebView>();

        // At rate 100 the panel shows, requests actpackage.php, and the blocker stays on while it
        // is open.
        Assert.True(panel.IsVisible);
        Assert.Contains(server.Requests, r => r.Path == "/bokuoneasia/api/escape/actpackage.php");
        Assert.True(title.block.activeSelf);
        Run("call TitleManager.OnActPackageClose", "wait 3");
        // Closing destroys the web view. Unity's overloaded == treats a destroyed component as
        // null, which Assert.Null would not see, so the test uses ==.
        Assert.True(panel == null);
        Assert.False(title.block.activeSelf);
        Run("call TitleManager.OnStartBtn", "wait 3");
        Assert.Equal("Stage01", Active);
    }

    /// <summary>
    /// At rate 0 no actpackage.php request is made and the blocker stays off.
    /// </summary>
    [Fact]
    public void TitleNeverShowsTheActPackageAtRateZero()
    {
        StartServer("actadrate=0");
        PlayerPrefs.SetString("初回起動", "起動");
        Run("set TitleManager.oparts 2", "load ServerCheck", "wait 6", "load Title", "wait 6");

        Assert.DoesNotContain(server.Requests, r => r.Name == "actpackage.php");
        Assert.False(Find<TitleManager>().block.activeSelf);
    }

    [Fact]
    public void OpenningStepsItsCaptionsAndBackgrounds()
    {
        // The sizes give 10 captions and 8 backgrounds.
        Run("set Openning.oplabel 10", "set Openning.backobj 8", "set TweenAlpha.enabled false", "load Openning", "wait 5");
        var op = Find<Openning>();
        Assert.True(op.scrtap.activeSelf);
        // Nine taps, 2 s apart, bring the last caption (index 9) and the last background (index 7)
        // to a tween factor of 1.
        for (int i = 0; i < 9; i++) Run("call Openning.TapScreen", "wait 2");

        Assert.Equal(1f, op.oplabel[9].tweenFactor);
        Assert.Equal(1f, op.backobj[7].tweenFactor);
        // One more tap hides the tap area and stops the music. After 2 more seconds the opening
        // moves on to Stage01.
        Run("call Openning.TapScreen", "wait 3");
        Assert.False(op.scrtap.activeSelf);
        Assert.Null(AudioController.Music);
        Run("wait 2");
        Assert.Equal("Stage01", Active);
    }

    [Fact]
    public void SelectOpensClearedStagesNextOnesAndUncoversTheScreen()
    {
        // With stage 1 cleared, covers 0 and 1 are off: the cleared stage and the next one. Cover
        // 2 still hides stage 3.
        PlayerPrefs.SetString("ClearStage1", "Clear");
        Run("set SelectManager.clears 16", "set SelectManager.gray 16", "set SelectManager.stagecols 16", "set TweenColor.enabled false", "load Select", "wait 1");
        var select = Find<SelectManager>();

        Assert.False(select.gray[0].activeSelf);
        Assert.False(select.gray[1].activeSelf);
        Assert.True(select.gray[2].activeSelf);
        // The fade image ends fully transparent, which uncovers the screen.
        Assert.Equal(0f, select.fade.i_fade.color.a);
        Run("call SelectManager.OnHomeBtn", "wait 1");
        Assert.Equal("Title", Active);
        // The stage list is given by name here, so OnStageBtn Stage03 can find the scene it loads.
        Run("set SelectManager.stagecols Stage01,Stage02,Stage03", "load Select", "wait 1", "call SelectManager.OnStageBtn Stage03", "wait 2");
        Assert.Equal("Stage03", Active);
    }

    [Fact]
    public void CollectionOpensOnlyTheMemoriesWhoseKeysAreSaved()
    {
        // Only the memory saved under "2等" counts as collected, so index 1 is white and index 0
        // stays gray without its collider.
        PlayerPrefs.SetString("2等", "get");
        Run("set Collection.collections 5", "set Collection.rememories 5", "set Collection.collectioncols 5", "set Collection.Collectiongets 5",
            "set TweenAlpha.enabled false", "load Collection", "wait 4");
        var collection = Find<Collection>();

        Assert.Equal(Color.white, collection.collections[1].color);
        Assert.Equal(Color.gray, collection.collections[0].color);
        Assert.False(collection.collectioncols[0].enabled);
        Assert.False(collection.block.activeSelf);
        // Opening memory 2 fades its panel fully in and turns the blocker on.
        Run("call Collection.OnCollection2", "wait 1.5");
        Assert.Equal(1f, collection.rememories[1].GetComponent<TweenAlpha>().tweenFactor);
        Assert.True(collection.block.activeSelf);
        // The tween-finished call comes before the close. The close then fades the panel back to
        // 0.
        Run("call Collection.MemoriesTweenFinished", "call Collection.OnCollectionClose2", "wait 1.5");
        Assert.Equal(0f, collection.rememories[1].GetComponent<TweenAlpha>().tweenFactor);
        Run("call Collection.OnSelect", "wait 2");
        Assert.Equal("Select", Active);
    }

    [Fact]
    public void EndingGoesThroughTheCaptionsTheResultAndTheReview()
    {
        // With three caption entries, the waits and two next taps bring the ending to its first
        // result panel.
        Run("set Ending.eds 3", "load Ending", "wait 6", "call Ending.OnNextBtn", "wait 3", "call Ending.OnNextBtn", "wait 9");
        var ending = Find<Ending>();
        Assert.True(ending.result1.activeSelf);

        // Declining to write mail and going through the review steps shows the result button and
        // stores ReviewFin as 1.
        Run("call Ending.OnResultYes", "call Review.PreReview", "call Ending.OnReview_MailNo", "call Review.PreReport", "call Review.PreAsobi", "call Ending.OnLineStamp");
        Assert.True(ending.resultbtn.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
        // The mail link is checked by its start and its "ver100" ending, because the subject
        // between them is built at run time.
        Assert.Contains(Printed, l => l.StartsWith("OpenURL: mailto:support@game-studio.example?subject=") && l.EndsWith("ver100"));
        Assert.Contains("OpenURL: https://more-games.example/", Printed);
        Run("call Ending.OnHome", "wait 3");
        Assert.Equal("Title", Active);
    }

    [Fact]
    public void ResultSavesTheAllClearOnceAndGoesHome()
    {
        // A preset value must survive the result scene, so the all-clear is saved only when none
        // exists.
        PlayerPrefs.SetString("全Stクリア", "前回");
        Run("load Result", "wait 10", "call Result.OnLineFriends");
        Assert.Equal("前回", PlayerPrefs.GetString("全Stクリア"));
        // After 10 seconds the continue button's collider is enabled and the "ed" track is
        // playing.
        Assert.True(Find<Result>().cont.GetComponent<Collider2D>().enabled);
        Assert.True(AudioController.IsPlaying("ed"));
        Assert.Contains("OpenURL: http://links.example/result", Printed);
        Run("call Result.OnHome", "wait 5");
        Assert.Equal("Title", Active);
    }

    [Fact]
    public void TheEndFramesStepOnTapToTheirNextScene()
    {
        // Two frames take two taps before NormalEndFrames returns to Title.
        Run("set NormalEnd.frames 2", "load NormalEndFrames", "wait 6", "call NormalEnd.OnTapBtn", "wait 5", "call NormalEnd.OnTapBtn", "wait 5");
        Assert.Equal("Title", Active);
        // Three frames take three taps before TrueEndFrames moves on to Result. The first tap
        // needs the longer 10-second wait.
        Run("set TrueEnd.frames 3", "load TrueEndFrames", "wait 6", "call TrueEnd.OnTapBtn", "wait 10", "call TrueEnd.OnTapBtn", "wait 5", "call TrueEnd.OnTapBtn", "wait 5");
        Assert.Equal("Result", Active);
        // With four texts, the tap button appears within 16 seconds. Tapping it goes to Stage11.
        Run("set HalfEnd.texts 4", "load HalfEnd", "wait 16");
        Assert.True(Find<HalfEnd>().btn.activeSelf);
        Run("call HalfEnd.OnTapBtn", "wait 4");
        Assert.Equal("Stage11", Active);
    }
}
