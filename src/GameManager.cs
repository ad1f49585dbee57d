/*
 * Base scene controller built on GameEngine. Awake records the scene name and, when stage_num is
 * -1, initialises the UI, screens, up screens and items itself. Start shows the toolbars, and for
 * stages also the top and bottom banners and the BGM, before fading in. Each frame, a tap is
 * raycast into 3D and 2D colliders, any hits go to Gimmic, and then StageUpdate runs. Screen moves
 * go through the shared screen object and then LocationEvent, which subclasses extend.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ステージ(と台詞で進むシーン)の進行の基本
/// 各シーンのマネージャーは Start、StageUpdate、Gimmic、LocationEvent、TapBtnAction、BackBtnAction を上書きする
/// </summary>
public class GameManager : GameEngine
{
    /// <summary>
    /// シーン名
    /// </summary>
    public string stage_scene { get; private set; }

    public override void Awake()
    {
        // base.Awake runs before stage_num and the UI references are read here.
        base.Awake();
        stage_scene = SceneManager.GetActiveScene().name;
        // ステージ以外のシーンはGameEngineで初期化されないのでここで行う
        if (stage_num == -1)
        {
            ui.InitUI();
            screen.InitScreen();
            up_screen.InitUpscreen();
            item.InitItem();
            ui.chara.InitName(stage_num);
        }
    }

    /// <summary>
    /// シーン開始: ツールバー、バナーとBGM(ステージのみ)、フェードイン
    /// </summary>
    protected virtual IEnumerator Start()
    {
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        ui.tool.ChangeBtnMove(screen.now_screen, stage_num);
        if (stage_num != -1)
        {
            // When no AdManager instance exists, the banners are skipped. Tags that AdManager
            // built no view for are ignored by BannerShow.
            if (AdManager.Instance != null)
            {
                AdManager.Instance.BannerShow("上段バナー");
                AdManager.Instance.BannerShow("下段バナー");
            }
            AudioController.PlayMusic("bgm");
        }
        // Start does not finish until the MainFadeIn coroutine has completed.
        yield return StartCoroutine(MainFadeIn(1.0f));
    }

    void Update()
    {
        // タップした3Dと2Dのオブジェクトをギミックに渡す
        if (Input.GetMouseButtonDown(0))
        {
            // main_camera must carry a Camera component. Both rays below start from the same mouse
            // position.
            Camera camera = main_camera.GetComponent<Camera>();
            Transform obj3d = null;
            Transform obj2d = null;
            RaycastHit hit;
            if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit))
            {
                obj3d = hit.transform;
            }
            // A 2D raycast with zero direction only finds colliders lying at the tapped world
            // point.
            RaycastHit2D hit2d = Physics2D.Raycast(camera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit2d.collider != null)
            {
                obj2d = hit2d.transform;
            }
            // Gimmic runs only when something was hit, and a single tap can fire both a 3D and a
            // 2D gimmick.
            if (obj3d != null || obj2d != null)
            {
                Gimmic(obj3d, obj2d);
            }
        }
        // StageUpdate runs every frame whether or not there was a tap, after any gimmick.
        StageUpdate();
    }

    /// <summary>
    /// 毎フレームの処理
    /// </summary>
    protected virtual void StageUpdate()
    {
    }

    /// <summary>
    /// タップされたオブジェクトのギミックを実行する
    /// </summary>
    protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        // The 3D hit is handled before the 2D hit. Objects with no IGimmicObj component are
        // ignored.
        foreach (Transform obj in new[] { obj3d, obj2d })
        {
            if (obj == null) continue;
            IGimmicObj gimmic = obj.GetComponent<IGimmicObj>();
            if (gimmic != null) gimmic.TapEvent();
        }
    }

    /// <summary>
    /// 画面移動("left" "right" "center"、画面名か番号)
    /// </summary>
    public void LocationMove(string location)
    {
        // For an unknown location, Move returns the unchanged screen, and LocationEvent still runs
        // with it.
        LocationEvent(screen.Move(location));
    }

    /// <summary>
    /// タップで番号の画面に移動
    /// </summary>
    public void OnScrTapMove(int screen_num)
    {
        // Show ignores out-of-range numbers, so LocationEvent is given now_screen rather than
        // screen_num.
        screen.Show(screen_num);
        LocationEvent(screen.now_screen);
    }

    /// <summary>
    /// 画面移動後のイベント
    /// </summary>
    public virtual void LocationEvent(int screen_num)
    {
        // Overrides should call this base method to keep the toolbar's move buttons in step with
        // the shown screen.
        ui.tool.ChangeBtnMove(screen_num, stage_num);
    }

    /// <summary>
    /// 行動ボタン(テキスト送り)後の処理
    /// </summary>
    public virtual void TapBtnAction(string text_gimmic = "")
    {
    }

    /// <summary>
    /// 戻るボタン後の処理
    /// </summary>
    public virtual void BackBtnAction()
    {
    }

    /// <summary>
    /// イベント中は上下のオブジェクトもタップできないようにする
    /// </summary>
    public void UpEventStop(bool enable)
    {
        // true turns the blocker on, so enable means blocking taps, not allowing them.
        up_screen.allblocker.SetActive(enable);
    }

    /// <summary>
    /// 鍵が開いた画面00の棚
    /// </summary>
    public void OnScr00ShelfDoor()
    {
        // These three handlers differ only in the up-screen name they pass to UpscreenShow.
        UpscreenShow("Up_Scr00_Shelf");
    }

    /// <summary>
    /// 鍵が開いた画面01の棚
    /// </summary>
    public void OnScr01ShelfDoor()
    {
        UpscreenShow("Up_Scr01_Shelf");
    }

    /// <summary>
    /// 入力が済んだ画面08の飲み物
    /// </summary>
    public void OnScr08Drink()
    {
        UpscreenShow("Up_Scr08_Drink");
    }

    /// <summary>
    /// コレクション表示を閉じる
    /// </summary>
    public void CollecClose()
    {
        ui.CollecObj.SetActive(false);
    }
}
