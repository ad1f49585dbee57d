/*
 * Sends a usage counter to a server as a GET request built from URL plus a query string.
 * DataTransmission stores the data type and the send flag in static fields, then starts DataCreate
 * on the singleton instance. DataCreate builds the query from those fields, using today's date or
 * Session values, and shows the activity indicator. Only when sending is enabled does it wait for
 * Transmission to request the URL and log the outcome.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class AppliDataTransmission : Singleton<AppliDataTransmission>
{
    [SerializeField, HeaderAttribute("アプリ情報データ送信")]
    string header1;

    public enum TransmissionType
    {
        する,
        しない,
    }

	static DataType データの種類;
    static TransmissionType データ送信;
    public string URL;
    private string data_url;

	public AppliDataTransmission()
	{

	}

    void Awake()
    {
        // Sending is on by default until a DataTransmission call passes false.
        データ送信 = TransmissionType.する;
    }

	public static void DataTransmission(DataType type, bool transmission)
	{
		データの種類 = type;
        データ送信 = (transmission == true)? TransmissionType.する : TransmissionType.しない;
		// StartCoroutine runs DataCreate up to its first yield at once, so the URL is built from
		// these static values before another call can change them.
		Instance._DataTransmission();
	}

	private void _DataTransmission()
	{
		StartCoroutine("DataCreate");
	}

	/// <summary>
	/// 送信データを作成する
	/// </summary>
	public IEnumerator DataCreate()
    {
        // 送信データを作成
        var data = new StringBuilder();
		data.Append("?mode=");
		// Example: ステージ別クリアカウント with Session value 3 for プレイステージ gives
		// ?mode=goal&key=Goal3&count=1; a type matching none of the four branches leaves mode, key
		// and count empty.
		if (データの種類 == DataType.ログインユーザーカウント)
		{
			data.Append("login");
		}
		else if (データの種類 == DataType.ステージ別クリアカウント)
		{
			data.Append("goal");
		}
		else if (データの種類 == DataType.ステージ別プレイカウント)
		{
			data.Append("play");
		}
		else if (データの種類 == DataType.武器所持ユーザーカウント)
		{
			data.Append("weapon");
		}
        data.Append("&");
        data.Append("key=");
		// Only the login count uses today's date, formatted yyyyMMdd, as its key.
		var date = DateTime.Today.ToString("yyyyMMdd");
		if (データの種類 == DataType.ログインユーザーカウント)
		{
			data.Append(date);
		}
		else if (データの種類 == DataType.ステージ別クリアカウント)
		{
			data.Append("Goal");
			data.Append(Session.GetString("プレイステージ"));
		}
		else if (データの種類 == DataType.ステージ別プレイカウント)
		{
			data.Append(Session.GetString("プレイステージ"));
		}
		else if (データの種類 == DataType.武器所持ユーザーカウント)
		{
			data.Append(Session.GetString("武器購入"));
		}
		data.Append("&");
		data.Append("count=");
		if (データの種類 == DataType.ログインユーザーカウント)
		{
			data.Append("1");
		}
		else if (データの種類 == DataType.ステージ別クリアカウント)
		{
			data.Append("1");
		}
		else if (データの種類 == DataType.ステージ別プレイカウント)
		{
			data.Append("1");
		}
		else if (データの種類 == DataType.武器所持ユーザーカウント)
		{
			data.Append("1");
		}

		data_url = string.Empty;
		data_url = URL + data;
        // 通信中インジケーター表示
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();

		if (データ送信 == TransmissionType.する)
		{
			Debug.Log(data_url);
			yield return StartCoroutine("Transmission");
		}

        // 通信中インジケーター非表示
        Handheld.StopActivityIndicator();
        yield return null;
    }

    /// <summary>
    /// データの送信
    /// </summary>
    private IEnumerator Transmission()
    {
        Debug.Log("DataTransmission::Transmission");
        // 送信処理
        using (WWW www = new WWW(data_url))
        {
            yield return www;
            // A failed request is only logged; nothing is retried or reported back to the caller.
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("成功 : " + www.text);
            }
            else
            {
                Debug.LogWarning("エラー : " + www.error);
            }
        }
    }
}
