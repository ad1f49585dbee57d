/*
 * Collects child objects whose names start with Screen_ and keeps exactly one of them active. Move
 * turns a direction or a name into an index, and Show switches to that index. Show also remembers
 * the last room screen, so left, right and center lead back there from a screen outside the room
 * cycle. InitScreen must run before Move or Show.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 部屋の画面管理(UP画面管理の部屋版)
/// 子の Screen_00, Screen_01 … を画面として一度に一つだけ表示する
/// 最初の room_count 枚は左右ボタンで巡回する部屋の画面、それ以降はタップで移る画面で、
/// タップで移った画面からは左右・真ん中ボタンで移る前の部屋の画面に戻る
/// </summary>
public class ScreenManager : MonoBehaviour
{
    /// <summary>
    /// UP時に後ろの部屋をタップできないようにするブロッカオブジェクト
    /// </summary>
    public GameObject blocker;
    /// <summary>
    /// 左右で巡回する部屋の画面数
    /// </summary>
    public int room_count = 4;
    /// <summary>
    /// 画面リスト(Screen_番号順)
    /// </summary>
    public List<GameObject> screens { get; private set; }
    /// <summary>
    /// 表示中の画面番号
    /// </summary>
    public int now_screen { get; private set; }
    /// <summary>
    /// タップで移る前にいた部屋の画面番号
    /// </summary>
    public int room_screen { get; private set; }

    public void InitScreen()
    {
        screens = new List<GameObject>();
        foreach (Transform child in transform)
        {
            // List order follows the hierarchy, not the number in the name.
            if (child.name.StartsWith("Screen_")) screens.Add(child.gameObject);
        }
        now_screen = 0;
        room_screen = 0;
        Show(0);
    }

    /// <summary>
    /// "left" "right" "center" か、画面名("Screen_01")・番号("01")で移動し、移動先の画面番号を返す
    /// </summary>
    public int Move(string location)
    {
        int num;
        bool inroom = now_screen < room_count;
        if (location == "left")
        {
            // room_count is added before subtracting 1 so the result never goes negative. With 4
            // rooms, left from 0 gives (0+3)%4 = 3, and right from 3 gives (3+1)%4 = 0.
            num = inroom ? (now_screen + room_count - 1) % room_count : room_screen;
        }
        else if (location == "right")
        {
            num = inroom ? (now_screen + 1) % room_count : room_screen;
        }
        else if (location == "center")
        {
            num = room_screen;
        }
        else
        {
            // An unknown name gives -1, which Show rejects, so the current screen stays.
            num = screens.FindIndex(s => s.name == location || s.name == "Screen_" + location);
        }
        Show(num);
        return now_screen;
    }

    /// <summary>
    /// 番号の画面だけを表示する(無い番号では移動しない)
    /// </summary>
    public void Show(int num)
    {
        if (num < 0 || num >= screens.Count)
        {
            Debug.LogWarning("ScreenManager--->Screen None: " + num);
            return;
        }
        // room_screen is taken from the screen being left, before now_screen changes. For example,
        // going from room 2 to screen 5 keeps 2 as the screen to return to.
        if (now_screen < room_count) room_screen = now_screen;
        now_screen = num;
        for (int i = 0; i < screens.Count; i++)
        {
            screens[i].SetActive(i == num);
        }
    }
}
