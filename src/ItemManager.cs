/*
 * Manages a row of item boxes, each with a sprite, a selection marker and a 2D collider. InitItem
 * builds the parallel lists item_sprite, item_select and box_state from item_box, and it must run
 * before any other method. ItemEnable and ItemDisable fill and empty slots. ChangeItemState tracks
 * which box is selected and whether it is in the _use or _up state, and stores the result in
 * item_state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public ItemSetting item_setting;
    public List<UISprite> item_sprite {get; set;} //アイテムスプライト
    List<GameObject> item_select {get; set;} //セレクトオブジェクト

    /// <summary>
    /// Holds the selected box's item name plus "_use" or "_up", or is empty when nothing is
    /// selected.
    /// </summary>
    public string item_state;//アイテム使用時の状態
    public List<GameObject> item_box = new List<GameObject>();

    /// <summary>
    /// Holds the item name for each box, index-aligned with item_box; "none" marks an empty slot.
    /// </summary>
    public List<string> box_state {get;set;}
    
    /// <summary>
    /// 初期化
    /// </summary>
    public void InitItem()
    {
        //初期化
        item_sprite = new List<UISprite>();
        item_select = new List<GameObject>();
        box_state = new List<string>();

        // Index i matches across item_box, item_sprite, item_select and box_state, so later
        // methods use one index for all four.
        for(int i=0; i<item_box.Count; i++)
        {
            UISprite item = item_box[i].transform.Find("Item").GetComponent<UISprite>();
            GameObject select = item_box[i].transform.Find("ItemSelect").gameObject;

            item_sprite.Add(item);
            item_select.Add(select);

            box_state.Add("none");

            item_sprite[i].enabled = false;
            item_select[i].SetActive(false);

            // Empty boxes have their collider off so they cannot be clicked.
            item_box[i].GetComponent<Collider2D>().enabled = false;
        }
    }

    /// <summary>
    /// アイテムを使用できるようにする
    /// </summary>
    /// <param name="item_name">アイテムの名前</param>
    /// <param name="use">使用状態にするか</param>
    public void ItemEnable(string item_name, bool use=true)
    {
        for(int i=0; i<item_sprite.Count; i++)
        {
            // A hidden sprite marks a free slot; the first free one from index 0 is taken, so
            // items fill left to right.
            if(item_sprite[i].enabled == false)
            {
                box_state[i] = item_name;
                item_sprite[i].spriteName = item_name;
                item_sprite[i].enabled = true;
                item_box[i].GetComponent<Collider2D>().enabled = true;
                if(use == true)
                {
                    ChangeItemState(i, "use");
                }
                return;
            }
        }

        // Reached when every slot already holds an item.
        Debug.Log("その番号のアイテムはデータに存在しません");
    }

    /// <summary>
    /// アイテムを使用できないようにする
    /// </summary>
    /// <param name="item_name">アイテムの名前</param>
    public void ItemDisable(string item_name)
    {
        // If the name appears in two boxes, only the first one is cleared.
        for(int i=0; i<box_state.Count; i++)
        {
            if(box_state[i] == item_name)
            {
                // Runs before box_state is reset; with "none" it clears whichever box was
                // selected, not only box i.
                ChangeItemState(i, "none");

                box_state[i] = "none";
                item_sprite[i].enabled = false;
                item_box[i].GetComponent<Collider2D>().enabled = false;
                return;
            }
        }

        Debug.Log("その番号のアイテムはボックスに存在しません");
    }

    /// <summary>
    /// Index of the last selected box, or -1 when none is selected; ChangeItemState compares clicks
    /// with it.
    /// </summary>
    int pre_item_state = -1;//前回の使用選択

    /// <summary>
    /// ボタンを押した際のアイテム状態管理
    /// </summary>
    public void ChangeItemState(int box_num, string state="")
    {
        Debug.Log(box_state[box_num]);

        //アイテム時の状態
        string item_name = box_state[box_num];

        //初期化
        for(int i=0; i<item_select.Count; i++)
        {
            item_select[i].SetActive(false);
        }

        //完全解除
        if(state == "none")
        {
            item_state = string.Empty;
            pre_item_state = -1;
        }
        //use自体が選択された
        else if(state == "use")
        {
            item_state = box_state[box_num] + "_use";

            item_select[box_num].SetActive(true);

            pre_item_state = box_num;
        }
        //up自体が選択された
        else if(state == "up")
        {
            item_state = box_state[box_num] + "_up";

            item_select[box_num].SetActive(true);

            pre_item_state = box_num;
        }
        //useから別の番号が選択された場合
        else if(pre_item_state != box_num)
        {
            item_state = box_state[box_num] + "_use";

            item_select[box_num].SetActive(true);

            pre_item_state = box_num;
        }
        //up状態のをクリックした場合
        else if(pre_item_state == box_num && item_state == box_state[box_num] + "_up")
        {
            item_state = string.Empty;
            pre_item_state = -1;
        }
        //use状態でクリックした場合
        else if(pre_item_state == box_num)
        {
            item_state = box_state[box_num] + "_up";

            item_select[box_num].SetActive(true);

            pre_item_state = box_num;
        }
    }

    /// <summary>
    /// アイテムのステータスをリセットする
    /// </summary>
    public void ItemAllReset()
    {
        item_state = string.Empty;
        pre_item_state = -1;

        for(int i=0; i<item_select.Count; i++)
        {
            item_select[i].SetActive(false);
        }
        
        // Empties every slot but keeps the lists, so InitItem does not need to run again.
        for(int i=0; i<box_state.Count; i++)
        {
            box_state[i] = "none";
            item_sprite[i].enabled = false;
            item_box[i].GetComponent<Collider2D>().enabled = false;
        }
    }
}
