/*
 * Holds stage data as a shared in-memory dictionary of string keys and values, loaded from and
 * saved to one text file under persistentDataPath in the form k1=v1&k2=v2. StageDownLoad saves a
 * downloaded copy of that file, and DataLoad, or StandaloneDataLoad from a Resources text asset,
 * clears and refills the dictionary. GetData and SetData read and change it in memory, and only
 * Create writes it back. A load between SetData and Create therefore discards unsaved changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 外部ファイル処理を行うスクリプト
/// </summary>
public class DataFile : MonoBehaviour
{
	private static string ProductName = "ドラゴンF";	// アプリケーション名

	/// <summary>
	/// Writes files without a byte order mark.
	/// </summary>
	private static Encoding encoding = new UTF8Encoding(false);
	//! データファイルをコマンド(キー)とデータ(値)の形式でデータを保存する
	private static Dictionary<string, string> mapinfo = new Dictionary<string, string>();

	/// <summary>
	/// ファイルがあるかチェック
	/// </summary>
	static public bool FileExists(string path)
	{
		return File.Exists(path);
	}

	/// <summary>
	/// ファイルのDL
	/// </summary>
	static public IEnumerator StageDownLoad(string url)
	{
		using (WWW www = new WWW(url))
		{
			yield return www;

			try
			{
				if (www.isDone && string.IsNullOrEmpty(www.error))
				{
					Debug.Log("ロード成功 : " + www.text);
					// 保存先フォルダの存在チェックを行う
					if (!string.IsNullOrEmpty(www.text))
					{
						var savePath = Application.persistentDataPath + "/StageData/StageData.txt";

						var directory = Path.GetDirectoryName(savePath);
						if (!Directory.Exists(directory))
						{
							Directory.CreateDirectory(directory);
						}

						// Trailing & and spaces are trimmed so the saved text does not end in an
						// empty pair; an empty response writes nothing and keeps the old file.
						File.WriteAllText(savePath, www.text.TrimEnd('&', ' '), encoding);
					}
				}
				else
				{
					Debug.LogWarning("エラー : " + www.error);
					yield break;
				}
			}
			catch (FileNotFoundException fnfe)
			{
				Debug.LogException(fnfe);
				yield break;
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
				yield break;
			}
		}
		yield return null;
	}

	/// <summary>
	/// ファイルを読み込み準備を行う。取得可能か
	/// </summary>
	static public void DataLoad()
	{
		var myLocation = String.Empty;
		myLocation = Application.persistentDataPath + "/StageData/StageData.txt";

		string directory = Path.GetDirectoryName(myLocation);

		if (!System.IO.Directory.Exists(directory))
		{
			System.IO.Directory.CreateDirectory(directory);
		}
		DataLoad(myLocation);
	}

	/// <summary>
	/// PC版データロード
	/// </summary>
	public static void StandaloneDataLoad()
	{
		mapinfo.Clear();
		var TargetData = Resources.Load("StageData") as TextAsset;
		// Each &-separated piece must contain '=': a piece without one, including an empty asset,
		// makes index 1 throw, and any text after a second '=' in a value is dropped.
		var TargetLine = TargetData.text.Split('&');
		for (int no = 0; no < TargetLine.Length; no++)
		{

			var cc = TargetLine[no].Split('=')[0];
			var dd = TargetLine[no].Split('=')[1];
			mapinfo.Add(cc, dd);

			Debug.Log("Load C = " + cc + " : D = " + dd);
		}
	}

	/// <summary>
	/// ファイルの読み込み
	/// </summary>
	public static void DataLoad(string path)
	{
		if (!File.Exists(path))
		{
			// A missing file is created empty; Peek then returns -1 at once, and the dictionary
			// stays empty.
			File.WriteAllText(path, String.Empty, encoding);
		}

		mapinfo.Clear();
		using (StreamReader TargetData = new StreamReader(path, encoding))
		{
			try
			{
				while (TargetData.Peek() >= 0)
				{
					var val = TargetData.ReadLine();
					Debug.Log(" ロード ");
					var TargetLine = val.Split('&');
					for (int no = 0; no < TargetLine.Length; no++)
					{
						var cc = TargetLine[no].Split('=')[0];
						var dd = TargetLine[no].Split('=')[1];
						// Add throws ArgumentException on a repeated key, and only
						// FileNotFoundException is caught here.
						mapinfo.Add(cc, dd);
						Debug.Log("Load C = " + cc + " : D = " + dd);
					}
				}
			}
			catch (FileNotFoundException fnfe)
			{
				Debug.LogWarning(fnfe.ToString());
			}
		}
	}

	/// <summary>
	/// ファイルの生成
	/// </summary>
	public static void Create()
	{
		var FilePath = String.Empty;

		// Copying into a SortedDictionary writes the pairs in key order, so {b=2, a=1} becomes
		// a=1&b=2 once the trailing & is trimmed.
		SortedDictionary<string, string> sortInfo = new SortedDictionary<string, string>(mapinfo);
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, string> pair in sortInfo)
		{
			sb.Append(pair.Key.ToString());
			sb.Append("=");
			sb.Append(pair.Value.ToString());
			sb.Append("&");
		}

		FilePath = Application.persistentDataPath + "/StageData/StageData.txt";
		var directory = Path.GetDirectoryName(FilePath);

		if (!Directory.Exists(directory))
		{
			Directory.CreateDirectory(directory);
		}


		File.WriteAllText(FilePath, sb.ToString().TrimEnd('&', ' ', '\n', ','), encoding);
	}

	/// <summary>
	/// クライアントからサーバーに投げるためのデータコマンド
	/// </summary>
	public static void CommandInfo()
	{
		foreach (var key in mapinfo.Keys)
		{
			Debug.Log("Key=" + key);
			Debug.Log("Data=" + mapinfo[key].ToString());
		}
	}

	/// <summary>
	/// コマンドからデータを抜き出して返す
	/// </summary>
	public static string GetData(string command)
	{
		string stringnum = string.Empty;
		if (mapinfo.ContainsKey(command))
		{
			// A missing key yields an empty string rather than an exception.
			stringnum = mapinfo[command].ToString();
		}
		return stringnum;
	}

	/// <summary>
	/// コマンドの数が幾つあるかを取得する
	/// </summary>
	public static int GetDataCount()
	{
		return mapinfo.Count;
	}

	/// <summary>
	/// データの代入処理
	/// </summary>
	public static void SetData(string command, string data)
	{
		// Adds a new key or overwrites an existing one; the file changes only when Create runs.
		if (!mapinfo.ContainsKey(command))
		{
			mapinfo.Add(command, data);
		}
		else
		{
			mapinfo[command] = data;
		}
	}
}
