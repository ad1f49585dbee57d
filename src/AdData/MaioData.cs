/*
 * Holds a Maio media ID and spot ID set in the Inspector, and checks that both have a usable form.
 */
using System;
using UnityEngine;
using AdDataExtension;

namespace AdData
{
	/// <summary>
	/// 広告: Maio用データ
	/// </summary>
	[Serializable]
	public class MaioData : IAdData
	{
		[SerializeField]
		private string mediaid;

		[SerializeField]
		private string spotid;

		public string MediaID => mediaid;

		public string SpotID => spotid;

		/// <summary>
		/// Both IDs must be one or more letters, digits or underscores; a null or empty ID makes
		/// the data unusable.
		/// </summary>
		public bool IsAvailability => mediaid.IsMatch(@"^\w+$") && spotid.IsMatch(@"^\w+$");
	}
}
