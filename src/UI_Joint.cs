/*
 * After a one-second delay, activates the nums entry for the current stage. Stage 1 maps to index
 * 0, and a stage of 0 or below shows nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Joint : MonoBehaviour
{
    public GameObject obj;
    public List<GameObject> nums = new List<GameObject>();

    /// <summary>
    /// ステージ数に応じたつなぎ画面を表示する．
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
}
