/*
 * Exercises services below the scenes: the questionnaire, sharing, the screenshot, two web views,
 * the saved-data stores, the chapter saves, the counters and device values. Several tests check
 * what reaches the outside world, either as server requests with their fields or as Printed lines
 * such as "OpenURL:" and "= value". Calling a type's TypeInitializer reruns its static
 * constructor. This makes MyPlayerPrefs and DeviceInfo rebuild their static state from the stores,
 * instead of keeping what is already in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UIQuestionnaire;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests : GameTest
{
    static readonly BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    [Fact]
    public void QuestionnairePagesTakeTheirQuestionsAndAnAnswerShowsNext()
    {
        // Each question's tag picks its answer type. The pages typed CheckBox in the sets
        // therefore still become a check-box page, a radio page and a free-text page in that
        // order.
        Run("set QuestionnaireBase.pages 5", "set QuestionnaireBase.pages.1.type CheckBox", "set QuestionnaireBase.pages.2.type CheckBox", "set QuestionnaireBase.pages.3.type CheckBox",
            "set QuestionnaireBase.pages.4.type LastPage", "set QuestionnaireBase.questions 3",
            "set QuestionnaireBase.questions.0.tag チェックボックス", "set QuestionnaireBase.questions.0.question 好きなもの", "set QuestionnaireBase.questions.0.answers りんご,みかん,ぶどう",
            "set QuestionnaireBase.questions.1.tag ラジオボタン", "set QuestionnaireBase.questions.1.answers 10代,20代,30代", "set QuestionnaireBase.questions.2.tag 自由記述",
            "set CheckBox.answer_labels 3", "set RadioButton.answer_labels 3", "load QuestionnaireBase", "wait 0.1");
        var questionnaire = Find<QuestionnaireBase>();
        var pages = questionnaire.pages;

        Assert.Equal(QuestionnairePage.AnswerType.CheckBox, pages[1].Type);
        Assert.Equal(QuestionnairePage.AnswerType.RadioButton, pages[2].Type);
        Assert.Equal(QuestionnairePage.AnswerType.InputSpace, pages[3].Type);
        Assert.Equal("好きなもの", pages[1].transform.Find("question_label").GetComponent<UILabel>().text);

        // The first Next leaves the opening page for page 1. Its labels carry the answers in
        // order, so UILabel1 shows the second one, みかん.
        Run("call QuestionnaireBase.OnNextButton");
        Assert.True(pages[1].IsActive && !pages[0].IsActive);
        Assert.Equal("みかん", GameObject.Find("UILabel1").GetComponent<UILabel>().text);
        // Next stays hidden until at least one answer is chosen.
        Assert.False(questionnaire.next_button.activeSelf);
        Run("tap UILabel0");
        Assert.True(questionnaire.next_button.activeSelf);
        Run("tap UILabel2");
        // Data has one digit per answer, in order. Ticking answers 0 and 2 gives "1,0,1".
        Assert.Equal("1,0,1", pages[1].Data);

        // A radio choice turns the one picked before it off
        Run("call QuestionnaireBase.OnNextButton", "wait 0.1", "tap UILabel1", "tap UILabel2");
        // Tapping 1 and then 2 leaves only the last pick on: "0,0,1".
        Assert.Equal("0,0,1", pages[2].Data);

        // An empty entry keeps Next hidden. Once text is typed, Next appears and Data holds the
        // text as typed.
        Run("call QuestionnaireBase.OnNextButton", "type InputSpace");
        Assert.False(questionnaire.next_button.activeSelf);
        Run("type InputSpace 楽しかった");
        Assert.True(questionnaire.next_button.activeSelf);
        Assert.Equal("楽しかった", pages[3].Data);
        Run("call QuestionnaireBase.OnNextButton");
        Assert.True(pages[4].IsActive);
    }

    [Fact]
    public void SharingGetsTheTextThenOpensTheIntentOrSharesTheScreenshot()
    {
        StartServer();
        // A screenshot is taken first so that the All share below has an image path to pass.
        Run("load Social", "wait 0.1", "call ScreenShot.ITakeScreenShot", "wait 0.2");
        var social = Find<Social>();

        // Each share first asks str.php for its text, with the service name in the "type" field.
        // It then opens a URL with the text URL-escaped.
        Run("call Social.OnSNS", "wait 0.1");
        Assert.Equal("twitter", server.Requests.Last(r => r.Name == "str.php").Fields["type"]);
        Assert.Contains("OpenURL: https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL("脱出ゲームをクリアしたよ！ #escape"), Printed);
        // Opening the share page sets AdInterstitial.IsExclusion, as on the title.
        Assert.True(AdInterstitial.IsExclusion);
        Run("set Social.type LINE", "call Social.OnSNS", "wait 0.1");
        Assert.Contains(Printed, l => l.StartsWith("OpenURL: http://line.me/R/msg/text/?"));
        Run("set Social.type LINE_FRIENDS", "call Social.OnSNS");
        Assert.Contains("OpenURL: https://line.me/R/ti/p/%40example", Printed);
        // Type All hands the text and the screenshot path to SocialConnector with an empty url.
        Run("set Social.type All", "call Social.OnSNS", "wait 0.1");
        Assert.Contains("SocialConnector.Share text=脱出ゲームをクリアしたよ！ #escape url= image=" + ScreenShot.FilePath, Printed);
    }

    [Fact]
    public void AScreenshotIsScaledTo500HighSavedAndLoadedBack()
    {
        // The shot is saved as Screenshot.png in persistentDataPath and loaded back.
        Run("load Social", "wait 0.1", "call ScreenShot.ITakeScreenShot", "wait 0.2", "call ScreenShot.LoadScreenShot");

        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screenshot.png")));
        Assert.Contains("= スクショ (Texture2D)", Printed);
        var texture = (Texture2D)ScreenShot.LoadScreenShot();
        // The height is fixed at 500 and the width keeps the screen's aspect. For a 9:16 screen,
        // 500 × 9 / 16 = 281.25, which gives 281.
        Assert.Equal(500, texture.height);
        Assert.Equal(281, texture.width);
    }

    [Fact]
    public void HintPageLoadsByStageAndSwapsTheRectangleWhileShown()
    {
        StartServer();
        Load("ServerCheck", 3f);
        // Init sends the stage number as a string in the "stage" field, together with the ad flag.
        Run("load HintWebView", "wait 0.1", "call HintWebView.Init 12");
        var hint = Find<HintWebView>();

        Assert.Equal("12", server.Requests.Last(r => r.Name == "hint.php").Fields["stage"]);
        Assert.Equal("adon", server.Requests.Last(r => r.Name == "hint.php").Fields["adenable"]);
        var before = Printed.Count();
        Run("call HintWebView.Show");
        Assert.True(hint.IsVisibility);
        Assert.True(hint.GetComponent<WebViewObject>().IsVisible);
        // Hiding the hint page brings the banner back, so a banner line appears among the new
        // lines.
        Run("call HintWebView.Hide", "wait 0.1");
        Assert.False(hint.IsVisibility);
        Assert.Contains("[ad] google show banner ca-app-pub-1000000000000001/1000000014", Printed.Skip(before));
        // Reload sends a new request with the new stage number.
        Run("call HintWebView.Reload 3");
        Assert.Equal("3", server.Requests.Last(r => r.Name == "hint.php").Fields["stage"]);
    }

    [Fact]
    public void TheUguiWebViewLoadsShowsHidesAndTakesHtml()
    {
        StartServer();
        // The URL is set before Init, which loads it. After 0.1 s the load has finished and
        // IsComplete is true.
        Run("set UGUIWebView.url http://game-host.example/bokuoneasia/hint.php", "load UGUIWebView", "call UGUIWebView.Init", "wait 0.1");
        var view = Find<UGUIWebView>();
        var web = view.GetComponent<UniWebView>();

        Assert.True(view.IsComplete);
        Assert.Contains("The hint page", web.html);
        Run("call UGUIWebView.Show");
        Assert.True(web.IsVisible);
        // LoadHTMLString replaces the page's HTML with the given string, and Hide leaves the view
        // invisible.
        Run("call UGUIWebView.Hide", "call UGUIWebView.LoadHTMLString <p>hi</p> http://local/");
        Assert.False(web.IsVisible);
        Assert.Equal("<p>hi</p>", web.html);
        // A page that fails to load leaves IsComplete false.
        Run("call UGUIWebView.Reload http://game-host.example/missing.php", "wait 0.1");
        Assert.False(view.IsComplete);
    }

    [Fact]
    public void SavesRoundTripThroughTheirStores()
    {
        // The MyPlayerPrefs values reach PlayerPrefs only through Flush. Save and Reload then
        // round-trip them through storage.
        Run("call MyPlayerPrefs.SetInt coins 12", "call MyPlayerPrefs.SetString name ぼく", "call MyPlayerPrefs.Flush");
        PlayerPrefs.Save();
        PlayerPrefs.Reload();
        // Rerunning the static constructor makes MyPlayerPrefs reread the store, so the Get calls
        // below see only what was saved.
        typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
        // Session falls back to the given default, "first", for a missing key. Crypt stores its
        // value under some key other than the plain one.
        Run("call MyPlayerPrefs.GetInt coins", "call MyPlayerPrefs.GetString name", "call Session.SetInt life 3", "call Session.GetInt life", "call Session.GetString missing first",
            "call Crypt.SetString 秘密 value", "call Crypt.GetString 秘密");
        // Each Get prints "= " and its value, in call order. The five lines match the five Gets
        // above.
        Assert.Equal(new[] { "= 12", "= ぼく", "= 3", "= first", "= value" }, Printed.Where(l => l.StartsWith("= ")));
        Assert.False(PlayerPrefs.HasKey("秘密"));
        // DeleteKey followed by Flush removes the key from storage, so it is gone after another
        // reload and rerun.
        Run("call MyPlayerPrefs.DeleteKey coins", "call MyPlayerPrefs.Flush");
        PlayerPrefs.Reload();
        typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
        Assert.False(MyPlayerPrefs.HasKey("coins"));

        StartServer();
        // Skip(5) passes over the five save lines above. What remains are the two GetData results,
        // ClearStage and StageMax.
        Run("call DataFile.StageDownLoad http://game-host.example/api/stagedata.php", "wait 0.1", "call DataFile.DataLoad", "call DataFile.GetData ClearStage",
            "call DataFile.StandaloneDataLoad", "call DataFile.GetData StageMax", "call DataFile.Create");
        Assert.Equal(new[] { "= 16", "= 16" }, Printed.Where(l => l.StartsWith("= ")).Skip(5));
        // Create writes the stage data as key=value pairs joined by "&" into
        // StageData/StageData.txt.
        Assert.Equal("StageMax=16&Version=100", File.ReadAllText(Path.Combine(Application.persistentDataPath, "StageData", "StageData.txt")));
    }

    [Fact]
    public void SimpleSavesCountChaptersByStageAndLoadTheirObjects()
    {
        Load("ServerCheck");
        // Stage02 is loaded before the save system, which is given two chapters that each have one
        // stage object and one init object.
        Run("load Stage02", "wait 0.1", "set SimpleSaveSystem.save 2", "set SimpleSaveSystem.save.0.stage_objects s0", "set SimpleSaveSystem.save.0.init_objects i0",
            "set SimpleSaveSystem.save.1.stage_objects s1", "set SimpleSaveSystem.save.1.init_objects i1", "load SimpleSaveSystem", "call SimpleSaveSystem.SaveGame", "call SimpleSaveSystem.LoadGame 2");
        var saves = Find<SimpleSaveSystem>();
        // The chapter count is stored under a key built from the loaded stage, and reaches 1 after
        // one SaveGame.
        Assert.Equal(1, PlayerPrefs.GetInt("stage02_chapter"));
        Assert.False(saves.save[0].stage_objects[0].activeSelf);
        // LoadGame 2 hides chapter 0's stage object and shows chapter 1's init object.
        Assert.True(saves.save[1].init_objects[0].activeSelf);
        // An init object that was set inactive is shown again by LoadGame.
        Run("call SimpleSaveSystem.SaveGame", "set SimpleSaveSystem.save.1.init_objects.0 false", "call SimpleSaveSystem.LoadGame 2");
        Assert.True(saves.save[1].init_objects[0].activeSelf);
    }

    [Fact]
    public void CountersSendTheirRequestOnlyWhenTransmissionIsOn()
    {
        StartServer();
        // The stage being played is read from Session. Here that is Stage03.
        Run("call Session.SetString プレイステージ Stage03", "set AppliDataTransmission.URL http://game-host.example/api/escape/count.php", "load AppliDataTransmission", "wait 0.1",
            "call AppliDataTransmission.DataTransmission ステージ別クリアカウント true", "call AppliDataTransmission.DataTransmission ステージ別プレイカウント true",
            "call AppliDataTransmission.DataTransmission ログインユーザーカウント false");
        var counts = server.Requests.Where(r => r.Name == "count.php").ToList();
        // Only the two calls passing true send anything. A clear count uses mode goal with key
        // "Goal" plus the stage; a play count uses mode play with the stage itself.
        Assert.Equal(new[] { "goal GoalStage03 1", "play Stage03 1" }, counts.Select(c => c.Fields["mode"] + " " + c.Fields["key"] + " " + c.Fields["count"]));

        var before = Printed.Count();
        // The count is taken first, so that only the two Transmission lines from DataCreate and
        // DataCreateToFrom are counted.
        Run("set DataTransmission.transmission true", "load DataTransmission", "call DataTransmission.DataCreate", "call DataTransmission.DataCreateToFrom");
        Assert.Contains("myHash=000000000000&os=android&version=100", Printed);
        Assert.Equal(2, Printed.Skip(before).Count(l => l == "DataTransmission::Transmission"));
    }

    [Fact]
    public void DeviceValuesFollowThePhonesDpiAndTheSafeAreaPushesAnchorsIn()
    {
        foreach (var dpi in new[] { "320", "480" })
        {
            // The DPI comes from the GAME_DPI environment variable. DpiRatio is reset to 0 through
            // its non-public setter, and the static constructor is rerun so the values are worked
            // out again for each DPI.
            Environment.SetEnvironmentVariable("GAME_DPI", dpi);
            typeof(DeviceInfo).GetProperty("DpiRatio").GetSetMethod(true).Invoke(null, new object[] { 0f });
            typeof(DeviceInfo).TypeInitializer.Invoke(null, null);
            Assert.Equal(int.Parse(dpi), PlayerPrefs.GetInt("Dpi"));
            // The ratio is the DPI divided by 160: 320 / 160 = 2 and 480 / 160 = 3.
            Assert.Equal(dpi == "320" ? 2f : 3f, PlayerPrefs.GetFloat("WebDpiRatio"));
        }

        Run("load SafeAreaBounds");
        var rect = Find<SafeAreaBounds>().GetComponent<RectTransform>();
        // On a 1280-high screen, a bottom inset of 40 gives a minimum anchor of 40 / 1280. A top
        // inset of 80 gives a maximum of 1200 / 1280. The width is not narrowed, so the maximum x
        // stays 1.
        Assert.Equal(40f / 1280f, rect.anchorMin.y, 4);
        Assert.Equal(1200f / 1280f, rect.anchorMax.y, 4);
        Assert.Equal(1f, rect.anchorMax.x);

        // Loading the banner anchor with no main camera must not print a NullReferenceException.
        Run("set BannerAnchor.main_camera none", "set BannerAnchor.point BottomCenter", "load BannerAnchor", "wait 0.1");
        Assert.DoesNotContain(Printed, l => l.Contains("NullReferenceException"));
    }
}
