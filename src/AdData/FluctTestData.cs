/*
 * Describes banner and interstitial ad units for the Google Mobile Ads SDK as a ScriptableObject,
 * holding four banner lists plus two interstitial-style entries. Each entry wraps an IDData, which
 * keeps the Android unit ID only if it matches one of the ID patterns in asprules and then strips
 * whitespace. BannerData also converts the inspector's BannerPoint and BannerSize choices into
 * AdPosition and AdSize values. The lists and entries are exposed through read-only properties,
 * and the fields are left protected for subclasses.
 */
using System;
using UnityEngine;
using AdDataExtension;
using Malee;
using GoogleMobileAds.Api;
using System.Collections.Generic;

namespace AdData
{
	//NOTE!! FluctTestDataとGoogleAdmob's Dataは同じものだと考えて
	//何か書き直す場合には二つ一緒の書き方をするかその意図をちゃんと理解して書くこと！

	//同じクラスとして使いたかったので継承製にしました
	public class FluctTestData : ScriptableObject
	{

		[Serializable]
		public class IDData
		{
			[SerializeField]
			private string and;

			[SerializeField]
			private string ios;

			public string ID
			{
				get
				{

					// Walks the rule list and stops at the first pattern that matches. If none
					// matches, the value is cleared, so IsAvailability reports false.
					var str = and;

					var isMatch = false;
					for (int i = 0; i < asprules.Count; i++)
					{
						isMatch = str.IsMatch(GoogleAdsData.asprules[i]);

						if (isMatch)
						{
							break;
						}
					}

					if (!isMatch)
					{
						str = string.Empty;
					}

					// Spaces, tabs and newlines are removed only after matching. The patterns
					// therefore see the raw entry, while callers get the compact ID.
					return str.Replace(" ", string.Empty).Replace("\t", string.Empty).Replace("\n", string.Empty);

				}
			}

			public bool IsAvailability
			{
				get
				{
					return !string.IsNullOrEmpty(this.ID);
				}
			}
		}


		[Serializable]
		public class BannerData
		{
			[SerializeField]
			private string calltag;

			[SerializeField]
			private IDData unitid;

			[SerializeField]
			private BannerPoint point;

			[SerializeField]
			private BannerSize size;

			public string CallTag
			{
				get
				{
					return calltag;
				}
			}

			/// <summary>
			/// Google用広告ID
			/// </summary>
			/// <value>The banner I ds.</value>
			public string UnitID
			{
				get
				{
					return unitid.ID;
				}
			}

			public GoogleMobileAds.Api.AdPosition Point
			{
				get
				{
					// Top is the default. BOTTOM_CENTER maps to Bottom, MIDDLE_CENTER maps to
					// Center, and any other BannerPoint value ends up as Top.
					GoogleMobileAds.Api.AdPosition type = GoogleMobileAds.Api.AdPosition.Top;
					if (point == BannerPoint.BOTTOM_CENTER)
					{
						type = GoogleMobileAds.Api.AdPosition.Bottom;
					}
					else if (point == BannerPoint.MIDDLE_CENTER)
					{
						//AdPosition.Centerだと中央中央になってしまう（幅全体の中央）
						type = GoogleMobileAds.Api.AdPosition.Center;
					}

					return type;
				}
			}

			public GoogleMobileAds.Api.AdSize Size
			{
				get
				{
					// Only SIZE_300x250 becomes MediumRectangle; every other size is sent as the
					// standard Banner size.
					GoogleMobileAds.Api.AdSize type = GoogleMobileAds.Api.AdSize.Banner;
					if (size == BannerSize.SIZE_300x250)
					{
						type = GoogleMobileAds.Api.AdSize.MediumRectangle;
					}

					return type;
				}
			}

			/// <summary>
			/// データが使えるか否か
			/// </summary>
			/// <value><c>true</c> if this instance is availability; otherwise, <c>false</c>.</value>
			public bool IsAvailability
			{
				get
				{
					return unitid.IsAvailability;
				}
			}
		}

		[Serializable]
		public class BannerList : ReorderableArray<BannerData>
		{
		}

		#region InsteData
		[Serializable]
		public class InsteData
		{
			[SerializeField]
			[HideInInspector]
			private bool isfoldout;

			[SerializeField]
			private IDData unitid;

			/// <summary>
			/// Google用広告ID
			/// </summary>
			/// <value>The banner I ds.</value>
			public string UnitID
			{
				get
				{
					return unitid.ID;
				}
			}

			/// <summary>
			/// データが使えるか否か
			/// </summary>
			/// <value><c>true</c> if this instance is availability; otherwise, <c>false</c>.</value>
			public bool IsAvailability
			{
				get
				{
					return unitid.IsAvailability;
				}
			}
		}
		#endregion

		[SerializeField]
		[Reorderable]
		protected BannerList topbanners;

		[SerializeField]
		[Reorderable]
		protected BannerList bottombanners;

		[SerializeField]
		[Reorderable]
		protected BannerList up_bottombanners;

		[SerializeField]
		[Reorderable]
		protected BannerList rectangles;

		[SerializeField]
		protected InsteData inste;

		/// <summary>
		/// Uses the same InsteData shape as inste, so a movie unit is validated exactly like the
		/// interstitial one.
		/// </summary>
		[SerializeField]
		protected InsteData movie;

		public BannerList TopBanners
		{
			get
			{
				return topbanners;
			}
		}

		public BannerList BottomBanners
		{
			get
			{
				return bottombanners;
			}
		}

		public BannerList UpBottomBanners
		{
			get
			{
				return up_bottombanners;
			}
		}

		public BannerList Rectangles
		{
			get
			{
				return rectangles;
			}
		}

		public InsteData Inste
		{
			get
			{
				return inste;
			}
		}

		public InsteData Movie
		{
			get
			{
				return movie;
			}
		}

        /// <summary>
        /// ID patterns shared by every IDData instance and filled once by the static constructor: a
        /// ca-app-pub style ID and two slash-separated path forms.
        /// </summary>
        static public List<string> asprules;

        static FluctTestData()
        {
            asprules = new List<string>
            {
                @"ca-app-pub-\d+/\d+",
                @"/\d+/[a-z]_[a-z]+.[a-z]+_\d+x\d+_[a-zA-Z0-9]+_\d+",
                @"/\d+/\d+",
            };
        }

    }
}
