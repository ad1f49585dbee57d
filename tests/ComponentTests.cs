/*
 * Tests the game's small components, one scene each, through the console. Fields are set, the
 * scene is loaded, and the component is driven with pointer, touch, tilt, message and call
 * commands. Results are read back from transforms, materials, UnityEvents and printed lines.
 * Component issues the set commands ahead of the load, so the values are in place when the scene's
 * objects start, then returns the first object of the asked type. Field reads any instance field
 * by reflection, and Listen records the name of each UnityEvent each time it fires.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MyFader;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Receives what a component sends to another object.</summary>
public class Receiver : MonoBehaviour
{
    public readonly List<string> got = new List<string>();
    /// <summary>
    /// CollisionBase reaches these methods by message name, so they must keep this spelling; each
    /// records the kind of contact and the other object's name.
    /// </summary>
    void CollisonEnterReceiver(Collision c) { got.Add("enter " + c.gameObject.name); }
    void TriggerExitReceiver(Collider c) { got.Add("trigger exit " + c.name); }
}

public class ComponentTests : GameTest
{
    /// <summary>
    /// The short wait lets the scene's start code run before the object is looked up.
    /// </summary>
    static T Component<T>(string scene, params string[] sets) where T : UnityEngine.Object
    {
        Run(sets.Concat(new[] { "load " + scene, "wait 0.1" }).ToArray());
        return Find<T>();
    }

    static object Field(object target, string name)
    {
        // Public and non-public instance fields are both found; a name that doesn't exist makes
        // GetField return null, so the GetValue call throws.
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>Counts the calls of a component's UnityEvent.</summary>
    static List<string> Listen(object target, params string[] events)
    {
        var calls = new List<string>();
        // foreach gives each pass its own e, so each listener records its own event's name; the
        // cast works only for parameterless UnityEvent fields.
        foreach (var e in events) ((UnityEvent)Field(target, e)).AddListener(() => calls.Add(e));
        return calls;
    }

    [Fact]
    public void DraggersFollowThePointer()
    {
        var drug = Component<Drug>("Drug");
        // Positions are in screen pixels, and the asserted world position depends on the test
        // camera's mapping.
        Run("press Drug", "move 460 540", "release");
        Assert.Equal(new Vector3(1, -1, 0), drug.transform.position);
        // With limits on, the same kind of drag stops at limit_max.x, 1.5, however far the pointer
        // goes.
        drug = Component<Drug>("Drug", "set Drug.limit_on true", "set Drug.limit_max 1.5,5,0", "set Drug.limit_min -5,-5,0");
        Run("press Drug", "move 560 640", "release");
        Assert.Equal(1.5f, drug.transform.localPosition.x);

        var ui = Component<UI_Drug>("UI_Drug");
        Run("press UI_Drug", "move 410 690", "release");
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), ui.transform.position);

        var sprite = Component<SpriteDrug>("SpriteDrug");
        Run("press SpriteDrug", "move 360 540", "release");
        // The sprite drag moves the texture offset instead of the object; the last argument
        // compares to three decimals.
        Assert.Equal(0.07f, sprite.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").y, 3);

        var rotation = Component<DrugObjectRotation>("DrugObjectRotation", "set DrugObjectRotation.speed 10");
        Run("press DrugObjectRotation", "move 360 690", "release");
        // A speed of 10 turns the target 50 degrees for this vertical drag.
        Assert.Equal(50f, rotation.drag_target.transform.localEulerAngles.x, 2);

        var roll = Component<DrugRoll>("DrugRoll", "set DrugRoll.move_speed 0.1", "set DrugRoll.tag Touch");
        Run("press DrugRoll", "move 460 640", "release");
        Assert.Equal(10f, roll.roll_obj.transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void GesturesGiveDirectionZoomFadingRepeatsAndShakes()
    {
        var swipe = Component<Swipe>("Swipe", "set Swipe.tag Touch");
        var flicks = Listen(swipe, "swipe_left", "swipe_up");
        // Only the first press fires: it is a leftward move under the Touch tag, the second press
        // is under Untagged, and the third has no movement.
        Run("press Swipe", "move 160 660", "release", "set Swipe.tag Untagged", "press Swipe", "release", "set Swipe.tag Touch", "press Swipe", "release");
        Assert.Equal(new[] { "swipe_left" }, flicks);

        var pinch = Component<Pinch>("Pinch");
        Run("touch 200,100 100,100", "touch 400,100 50,100");
        Assert.Equal(0.5f, pinch.zoom_value, 3);
        // A touch command with no points clears the touches, which resets zoom_value to zero.
        Run("touch");
        Assert.Equal(0f, pinch.zoom_value);

        var scrub = Component<Scrub>("Scrub", "set Scrub.dummys 1", "set Scrub.tag Touch");
        // The pointer stays on the same spot for two moves; the alpha must fall, and the one dummy
        // sprite must follow the main one exactly.
        Run("press Scrub", "move 460 640", "move 560 640", "move 560 640", "release");
        Assert.True(scrub.GetComponent<SpriteRenderer>().color.a < 0.9f);
        Assert.Equal(scrub.GetComponent<SpriteRenderer>().color.a, scrub.dummys[0].color.a);

        var repeat = Component<RepeatButton>("RepeatButton", "set RepeatButton.lock_button false");
        int repeats = 0;
        repeat.GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(() => repeats++));
        // Held for one second the button repeats four or five times; the extra second after
        // release must add none.
        Run("press RepeatButton", "wait 1", "release");
        var held = repeats;
        Run("wait 1");
        Assert.InRange(held, 4, 5);
        Assert.Equal(held, repeats);
        // repeats keeps counting across both scenes, so the second hold is measured from held.
        repeat = Component<RepeatButton>("RepeatButton", "set RepeatButton.lock_button none");
        repeat.GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(() => repeats++));
        Run("press RepeatButton", "wait 1", "release");
        Assert.InRange(repeats - held, 4, 5);

        var shake = Component<Shake>("Shake", "set Shake.sensitivity 0.5", "set Shake.shake_max 2");
        var shaken = Listen(shake, "shake_event");
        // With shake_max 2 this run of tilts, back and forth with two rests, must raise
        // shake_event exactly once.
        Run("tilt 1 0 0", "tilt -1 0 0", "tilt 1 0 0", "tilt 0 0 0", "tilt -1 0 0", "tilt 1 0 0", "tilt -1 0 0", "tilt 0 0 0");
        Assert.Single(shaken);
    }

    [Fact]
    public void ShakesAndTurnsMoveTheirTargets()
    {
        var screen = Component<ShakeScreen>("ShakeScreen", "set ShakeScreen.shake_position 0,5,0");
        // The shake runs at 0.3 s and has stopped by 0.8 s, leaving the object at shake_position.
        Run("call ShakeScreen.ShakeStart 0.5 0.1", "wait 0.3");
        Assert.True(screen.GetComponent<TweenPosition>().enabled);
        Run("wait 0.5");
        Assert.False(screen.GetComponent<TweenPosition>().enabled);
        Assert.Equal(new Vector3(0, 5, 0), screen.transform.localPosition);

        // The array is sized to two entries and entry 1 is set, so the first call turns to 90
        // degrees on z.
        var toggle = Component<ToggleRotation>("ToggleRotation", "set ToggleRotation.change_rotation 2", "set ToggleRotation.change_rotation.1 0,0,90");
        Run("call ToggleRotation.Change_Rotation");
        Assert.Equal(90f, toggle.target_object.transform.localEulerAngles.z, 2);
        // A second call wraps roll_state back to the first entry.
        Run("call ToggleRotation.Change_Rotation");
        Assert.Equal(0, toggle.roll_state);

        var anime = Component<ToggleRotation_Anime>("ToggleRotation_Anime", "set ToggleRotation_Anime.change_rotation 3",
            "set ToggleRotation_Anime.change_rotation.1 0,0,90", "set ToggleRotation_Anime.change_rotation.2 0,0,180");
        // The collider stays off while the turn animates and is on again after 1.2 s.
        Run("call ToggleRotation_Anime.Change_Rotation");
        Assert.False(anime.target_object.GetComponent<Collider>().enabled);
        Run("wait 1.2");
        Assert.True(anime.target_object.GetComponent<Collider>().enabled);
        Assert.Equal(90f, anime.target_object.transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void TriggersFireTheirEventsAndForwardTheirMessages()
    {
        var trigger = Component<UnityEventTrigger>("UnityEventTrigger");
        var events = Listen(trigger, "On_Press", "On_Release", "On_DubClick", "On_Exit");
        var holds = Listen(trigger, "On_Hold");
        // Two quick taps give press and release twice, and only the second tap adds the double
        // click.
        Run("tap UnityEventTrigger", "tap UnityEventTrigger");
        Assert.Equal(new[] { "On_Press", "On_Release", "On_Press", "On_Release", "On_DubClick" }, events);
        // On_Hold is kept in its own list and only needs to have fired at least once.
        Assert.NotEmpty(holds);
        Run("send UnityEventTrigger OnMouseExit");
        Assert.Equal("On_Exit", events.Last());

        var physics = Component<UnityPhysicsTrigger>("UnityPhysicsTrigger", "set UnityPhysicsTrigger.target ball");
        var hits = Listen(physics, "Enter_Event", "Stay_Event", "Exit_Event");
        // The UICamera contact is ignored because the target is ball, so only ball's enter, stay
        // and exit fire, in that order.
        Run("send UnityPhysicsTrigger OnCollisionEnter UICamera", "send UnityPhysicsTrigger OnCollisionEnter ball",
            "send UnityPhysicsTrigger OnTriggerStay ball", "send UnityPhysicsTrigger OnCollisionExit ball");
        Assert.Equal(new[] { "Enter_Event", "Stay_Event", "Exit_Event" }, hits);
        Assert.Equal("ball", physics.object_name);

        var collision = Component<CollisionBase>("CollisionBase");
        var receiver = collision.衝突送信先オブジェクト.gameObject.AddComponent<Receiver>();
        // Under the default settings the collision exit is not forwarded; after switching to
        // trigger and Exit detection, the trigger exit is.
        Run("send CollisionBase OnCollisionEnter UICamera", "send CollisionBase OnCollisionExit UICamera",
            "set CollisionBase.衝突種類 トリガー", "set CollisionBase.衝突検出 Exit", "send CollisionBase OnTriggerExit UICamera");
        Assert.Equal(new[] { "enter UICamera", "trigger exit UICamera" }, receiver.got);

        // The event is set before the load; loading alone must not run it, and StartEvent must.
        Run("set AddEventDelegate._event Session.SetString ran yes", "load AddEventDelegate", "wait 0.1");
        Assert.Equal("", Session.GetString("ran", ""));
        Run("call AddEventDelegate.StartEvent");
        Assert.Equal("yes", Session.GetString("ran"));
    }

    [Fact]
    public void FadesCoverLoadAndUncover()
    {
        var fade = Component<FadeManager>("FadeManager");
        var cover = fade.NGUISprite;
        // A duration of zero hides the cover at once.
        Run("call FadeManager.SetActive false 0");
        Assert.False(cover.gameObject.activeSelf);
        // LoadingStart shows the cover and animates the loading dots; LoadingStop clears them
        // again.
        Run("call FadeManager.LoadingStart", "wait 0.5");
        Assert.True(cover.gameObject.activeSelf);
        Assert.NotEqual("", fade.NowLoadingDot.text);
        Run("call FadeManager.LoadingStop");
        Assert.Equal("", fade.NowLoadingDot.text);
        // Brightly fades the cover out over 0.3 s and then deactivates it.
        Run("call FadeManager.Brightly 0.3", "wait 0.5");
        Assert.False(cover.gameObject.activeSelf);
        // LoadLevel must reach Result within the 0.6 s that its two 0.3 s arguments add up to.
        Run("call FadeManager.LoadLevel Result 0.3 0.3", "wait 0.6");
        Assert.Equal("Result", Active);

        var camera = Component<CameraFade>("CameraFade");
        var label = (UnityEngine.UI.Text)Field(camera, "loading_label");
        var image = (UnityEngine.UI.Image)Field(camera, "fadeimage");
        // Fading in leaves the fade active; fading out leaves the label fully transparent and the
        // mask's _Range at 1.
        Run("call CameraFade.Start In 0.3", "wait 0.5");
        Assert.True(CameraFade.IsActive);
        Run("call CameraFade.Start Out 0.3", "wait 0.5");
        Assert.Equal(0f, label.color.a);
        Assert.Equal(1f, image.material.GetFloat("_Range"));
        // The scene has already changed at 0.4 s while the fade is still active; two seconds later
        // it has ended and the label reads a loading text again.
        Run("call CameraFade.Trans 0.3 Result 0.5", "wait 0.4");
        Assert.True(CameraFade.IsActive);
        Assert.Equal("Result", Active);
        Run("wait 2");
        Assert.False(CameraFade.IsActive);
        Assert.StartsWith("Now", label.text);

        var mask = Component<FadeImage>("FadeImage");
        // A cutout of 0.25 gives a _Range of 0.75, that is 1 minus the cutout.
        Run("call FadeImage.UpdateMaskCutout 0.25");
        Assert.Equal(0.75f, mask.material.GetFloat("_Range"));
        Run("call FadeImage.UpdateMaskCutout 0");
        Assert.False(mask.enabled);

        // The colors and TweenColor are set before the load, and the fade runs from opaque to
        // clear.
        var ui = Component<UI_Fade>("UI_Fade", "set ImageFade.start_color 0,0,0,1", "set ImageFade.end_color 0,0,0,0", "set TweenColor.enabled false");
        // A quarter second into a half-second fade the alpha must be between the ends; at the end
        // it is 0 and the 2D collider is off.
        Run("call UI_Fade.Init 1", "call UI_Fade.FadeIn 0.5", "wait 0.25");
        Assert.InRange(ui.i_fade.color.a, 0.2f, 0.8f);
        Run("wait 0.5");
        Assert.Equal(0f, ui.i_fade.color.a);
        Assert.False(ui.col2d.enabled);
    }

    [Fact]
    public void SceneMergeLoadsItsScenesAdditivelyAndFindsThemByName()
    {
        // Stage03 and SceneMerge are loaded after ServerCheck, in the same order as in the book
        // test below.
        Load("ServerCheck");
        // The arrays are sized before the indexed names are set, and the merge loads Result and
        // HalfEnd beside itself.
        Run("load Stage03", "wait 0.1", "set SceneMerge.loadscenes Result,HalfEnd", "set SceneMerge.scenedata.sceneinfos 3", "set SceneMerge.scenedata.sceneinfos.0.name Stage01",
            "set SceneMerge.scenedata.sceneinfos.1.name Stage02", "set SceneMerge.scenedata.sceneinfos.2.name Title", "load SceneMerge", "call SceneMerge.LoadScenes", "wait 0.5");

        Assert.Equal(3, SceneManager.sceneCount);
        Assert.NotNull(SceneMerge.GetSceneRootObject<Result>("Result"));
        Assert.Equal("HalfEnd", SceneMerge.GetScene("HalfEnd").name);
        Assert.Equal("SceneMerge", SceneMerge.GetActiveSceneName());
        // Calls that return values print them as lines starting with "= ", so the last two printed
        // lines are the results.
        Run("call SceneMerge.StageSceneCount", "call SceneMerge.NextStageSceneName");
        Assert.Equal(new[] { "= 2", "= Stage01" }, Printed.Skip(Printed.Count() - 2));
        // Loading the list again must leave the same three scenes, in order, not add copies.
        Run("call SceneMerge.LoadScenes", "wait 0.5");
        Assert.Equal(new[] { "SceneMerge", "Result", "HalfEnd" }, Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));
    }

    [Fact]
    public void AMissingSceneEndsTheMergeAndTheGameGoesOn()
    {
        // The missing NoSuchRoom must end the merge without an exception, so the call after it
        // still runs and prints SceneMerge as the active scene.
        Run("set SceneMerge.loadscenes Ending,NoSuchRoom,HalfEnd", "load SceneMerge", "call SceneMerge.LoadScenes", "wait 0.5", "call SceneMerge.GetActiveSceneName");
        Assert.Equal("= SceneMerge", Printed.Last());
    }

    [Fact]
    public void PoolsAndEffectsReuseTheirObjects()
    {
        Component<PopupDamageGen>("PopupDamageGen");
        // 123 spawns one NumberTextScript per digit, and after a second all of them are gone.
        Run("call PopupDamageGen.Popup 0,0 123", "wait 0.3");
        var digits = UnityEngine.Object.FindObjectsOfType<NumberTextScript>();
        Assert.Equal(new[] { "1", "2", "3" }, digits.Select(d => d.Text).OrderBy(t => t));
        Run("wait 1");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<NumberTextScript>());
        // 45 needs two digits, yet only three text objects exist in all, so the pool reuses them
        // instead of creating new ones.
        Run("call PopupDamageGen.Popup 0,0 45", "wait 0.2");
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<NumberTextScript>().Length);
        Assert.Equal(3, GameObject.all.Count(g => g.name == "textobj(Clone)"));

        var after = Component<AfterImageUni2D>("AfterImageUni2D");
        // The after-image fades while active and deactivates once its 0.3 s have passed.
        Run("call AfterImageUni2D.StartUp 1,1,1 0.3", "wait 0.2");
        Assert.True(after.AfterImage.color.a < 1f && after.gameObject.activeSelf);
        Run("wait 0.3");
        Assert.False(after.gameObject.activeSelf);

        var anim2d = Component<AnimationCompleted2D>("AnimationCompleted2D", "set AnimationCompleted2D.anima 1");
        // With anima 1 the object returns to the pool right after StartUp.
        Run("call AnimationCompleted2D.StartUp UICamera 1,1,1");
        Assert.False(anim2d.gameObject.activeSelf);

        var animator = Component<AnimatorCompleted2DToPool>("AnimatorCompleted2DToPool");
        Run("call AnimatorCompleted2DToPool.StartUp 0,0,0");
        // StartUp plays the named state, and the AnimationCompleted message then deactivates the
        // object.
        Assert.Equal("タップ爆発", animator.anima.state);
        Run("send AnimatorCompleted2DToPool AnimationCompleted");
        Assert.False(animator.gameObject.activeSelf);

        var layer = Component<AnimatorAutoLayer>("AnimatorAutoLayer", "set AnimatorAutoLayer.state idle");
        Assert.Equal("idle", ((Animator)Field(layer, "animator")).state);
    }

    [Fact]
    public void TexturesScrollAndSwitchAndLayersSort()
    {
        var offset = Component<TextureOffset>("TextureOffset");
        // One Run call at speed 30 moves the x offset by -0.01.
        Run("call TextureOffset.SetSpeed 30,0", "call TextureOffset.Run");
        Assert.Equal(-0.01f, offset.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 4);
        var global = Component<GlobalTextureOffset>("GlobalTextureOffset", "set GlobalTextureOffset.speed 0,60");
        Run("wait 0.5");
        Assert.True(global.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y < -0.2f);

        var controller = Component<TextureController>("TextureController", "set TextureController.change_textures day,night");
        // Names map to their index in change_textures, so night is 1.
        Run("call TextureController.Change night");
        Assert.Equal(1, controller.GetNowSpriteNum());
        // An unknown name keeps the current index and prints an error instead.
        Run("call TextureController.ChangeNum 0", "call TextureController.Change noon");
        Assert.Equal(0, controller.GetNowSpriteNum());
        Assert.Contains("Error: noon is not.", Printed);

        // Both values reach the renderer by the time the scene has started.
        var sorting = Component<SortingLayer>("SortingLayer", "set SortingLayer.orderInLayer 5", "set SortingLayer.layerName Front");
        Assert.Equal("Front", sorting.GetComponent<Renderer>().sortingLayerName);
        Assert.Equal(5, sorting.GetComponent<Renderer>().sortingOrder);
    }

    enum Door { Front, Back, Side, Max }

    [Fact]
    public void SmallHelpersKeepTheirState()
    {
        // Door.Max is the count, so there are three flags; a later off undoes an on for the same
        // door.
        var flags = new Flag<Door>(Door.Max);
        flags.OnFlag(Door.Side);
        flags.SetFlag(Door.Front, true);
        flags.OffFlag(Door.Front);
        Assert.Equal(new[] { false, false, true }, flags.GetFlags());
        // The overload without a door sets every flag.
        flags.SetFlag(true);
        Assert.True(flags.GetFlag(Door.Back));

        // The result is read from PlayerPrefs after two InitPoint calls and Change 5.
        Run("load PointManager", "wait 0.1", "call PointManager.InitPoint", "call PointManager.InitPoint", "call PointManager.Change 5");
        Assert.Equal(15, PlayerPrefs.GetInt("Point"));

        // The upper bound counts, so 3 lies within 1 to 3 but not within 1 to 2.
        Assert.True(3.CheckInteger(1, 3));
        Assert.False(3.CheckInteger(1, 2));

        // Comparison's result is the only "= " line printed, and AlphaLerp with true must leave
        // the sprite active.
        Run("call PublicMethod.Comparison 3 1", "load SpriteDrug", "wait 0.1", "call PublicMethod.AlphaLerp SpriteDrug 0.2 true", "wait 0.5");
        Assert.Equal("= True", Printed.Single(l => l.StartsWith("= ")));
        Assert.True(Find<SpriteDrug>().gameObject.activeSelf);

        var toggles = Component<Quest_ToggleObject>("Quest_ToggleObject", "set Quest_ToggleObject.input_objs 2", "set Quest_ToggleObject.input_max 3",
            "set Quest_ToggleObject.answer_text 01", "set SpriteController.sprite a,b,c");
        // Inputs include 101 and 100, which are not object indexes, and the sequence must end in
        // input_clear.
        Run("call Quest_ToggleObject.ToggleInput 0", "call Quest_ToggleObject.ToggleInput 101", "call Quest_ToggleObject.ToggleInput 1", "call Quest_ToggleObject.ToggleInput 100");
        Assert.Equal("input_clear", toggles.input_state);

        // UIButtonActive finds the object by name, so the test finds it in GameObject.all as well.
        Run("load UIButtonActive", "wait 0.1", "call UIButtonActive.InActive UICamera");
        var button = GameObject.all.Single(g => g.name == "UICamera");
        Assert.False(button.activeSelf);
        Run("call UIButtonActive.Active UICamera");
        Assert.True(button.activeSelf);
    }

    [Fact]
    public void TheMagicBookOpensOnTheStagesPageAndTurns()
    {
        Load("ServerCheck");
        // Stage03 is loaded first, so Init opens the book on that stage's page with both turn
        // arrows showing.
        Run("load Stage03", "wait 0.1", "set UI_MagicBook.pagebeasts 8", "set UI_MagicBook.pagetexts 8", "load UI_MagicBook", "call UI_MagicBook.Init");
        var book = Find<UI_MagicBook>();
        Assert.Equal(Color.white, book.pagebeasts[1].GetComponent<UI2DSprite>().color);
        Assert.True(book.pagetexts[2].enabled);
        Assert.True(book.bookleft.activeSelf && book.bookright.activeSelf);

        // Turning right hides the current beast at once; the next page's beast appears after the
        // 1.3 s turn.
        Run("call UI_MagicBook.OnPageRight");
        Assert.False(book.pagebeasts[2].activeSelf);
        Run("wait 1.3");
        Assert.True(book.pagebeasts[3].activeSelf);
        // Three turns left reach page 0, where the left arrow is hidden.
        Run("call UI_MagicBook.OnPageLeft", "wait 1.3", "call UI_MagicBook.OnPageLeft", "wait 1.3", "call UI_MagicBook.OnPageLeft", "wait 1.3");
        Assert.True(book.pagebeasts[0].activeSelf);
        Assert.False(book.bookleft.activeSelf);
    }
}
