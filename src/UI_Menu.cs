/*
 * Menu panel. After a one-second delay, Init activates the nums entry for stage_num - 1, and
 * nothing for a stage of 0 or less. MenuChange shows or hides the panel root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Menu : MonoBehaviour
{
    public GameObject obj;
    public List<GameObject> nums = new List<GameObject>();

    /// <summary>
    /// メニュー画面を初期化する．
    /// </summary>
    public void Init()
    {
        StartCoroutine(IInit());
    }

    private IEnumerator IInit()
    {
        yield return new WaitForSeconds(1.0f);//スタートのたびエラー文がでるので、1.0秒待機させる
        if (GameEngine.stage_num > 0)
        {
            nums[GameEngine.stage_num - 1].SetActive(true);
        }
    }

    /// <summary>
    /// メニューを表示するときはTrue、隠すときはFalse。
    /// </summary>
    /// <param name="enable"></param>
    public void MenuChange(bool enable)
    {
        obj.SetActive(enable);
    }
}
