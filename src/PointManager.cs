/*
 * Keeps a point total in PlayerPrefs under the key Point; InitPoint seeds it once, and Change adds
 * to it.
 */
using UnityEngine;

public class PointManager : MonoBehaviour
{
    public PointManager()
    {
    }

    /// <summary>
    /// ポイント(推薦度)の初期化をする
    /// </summary>
    public void InitPoint()
    {
        //保存値がなければ推薦度10から開始
        int point = PlayerPrefs.GetInt("Init_Point", 10);

        // Seeds only when no Point is saved: with no keys stored, Change adds 10 to the default 0,
        // giving 10.
        if (!PlayerPrefs.HasKey("Point")) Change(point);
    }

    /// <summary>
    /// イベント中に戻るを選択した場合の処理
    /// </summary>
    public void AddEventReturnGame()
    {
        System.DateTime date = System.DateTime.Now;

        string event_date = string.Empty + date.Month + date.Day;
    }

    /// <summary>
    /// ポイント(推薦度)を変更する
    /// </summary>
    /// <param name="point"></param>
    public void Change(int point)
    {
        int save_point = PlayerPrefs.GetInt("Point", 0);

        //保存値とpointを足して上書き
        PlayerPrefs.SetInt("Point", save_point + point);
    }
}
