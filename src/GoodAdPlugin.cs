using System;
using AdExtension;
using UnityEngine;

/// <summary>
/// グッドアドプラグイン
/// </summary>
public class GoodAdPlugin : MonoBehaviour
{
    /// <summary>
    /// ムービー開始時
    /// </summary>
    public event System.Action OnMoviePlay;

    /// <summary>
    /// ムービー終了時
    /// </summary>
    public event System.Action OnMovieEnd;

    /// <summary>
    /// ムービー不履行時
    /// </summary>
    public event System.Action OnMovieFaild;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        NativeInit();
    }

    /// <summary>
    /// 表示
    /// </summary>
    public void Show()
    {
        NativeGoodAdShow();
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public void Destroy()
    {
        NativeDestroy();
    }

    #region Native Receiver


    /// <summary>
    /// ムービー再生
    /// </summary>
    public void PlayGoodAdMovie()
    {
        if (OnMoviePlay != null) OnMoviePlay();
    }

    /// <summary>
    /// ムービー終了
    /// </summary>
    public void EndedGoodAdMovie()
    {
        if (OnMovieEnd != null) OnMovieEnd();
    }

    /// <summary>
    /// 広告なし時
    /// </summary>
    public void ReturnNoAd()
    {
        AdDebug.Log("Close");
    }

    /// <summary>
    /// 閉じた時
    /// </summary>
    public void CloseReceiver()
    {
        AdDebug.Log("Close");
    }

    #endregion

    #region Native Method


    /// <summary>
    /// ネイティブ初期化処理
    /// </summary>
    private void NativeInit()
    {
    }

    /// <summary>
    /// ネイティブ表示処理
    /// </summary>
    private void NativeGoodAdShow()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        using (var javaClass = new AndroidJavaClass("com.example.revolab.samplelib.goodADSamplePlugin"))
        {
            javaClass.CallStatic("showGoodAdWithSimpleCallBack"); // Android SDKの表示処理
        }
#endif
    }

    /// <summary>
    /// ネイティブ破棄処理
    /// </summary>
    private void NativeDestroy()
    {
    }

    #endregion
}
