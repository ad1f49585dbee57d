/*
 * Holds Zalviza unit IDs for an interstitial-movie slot and a movie slot; each slot checks its own
 * ID.
 */
using System;
using UnityEngine;
using AdDataExtension;

namespace AdData
{
	[Serializable]
	public class ZalvizaInsteData : IAdData
	{
		[SerializeField]
		private string unitid;

		public string UnitID => unitid;

		/// <summary>
		/// The unit ID must be non-null and made only of letters, digits or underscores.
		/// </summary>
		public bool IsAvailability => unitid.IsMatch(@"^\w+$");
	}

	/// <summary>
	/// 広告: Zalviza用データ
	/// </summary>
	[Serializable]
	public class ZalvizaData
	{
		[SerializeField]
		private ZalvizaInsteData instemovie;

		[SerializeField]
		private ZalvizaInsteData movie;

		public ZalvizaInsteData InsteMovie => instemovie;

		public ZalvizaInsteData Movie => movie;
	}
}
