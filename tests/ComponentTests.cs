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
    void CollisonEnterReceiver(Collision c) { got.Add("enter " + c.gameObject.name); }
    void TriggerExitReceiver(Collider c) { got.Add("trigger exit " + c.name); }
}

public class ComponentTests : GameTest
{
    static T Component<T>(string scene, params string[] sets) where T : UnityEngine.Object
    {
        Run(sets.Concat(new[] { "load " + scene, "wait 0.1" }).ToArray());
        return Find<T>();
    }

    static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>Counts the calls of a component's UnityEvent, as a listener a scene file would add.</summary>
    static List<string> Listen(object target, params string[] events)
    {
        var calls = new List<string>();
        foreach (var e in events) ((UnityEvent)Field(target, e)).AddListener(() => calls.Add(e));
        return calls;
    }

    static GameObject Touchable(Component c)
    {
        c.gameObject.AddComponent<Collider>();
        c.gameObject.tag = "Touch";
        return c.gameObject;
    }

    [Fact]
    public void DraggersFollowThePointer()
    {
        var drug = Component<Drug>("Drug");
        MainCamera();
        Drag(drug.gameObject, new Vector3(360, 640), new Vector3(460, 540));
        Assert.Equal(new Vector3(1, -1, 0), drug.transform.position);
        drug.limit_on = true;
        drug.limit_max = new Vector3(1.5f, 5, 0);
        drug.limit_min = new Vector3(-5, -5, 0);
        Drag(drug.gameObject, new Vector3(360, 640), new Vector3(460, 640));
        Assert.Equal(1.5f, drug.transform.localPosition.x);

        var ui = Component<UI_Drug>("UI_Drug");
        MainCamera();
        Drag(ui.gameObject, new Vector3(360, 640), new Vector3(410, 690));
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), ui.transform.position);

        var sprite = Component<SpriteDrug>("SpriteDrug");
        Drag(sprite.gameObject, new Vector3(100, 600), new Vector3(100, 500));
        Assert.Equal(0.07f, sprite.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").y, 3);

        var rotation = Component<DrugObjectRotation>("DrugObjectRotation", "set DrugObjectRotation.speed 10");
        Drag(rotation.gameObject, new Vector3(100, 100), new Vector3(100, 150));
        Assert.Equal(50f, rotation.drag_target.transform.localEulerAngles.x, 2);

        var roll = Component<DrugRoll>("DrugRoll", "set DrugRoll.move_speed 0.1");
        MainCamera();
        Drag(Touchable(roll), new Vector3(100, 100), new Vector3(200, 100), 1);
        Assert.Equal(10f, roll.roll_obj.transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void GesturesGiveDirectionZoomFadingRepeatsShakesAndTurns()
    {
        var swipe = Component<Swipe>("Swipe");
        MainCamera();
        var flicks = Listen(swipe, "swipe_left", "swipe_up");
        Drag(Touchable(swipe), new Vector3(400, 600), new Vector3(200, 620));
        Assert.Equal(new[] { "swipe_left" }, flicks);

        var pinch = Component<Pinch>("Pinch");
        Input.extra_touches = new[] { new Touch { position = new Vector2(100, 100), phase = TouchPhase.Moved } };
        Input.mousePosition = new Vector3(200, 100);
        Input.Press(true);
        Engine.Frame();
        Input.mousePosition = new Vector3(400, 100);
        Engine.Frame();
        Assert.Equal(0.4f, pinch.zoom_value, 3);
        Input.Press(false);
        Engine.Frame();
        Input.extra_touches = new Touch[0];
        Assert.Equal(0f, pinch.zoom_value);

        var scrub = Component<Scrub>("Scrub", "set Scrub.dummys 1");
        MainCamera();
        Drag(Touchable(scrub), new Vector3(100, 100), new Vector3(300, 100));
        Assert.True(scrub.GetComponent<SpriteRenderer>().color.a < 0.9f);
        Assert.Equal(scrub.GetComponent<SpriteRenderer>().color.a, scrub.dummys[0].color.a);

        var repeat = Component<RepeatButton>("RepeatButton", "set RepeatButton.lock_button false");
        int repeats = 0;
        repeat.GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(() => repeats++));
        Input.target = repeat.gameObject;
        Input.Press(true);
        Engine.Run(1.1f);
        Input.Press(false);
        var held = repeats;
        Engine.Run(1f);
        Assert.InRange(held, 4, 5);
        Assert.Equal(held, repeats);

        var shake = Component<Shake>("Shake", "set Shake.sensitivity 0.5", "set Shake.shake_max 2");
        var shaken = Listen(shake, "shake_event");
        foreach (var x in new[] { 1f, -1f, 1f, 0f, -1f, 1f, -1f }) { Input.acceleration = new Vector3(x, 0, 0); Engine.Frame(); }
        Input.acceleration = Vector3.zero;
        Assert.Single(shaken);

        var screen = Component<ShakeScreen>("ShakeScreen");
        screen.shake_position = new Vector3(0, 5, 0);
        screen.StartCoroutine(screen.ShakeStart(0.5f, 0.1f));
        Engine.Run(0.3f);
        Assert.True(screen.GetComponent<TweenPosition>().enabled);
        Engine.Run(0.5f);
        Assert.False(screen.GetComponent<TweenPosition>().enabled);
        Assert.Equal(new Vector3(0, 5, 0), screen.transform.localPosition);

        var toggle = Component<ToggleRotation>("ToggleRotation");
        SetField(toggle, "change_rotation", new[] { Vector3.zero, new Vector3(0, 0, 90) });
        toggle.Change_Rotation();
        Assert.Equal(90f, toggle.target_object.transform.localEulerAngles.z, 2);
        toggle.Change_Rotation();
        Assert.Equal(0, toggle.roll_state);

        var anime = Component<ToggleRotation_Anime>("ToggleRotation_Anime");
        SetField(anime, "change_rotation", new[] { Vector3.zero, new Vector3(0, 0, 90), new Vector3(0, 0, 180) });
        anime.Change_Rotation();
        Assert.False(anime.target_object.GetComponent<Collider>().enabled);
        Engine.Run(1.2f);
        Assert.True(anime.target_object.GetComponent<Collider>().enabled);
        Assert.Equal(90f, anime.target_object.transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void TriggersFireTheirEventsAndForwardTheirMessages()
    {
        var trigger = Component<UnityEventTrigger>("UnityEventTrigger");
        MainCamera();
        var events = Listen(trigger, "On_Press", "On_Release", "On_DubClick", "On_Exit");
        var holds = Listen(trigger, "On_Hold");
        Touchable(trigger);
        Run("tap UnityEventTrigger", "tap UnityEventTrigger");
        Assert.Equal(new[] { "On_Press", "On_Release", "On_Press", "On_Release", "On_DubClick" }, events);
        Assert.NotEmpty(holds);
        trigger.SendMessage("OnMouseExit");
        Assert.Equal("On_Exit", events.Last());

        var physics = Component<UnityPhysicsTrigger>("UnityPhysicsTrigger", "set UnityPhysicsTrigger.target 1");
        var hits = Listen(physics, "Enter_Event", "Stay_Event", "Exit_Event");
        var ball = ((List<GameObject>)Field(physics, "target"))[0];
        var stranger = new GameObject("stranger");
        physics.SendMessage("OnCollisionEnter", new Collision { gameObject = stranger });
        physics.SendMessage("OnCollisionEnter", new Collision { gameObject = ball });
        physics.SendMessage("OnTriggerStay", ball.AddComponent<Collider>());
        physics.SendMessage("OnCollisionExit", new Collision { gameObject = ball });
        Assert.Equal(new[] { "Enter_Event", "Stay_Event", "Exit_Event" }, hits);
        Assert.Equal(ball.name, physics.object_name);

        var collision = Component<CollisionBase>("CollisionBase");
        var receiver = collision.衝突送信先オブジェクト.gameObject.AddComponent<Receiver>();
        collision.SendMessage("OnCollisionEnter", new Collision { gameObject = stranger });
        collision.SendMessage("OnCollisionExit", new Collision { gameObject = stranger });
        collision.衝突種類 = CollisionBase.Type.トリガー;
        collision.衝突検出 = CollisionBase.CollideType.Exit;
        collision.SendMessage("OnTriggerExit", stranger.AddComponent<Collider>());
        Assert.Equal(new[] { "enter stranger", "trigger exit stranger" }, receiver.got);

        var delegates = Component<AddEventDelegate>("AddEventDelegate");
        int ran = 0;
        delegates._event.Add(new EventDelegate(() => ran++));
        Engine.Frame();
        Assert.Equal(0, ran);
        delegates.StartEvent();
        Assert.Equal(1, ran);
    }

    [Fact]
    public void FadesCoverLoadAndUncover()
    {
        var fade = Component<FadeManager>("FadeManager");
        var cover = fade.NGUISprite;
        FadeManager.SetActive(false, 0f);
        Assert.False(cover.gameObject.activeSelf);
        FadeManager.LoadingStart();
        Engine.Run(0.5f);
        Assert.True(cover.gameObject.activeSelf);
        Assert.NotEqual("", fade.NowLoadingDot.text);
        FadeManager.LoadingStop();
        Assert.Equal("", fade.NowLoadingDot.text);
        fade.StartCoroutine(fade.Brightly(0.3f));
        Engine.Run(0.5f);
        Assert.False(cover.gameObject.activeSelf);
        fade.LoadLevel("Result", 0.3f, 0.3f);
        Engine.Run(0.6f);
        Assert.Equal("Result", Active);

        var camera = Component<CameraFade>("CameraFade");
        var label = (UnityEngine.UI.Text)Field(camera, "loading_label");
        var image = (UnityEngine.UI.Image)Field(camera, "fadeimage");
        CameraFade.Start(CameraFade.Mode.Out, 0.3f);
        Engine.Run(0.5f);
        Assert.Equal(0f, label.color.a);
        Assert.Equal(1f, image.material.GetFloat("_Range"));
        bool acted = false;
        CameraFade.Trans(0.3f, "Result", 0.5f, () => acted = true);
        Engine.Run(0.4f);
        Assert.True(acted && CameraFade.IsActive);
        Assert.Equal("Result", Active);
        Engine.Run(2f);
        Assert.False(CameraFade.IsActive);
        Assert.StartsWith("Now", label.text);

        var mask = new GameObject("mask").AddComponent<FadeImage>();
        mask.UpdateMaskCutout(0.25f);
        Assert.Equal(0.75f, mask.material.GetFloat("_Range"));
        mask.UpdateMaskCutout(0f);
        Assert.False(mask.enabled);
    }

    [Fact]
    public void SceneMergeLoadsItsScenesAdditivelyAndFindsThemByName()
    {
        Load("ServerCheck");
        Run("load Stage03", "wait 0.1", "set SceneMerge.loadscenes Result,HalfEnd", "load SceneMerge");
        var merge = Find<SceneMerge>();
        var data = (SceneData)Field(merge, "scenedata");
        data.SceneInfos.Add(new SceneData.SceneInfo("Stage01", true));
        data.SceneInfos.Add(new SceneData.SceneInfo("Stage02", true));
        data.SceneInfos.Add(new SceneData.SceneInfo("Title", true));
        SceneMerge.LoadScenes();
        Engine.Run(0.5f);

        Assert.Equal(3, SceneManager.sceneCount);
        Assert.NotNull(SceneMerge.GetSceneRootObject<Result>("Result"));
        Assert.Equal("HalfEnd", SceneMerge.GetScene("HalfEnd").name);
        Assert.Equal("SceneMerge", SceneMerge.GetActiveSceneName());
        Assert.Equal(2, SceneMerge.StageSceneCount());
        Assert.Equal("Stage01", SceneMerge.NextStageSceneName());
    }

    [Fact]
    public void PoolsAndEffectsReuseTheirObjects()
    {
        var gen = Component<PopupDamageGen>("PopupDamageGen");
        var text = ((GameObject)Field(gen, "textobj"));
        SetField(text.AddComponent<NumberTextScript>(), "label", text.AddComponent<UILabel>());
        text.SetActive(false);
        gen.Popup(Vector2.zero, "123");
        Engine.Run(0.3f);
        var digits = UnityEngine.Object.FindObjectsOfType<NumberTextScript>();
        Assert.Equal(new[] { "1", "2", "3" }, digits.Select(d => d.Text).OrderBy(t => t));
        Engine.Run(1f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<NumberTextScript>());
        gen.Popup(Vector2.zero, "45");
        Engine.Run(0.2f);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<NumberTextScript>().Length);
        Assert.Equal(3, GameObject.all.Count(g => g.name == "textobj(Clone)"));

        var after = Component<AfterImageUni2D>("AfterImageUni2D");
        var pooled = ObjectPool.GetGameObject(after.gameObject).GetComponent<AfterImageUni2D>();
        pooled.StartUp(Vector3.one, 0.3f);
        Engine.Run(0.2f);
        Assert.True(pooled.AfterImage.color.a < 1f && pooled.gameObject.activeSelf);
        Engine.Run(0.3f);
        Assert.False(pooled.gameObject.activeSelf);

        var anim2d = Component<AnimationCompleted2D>("AnimationCompleted2D", "set AnimationCompleted2D.anima 1");
        bool ended = false;
        anim2d.StartUp(new GameObject("effects").transform, Vector3.one, () => ended = true);
        Engine.Frame();
        Assert.True(ended);
        Assert.False(anim2d.gameObject.activeSelf);

        var animator = Component<AnimatorCompleted2DToPool>("AnimatorCompleted2DToPool");
        bool exploded = false;
        animator.StartUp(Vector3.zero, () => exploded = true);
        Assert.Equal("タップ爆発", animator.anima.state);
        animator.SendMessage("AnimationCompleted");
        Assert.True(exploded && !animator.gameObject.activeSelf);

        var layer = Component<AnimatorAutoLayer>("AnimatorAutoLayer", "set AnimatorAutoLayer.state idle");
        Assert.Equal("idle", ((Animator)Field(layer, "animator")).state);
    }

    [Fact]
    public void TexturesScrollAndSwitchAndLayersSort()
    {
        var offset = Component<TextureOffset>("TextureOffset");
        offset.SetSpeed(new Vector2(30, 0));
        offset.Run();
        Assert.Equal(-0.01f, offset.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 4);
        var global = Component<GlobalTextureOffset>("GlobalTextureOffset");
        SetField(global, "speed", new Vector2(0, 60));
        Engine.Run(0.5f);
        Assert.True(global.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y < -0.2f);

        var controller = Component<TextureController>("TextureController", "set TextureController.change_textures 2");
        controller.myself = new Material();
        controller.change_textures[0].name = "day";
        controller.change_textures[1].name = "night";
        SetField(controller, "name", new List<string>());
        controller.SendMessage("Awake");
        controller.Change("night");
        Assert.Equal(1, controller.GetNowSpriteNum());
        controller.ChangeNum(0);
        Assert.Equal(0, controller.GetNowSpriteNum());

        var sorting = Component<SortingLayer>("SortingLayer", "set SortingLayer.orderInLayer 5", "set SortingLayer.layerName Front");
        Assert.Equal("Front", sorting.GetComponent<Renderer>().sortingLayerName);
        Assert.Equal(5, sorting.GetComponent<Renderer>().sortingOrder);
    }

    enum Door { Front, Back, Side, Max }

    [Fact]
    public void SmallHelpersKeepTheirState()
    {
        var flags = new Flag<Door>(Door.Max);
        flags.OnFlag(Door.Side);
        flags.SetFlag(Door.Front, true);
        flags.OffFlag(Door.Front);
        Assert.Equal(new[] { false, false, true }, flags.GetFlags());
        flags.SetFlag(true);
        Assert.True(flags.GetFlag(Door.Back));

        var points = Component<PointManager>("PointManager");
        points.InitPoint();
        points.InitPoint();
        points.Change(5);
        Assert.Equal(15, PlayerPrefs.GetInt("Point"));

        Assert.True(3.CheckInteger(1, 3));
        Assert.False(3.CheckInteger(1, 2));

        var buttons = Component<UIButtonActive>("UIButtonActive");
        var button = new GameObject("button");
        buttons.InActive(button);
        Assert.False(button.activeSelf);
        buttons.Active(button);
        Assert.True(button.activeSelf);
    }

    [Fact]
    public void TheMagicBookOpensOnTheStagesPageAndTurns()
    {
        Load("ServerCheck");
        Run("load Stage03", "wait 0.1", "set UI_MagicBook.pagebeasts 8", "set UI_MagicBook.pagetexts 8", "load UI_MagicBook", "call UI_MagicBook.Init");
        var book = Find<UI_MagicBook>();
        Assert.Equal(Color.white, book.pagebeasts[1].GetComponent<UI2DSprite>().color);
        Assert.True(book.pagetexts[2].enabled);
        Assert.True(book.bookleft.activeSelf && book.bookright.activeSelf);

        Run("call UI_MagicBook.OnPageRight");
        Assert.False(book.pagebeasts[2].activeSelf);
        Run("wait 1.3");
        Assert.True(book.pagebeasts[3].activeSelf);
        Run("call UI_MagicBook.OnPageLeft", "wait 1.3", "call UI_MagicBook.OnPageLeft", "wait 1.3", "call UI_MagicBook.OnPageLeft", "wait 1.3");
        Assert.True(book.pagebeasts[0].activeSelf);
        Assert.False(book.bookleft.activeSelf);
    }
}
