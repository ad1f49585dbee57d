/*
 * Manages UP screens by moving them rather than toggling them. UpscreenSet collects child objects
 * with their starting world positions, UpscreenEnable moves a named one onto this manager's spot,
 * and UpscreenDisable moves it back. Show, Change, Back and Close keep now_up, prev_up and the
 * up_data history in step with what is on screen. InitUpscreen must run first, since it creates
 * up_data and fills the lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UP画面管理
/// </summary>
public class UpscreenManager : MonoBehaviour
{
    /// <summary>
    /// 通常時に後ろオブジェクトをタップできないようにするブロッカオブジェクト
    /// </summary>
    public GameObject blocker;
    /// <summary>
    /// UP時に上下オブジェクトをタップできないようにするブロッカオブジェクト
    /// </summary>
    public GameObject allblocker;
    /// <summary>
    /// 通常のUP時の位置
    /// </summary>
    public GameObject limiter;
    /// <summary>
    /// UP中フレーム
    /// </summary>
    public GameObject upframe;
    /// <summary>
    /// UP中か
    /// </summary>
    public bool isUp = false;
    /// <summary>
    /// 表示しているオブジェクトリスト
    /// </summary>
    public List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// オブジェクト初期位置情報リスト
    /// </summary>
    public List<Vector3> positions = new List<Vector3>();
    /// <summary>
    /// 開いているUP画面の履歴リスト
    /// </summary>
    public List<string> up_data { get; private set; }
    /// <summary>
    /// 今見ているUP画面
    /// </summary>
    public string now_up { get; private set; }
    /// <summary>
    /// 今見る前に見ていたUP画面
    /// </summary>
    public string prev_up { get; private set; }

    /// <summary>
    /// UP管理を開始する．
    /// </summary>
    public void InitUpscreen()
    {
        now_up = string.Empty;
        prev_up = string.Empty;
        up_data = new List<string>();
        UpscreenSet();
    }

    //ここから通常のUP処理

    /// <summary>
    /// UP画面を開く処理
    /// </summary>
    /// <param name="upscreen_name">UP画面の名前</param>
    public void Show(string upscreen_name)
    {
        // 一つも表示してないとき
        if (now_up == string.Empty)
        {
            // With nothing open yet, prev_up stays empty.
            UpscreenEnable(upscreen_name);
            up_data.Add(upscreen_name);
            now_up = upscreen_name;
        }

        // 1個以上表示中の時
        else
        {
            // Example: with A open, Show("B") hides A, shows B and leaves history [A, B], prev_up
            // A and now_up B.
            UpscreenDisable(now_up);
            UpscreenEnable(upscreen_name);
            up_data.Add(upscreen_name);
            prev_up = now_up;
            now_up = upscreen_name;
        }

        // タイトルのUP画面以外ならば枠を表示する
        if (upscreen_name != "Up_Text")
        {
            // For Up_Text the frame keeps its current state, so opening Up_Text first leaves the
            // frame hidden.
            upframe.SetActive(true);
        }
        
        // UP中にする．
        isUp = true;
    }

    /// <summary>
    /// UP画面を切り替える処理
    /// </summary>
    /// <param name="upscreen_name">UP画面の名前</param>
    public void Change(string upscreen_name)
    {
        UpscreenDisable(now_up);
        UpscreenEnable(upscreen_name);
       // Change overwrites the newest history entry instead of adding one, so Back skips the
       // replaced screen, and prev_up is unchanged. It needs at least one open screen.
       up_data[up_data.Count - 1] = upscreen_name;
        now_up = upscreen_name;
    }

    /// <summary>
    /// UP画面を戻す処理
    /// </summary>
    public void Back()
    {
        UpscreenDisable(now_up);
        // Example: history [A, B, C] with now_up C shows B, trims to [A, B] and sets prev_up to A;
        // from [A, B] it returns to A with prev_up empty.
        UpscreenEnable(prev_up);
        up_data.RemoveAt(up_data.Count - 1);
        now_up = prev_up;
        
        if(up_data.Count > 1)
        {
            prev_up = up_data[up_data.Count - 2];
        }
        else
        {
            prev_up = string.Empty;
        }
    }

    /// <summary>
    /// UP画面を全て閉じる処理
    /// </summary>
    public void Close()
    {
        // Only the current screen is moved back; the history is dropped and isUp is cleared.
        UpscreenDisable(now_up);
        up_data.Clear();
        now_up = string.Empty;
        prev_up = string.Empty;
        upframe.SetActive(false);
        
        // UPしてない状態にする．
        isUp = false;
    }

    /// <summary>
    /// UPオブジェクトを、表示状態にする
    /// </summary>
    /// <param name="screen_name"></param>
    private void UpscreenEnable(string screen_name)
    {
        float x = gameObject.transform.localPosition.x;
        float y = gameObject.transform.localPosition.y;

        for (int i = 0; i < objects.Count; i++)
        {
            // Screens are matched by GameObject name, and only the first match moves.
            if (screen_name == objects[i].transform.name)
            {
                float z = objects[i].transform.position.z;
                // The target's world x and y become this manager's local x and y, and the target
                // keeps its own z.
                objects[i].transform.position = new Vector3(x, y, z);
                break;
            }
        }
    }

    /// <summary>
    /// UPオブジェクトを、非表示にする
    /// </summary>
    /// <param name="screen_name"></param>
    private void UpscreenDisable(string screen_name) 
    {
        for (int i = 0; i < objects.Count; i++)
        {
            if (screen_name == objects[i].transform.name)
            {
                // positions shares indexes with objects, since UpscreenSet fills both in step.
                objects[i].transform.position = positions[i];
                break;
            }
        }
    }

    /// <summary>
    /// UPオブジェクトをセット
    /// </summary>
    public void UpscreenSet()
    {
        List<Transform> tfs = transform.GetChildrenWithoutGrandchildren<Transform>();
        for (int i = 0; i < tfs.Count; i++)
        {
            // 子の名前が共通だったとき
            if (tfs[i].name == "Common")
            {
                // The children of Common are added one by one instead of Common itself, while the
                // Blocker, All_Block and Limiter children are left out of the list.
                List<Transform> common_tfs = transform.Find("Common").GetChildrenWithoutGrandchildren<Transform>();
                for (int j = 0; j < common_tfs.Count; j++)
                {
                    objects.Add(common_tfs[j].gameObject);
                    positions.Add(common_tfs[j].position);
                }
            }
            // ブロッカが子のとき: はいらない
            else if (tfs[i].name == "Blocker")
            {
                continue;
            }
            // 全ブロッカが子のとき: はいらない
            else if (tfs[i].name == "All_Block")
            {
                continue;
            }
            // 制限オブジェクトが子のとき: はいらない
            else if (tfs[i].name == "Limiter")
            {
                continue;
            }
            else
            {
                objects.Add(tfs[i].gameObject);
                positions.Add(tfs[i].position);
            }
        }
    }
}
