/*
 * Keeps a writable cache of ad JSON settings in the temporary cache folder and turns it into typed
 * data on demand. IDataDeserialize runs the refresh as a coroutine. It gets the list of JSON names
 * and copies each bundled StreamingAssets file into the cache when the cache copy is missing or
 * its recorded write time no longer matches. It then asks a server for an ad-code version and,
 * only when that is higher than the one saved in PlayerPrefs, downloads every named file over its
 * cached copy. Progress and IsDone report that run; the static properties lazily parse cached
 * files through FromJson.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AdExtension;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 広告取得データの管理ユーティリティ
/// </summary>
public class AdDataUtility
{
    /// <summary>
    /// UTF-8 without a byte order mark, used for every cache read and write so JsonUtility never
    /// sees a leading BOM.
    /// </summary>
    private static Encoding utf8 = new UTF8Encoding(false);
    /// <summary>
    /// Read-only bundled source of each JSON file; CreateCache copies from here into
    /// CACHE_DIRECTRY.
    /// </summary>
    private static string JSON_DIRECTRY = Application.streamingAssetsPath + "/json";
    /// <summary>
    /// Writable cache; every reader and writer builds paths as CACHE_DIRECTRY/name.json.
    /// </summary>
    private static string CACHE_DIRECTRY = Application.temporaryCachePath;
    /// <summary>
    /// Last version parsed by IAdCodeCheck; it stays 0, or keeps the previous run's value, when the
    /// request fails.
    /// </summary>
    private static int adcode_version = 0;
    /// <summary>
    /// Number of progress phases (cache pass and download pass); each phase is worth 1 / 2 = 0.5 of
    /// Progress.
    /// </summary>
    private static int proces_group = 2;

    // 処理進捗
    private static float proces_group_rate { get { return 1f / proces_group; } }
    /// <summary>
    /// Runs from 0 to 1 during IDataDeserialize. Each cache step and each download step adds 0.5 /
    /// file count. With 10 files that is 0.05 per file. When no download happens, Progress stops at
    /// 0.5 and then jumps straight to 1.
    /// </summary>
    public static float Progress { get; private set; }
    public static float ProgressRate { get { return Progress * 100f; } }
    /// <summary>
    /// Set false at the start of a refresh and true only after the final frame, so callers can poll
    /// it from Update.
    /// </summary>
    public static bool IsDone { get; private set; }


    /// <summary>
    /// 広告: nend用データ
    /// </summary>
    public static AdData.NendData NendData
    {
        get
        {
            // Lazy load: the first read parses nend.json from the cache. A null result is not
            // stored, so the next read tries again. A value loaded before a later download stays
            // as it is until the process restarts.
            if (nenddata == null)
            {
                nenddata = FromJson<AdData.NendData>("nend");
            }
            return nenddata;
        }
    }

    /// <summary>
    /// 広告: i-mobile用データ
    /// </summary>
    public static AdData.ImobileData ImobileData
    {
        get
        {
            if (imobiledata == null)
            {
                imobiledata = FromJson<AdData.ImobileData>("imobile");
            }
            return imobiledata;
        }
    }

    /// <summary>
    /// 広告: Zucks用データ
    /// </summary>
    public static AdData.ZucksData ZucksData
    {
        get
        {
            if (zucksdata == null)
            {
                zucksdata = FromJson<AdData.ZucksData>("zucks");
            }
            return zucksdata;
        }
    }

    /// <summary>
    /// 広告: WebView用データ
    /// </summary>
    public static AdData.WebViewData WebviewData
    {
        get
        {
            if (webviewdata == null)
            {
                webviewdata = FromJson<AdData.WebViewData>("webview");
            }
            return webviewdata;
        }
    }

    /// <summary>
    /// 広告: GoogleAds TestDevice
    /// </summary>
    public static AdData.GoogleAdsTestDeviceData GoogleDeviceData
    {
        get
        {
            if (googledevicedata == null)
            {
                googledevicedata = FromJson<AdData.GoogleAdsTestDeviceData>("testdevice");
            }
            return googledevicedata;
        }
    }

    /// <summary>
    /// 広告: Admob用データ
    /// </summary>
    public static AdData.GoogleAdsData AdmobData
    {
        get
        {
            if (admobdata == null)
            {
                admobdata = FromJson<AdData.GoogleAdsData>("admob");
            }
            return admobdata;
        }
    }

    /// <summary>
    /// 広告: FluctAds用データ
    /// </summary>
    public static AdData.GoogleAdsData FluctData
    {
        get
        {
            if (fluctdata == null)
            {
                fluctdata = FromJson<AdData.GoogleAdsData>("fluct");
            }
            return fluctdata;
        }
    }

    /// <summary>
    /// 広告: ImobileAdx用データ
    /// </summary>
    public static AdData.GoogleAdsData ImobileAdxData
    {
        get
        {
            if (imobileadxdata == null)
            {
                imobileadxdata = FromJson<AdData.GoogleAdsData>("imobileadx");
            }
            return imobileadxdata;
        }
    }

    /// <summary>
    /// 広告: Maio用データ
    /// </summary>
    public static AdData.MaioData MaioData
    {
        get
        {
            if (maiodata == null)
            {
                maiodata = FromJson<AdData.MaioData>("maio");
            }
            return maiodata;
        }
    }

    /// <summary>
    /// 広告: ZalvizaData用データ
    /// </summary>
    public static AdData.ZalvizaData ZalvizaData
    {
        get
        {
            // Loads zalviza.json into the field named viidledata; the names differ but the pattern
            // is the same as the other properties.
            if (viidledata == null)
            {
                viidledata = FromJson<AdData.ZalvizaData>("zalviza");
            }
            return viidledata;
        }
    }

    private static AdData.NendData nenddata;
    private static AdData.ImobileData imobiledata;
    private static AdData.ZucksData zucksdata;
    private static AdData.WebViewData webviewdata;
    private static AdData.GoogleAdsTestDeviceData googledevicedata;
    private static AdData.GoogleAdsData admobdata;
    private static AdData.GoogleAdsData fluctdata;
    private static AdData.GoogleAdsData imobileadxdata;
    private static AdData.MaioData maiodata;
    private static AdData.ZalvizaData viidledata;


    /// <summary>
    ///  JSON更新
    /// </summary>
    public static IEnumerator IDataDeserialize()
    {
        // Passing -1 makes the overload skip the extra wait and yield only one frame before
        // finishing.
        yield return IDataDeserialize(-1f);
    }

    /// <summary>
    /// JSON更新
    /// </summary>
    public static IEnumerator IDataDeserialize(float aftertime)
    {
        // Runs JsonCheck's request first so GetAllFileName can use JsonCheck.Data when that
        // request succeeded.
        yield return JsonCheck.IRequestWWW();

        Progress = 0;
        IsDone = false;

        List<string> jsonnames = GetAllFileName();

        // Must run before the version check, because a missing cache file resets the saved
        // adcode_version to 0 and so forces the download below.
        yield return ICacheJsonFile(jsonnames);

        yield return IAdCodeCheck();

        // Example: the server answers "3" and PlayerPrefs holds 2, so 3 is saved and every file is
        // downloaded. On the next launch 3 > 3 is false and only the cache pass runs.
        if (adcode_version > PlayerPrefs.GetInt("adcode_version", 0))
        {
            // Saved before the download starts, so a download that fails part way is not retried
            // on the next launch unless the server version rises again.
            PlayerPrefs.SetInt("adcode_version", adcode_version);

            yield return IJsonDataDl(jsonnames);
        }

        if (aftertime > 0)
        {
            yield return new WaitForSeconds(aftertime);
        }
        else
        {
            yield return null;
        }

        Progress = 1f;

        // One more frame passes with Progress at 1 before IsDone flips, so an observer sees the
        // full bar before completion.
        yield return null;

        IsDone = true;
    }

    /// <summary>
    /// Cash Json Data.
    /// </summary>
    static IEnumerator ICacheJsonFile(List<string> jsonnames)
    {
        //プログレス取得
        float rate = proces_group_rate / jsonnames.Count;
        // Each file receives this share of the phase. With an empty list the float division gives
        // infinity, but the loop never runs, so Progress is unchanged.
        string basepath = null;
        string cachepath = null;

        //データ作成
        for (int i = 0; i < jsonnames.Count; i++)
        {
            //ローカルパス
            basepath = AdExtensions.StringBuild(JSON_DIRECTRY, "/", jsonnames[i], ".json");
            //キャッシュパス
            cachepath = AdExtensions.StringBuild(CACHE_DIRECTRY, "/", jsonnames[i], ".json");

            // A missing cache copy also sets the stored version to 0, so any positive server
            // version triggers a fresh download in IDataDeserialize.
            if (!IsCacheFile(jsonnames[i]))
            {
                PlayerPrefs.SetInt("adcode_version", 0);
                CreateCache(basepath, cachepath);
            }
            else
            {
                // A mismatch between the file's write time and the time saved under name_json
                // means the file changed outside CreateCache and JsonUpdate. The file is rebuilt
                // from the bundled copy.
                if (!IsFileTimeStamp(cachepath))
                {
                    File.Delete(cachepath);
                    CreateCache(basepath, cachepath);
                }
                else
                {
                    AdDebug.LogFormat("Json Contents: {0}\n{1}", jsonnames[i], File.ReadAllText(cachepath, utf8));
                }
            }

            yield return null;
            // Progress advances after the yield, so each file costs at least one frame.
            Progress += rate;
        }
    }


    /// <summary>
    ///  File取得時間記録
    /// </summary>
    static void LastWriteDateTime(string cachepath)
    {
        // Stores the cache file's last write time as text under the key name_json, for example
        // nend_json. IsFileTimeStamp later compares against this exact string.
        try
        {
            string filename = Path.GetFileNameWithoutExtension(cachepath);
            string key_json = AdExtensions.StringBuild(filename, "_json");

            string lastwrite = File.GetLastWriteTime(cachepath).ToString();
            PlayerPrefs.SetString(key_json, lastwrite);

            // Reading the file here also throws when the copy failed; the catch below logs that
            // instead of ending the coroutine.
            AdDebug.LogFormat("Json Contents: {0}\n{1}", filename, File.ReadAllText(cachepath, utf8));
        }
        catch (Exception e)
        {
            AdDebug.LogException(e);
        }
    }

    static bool IsFileTimeStamp(string cachepath)
    {
        string filename = Path.GetFileNameWithoutExtension(cachepath);
        string key_json = AdExtensions.StringBuild(filename, "_json");

        string lastwrite = File.GetLastWriteTime(cachepath).ToString();
        // Both sides use DateTime.ToString with the current culture, so the comparison holds only
        // while the format stays the same between runs.
        return PlayerPrefs.GetString(key_json) == lastwrite;
    }

    static void CreateCache(string path, string cachepath)
    {
        bool iserror = false;
        //通信エラー読み込み
        using (WWW request = new WWW(path))
        {
            // Busy-waits on the main thread until WWW finishes. The loop ends early as soon as WWW
            // reports an error.
            while (!request.isDone)
            {
                if (!string.IsNullOrEmpty(request.error))
                {
                    iserror = true;
                    break;
                }
            }

            //通信エラーなし
            if (!iserror)
            {
                try
                {
                    // Writes the raw bytes unchanged, so the cache copy matches the bundled file
                    // byte for byte.
                    File.WriteAllBytes(cachepath, request.bytes);
                }
                catch (Exception e)
                {
                    AdDebug.LogException(e);
                }
            }
            else
            {
                // On a read error no file is written, but the timestamp is still recorded below.
                string filename = Path.GetFileNameWithoutExtension(cachepath);
                AdDebug.LogWarningFormat("{0}: File Copy Error! {1}", filename, request.error);
            }
            request.Dispose();
        }

        //アクセスした最終時間を保存
        LastWriteDateTime(cachepath);
    }


    /// <summary>
    ///  広告データAPI 更新チェック
    /// </summary>
    static IEnumerator IAdCodeCheck()
    {
        string adcheck_url = "https://game-api.example/"
                           + Constans.AppBundle + "/json/adcheck.php?"
                           + "version=" + Constans.バージョン
                           + "&os=" + Constans.OS;

        // The request carries the app bundle, app version and OS as query parameters. The response
        // body is expected to be a single integer.
        using (UnityWebRequest request = UnityWebRequest.Get(adcheck_url))
        {
            yield return request.Send();
            if (request.isNetworkError)
            {
                string errorlog = AdExtensions.StringBuild(adcheck_url,
                                                      "\n",
                                                      request.responseCode, " :",
                                                      request.error);
                AdDebug.LogWarning(errorlog);
            }
            else if (request.responseCode == 200)
            {
                string text = request.downloadHandler.text;
                if (!string.IsNullOrEmpty(text))
                {
                    try
                    {
                        // TryParse sets adcode_version to 0 when the body is not a number, so a
                        // non-numeric answer never triggers a download.
                        int.TryParse(text, out adcode_version);
                    }
                    catch (Exception e)
                    {
                        AdDebug.LogException(e);
                    }
                }
                else
                {
                    string error = AdExtensions.StringBuild(adcheck_url, ": File To Empty!!");
                    AdDebug.LogError(error);
                }

            }
            else
            {
                string error = AdExtensions.StringBuild(adcheck_url, "----->", request.responseCode);
                AdDebug.LogError(error);
            }
        }
        yield return null;
    }

    /// <summary>
    /// StreamingAssets内に入っている広告データファイルを返す
    /// </summary>
    static List<string> GetAllFileName()
    {
        // Prefers the list that JsonCheck already fetched; the bundled json_files.data is read
        // only when that request reported an error.
        if (!JsonCheck.IsError) return JsonCheck.Data;
        List<string> alljsaonname = new List<string>();


        string basepath = string.Concat(Application.streamingAssetsPath, "/json_files.data");

        //ダウンロード終了を待つ
        using (WWW request = new WWW(basepath))
        {
            bool iserror = false;
            while (!request.isDone)
            {
                if (!string.IsNullOrEmpty(request.error))
                {
                    iserror = true;
                    break;
                }
            }

            //通信正常終了
            if (!iserror)
            {
                // One name per line. Split keeps empty entries and any carriage return, so a
                // trailing newline adds an empty name. IJsonDataDl and JsonUpdate skip that empty
                // name.
                string[] jsonname = request.text.Split('\n');
                for (int i = 0; i < jsonname.Length; i++)
                {
                    alljsaonname.Add(jsonname[i]);
                }
            }
            else
            {
                string filename = Path.GetFileNameWithoutExtension(basepath);
                AdDebug.LogWarningFormat("File Empty Contents!: {0}", filename);
            }
            request.Dispose();
        }
        return alljsaonname;
    }

    static bool IsCacheFile(string filename)
    {
        string cachepath = AdExtensions.StringBuild(CACHE_DIRECTRY, "/", filename, ".json");
        AdDebug.LogFormat("Cache File Path: {0}", cachepath);

        // Only checks that the file exists; an empty or stale file still counts as cached.
        bool isrtn = File.Exists(cachepath);
        if (!isrtn)
        {
            AdDebug.LogWarningFormat("{0} None Cache", filename);
        }
        else
        {
            AdDebug.LogFormat("{0} Cache OK", filename);
        }

        return isrtn;
    }

    /// <summary>
    /// JSONの更新
    /// </summary>
    static IEnumerator IJsonDataDl(List<string> jsonnames)
    {
        AdDebug.Log("Json Update Start");

        // Second half of Progress. Empty names are not requested, yet they still add their share,
        // so this phase always totals 0.5.
        float rate = proces_group_rate / jsonnames.Count;
        for (int i = 0; i < jsonnames.Count; i++)
        {
            if (!string.IsNullOrEmpty(jsonnames[i]))
            {
                string url = "https://game-api.example/"
                             + Constans.AppBundle + "/json/"
                             + jsonnames[i]
                             + ".json";

                using (UnityWebRequest request = UnityWebRequest.Get(url))
                {
                    // Follows up to 10 redirects before the request fails.
                    request.redirectLimit = 10;
                    request.SetRequestHeader("Content-Type", "application/json");
                    request.SetRequestHeader("Accepted", "application/json");

                    yield return request.Send();

                    try
                    {
                        if (request.isNetworkError)
                        {
                            string errorlog = AdExtensions.StringBuild(url,
                                                        "\n",
                                                        request.responseCode, " :",
                                                        request.error);
                            Debug.LogWarning(errorlog);
                        }
                        else if (request.responseCode == 200)
                        {
                            string text = request.downloadHandler.text;
                            if (!string.IsNullOrEmpty(text))
                            {
                                try
                                {
                                    // Runs only for a 200 response with a non-empty body. Other
                                    // statuses and network errors leave the cached copy as it is.
                                    JsonUpdate(jsonnames[i], text);
                                }
                                catch (Exception e)
                                {
                                    AdDebug.LogException(e);
                                }
                            }
                            else
                            {
                                string error = AdExtensions.StringBuild(url, ": Json To Empty!!");
                                AdDebug.LogError(error);
                            }

                        }
                        else
                        {
                            string error = AdExtensions.StringBuild(url, "----->", request.responseCode);
                            AdDebug.LogError(error);
                        }
                    }
                    catch (Exception e)
                    {
                        AdDebug.LogException(e);
                    }

                }
            }
            yield return null;
            Progress += rate;
        }
    }


    /// <summary>
    /// Overwrites an existing cache copy with downloaded text. It never creates a missing file,
    /// because ICacheJsonFile is expected to have made one earlier in the same run.
    /// </summary>
    static void JsonUpdate(string jsonname, string json)
    {
        if (string.IsNullOrEmpty(jsonname)) return;

        string cachepath = AdExtensions.StringBuild(CACHE_DIRECTRY, "/", jsonname, ".json");

        if (File.Exists(cachepath))
        {
            File.WriteAllText(cachepath, json, utf8);
            AdDebug.LogFormat("Json File Update: {0}", jsonname);
        }
        else
        {
            AdDebug.LogWarningFormat("File Not Found!: {0}", jsonname);
        }

        //アクセスした最終時間を保存
        LastWriteDateTime(cachepath);
    }

    /// <summary>
    /// Json パーサー
    /// </summary>
    static T FromJson<T>(string filename) where T : new()
    {
        // For the class types used by the properties this is null, and it is what the caller gets
        // when the file is missing or empty.
        T instance = default(T);

        try
        {
            //キャッシュパス
            string cachepath = AdExtensions.StringBuild(CACHE_DIRECTRY, "/", filename, ".json");

            string stream = string.Empty;
            if (File.Exists(cachepath))
            {
                stream = File.ReadAllText(cachepath, utf8);
            }
            else
            {
                AdDebug.LogWarningFormat("File Not Found!: {0}", filename);
            }

            if (!string.IsNullOrEmpty(stream))
            {
                instance = JsonUtility.FromJson<T>(stream);
            }
            else
            {
                AdDebug.LogWarningFormat("File Not Contents!: {0}", filename);
            }
        }
        catch (Exception e)
        {
            string error = string.Format("FromJsonOverwrite Error!! : {0}", filename);
            // Any read or parse failure is rethrown with the file name attached, so it reaches the
            // property getter that called FromJson.
            throw new Exception(error, e);
        }

        return instance;
    }
}
