using System;

namespace AdData
{
	/// <summary>
	/// 広告: WebView用データ(読み込まれるのみ)
	/// </summary>
	[Serializable]
	public class WebViewData
	{
	}
}
