/*
 * Positions and toggles the toolbars and button sets. Init reads offsets from Act.ActData, anchors
 * the top and bottom bar sprites according to stage and device type, and then deactivates all four
 * groups; callers reactivate them through ChangeBtnMode, ChangeBtnAction and ChangeBtnMove.
 * ChangeLocationName keeps a single location marker active. The nested structs group the inspector
 * references these methods touch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Toolbar : MonoBehaviour
{
    public GameObject obj;
    public TopToolbar top;
    public BottomToolbar bottom;
    public BtnMove move;
    public BtnAction action;
    
    /// <summary>
    /// ツールバーを初期化する．
    /// </summary>
    public void Init()
    {
		int tool_top =  Act.ActData.GetInt("tool_top");
        int tool_bottom =  Act.ActData.GetInt("tool_bottom");

        UI2DSprite top_spr = top.obj.GetComponent<UI2DSprite>();
        UI2DSprite btm_spr = bottom.obj.GetComponent<UI2DSprite>();
		UI2DSprite move_spr = move.obj.GetComponent<UI2DSprite>();
		UI2DSprite action_spr = action.obj.GetComponent<UI2DSprite>();


        // Stage -1 uses fixed anchors: the top bar spans 0 to -92 and the bottom bar 0 to 180,
        // ignoring the ActData offsets.
        if (GameEngine.stage_num == -1)
        {
            top_spr.topAnchor.absolute = 0;
            top_spr.bottomAnchor.absolute = 0 - 92;
            btm_spr.topAnchor.absolute = 0 + 180;
            btm_spr.bottomAnchor.absolute = 0;
        }
        else if (!DeviceInfo.IsTablet)
        {
			// Example: tool_top 20 puts the top bar's anchors at -20 and -112, and tool_bottom 10
			// puts the bottom bar between 10 and 90.
			top_spr.topAnchor.absolute = -1 * tool_top;
            top_spr.bottomAnchor.absolute = (0 - 92) + -1 * tool_top;
            btm_spr.topAnchor.absolute = 0 + 80 + tool_bottom;
            btm_spr.bottomAnchor.absolute = 0 +  tool_bottom;
        }
        else if (DeviceInfo.IsTablet)
        {
			// On tablets only the bottom bar moves, using the tool_bottom_ipad value; the top
			// bar's anchors are left as they were.
			tool_bottom  =  Act.ActData.GetInt("tool_bottom_ipad");
            btm_spr.topAnchor.absolute = 0   + 80 + tool_bottom;
            btm_spr.bottomAnchor.absolute = 0 +  tool_bottom;
        }

        // All four objects end inactive whichever branch ran, so nothing shows until a mode is
        // chosen.
        top.obj.SetActive(false);
        bottom.obj.SetActive(false);
        move.obj.SetActive(false);
        action.obj.SetActive(false);
    }

    /// <summary>
    /// ツールバーの下に表示される選択ボタンのモードを切り替える．
    /// </summary>
    /// <param name="mode"></param>
    public void ChangeBtnMode(string mode)
    {
		//移動中
        if (mode == "action")
        {
            // Only "action" and "move" change anything; any other string leaves both button sets
            // as they were.
            move.obj.SetActive(false);
            action.obj.SetActive(true);
        }
		//静止中
        else if (mode == "move")
        {
            move.obj.SetActive(true);
            action.obj.SetActive(false);
        }
    }

    /// <summary>
    /// 静止中のアクションを切り替える．
    /// </summary>
    /// <param name="btn_name"></param>
    public void ChangeBtnAction(string btn_name)
    {
        // All three action buttons are cleared first, so an unknown name leaves none of them
        // visible.
        action.btn_tap.SetActive(false);
		action.btn_back.SetActive(false);
        action.btn_close.SetActive(false);

        if (btn_name == "tap")
        {
            action.btn_tap.SetActive(true);
        }
        else if (btn_name == "back")
        {
            action.btn_back.SetActive(true);
        }
        else if (btn_name == "close")
        {
            action.btn_close.SetActive(true);
        }
    }

    /// <summary>
    /// 移動中の移動ボタンを切り替える．
    /// </summary>
	/// <param name="screen_num"></param>
    /// <param name="stage_num"></param>
    public void ChangeBtnMove(int screen_num, int stage_num)
    {
        // Every listed case from 0 to 9 enables both left and right. Any other screen_num leaves
        // both hidden, and btn_center is never touched.
        move.btn_left.SetActive(false);
        move.btn_right.SetActive(false);

		switch (screen_num)
		{
			case 0:
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			case 1://2画面トゥルーエンド
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			case 2://2画面かつ左→右
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			case 3://2画面かつ左→真ん中
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			case 4://2画面かつ右→左
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			case 5://2画面かつ右→真ん中
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			case 6://2画面かつ左↔右
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			case 7://3画面かつ左→右
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			case 8://3画面かつ左→真ん中
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			case 9://3画面かつ右→左
				move.btn_left.SetActive(true);
				move.btn_right.SetActive(true);
				break;
			default:
				break;
		}
	}

    /// <summary>
    /// Takes a name but changes nothing.
    /// </summary>
    public void ChangeLocationLabel(string name)
    {
    }

    /// <summary>
    /// 現在のロケーション番号を切り替える．
    /// </summary>
    /// <param name="locnum"></param>
    public void ChangeLocationName(int locnum)
    {
        // One marker ends active; locnum must be a valid index into top.locations.
        for (int i = 0; i < top.locations.Count; i++)
        {
            top.locations[i].SetActive(false);
        }
        top.locations[locnum].SetActive(true);
    }

    /// <summary>
    /// Init anchors the UI2DSprite on each struct's obj, and the other members are the buttons and
    /// markers that the Change methods toggle.
    /// </summary>
    [Serializable]
    public struct TopToolbar
    {
        //オブジェクト
        public GameObject obj;
        //メニュー
        public GameObject menu;
        //ロケーション
        public GameObject location_frame;
        //現在のロケーション
        public List<GameObject> locations;
        //LBUP
        public UILabel fukubikilabel;
    }

    [Serializable]
    public struct BottomToolbar
    {
        //オブジェクト
        public GameObject obj;
        //テキストフレーム
        public GameObject text_frame;
        //キャラフレーム
        public GameObject chara_frame;
    }

    [Serializable]
    public struct BtnMove
    {
        //オブジェクト
        public GameObject obj;
        //左ボタン
        public GameObject btn_left;
        //右ボタン
        public GameObject btn_right;
        //真ん中ボタン
        public GameObject btn_center;
    }

    [Serializable]
    public struct BtnAction
    {
        //オブジェクト
        public GameObject obj;
		//操作タップボタン
        public GameObject btn_tap;
		//背景に戻るボタン
        public GameObject btn_back;
        //メニューを閉じるボタン
        public GameObject btn_close;
    }
}
