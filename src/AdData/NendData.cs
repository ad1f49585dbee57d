/*
 * Holds nend settings for four ad slots. Each slot has an API key, a spot ID and a test-mode
 * switch, and checks its own IDs for a valid form.
 */
using System;
using UnityEngine;
using AdDataExtension;

namespace AdData
{
	/// <summary>
	/// nend 広告枠ごとのデータ
	/// </summary>
	[Serializable]
	public class NendInsteData : IAdData
	{
		[SerializeField]
		private string apikey;

		[SerializeField]
		private string spotid;

		[SerializeField]
		private SwitchType testmode;

		public string ApiKey => apikey;

		public string SpotID => spotid;

		/// <summary>
		/// Only SwitchType.ON counts as test mode; OFF gives false.
		/// </summary>
		public bool IsTestMode => testmode == SwitchType.ON;

		/// <summary>
		/// APIキーは英数字、スポットIDは数字のみ
		/// </summary>
		public bool IsAvailability => apikey.IsMatch(@"^[0-9a-zA-Z]+$") && spotid.IsMatch(@"^\d+$");
	}

	/// <summary>
	/// 広告: nend用データ
	/// </summary>
	[Serializable]
	public class NendData
	{
		[SerializeField]
		private NendInsteData inste;

		[SerializeField]
		private NendInsteData fullboard;

		[SerializeField]
		private NendInsteData instemovie;

		[SerializeField]
		private NendInsteData movie;

		/// <summary>
		/// The container has no check of its own, so callers test each slot's IsAvailability
		/// separately.
		/// </summary>
		public NendInsteData Inste => inste;

		public NendInsteData FullBoard => fullboard;

		public NendInsteData InsteMovie => instemovie;

		public NendInsteData Movie => movie;
	}
}
