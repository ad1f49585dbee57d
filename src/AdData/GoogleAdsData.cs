using System;
using System.Collections.Generic;
using UnityEngine;
using AdDataExtension;

namespace AdData
{
	/// <summary>
	/// 広告: Admob / Fluct / ImobileAdx用データ(FluctTestDataと同じもの)
	/// </summary>
	[Serializable]
	public class GoogleAdsData : FluctTestData
	{
	}

	/// <summary>
	/// 広告: GoogleAds テスト端末
	/// </summary>
	[Serializable]
	public class GoogleAdsTestDeviceData
	{
		[Serializable]
		public class DeviceData
		{
			[SerializeField]
			private string deviceid;

			[SerializeField]
			private SwitchType testmode;

			public string DeviceID => deviceid;

			public bool IsTestMode => testmode == SwitchType.ON;
		}

		[SerializeField]
		private List<DeviceData> devices;

		public int Count => devices.Count;

		public DeviceData this[int index] => devices[index];
	}
}
