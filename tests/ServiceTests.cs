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
    public void QuestionnairePagesTakeTheirQuestionsAndAChoiceEnablesNext()
    {
        var host = SceneManager.beforeAwake;
        SceneManager.beforeAwake = scene =>
        {
            var q = scene.GetRootGameObjects()[0].GetComponent<QuestionnaireBase>();
            q.questions.Add(new QuestionnaireBase.Question { tag = "チェックボックス", question = "好きなもの", answers = new[] { "りんご", "みかん" } });
            q.questions.Add(new QuestionnaireBase.Question { tag = "ラジオボタン", question = "年齢", answers = new[] { "10代", "20代" } });
            q.questions.Add(new QuestionnaireBase.Question { tag = "自由記述", question = "感想" });
            for (int i = 0; i < 5; i++)
            {
                var page = new GameObject("page" + i) { placeholder = true };
                page.transform.SetParent(q.transform);
                var p = page.AddComponent<QuestionnairePage>();
                typeof(QuestionnairePage).GetField("type", Private).SetValue(p, i == 0 ? QuestionnairePage.AnswerType.FirstPage : i == 4 ? QuestionnairePage.AnswerType.LastPage : QuestionnairePage.AnswerType.CheckBox);
                foreach (var answer in new[] { typeof(CheckBox), typeof(RadioButton), typeof(InputSpace) })
                {
                    var child = new GameObject(answer.Name) { placeholder = true };
                    child.transform.SetParent(page.transform);
                    child.AddComponent(answer);
                }
                q.pages.Add(p);
            }
            host(scene);
        };
        try { Run("set CheckBox.answer_labels 2", "set RadioButton.answer_labels 2", "load QuestionnaireBase", "wait 0.1"); }
        finally { SceneManager.beforeAwake = host; }
        var questionnaire = Find<QuestionnaireBase>();
        var pages = questionnaire.pages;

        Assert.Equal(QuestionnairePage.AnswerType.CheckBox, pages[1].Type);
        Assert.Equal(QuestionnairePage.AnswerType.RadioButton, pages[2].Type);
        Assert.Equal(QuestionnairePage.AnswerType.InputSpace, pages[3].Type);
        Assert.Equal("好きなもの", pages[1].transform.Find("question_label").GetComponent<UILabel>().text);
        Assert.Equal("みかん", pages[1].GetComponentInChildren<CheckBox>(true).GetComponentsInChildren<UILabel>(true)[1].text);

        Run("call QuestionnaireBase.OnNextButton");
        Assert.True(pages[1].IsActive && !pages[0].IsActive);
        Assert.False(questionnaire.next_button.activeSelf);
        var toggle = new GameObject("mikan").AddComponent<UIToggle>();
        toggle.value = true;
        pages[1].GetComponentInChildren<CheckBox>().OnRadioButton(toggle);
        Assert.True(questionnaire.next_button.activeSelf);
        Assert.Equal("1", pages[1].Data);

        Run("call QuestionnaireBase.OnNextButton", "call QuestionnaireBase.OnNextButton");
        var input = pages[3].GetComponentInChildren<InputSpace>();
        input.GetComponentInChildren<UIInput>().value = "楽しかった";
        input.OnInput();
        Assert.True(questionnaire.next_button.activeSelf);
        Assert.Equal("楽しかった", pages[3].Data);
    }

    [Fact]
    public void SharingGetsTheTextThenOpensTheIntentOrSharesTheScreenshot()
    {
        StartServer();
        Run("load Social", "wait 0.1");
        var social = Find<Social>();

        Run("call Social.OnSNS", "wait 0.1");
        Assert.Equal("twitter", server.Requests.Last(r => r.Name == "str.php").Fields["type"]);
        Assert.Contains("OpenURL: https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL("脱出ゲームをクリアしたよ！ #escape"), Printed);
        Assert.True(AdInterstitial.IsExclusion);
        social.type = Social.SNSType.LINE;
        Run("call Social.OnSNS", "wait 0.1");
        Assert.Contains(Printed, l => l.StartsWith("OpenURL: http://line.me/R/msg/text/?"));
        social.type = Social.SNSType.LINE_FRIENDS;
        Run("call Social.OnSNS");
        Assert.Contains("OpenURL: https://line.me/R/ti/p/%40example", Printed);
        social.type = Social.SNSType.All;
        Run("call Social.OnSNS", "wait 0.1");
        Assert.Contains("SocialConnector.Share text=脱出ゲームをクリアしたよ！ #escape url= image=" + ScreenShot.FilePath, Printed);
    }

    [Fact]
    public void AScreenshotIsScaledTo500HighSavedAndLoadedBack()
    {
        Run("load Social", "wait 0.1");
        bool saved = false;
        Find<Social>().StartCoroutine(ScreenShot.ITakeScreenShot(() => saved = true));
        Run("wait 0.2");

        Assert.True(saved);
        Assert.Equal(Path.Combine(Application.persistentDataPath, "Screenshot.png"), ScreenShot.FilePath.Replace('/', Path.DirectorySeparatorChar));
        var texture = (Texture2D)ScreenShot.LoadScreenShot();
        Assert.Equal(500, texture.height);
        Assert.Equal(281, texture.width);
        Assert.Equal(0.5f, texture.GetPixel(10, 10).r, 2);
    }

    [Fact]
    public void HintPageLoadsByStageAndSwapsTheRectangleWhileShown()
    {
        StartServer();
        Load("ServerCheck", 3f);
        var camera = new GameObject("UICamera") { tag = "UICamera" };
        camera.AddComponent<Camera>();
        UnityEngine.Object.DontDestroyOnLoad(camera);
        Run("load HintWebView", "wait 0.1", "call HintWebView.Init 12");
        var hint = Find<HintWebView>();

        Assert.Equal("12", server.Requests.Last(r => r.Name == "hint.php").Fields["stage"]);
        Assert.Equal("adon", server.Requests.Last(r => r.Name == "hint.php").Fields["adenable"]);
        var before = Printed.Count();
        Run("call HintWebView.Show");
        Assert.True(hint.IsVisibility);
        Assert.True(hint.GetComponent<WebViewObject>().IsVisible);
        Run("call HintWebView.Hide", "wait 0.1");
        Assert.False(hint.IsVisibility);
        Assert.Contains("[ad] google show banner ca-app-pub-1000000000000001/1000000014", Printed.Skip(before));
        Run("call HintWebView.Reload 3");
        Assert.Equal("3", server.Requests.Last(r => r.Name == "hint.php").Fields["stage"]);
    }

    [Fact]
    public void TheUguiWebViewLoadsShowsHidesAndTakesHtml()
    {
        StartServer();
        Run("set UGUIWebView.url http://game-host.example/bokuoneasia/hint.php", "load UGUIWebView", "call UGUIWebView.Init", "wait 0.1");
        var view = Find<UGUIWebView>();
        var web = view.GetComponent<UniWebView>();

        Assert.True(view.IsComplete);
        Assert.Contains("The hint page", web.html);
        Run("call UGUIWebView.Show");
        Assert.True(web.IsVisible);
        Run("call UGUIWebView.Hide", "call UGUIWebView.LoadHTMLString <p>hi</p> http://local/");
        Assert.False(web.IsVisible);
        Assert.Equal("<p>hi</p>", web.html);
        Run("call UGUIWebView.Reload http://game-host.example/missing.php", "wait 0.1");
        Assert.False(view.IsComplete);
    }

    [Fact]
    public void SavesRoundTripThroughTheirStores()
    {
        MyPlayerPrefs.SetInt("coins", 12);
        MyPlayerPrefs.SetString("name", "ぼく");
        MyPlayerPrefs.Flush();
        PlayerPrefs.Save();
        PlayerPrefs.Reload();
        typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
        Assert.Equal(12, MyPlayerPrefs.GetInt("coins"));
        Assert.Equal("ぼく", MyPlayerPrefs.GetString("name"));

        Session.SetInt("life", 3);
        Assert.Equal(3, Session.GetInt("life"));
        Assert.Equal("first", Session.GetString("missing", "first"));

        var crypt = typeof(ServerCheck).Assembly.GetType("Crypt");
        crypt.GetMethod("SetString").Invoke(null, new object[] { "秘密", "value" });
        Assert.False(PlayerPrefs.HasKey("秘密"));
        Assert.Equal("value", crypt.GetMethod("GetString", new[] { typeof(string) }).Invoke(null, new object[] { "秘密" }));

        StartServer();
        Run("load Social", "wait 0.1");
        Find<Social>().StartCoroutine(DataFile.StageDownLoad("http://game-host.example/api/stagedata.php"));
        Run("wait 0.1");
        DataFile.DataLoad();
        Assert.Equal("16", DataFile.GetData("ClearStage"));
        DataFile.StandaloneDataLoad();
        Assert.Equal("16", DataFile.GetData("StageMax"));
        DataFile.Create();
        Assert.Equal("StageMax=16&Version=100", File.ReadAllText(Path.Combine(Application.persistentDataPath, "StageData", "StageData.txt")));
    }

    [Fact]
    public void SimpleSavesCountChaptersByStageAndLoadTheirObjects()
    {
        Load("ServerCheck");
        Run("load Stage02", "wait 0.1");
        var saves = new GameObject("saves").AddComponent<SimpleSaveSystem>();
        saves.save = Enumerable.Range(0, 2).Select(i => new SimpleSaveSystem.SaveData { stage_objects = new[] { new GameObject("s" + i) }, init_objects = new[] { new GameObject("i" + i) } }).ToList();
        saves.SaveGame();
        Assert.Equal(1, PlayerPrefs.GetInt("stage02_chapter"));
        saves.StartCoroutine(saves.LoadGame(2));
        Assert.False(saves.save[0].stage_objects[0].activeSelf);
        Assert.True(saves.save[1].init_objects[0].activeSelf);
    }

    [Fact]
    public void CountersSendTheirRequestOnlyWhenTransmissionIsOn()
    {
        StartServer();
        Session.SetString("プレイステージ", "Stage03");
        Run("set AppliDataTransmission.URL http://game-host.example/api/escape/count.php", "load AppliDataTransmission", "wait 0.1");
        AppliDataTransmission.DataTransmission(DataType.ステージ別クリアカウント, true);
        var count = server.Requests.Single(r => r.Name == "count.php");
        Assert.Equal("goal", count.Fields["mode"]);
        Assert.Equal("GoalStage03", count.Fields["key"]);
        Assert.Equal("1", count.Fields["count"]);
        AppliDataTransmission.DataTransmission(DataType.ログインユーザーカウント, false);
        Assert.Single(server.Requests, r => r.Name == "count.php");

        var before = Printed.Count();
        Run("set DataTransmission.transmission true", "load DataTransmission", "call DataTransmission.DataCreate", "call DataTransmission.DataCreateToFrom");
        Assert.Contains("myHash=000000000000&os=android&version=100", Printed);
        Assert.Equal(2, Printed.Skip(before).Count(l => l == "DataTransmission::Transmission"));
    }

    [Fact]
    public void DeviceValuesAreSavedAndTheSafeAreaPushesAnchorsIn()
    {
        typeof(DeviceInfo).GetProperty("DpiRatio").GetSetMethod(true).Invoke(null, new object[] { 0f });
        typeof(DeviceInfo).TypeInitializer.Invoke(null, null);
        Assert.Equal(0, PlayerPrefs.GetInt("Dpi"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("WebDpiRatio"));
        Assert.Equal("false", PlayerPrefs.GetString("istablet"));

        Run("load SafeAreaBounds");
        var rect = Find<SafeAreaBounds>().GetComponent<RectTransform>();
        Assert.Equal(40f / 1280f, rect.anchorMin.y, 4);
        Assert.Equal(1200f / 1280f, rect.anchorMax.y, 4);
        Assert.Equal(1f, rect.anchorMax.x);
    }
}
