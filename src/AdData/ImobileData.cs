using System;
using UnityEngine;
using AdDataExtension;

namespace AdData
{
	/// <summary>
	/// 広告: i-mobile用データ
	/// </summary>
	[Serializable]
	public class ImobileData : IAdData
	{
		[Serializable]
		public class InsteData : IAdData
		{
			[SerializeField]
			private string spotid;

			[SerializeField]
			private SwitchType testmode;

			public string SpotID => spotid;

			public bool IsTestMode => testmode == SwitchType.ON;

			public bool IsAvailability => spotid.IsMatch(@"^\d+$");
		}

		[Serializable]
		public class BannerData
		{
			[SerializeField]
			private string spotid;

			[SerializeField]
			private IMobileSdkAdsUnityPlugin.AdType adtype;

			[SerializeField]
			private IMobileSdkAdsUnityPlugin.AdValignPosition point;

			[SerializeField]
			private SwitchType testmode;

			public string SpotID => spotid;

			public IMobileSdkAdsUnityPlugin.AdType AdType => adtype;

			public IMobileSdkAdsUnityPlugin.AdValignPosition Point => point;

			public bool IsTestMode => testmode == SwitchType.ON;
		}

		[SerializeField]
		private string publisherid;

		[SerializeField]
		private string mediaid;

		[SerializeField]
		private InsteData inste;

		[SerializeField]
		private InsteData fullscreen;

		[SerializeField]
		private InsteData text;

		public string PublisherID => publisherid;

		public string MediaID => mediaid;

		public InsteData Inste => inste;

		public InsteData FullScreen => fullscreen;

		public InsteData Text => text;

		/// <summary>
		/// パブリッシャーIDとメディアIDが数字のみ
		/// </summary>
		public bool IsAvailability => publisherid.IsMatch(@"^\d+$") && mediaid.IsMatch(@"^\d+$");
	}
}
