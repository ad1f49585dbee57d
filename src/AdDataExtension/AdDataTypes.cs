/*
 * Shared ad-setting types: the availability contract the ad data classes implement, switch, banner
 * position and size enums, and a regex test that accepts null.
 */
using System.Text.RegularExpressions;

namespace AdDataExtension
{
	/// <summary>
	/// 広告データ共通
	/// </summary>
	public interface IAdData
	{
		/// <summary>
		/// データが使えるか否か
		/// </summary>
		bool IsAvailability { get; }
	}

	public enum SwitchType
	{
		OFF,
		ON,
	}

	public enum BannerPoint
	{
		TOP_CENTER,
		BOTTOM_CENTER,
		MIDDLE_CENTER,
	}

	public enum BannerSize
	{
		SIZE_320x50,
		SIZE_300x250,
	}

	public static class StringExtension
	{
		/// <summary>
		/// 正規表現に一致するか(nullは不一致)
		/// </summary>
		public static bool IsMatch(this string _this, string pattern)
		{
			// A null string returns false before Regex.IsMatch, which would throw on null. The
			// pattern itself is not anchored, so callers add ^ and $ to test the whole string.
			return _this != null && Regex.IsMatch(_this, pattern);
		}
	}
}
