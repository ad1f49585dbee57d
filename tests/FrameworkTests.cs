/*
 * Exercises the game's shared framework: screen moves, close-ups, items, dialogue, menus and
 * hints, a full stage clear, and the story scenes. Each test drives the game with Run command
 * strings, then checks manager fields, Printed log lines and recorded server requests. Stage is
 * the common setup: it starts the server with optional settings, boots the first scene, sizes two
 * panels, then loads the named stage before the test looks up that stage's manager. Ad behaviour
 * is read from Printed lines that begin with "[ad]". Taking Printed.Count() before an action lets
 * a test skip the lines printed while the stage was loading.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FrameworkTests : GameTest
{
    /// <summary>The first scene against the server stand-in (Title starts the ads), then the stage with its panels' scene data.</summary>
    void Stage(string scene, params string[] settings)
    {
        // The settings go to StartServer unchanged; WithNoMovieTheAnswerOpensAtOnce uses this to
        // change the movie mode.
        StartServer(settings);
        Load("ServerCheck", 3f);
        // The two panel sizes are set before the load, so the stage's menu and joint lists already
        // hold 16 entries when it starts. The retry test relies on this, because it expects 16
        // again after a reload. The final 3 seconds let the stage settle before the caller's first
        // step.
        Run("set UI_Menu.nums 16", "set UI_Joint.nums 16", "load " + scene, "wait 3");
    }

    [Fact]
    public void MoveButtonsWalkTheRoomAndFirstVisitsStartTheirText()
    {
        Stage("Stage01");
        var game = Find<Manager01>();

        // The asserts show that two right moves from screen 0 land on screen 2. The 0.1 s wait
        // between the moves lets the first move finish before the second starts.
        Run("call BtnManager.BtnMoveRight", "wait 0.1", "call BtnManager.BtnMoveRight");
        Assert.Equal(2, game.screen.now_screen);
        Assert.True(game.screen.screens[2].activeSelf && !game.screen.screens[0].activeSelf);
        // Entering screen 2 for the first time opens the Up_Text close-up and the bottom text
        // frame together.
        Assert.Equal("Up_Text", game.up_screen.now_up);
        Assert.True(game.ui.tool.bottom.text_frame.activeSelf);
        // Two closes dismiss the text and the close-up. Stepping left and back right reaches
        // screen 2 a second time, and now_up then stays empty, so the text starts only on the
        // first visit.
        Run("call BtnManager.BtnClose", "call BtnManager.BtnClose", "call BtnManager.BtnMoveLeft", "wait 0.1", "call BtnManager.BtnMoveRight");
        Assert.Equal(string.Empty, game.up_screen.now_up);

        // After the tap move and the centre button, the next assert expects screen 2 again.
        Run("call Manager01.OnScrTapMove 6", "call BtnManager.BtnMoveCenter");
        Assert.Equal(2, game.screen.now_screen);
        // Three left moves from screen 2 end on 3, so moving left wraps past 0: 2 → 1 → 0 → 3.
        Run("call BtnManager.BtnMoveLeft", "wait 0.1", "call BtnManager.BtnMoveLeft", "wait 0.1", "call BtnManager.BtnMoveLeft");
        Assert.Equal(3, game.screen.now_screen);
        // Screen 3 is also being visited for the first time, so it opens its text as screen 2 did.
        Assert.Equal("Up_Text", game.up_screen.now_up);
    }

    [Fact]
    public void CloseUpsGoBackThroughTheirHistoryAndSwapTheLowerBanner()
    {
        Stage("Stage00");
        var game = Find<Manager00>();
        // The stage's opening text is closed first, and the count is taken afterwards. This keeps
        // the ad lines printed during loading out of the comparison below.
        Run("call Manager00.TextClose");
        var before = Printed.Count();

        // UpscreenChange replaces "a" in the history instead of adding to it, and the second
        // UpscreenShow pushes "c". That is why up_data holds exactly b, c. The blocker stays on
        // while any close-up is up.
        Run("call Manager00.UpscreenShow a", "call Manager00.UpscreenChange b", "call Manager00.UpscreenShow c");
        Assert.True(game.screen.blocker.activeSelf);
        Assert.Equal(new[] { "b", "c" }, game.up_screen.up_data);
        // Take(2) checks the first two ad lines after the actions, in order: the lower banner is
        // hidden, and a different banner unit is shown for the close-up.
        Assert.Equal(new[] { "[ad] google hide banner ca-app-pub-1000000000000001/1000000012", "[ad] google show banner ca-app-pub-1000000000000001/1000000013" },
            Printed.Skip(before).Where(l => l.StartsWith("[ad]")).Take(2));
        // Each Back pops one entry from the history: c → b, then b → nothing. When the history
        // empties, the blocker is turned off.
        Run("call BtnManager.BtnBack", "wait 0.1");
        Assert.Equal("b", game.up_screen.now_up);
        Run("call BtnManager.BtnBack", "wait 0.1");
        Assert.Equal(string.Empty, game.up_screen.now_up);
        Assert.False(game.screen.blocker.activeSelf);
        // Once the history is empty, the last ad line is the original lower banner shown again.
        Assert.Equal("[ad] google show banner ca-app-pub-1000000000000001/1000000012", Printed.Last(l => l.StartsWith("[ad]")));
        // Close on a single close-up also ends the up state, not only Back.
        Run("call Manager00.UpscreenShow a", "call BtnManager.BtnClose");
        Assert.False(game.up_screen.isUp);
    }

    [Fact]
    public void AnItemFillsTheFirstFreeSlotAndATapCycleSelectsOpensAndDrops()
    {
        // These sets run before Stage, so the item table already holds one entry, "duck" with its
        // description, when the stage loads.
        Run("set ItemManager.item_setting.data 1", "set ItemManager.item_setting.data.0.sprite_name duck", "set ItemManager.item_setting.data.0.text A rubber duck.");
        Stage("Stage00");
        var game = Find<Manager00>();

        // "key" takes box 0, so "duck" goes to box 1, the first free slot. The first tap on that
        // box only selects it, which gives the state "duck_use".
        Run("call Manager00.ItemGet key", "call Manager00.ItemGet duck", "call BtnManager.BtnItemSelect item1");
        Assert.Equal("duck", game.item.box_state[1]);
        Assert.Equal("duck_use", game.item.item_state);
        // A second tap on the selected item moves it to "_up". This opens a close-up named after
        // the sprite and shows the item's text from item_setting.
        Run("wait 0.1", "call BtnManager.BtnItemSelect item1");
        Assert.Equal("duck_up", game.item.item_state);
        Assert.Equal("duck", game.up_screen.now_up);
        Assert.Equal("A rubber duck.", game.ui.text.text_labels.text);
        // A third tap ends the cycle and clears item_state to empty.
        Run("wait 0.1", "call BtnManager.BtnItemSelect item1");
        Assert.Equal(string.Empty, game.item.item_state);
        // Using the duck hides only its own box, number 1; the key in box 0 stays visible.
        Run("call Manager00.ItemUse duck");
        Assert.False(game.item.item_sprite[1].enabled);
        Assert.True(game.item.item_sprite[0].enabled);
    }

    [Fact]
    public void DialogueScrollsWithTagsSkipsAdvancesAndEndsWithTheCloseButton()
    {
        // This prefix addresses the parameter entries of the single stage_text event.
        var line = "set Manager00.stage_text.0.parameters.";
        // The character setting maps tag Boku to the name ぼく. Event "talk" has three lines: a red
        // line with two tags, a line ending in a lone "[", and a line with character None.
        Run("set UI_Character.setting 1", "set UI_Character.setting.0.name ぼく", "set UI_Character.setting.0.tag Boku",
            "set Manager00.stage_text 1", "set Manager00.stage_text.0.event_name talk", "set Manager00.stage_text.0.parameters 3",
            line + "0.character Boku", line + "0.text_color 1,0,0,1", line + "0.text a red apple", line + "0.tags 2",
            line + "0.tags.0.target red", line + "0.tags.0.tag_code [ff0000]", line + "0.tags.1.target apple", line + "0.tags.1.tag_code [w0.5]",
            line + "1.character Boku", line + "1.text bye [", line + "2.character None");
        Stage("Stage00");
        var game = Find<Manager00>();

        // After 0.2 s the first line is still scrolling, so the asserts below see it part-way
        // through.
        Run("call Manager00.TextShow talk 0", "wait 0.2");
        var label = game.ui.text.text_labels;
        Assert.Equal("ぼく", game.ui.chara.name_labels.text);
        Assert.True(game.ui.chara.chara_left.enabled);
        Assert.Equal(Color.red, label.color);
        // The tag for "red" puts its tag_code before the word and "[-]" after it. The "[w0.5]"
        // code for "apple" never appears in the label; the scroll has reached only the "a" of
        // "apple".
        Assert.Equal("a [ff0000]red[-] a", label.text);
        // A tap while the line is scrolling completes it at once instead of advancing.
        Run("call BtnManager.BtnTap");
        Assert.Equal("a [ff0000]red[-] apple", label.text);
        // A tap on a finished line advances to parameter 1. Its unmatched "[" is printed as
        // written, not read as a tag.
        Run("wait 0.1", "call BtnManager.BtnTap", "wait 1");
        Assert.Equal("bye [", label.text);
        // The close button appears once the dialogue has no more lines to show.
        Assert.True(game.ui.tool.action.btn_close.activeSelf);

        // After closing, asking for an event name that stage_text does not hold leaves the frame
        // active and the last line unchanged.
        Run("call BtnManager.BtnClose", "call Manager00.TextShow nothing", "wait 0.5");
        Assert.True(game.ui.tool.bottom.text_frame.activeSelf);
        Assert.Equal("bye [", label.text);
    }

    [Fact]
    public void MenuBacklogAndHintsWithTheRewardedMovieOpeningTheAnswer()
    {
        Stage("Stage01");
        var ui = Find<Manager01>().ui;
        // The count is taken so the menu's banner line is looked for only among lines printed
        // after the stage loaded.
        var before = Printed.Count();

        Run("call BtnManager.BtnMenuShow");
        Assert.True(ui.menu.obj.activeSelf);
        Assert.Contains("[ad] google show banner ca-app-pub-1000000000000001/1000000014", Printed.Skip(before));
        // The 0.1 s waits between the buttons let each panel finish opening or closing before the
        // next button is pressed.
        Run("wait 0.1", "call BtnManager.BtnMenuClose", "wait 0.1", "call BtnManager.BtnBackLogShow");
        Assert.False(ui.menu.obj.activeSelf);
        Assert.True(ui.log.obj.activeSelf);
        Run("wait 0.1", "call BtnManager.BtnBackLogClose", "wait 0.1", "call BtnManager.BtnHintMenuShow");
        Assert.False(ui.log.obj.activeSelf);
        // The hint label is filled when the hint menu opens.
        Assert.Equal("窓が開いているみたい。", ui.hint.hint01_label.text);

        // Asking for the answer first shows the answerad panel, which offers a movie.
        Run("call UI_Hint.OnHint01", "call UI_Hint.OnAnswer");
        Assert.True(ui.hint.answerad.activeSelf);
        // Watching the movie prints a rewarded-video line. After 0.5 s the offer panel closes and
        // the answer label is shown.
        Run("call UI_Hint.OnMovieLook", "wait 0.5");
        Assert.Contains("[ad] nend show rewarded video 802557", Printed);
        Assert.False(ui.hint.answerad.activeSelf);
        Assert.True(ui.hint.answer_label.gameObject.activeSelf);
        // Each panel is closed in turn, and the hint panel itself ends inactive.
        Run("call UI_Hint.OnLookNo", "call UI_Hint.OnHintClose", "call BtnManager.BtnHintMenuClose");
        Assert.False(ui.hint.obj.activeSelf);
    }

    [Fact]
    public void WithNoMovieTheAnswerOpensAtOnce()
    {
        // With this movie mode setting, OnMovieLook prints no rewarded-video line and closes the
        // offer panel straight away.
        Stage("Stage01", "moviemode=vungle");
        var hint = Find<Manager01>().ui.hint;

        Run("call BtnManager.BtnHintMenuShow", "call UI_Hint.OnAnswer", "call UI_Hint.OnMovieLook");
        Assert.False(hint.answerad.activeSelf);
        Assert.DoesNotContain(Printed, l => l.Contains("show rewarded"));
    }

    [Fact]
    public void Stage01PlayedThroughSavesLogsAndShowsTheClearThenRetries()
    {
        Stage("Stage01");
        // The fixed script runs the tutorial, closes two panels, opens the window and backs out
        // twice. The waits between steps give each animation time to finish. The final 5 seconds
        // let the clear sequence save and show its panel.
        Run("call Manager01.OnTurtorialStart", "wait 1", "call Manager01.OnTurtorialNext", "wait 1", "call Manager01.OnTurtorialClose", "wait 2",
            "call BtnManager.BtnClose", "call BtnManager.BtnClose", "call Manager01.OnWindow", "wait 2", "call BtnManager.BtnBack", "wait 0.1", "call BtnManager.BtnBack", "wait 5");
        var ui = Find<Manager01>().ui;

        // A clear writes "Clear" under ClearStage plus the stage number, and records the stage as
        // LastStage.
        Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage1"));
        Assert.Equal(1, PlayerPrefs.GetInt("LastStage"));
        // Single requires exactly one clear log request; a missing or repeated send would make it
        // throw.
        Assert.Equal("1", server.Requests.Single(r => r.Name == "appli_log.php" && r.Fields.ContainsKey("clearstage")).Fields["clearstage"]);
        Assert.True(ui.clear.obj.activeSelf);
        // The clear button leads to the joint panel, with the first stage number shown.
        Run("call BtnManager.BtnClear", "wait 2");
        Assert.True(ui.joint.obj.activeSelf);
        Assert.True(ui.joint.nums[0].activeSelf);
        // Retry reloads the same scene. The new manager carries a different ui object, yet the
        // joint list still has 16 entries, because the set commands apply again on each load.
        Run("call BtnManager.BtnRetry", "wait 3");
        Assert.Equal("Stage01", Active);
        Assert.NotSame(ui, Find<Manager01>().ui);
        Assert.Equal(16, Find<Manager01>().ui.joint.nums.Count);
        // No line starting with "Exception" may have been printed during the whole run.
        Assert.DoesNotContain(Printed, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void NextFromAStageLoadsTheFollowingOneAndATapRunsItsGimmick()
    {
        Stage("Stage00");
        // The collider is added so the tap on "gimmick" has something to hit, and TestGimmic
        // reacts to that tap.
        var gimmick = new GameObject("gimmick");
        gimmick.AddComponent<BoxCollider2D>();
        gimmick.AddComponent<TestGimmic>();
        Run("tap gimmick");
        Assert.Contains("Chhhhhhhhhhhhhhhhhhhhhhhhhhhh", Printed);

        // BtnNext from Stage00 loads Stage01, the next number.
        Run("call BtnManager.BtnNext", "wait 3");
        Assert.Equal("Stage01", Active);
        Assert.DoesNotContain(Printed, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void TheStoryScenesStepOnBackToTheirResult()
    {
        // These are the same boot steps Stage uses, without sizing the stage panels.
        StartServer();
        Load("ServerCheck", 3f);
        // One Back on the opening moves it from its first screen to screen 1.
        Run("load OpeningManager", "wait 3", "call BtnManager.BtnBack", "wait 3");
        Assert.Equal(1, Find<OpeningManager>().screen.now_screen);
        Run("call BtnManager.BtnClose", "call BtnManager.BtnBack", "wait 4");
        Assert.Equal("Stage01", Active);

        Run("load NormalEnd", "wait 3");
        // Five Back steps of 5 s each, then four black-back taps of 8 s each, reach the normal
        // ending's result.
        for (int i = 0; i < 5; i++) Run("call BtnManager.BtnBack", "wait 5");
        for (int i = 0; i < 4; i++) Run("call NormalEndManager.OnBlackBackBtn", "wait 8");
        Assert.True(Find<NormalEndManager>().result.activeSelf);

        Run("load TrueEnd", "wait 3");
        // The true ending needs six Back steps, each followed by a 20-second wait, before its
        // result appears.
        for (int i = 0; i < 6; i++) Run("call BtnManager.BtnBack", "wait 20");
        Assert.True(Find<TrueEndManager>().result.activeSelf);
    }
}
