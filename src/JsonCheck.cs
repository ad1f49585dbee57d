/*
 * Fetches a comma-separated list of ad data file names for this app, version and OS, and keeps it
 * in one static list returned by both jsonreadget and Data. IRequestWWW must run as a coroutine.
 * It sets IsError to true before the request and back to false only once a non-empty 200 response
 * has been parsed. On any failure the list keeps whatever the last successful check stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AdExtension;
using UnityEngine;
using UnityEngine.Networking;

public class JsonCheck
{
    /// <summary>
    /// Both properties hand out this same instance, so callers holding it see later refills in
    /// place.
    /// </summary>
    private static List<string> jsonreads = new List<string>();
    public static List<string> jsonreadget => jsonreads;

    /// <summary>
    /// 最後のチェックで一覧が取得できなかった場合true
    /// </summary>
    public static bool IsError { get; private set; } = true;

    /// <summary>
    /// 最後に取得できた広告データファイル名の一覧
    /// </summary>
    public static List<string> Data => jsonreads;

    /// <summary>
    /// 動作サーバーチェック
    /// </summary>
    /// <returns></returns>
    public static IEnumerator IRequestWWW()
    {
        string adcheck_url = StringBuild("https://game-server.example/", Constans.AppBundle, "/json/jsoncheck.php?version=",
            Constans.バージョン, "&os=", Constans.OS);
        // Reset first so a failed or unfinished check reports an error.
        IsError = true;
        using (var request = UnityWebRequest.Get(adcheck_url))
        {
            yield return request.Send();
            // Connection failures are only logged; the list is left unchanged.
            if (request.isNetworkError)
            {
                //サーバー接続エラー
                var log = AdExtensions.StringBuild(adcheck_url, "\n", request.responseCode, " :", request.error);
                AdDebug.LogWarning(log);
            }
            else if (request.responseCode == 200L)
            {
                //サーバー応答
                var text = request.downloadHandler.text;
                if (!string.IsNullOrEmpty(text))
                {
                    try
                    {
                        Debug.Log("CheckAds----------->" + text);
                        // Replaces the list contents before IsError is cleared, so an exception
                        // while parsing leaves IsError true.
                        StringShaping(text);
                        IsError = false;
                    }
                    catch (Exception e)
                    {
                        AdDebug.LogException(e);
                    }
                }
                else
                {
                    var log = AdExtensions.StringBuild(adcheck_url, ": File To Empty!!");
                    AdDebug.LogError(log);
                }
            }
            else
            {
                //想定外の応答
                var log = AdExtensions.StringBuild(adcheck_url, "----->", request.responseCode);
                AdDebug.LogError(log);
            }
        }

        // Waits one more frame after the request has been disposed.
        yield return null;
    }

    /// <summary>
    /// Appends each object's string form in order with no separator.
    /// </summary>
    private static string StringBuild(params object[] objects)
    {
        var sb = new System.Text.StringBuilder();
        for (var i = 0; i < objects.Length; i++)
        {
            sb.Append(objects[i]);
        }

        return sb.ToString();
    }

    private static List<string> StringShaping(string value)
    {
        var jsonlist = new List<string>();
        // Example: "a.json,,b.json," splits into four parts and keeps a.json and b.json; spaces
        // are not trimmed.
        var array = value.Split(',');
        for (var i = 0; i < array.Length; i++)
        {
            if (!string.IsNullOrEmpty(array[i])) jsonlist.Add(array[i]);
        }

        // The list is cleared and refilled, not appended to.
        jsonreads.Clear();
        for (var i = 0; i < jsonlist.Count; i++)
        {
            jsonreads.Add(jsonlist[i]);
            Debug.Log("adscount------------------------>" + jsonreads[i]);
        }

        return jsonreads;
    }
}
