using UnityEngine;

/// <summary>
/// UI管理
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// ツールバーUI
    /// </summary>
    public UI_Toolbar tool;
    /// <summary>
    /// メニューパネルUI
    /// </summary>
    public UI_Menu menu;
    /// <summary>
    /// つなぎUI
    /// </summary>
    public UI_Joint joint;
    /// <summary>
    /// ヒントUI
    /// </summary>
    public UI_Hint hint;
    /// <summary>
    /// クリアUI
    /// </summary>
    public UI_Clear clear;
    /// <summary>
    /// テキスト表示UI
    /// </summary>
    public UI_Text text;
    /// <summary>
    /// キャラ立ち絵UI
    /// </summary>
    public UI_Character chara;
    /// <summary>
    /// バックログUI
    /// </summary>
    public UI_BackLog log;
    /// <summary>
    /// フェードUI
    /// </summary>
    public UI_Fade fade;
    /// <summary>
    /// ヒントテキストデータ
    /// </summary> 
    public EscapeSystem.HintTextDL text_dl;
    /// <summary>
    /// 台詞データ
    /// </summary>
    private TextEvent text_event;
    public GameObject CollecObj;

    // UIを初期する
    public void InitUI()
    {
        // Each panel is optional and skipped when unassigned; clear, text, chara and log are not
        // initialized here.
        if (tool != null)
        {
            // 上下ツールバー初期化
            tool.Init();
        }

        if (menu != null)
        {
            // メニュー初期化
            menu.Init();
        }
        
        if(joint != null)
        {
            // つなぎ初期化
            joint.Init();
        }

        if (hint != null)
        {
            // ヒント初期化
            hint.Init();
        }

        if (fade != null)
        {
            // フェード初期化
            fade.Init();
        }
    }

}
