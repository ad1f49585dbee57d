/*
 * Holds the Zucks interstitial slot, whose frame ID must have a fixed prefixed hex form.
 */
using System;
using UnityEngine;
using AdDataExtension;

namespace AdData
{
	/// <summary>
	/// 広告: Zucks用データ
	/// </summary>
	[Serializable]
	public class ZucksData
	{
		[SerializeField]
		private ZucksInsteData inste;

		public ZucksInsteData Inste => inste;
	}

	[Serializable]
	public class ZucksInsteData : IAdData
	{
		[SerializeField]
		private string frameid;

		public string FrameID => frameid;

		/// <summary>
		/// The ID must be an underscore followed by lowercase hex digits. For example, "_1a2b"
		/// passes, while "_1A2B" and "1a2b" fail.
		/// </summary>
		public bool IsAvailability => frameid.IsMatch(@"^_[0-9a-f]+$");
	}
}
