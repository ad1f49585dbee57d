/*
 * Records a cleared stage in PlayerPrefs and reports it to the server, both keyed by
 * GameEngine.stage_num.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PririVan;

public class ClearManager : MonoBehaviour
{
    /// <summary>
    /// クリアしたステージの保存
    /// </summary>
    public void StageSave()
    {
        // For stage 3 this writes "ClearStage3" = "Clear" and LastStage = 3.
        PlayerPrefs.SetString("ClearStage"+GameEngine.stage_num, "Clear");
		PlayerPrefs.SetInt("LastStage", GameEngine.stage_num);
	}

	/// <summary>
	/// サーバーにクリアしたステージを記録する
	/// </summary>
    public IEnumerator ServerSend()
    {
        PostData clearstage = new PostData("clearstage", GameEngine.stage_num);

        // Waits for the LogToServer coroutine to finish, then one more frame.
        yield return StartCoroutine(DataTransmission.LogToServer(new PostData[] { clearstage }));
		yield return null;
	}
}
