/*
 * Fetches the settings XML and writes each child element's text into every asset data entry whose
 * key matches the element name. ILoad must run as a coroutine. Network and parse errors are only
 * logged, and a malformed document changes nothing because it is parsed before any value is set.
 */
using System;
using System.Collections;
using System.Xml;
using Act.Extensions;
using UnityEngine;

/// <summary>
/// サーバーの設定値(XML)をダウンロードし、設定アセットへ反映する
/// XMLはルート要素の子要素ごとに 要素名 = キー、中身 = 値
/// </summary>
public class LoadXmlUtility
{
    public static IEnumerator ILoad()
    {
        string url = PublicMethod.StringBuild(ServerExamination.BaseURL, Constans.LoadXML_a_URL);
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning(PublicMethod.StringBuild("LoadXmlUtility--->", url, "\n", www.error));
                yield break;
            }
            try
            {
                SetValues(www.text);
            }
            catch (Exception e)
            {
                Debug.LogWarning(PublicMethod.StringBuild("LoadXmlUtility--->", e.Message));
            }
        }
    }

    static void SetValues(string xml)
    {
        var document = new XmlDocument();
        document.LoadXml(xml);
        var datas = ActDataUtility.GetAssetData.GetDatas;
        foreach (XmlNode node in document.DocumentElement.ChildNodes)
        {
            // Comment and text nodes between elements are skipped.
            if (node.NodeType != XmlNodeType.Element) continue;
            for (int i = 0; i < datas.Length; i++)
            {
                // Every entry with a matching key is set, not only the first. Elements with no
                // matching entry are ignored.
                if (datas[i].Key == node.Name) datas[i].SetValue(node.InnerText);
            }
        }
    }
}
