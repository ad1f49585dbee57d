/*
 * Downloads the hint texts for one stage, keeps those whose keys the caller asked for, and serves
 * them by key. Init must run as a coroutine to completion before GetData returns the new texts.
 * Because Init clears the old texts first, a network error leaves every key reading as empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem
{
    /// <summary>
    /// ステージのヒントテキストをサーバーからダウンロードする
    /// 応答は一行ずつ キー=テキスト(テキスト中の改行は\n)
    /// </summary>
    [Serializable]
    public class HintTextDL
    {
        private Dictionary<string, string> datas = new Dictionary<string, string>();

        /// <summary>
        /// ステージのキーのテキストを取得する(yield で完了を待つ)
        /// </summary>
        public IEnumerator Init(int stage, string[] keys)
        {
            datas.Clear();
            string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "hinttext.php?stage=", stage);
            using (WWW www = new WWW(url))
            {
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.LogWarning(PublicMethod.StringBuild("HintTextDL--->", url, "\n", www.error));
                    yield break;
                }
                foreach (var line in www.text.Split('\n'))
                {
                    int idx = line.IndexOf('=');
                    // Lines with no '=' or starting with '=' are skipped. Only the first '='
                    // splits a line, so the text may contain more.
                    if (idx <= 0) continue;
                    string key = line.Substring(0, idx);
                    // Keys not in keys are dropped, and a repeated key keeps its last line. Trim
                    // also strips a trailing '\r'. For example, "h1=open\\nthe box" is stored as
                    // two lines: "open" and "the box".
                    if (Array.IndexOf(keys, key) >= 0) datas[key] = line.Substring(idx + 1).Trim().Replace("\\n", "\n");
                }
            }
        }

        /// <summary>
        /// 取得したテキスト(無ければ空文字)
        /// </summary>
        public string GetData(string key)
        {
            string value;
            return datas.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
