using UnityEngine;

/// <summary>
/// アクトパッケージ(相互送客パネル)
/// ServerExamination.BaseURL + Constans.ActPackageURL をUniWebViewで表示する
/// 表示するかどうかは設定値 actadrate(表示率%)で決まる
/// </summary>
public class ActPackage_ : MonoBehaviour
{
    private UniWebView webview;

    /// <summary>
    /// 表示率による抽選(0なら表示しない、100なら必ず表示)
    /// </summary>
    public bool EnableDisplay()
    {
        return Random.Range(0, 100) < AdUtility.ActAdRate;
    }

    /// <summary>
    /// パネルを読み込み、読み込み完了で表示する
    /// </summary>
    public void LoadUniWebView()
    {
        if (webview == null)
        {
            webview = gameObject.AddComponent<UniWebView>();
            webview.OnLoadComplete += OnLoadComplete;
            webview.url = PublicMethod.StringBuild(ServerExamination.BaseURL, Constans.ActPackageURL);
        }
        webview.Load();
    }

    private void OnLoadComplete(UniWebView view, bool success, string errorMessage)
    {
        if (success)
        {
            view.Show();
        }
        else
        {
            Debug.LogWarning(PublicMethod.StringBuild("ActPackage--->", errorMessage));
        }
    }

    /// <summary>
    /// パネルを閉じる
    /// </summary>
    public void Close()
    {
        if (webview == null) return;
        webview.Hide();
        Destroy(webview);
        webview = null;
    }
}
