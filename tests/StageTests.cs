/*
 * Plays each stage from its first screen to its clear, using short step names. Stage remembers the
 * stage's manager name in a field, boots the server and first scene, applies the test's sets, and
 * loads the stage. Play turns each step into a Run command; bare method names go to that manager,
 * so Play is only valid after Stage. Cleared waits for the clear sequence, then checks the saved
 * clear and its log request. Stages with an input gimmick are given their button lists and OK
 * event through sets, since the sequence needs them in place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each stage played from the host to its clear, with the scene data a scene file would hold given by `set`.</summary>
public class StageTests : GameTest
{
    /// <summary>
    /// Stage sets this field and Play reads it. It is null until Stage has run.
    /// </summary>
    string manager;

    /// <summary>Boots the first scene against the server stand-in, gives the scene data, loads the stage.</summary>
    void Stage(int n, params string[] sets)
    {
        // The "00" format pads to two digits: 2 becomes "Manager02" and 10 becomes "Manager10".
        manager = "Manager" + n.ToString("00");
        StartServer();
        Load("ServerCheck", 3f);
        // The test's sets come first, so the scene data is in place before the panel sizes and the
        // stage load.
        Run(sets.Concat(new[] { "set UI_Menu.nums 16", "set UI_Joint.nums 16", "load Stage" + n.ToString("00"), "wait 3" }).ToArray());
    }

    /// <summary>Steps: "close", "back", "select N" (item box N), "wait S", "Class.Method args", or a method of the stage's manager.</summary>
    void Play(params string[] steps)
    {
        foreach (var step in steps)
        {
            // Steps are matched in this order. "select 0" becomes item0, because Substring(7)
            // skips "select ". A step whose first word contains a dot, such as "InputSt04.OnBtn
            // 0", is called as written; any other step, such as "OnGlass", becomes a call on the
            // manager.
            if (step == "close") Run("call BtnManager.BtnClose");
            else if (step == "back") Run("call BtnManager.BtnBack");
            else if (step.StartsWith("select ")) Run("call BtnManager.BtnItemSelect item" + step.Substring(7));
            else if (step.StartsWith("wait ")) Run(step);
            else Run("call " + (step.Split(' ')[0].Contains(".") ? "" : manager + ".") + step);
        }
    }

    void Cleared(int n)
    {
        // The 5-second wait lets the clear save its key and send its log before the checks.
        Run("wait 5");
        Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage" + n));
        // Contains accepts other log requests, as long as one carries this stage's number in
        // clearstage.
        Assert.Contains(server.Requests, r => r.Name == "appli_log.php" && r.Fields.ContainsKey("clearstage") && r.Fields["clearstage"] == n.ToString());
    }

    /// <summary>
    /// Builds a step list with the same step repeated, for multiple presses of one input button.
    /// </summary>
    static string[] Repeat(string step, int times) { return Enumerable.Repeat(step, times).ToArray(); }

    [Fact]
    public void Stage00GivesTheDuckAndReadsItsTextGimmick()
    {
        Stage(0, "set Manager00.stage_text 1", "set Manager00.stage_text.0.event_name test", "set Manager00.stage_text.0.parameters 2", "set Manager00.stage_text.0.parameters.0.character System",
            "set Manager00.stage_text.0.parameters.0.text quack", "set Manager00.stage_text.0.parameters.0.tags 1", "set Manager00.stage_text.0.parameters.0.tags.0.target quack",
            "set Manager00.stage_text.0.parameters.0.tags.0.tag_code duckgimmick");
        var game = Find<Manager00>();
        // The dummy item goes into box 0 and opens its close-up. The text's tag_code is kept as
        // text_gimmic.
        Play("GetDummy", "TextShow test 0");
        Assert.Equal("duck", game.item.box_state[0]);
        Assert.Equal("duck", game.up_screen.now_up);
        Assert.Equal("duckgimmick", game.ui.text.text_gimmic);
        // Stage 0 is never marked cleared by these steps.
        Assert.False(PlayerPrefs.HasKey("ClearStage0"));
    }

    [Fact]
    public void Stage02FillsThePotOnlyWhenItIsOpen()
    {
        // With the pot starting closed, using the glass on it does not clear the stage.
        Stage(2, "set Manager02.st02up.podopen false");
        Play("close", "OnGlass", "close", "close", "OnItemPot", "close", "close", "select 0", "OnGlass", "close");
        Assert.False(PlayerPrefs.HasKey("ClearStage2"));
        // Opening the pot first lets the same glass step clear the stage.
        Play("OnUpItemPot", "OnGlass", "close", "back");
        Cleared(2);
    }

    [Fact]
    public void Stage03DustsWithTheClothTakenWithTheChair()
    {
        Stage(3);
        // The three dust spots are wiped in order with the cloth selected.
        Play("close", "OnItemChair", "close", "close", "select 0", "OnItemCloth", "close", "close", "select 0", "OnDust 1", "OnDust 2", "OnDust 3", "close", "back");
        Cleared(3);
    }

    [Fact]
    public void Stage04OpensTheShelfByCodeThenTheRemoteWorksTheTv()
    {
        Stage(4, "set InputSt04.btn1 4", "set InputSt04.btn2 4", "set InputSt04.btn3 4", "set InputSt04.okevent Manager04.InputAfter");
        // A single press before OK is rejected, and the shelf input close-up stays open.
        Play("close", "OnScr01ShelfSt04", "InputSt04.OnBtn 0", "InputSt04.OnOkBtnCheck");
        Assert.Equal("Up_Scr01_Shelfbtn", Find<Manager04>().up_screen.now_up);
        Play(Repeat("InputSt04.OnBtn 0", 3));
        // Together with the earlier press, button 0 is pressed 4 times, button 1 twice and button
        // 2 three times. This accepted sequence opens the shelf.
        Play("InputSt04.OnBtn 1", "InputSt04.OnBtn 1", "InputSt04.OnBtn 2", "InputSt04.OnBtn 2", "InputSt04.OnBtn 2", "InputSt04.OnOkBtnCheck", "wait 2");
        Assert.Equal("Up_Scr00_Shelf", Find<Manager04>().up_screen.now_up);
        Play("close", "OnItemRemocon", "close", "close", "select 0", "OnScr00TV", "close", "back");
        Cleared(4);
    }

    [Fact]
    public void Stage05TradesAlongTheShopsToTheFishBox()
    {
        Stage(5);
        Play("close", "OnYaoya", "close", "close", "close", "select 0", "OnUpPost", "close", "close", "OnYaoya", "close", "close", "close",
            "OnKusuriya", "close", "select 0", "OnKusuriya", "close", "close", "close", "OnSakanya", "close", "select 0", "OnSakanya", "close", "close");
        Cleared(5);
    }

    [Fact]
    public void Stage06CutsTheRopeAndOpensTheBoxByCodeAfterAMiss()
    {
        Stage(6, "set InputSt06.btns 3", "set SpriteController.sprite 5", "set InputSt06.btncols 3", "set InputSt06.okevent Manager06.InputAfter");
        // OK with nothing entered shows the miss mark, which has cleared 1 second later.
        Play("close", "OnItemScissors", "close", "close", "select 1", "OnUpItemFishbox", "close", "OnUpItemFishbox", "InputSt06.OnOkBtn");
        var input = Find<InputSt06>();
        Assert.True(input.batsu.activeSelf);
        Play("wait 1");
        Assert.False(input.batsu.activeSelf);
        // Buttons 0, 1 and 2 are pressed 3, 2 and 4 times before OK opens the box.
        Play(Repeat("InputSt06.OnBtn 0", 3));
        Play(Repeat("InputSt06.OnBtn 1", 2));
        Play(Repeat("InputSt06.OnBtn 2", 4));
        Play("InputSt06.OnOkBtn", "OnUpItemFishbox", "close", "back");
        Cleared(6);
    }

    [Fact]
    public void Stage07PaysAtTheShopAfterTheTimeCode()
    {
        Stage(7, "set Manager07.st07up.bagopen false", "set InputSt07.btnnums 4", "set SpriteController.sprite 10", "set InputSt07.okevent Manager07.InputAfter");
        Play("close", "OnMama", "close", "close", "OnBagSt07", "OnUpBag", "OnUpBag", "close", "close", "select 0", "OnMoneyInWalet", "close", "close", "OnOutSide",
            "OnYaoya", "close", "OnYaoya", "InputSt07.OnOkBtn");
        // The first OK, with no presses, shows the NG object.
        Assert.True(Find<InputSt07>().ngobj.activeSelf);
        // After the NG object clears, the presses are 1 on button 0, 3 on button 1 and 1 on button
        // 2, and OK is then accepted.
        Play("wait 1", "InputSt07.OnBtn 0", "InputSt07.OnBtn 1", "InputSt07.OnBtn 1", "InputSt07.OnBtn 1", "InputSt07.OnBtn 2", "InputSt07.OnOkBtn", "close", "back");
        Cleared(7);
    }

    [Fact]
    public void Stage08OpensTheMedicineBoxByItsBars()
    {
        Stage(8, "set Manager08.st08up.boxopen false", "set InputSt08.bar1 4", "set InputSt08.bar2 4", "set InputSt08.bar3 4", "set InputSt08.bar4 4", "set InputSt08.okevent Manager08.InputAfter");
        // The medicine box opens after button 0 once, button 1 three times and button 3 twice.
        // Reopening its close-up then finishes the stage.
        Play("close", "OnItemCutter", "close", "close", "OnBoxGenkan", "close", "select 0", "OnUpBox", "OnUpBox", "close", "OnItemMedicBox", "close", "OnUpItemMedic",
            "InputSt08.OnBtn 0", "InputSt08.OnBtn 1", "InputSt08.OnBtn 1", "InputSt08.OnBtn 1", "InputSt08.OnBtn 3", "InputSt08.OnBtn 3", "close", "OnUpItemMedic", "close", "back");
        Cleared(8);
    }

    [Fact]
    public void Stage09SortsTheBottlesAndAWrongSortStartsAgain()
    {
        // Each of the nine bottle lists gets six entries.
        var lists = new[] { "1_1", "1_2", "1_3", "2_1", "2_2", "2_3", "3_1", "3_2", "3_3" }.Select(l => "set Manager09.medic" + l + " 6");
        Stage(9, lists.Concat(new[] { "set Manager09.numtext 3" }).ToArray());
        var game = Find<Manager09>();
        Play("close", "select 0", "OnMedicBag1", "OnMedicBag2", "select 1", "OnMedicBag1", "OnMedicBag3", "select 2", "OnMedicBag3", "OnMedicBag3", "close");
        // The first, wrong sort leaves "2" in the first counter and puts the st09_1 medicine box
        // item in box 0.
        Assert.Equal("2", game.numtext[0].text);
        Assert.Equal("item_medicinebox_st09_1", game.item.box_state[0]);
        // A second wrong sort is judged on its own bottles, not on the last round's
        Play("select 0", "OnMedicBag2", "OnMedicBag2", "select 1", "OnMedicBag2", "OnMedicBag2", "select 2", "OnMedicBag2", "OnMedicBag2", "close", "wait 5");
        Assert.False(PlayerPrefs.HasKey("ClearStage9"));
        // The second wrong sort writes its "2" to the second counter and does not clear the stage.
        Assert.Equal("2", game.numtext[1].text);
        // The third sort places the bottles as the stage expects, so the stage clears.
        Play("select 0", "OnMedicBag1", "OnMedicBag2", "select 1", "OnMedicBag1", "OnMedicBag3", "select 2", "OnMedicBag2", "OnMedicBag3", "close");
        Cleared(9);
    }

    [Fact]
    public void Stage10PlacesTheBlocksAndClearsWhenAllHaveMoved()
    {
        Stage(10);
        // All three block-move callbacks must run before the final close and back can clear the
        // stage.
        Play("close", "OnGreenBlock", "close", "close", "OnRedBlock", "close", "close", "OnYellowBlock", "close", "close",
            "select 0", "OnUpBlock", "select 1", "OnUpBlock", "select 2", "OnUpBlock", "RedBlockMoveAfter", "YellowMoveAfter", "GreenMoveAfter", "close", "back");
        Cleared(10);
    }

    [Fact]
    public void Stage11OpensTheShelvesByColourCodeAndKey()
    {
        Stage(11, "set InputSt11.btncolor 3", "set InputSt11.okevent Manager11.InputAfter");
        Play("close", "OnItemMemo", "close", "close", "OnScr01ShelfSt11", "InputSt11.OnBtn 0", "InputSt11.OnOkBtn");
        // A wrong colour code changes the first button's colour away from white.
        Assert.NotEqual(Color.white, Find<InputSt11>().btncolor[0].color);
        // With the first press, button 0 is pressed 8 times in all, then button 1 once, before OK
        // is accepted.
        Play(Repeat("InputSt11.OnBtn 0", 7));
        Play("InputSt11.OnBtn 1", "InputSt11.OnOkBtn", "close", "close", "OnScr01ShelfSt11", "close", "OnItemKey", "close", "close", "select 0", "OnScr00ShelfSt11", "OnScr00ShelfSt11", "OnItemWool", "close", "back");
        Cleared(11);
    }

    [Fact]
    public void Stage12OpensTheDrinkByCodeAndEndsWithJoy()
    {
        Stage(12, "set InputSt12.btnnums 3", "set SpriteController.sprite 10", "set InputSt12.okevent Manager12.InputAfter");
        Play("close", "OnKusuriDrink", "InputSt12.OnOkBtn");
        // A wrong OK keeps the input close-up open.
        Assert.Equal("Up_Scr08_Drink_Input", Find<Manager12>().up_screen.now_up);
        // Buttons 0, 1 and 2 are pressed 2, 3 and 7 times before OK. After that, the drink opens
        // to its plain close-up.
        Play(Repeat("InputSt12.OnBtn 0", 2));
        Play(Repeat("InputSt12.OnBtn 1", 3));
        Play(Repeat("InputSt12.OnBtn 2", 7));
        Play("InputSt12.OnOkBtn", "close", "close", "OnKusuriDrink");
        Assert.Equal("Up_Scr08_Drink", Find<Manager12>().up_screen.now_up);
        Play("close", "close", "OnJoy", "close", "back");
        Cleared(12);
    }

    [Fact]
    public void Stage13TypesTheAnswerAfterAMissThenTapesTheWall()
    {
        // The answer text and the clear and miss events are set. A wrong entry calls InputMiss and
        // a correct one calls InputAfter.
        Stage(13, "set Gimmic_Keyboard.answer_text 1225", "set Gimmic_Keyboard.clear Manager13.InputAfter", "set Gimmic_Keyboard.faild Manager13.InputMiss");
        var game = Find<Manager13>();
        Play("close", "OnScr01ShelfSt13", "Gimmic_Keyboard.TextInput 0000", "Gimmic_Keyboard.TextCheck");
        // A wrong entry closes the keyboard.
        Assert.False(game.keyboard.activeSelf);
        Play("close", "close", "OnScr01ShelfSt13", "Gimmic_Keyboard.TextInput 1225", "Gimmic_Keyboard.TextCheck", "close", "close", "OnScr01ShelfSt13");
        // Once the right text is given, reopening the shelf shows the plain shelf close-up instead
        // of the keyboard.
        Assert.Equal("Up_Scr01_Shelf", game.up_screen.now_up);
        Play("close", "close", "OnItemTape", "close", "close", "select 0", "OnWallDamage", "close", "back");
        Cleared(13);
    }

    [Fact]
    public void Stage14TiesTheFlowersIntoABouquetForMother()
    {
        Stage(14);
        // The three flowers and the ribbon are collected. Using the ribbon makes the bouquet,
        // which is then given to the mother.
        Play("close", "OnItemRedFlower", "close", "close", "OnItemBlueFlower", "close", "close", "OnItemYellowFlower", "close", "close",
            "OnItemRibbon", "close", "select 0", "OnUpRibbonHantaba", "close", "close", "select 0", "OnMamaSt14", "close", "back");
        Cleared(14);
    }

    [Fact]
    public void Stage15PicksTheDustUnlocksTheShelfAndFramesThePhoto()
    {
        Stage(15, "set Manager15.st15up.frameopen false");
        // With the frame starting closed, the back panels are tapped in this order. Selecting box
        // 0 on panel 3 finishes the frame.
        Play("close", "OnYaoyaSt15", "close", "close", "close", "select 1", "OnScr01ShelfSt15", "close", "OnItemkey", "close", "close", "select 1", "OnScr01ShelfSt15",
            "OnItemFrame", "close", "close", "OnUpItemFrame", "OnUpFrameBack 3", "close", "OnUpFrameBack 0", "OnUpFrameBack 1", "OnUpFrameBack 2", "OnUpFrameBack 3",
            "select 0", "OnUpFrameBack 3", "close", "back");
        Cleared(15);
    }

    [Fact]
    public void Stage16CooksAfterTheLastSlidesAndGoesToTheEnding()
    {
        // Ten last slides are set. Each of the ten OnLastBtn steps is followed by a 5-second wait.
        Stage(16, "set Manager16.lasts 10");
        Play("close", "OnYaoyaSt16", "close", "close", "close", "wait 3");
        for (int i = 0; i < 10; i++) Play("OnLastBtn", "wait 5");
        // The bowl needs the 0.3 s waits between taps so each step's animation can finish.
        Play("close", "OnItemSugar", "close", "close", "OnItemBowl", "close", "close", "select 0", "OnUpItemBowl", "wait 0.3", "OnUpItemBowl", "wait 0.3", "OnUpItemBowl", "wait 0.3",
            "select 1", "OnUpItemBowl", "close", "OnUpItemBowl", "OnUpItemBowl", "close", "OnFlypanSt16", "close", "select 2", "OnUpFlyPan", "OnUpFlyPan", "OnUpFlyPan", "close", "back");
        Cleared(16);
        // Clearing the last stage leaves the Ending scene active.
        Assert.Equal("Ending", Active);
    }
}
