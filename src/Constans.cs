using UnityEngine;

/// <summary>
/// ActPackageURL and the other endpoint constants are relative paths with no leading slash. baseurl
/// and subbaseurl end with a slash. InstallCheck and PolicyURL are full addresses.
/// </summary>
public static class Constans
{
    /// <summary>
    /// バンドルID
    /// </summary>
    public const string バンドル名 = "jp.dorlero.bokuoneasia";
    /// <summary>
    /// アプリ名
    /// </summary>
    public const string アプリ名 = "神吶，請幫幫我～";
    /// <summary>
    /// バンドルバージョン指定
    /// </summary>
	public const string バンドルバージョン = "1.0.0";
    /// <summary>
    /// バージョン
    /// </summary>
	public const string バージョン = "100";
    /// <summary>
    /// OS値
    /// </summary>
	public const string OS = "android";
    /// <summary>
    /// 障害対応ステージ指定文字列
    /// </summary>
	public const string AppBundle = "bokuoneasia";
    /// <summary>
    /// and_aid値
    /// </summary>
	public const string and_aid = "YOUR_ANDROID_AID";
    /// <summary>
    /// ios_aid値
    /// </summary>
	public const string ios_aid = "YOUR_IOS_AID";
	/// <summary>
	/// ベースURL
	/// </summary>
	public const string baseurl = "https://game-host.example/";
	public const string subbaseurl = "http://sub-host.example/";
	/// <summary>
	/// Android インストール確認URL
	/// </summary>
	public const string AndroidInstalCheckURL = "access_a.php";
	/// <summary>
	/// iOS インストール確認URL
	/// </summary>
	public const string iOSInstalCheckURL = "access_i.php";
    /// <summary>
    /// 実行ファイルダウンロードURL
    /// </summary>
    public const string ActPackageURL = "api/escape/actpackage.php";
    /// <summary>
    /// ランキングMVC共有URL
    /// </summary>
    public const string ShareURL = "share/str.php";
	/// <summary>
	/// タグ情報ダウンロードURL
	/// </summary>
	public const string LoadXML_a_URL = "init_and.php";
	/// <summary>
	/// タグ情報ダウンロードURL
	/// </summary>
	public const string LoadXML_i_URL = "init_ios.php";
    /// <summary>
    /// アプリインストール時データ送信URL
    /// </summary>
    public const string RegistryURL = "api/escape/appli_log.php";
    /// <summary>
    /// インストールチェックURL
    /// </summary>
	public const string InstallCheck = "https://game-host.example/api/escape/installcheck.php";
    /// <summary>
    /// エスケープバナーURL
    /// </summary>
    public const string EscapeBannerURL = "api/escape/escape_icon.php";
    /// <summary>
    /// ゲームポリシーURL
    /// </summary>
	public const string PolicyURL = "https://game-host.example/api/template/escape/privacypolicy.html";

	#region ステージ関連

	#region UIの演出関連
	/// <summary>
	/// Declared as decimal, so the literal needs the m suffix, and float or int code must convert
	/// it explicitly.
	/// </summary>
	public const decimal DamagePopupMedium = 20m;
	#endregion
    


	#endregion
}
