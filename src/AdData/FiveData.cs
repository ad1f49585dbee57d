/*
 * Describes settings for one ad network as a ScriptableObject: an app ID, a test-mode switch, a
 * list of rectangle slots and one interstitial slot. Each slot wraps an IDData whose ID is empty
 * unless the stored Android value is all digits. Every IsAvailability property only asks whether
 * that ID is non-empty. Create flags are read from a SwitchType field and compared against ON.
 */
using System;
using Malee;
using UnityEngine;
using AdDataExtension;

namespace AdData
{
	[CreateAssetMenu(menuName = "ScriptableObject/AssetCreate/FiveData", fileName = "FiveDataTable", order = 110)]
	public class FiveData : ScriptableObject, IAdData
	{

		[Serializable]
		public class IDData
		{
			[SerializeField]
			private string and;

			[SerializeField]
			private string ios;

			/// <summary>
			/// Returns the Android value only when it passes the ^\d+$ pattern. For example, 12345
			/// is kept, while 12a45 or an empty value becomes string.Empty.
			/// </summary>
			public string ID
			{
				get
				{
					var str = and;

					if (!str.IsMatch(@"^\d+$"))
					{
						return string.Empty;
					}

					return str;
				}
			}

			public bool IsAvailability
			{
				get
				{
					return !string.IsNullOrEmpty(ID);
				}
			}
		}


		[Serializable]
		public class RectangleData
		{

			[SerializeField]
			private string calltag;

			[SerializeField]
			private SwitchType create;

			[SerializeField]
			private IDData slotid;

			[SerializeField]
			private BannerPoint point;

			public string CallTag
			{
				get
				{
					return calltag;
				}
			}

			/// <summary>
			/// Only SwitchType.ON counts as enabled; any other value leaves the slot turned off.
			/// </summary>
			public bool IsCreate
			{
				get
				{
					return create == SwitchType.ON;
				}
			}

			public string SlotID
			{
				get
				{
					return slotid.ID;
				}
			}

			public BannerPoint Point
			{
				get
				{
					return point;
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
					return slotid.IsAvailability;
				}
			}
		}

		[Serializable]
		public class RectangleList : ReorderableArray<RectangleData>
		{
		}

		#region InsteData
		[Serializable]
		public class InsteData
		{
			public enum OrientationType
			{
				PORTRAIT,
				LANDSCAPE
			}

			[SerializeField]
			[HideInInspector]
			private bool isfoldout;

			[SerializeField]
			private OrientationType orientation;

			[SerializeField]
			private SwitchType create;

			[SerializeField]
			private IDData slotid;

			/// <summary>
			/// Maps the inspector choice to the interstitial format. LANDSCAPE gives
			/// INTERSTITIAL_LANDSCAPE, and every other value falls back to INTERSTITIAL_PORTRAIT.
			/// </summary>
			public FiveAdFormat Orientation
			{
				get
				{
					FiveAdFormat type = FiveAdFormat.INTERSTITIAL_PORTRAIT;

					if (orientation == OrientationType.LANDSCAPE)
					{
						type = FiveAdFormat.INTERSTITIAL_LANDSCAPE;
					}

					return type;
				}
			}

			public bool IsCreate
			{
				get
				{
					return create == SwitchType.ON;
				}
			}

			public string SlotID
			{
				get
				{
					return slotid.ID;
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
					return slotid.IsAvailability;
				}
			}
		}
		#endregion

		/// <summary>
		/// Application-level ID; it goes through the same digits-only check as the slot IDs.
		/// </summary>
		[SerializeField]
		private IDData appid;

		[SerializeField]
		private SwitchType testmode;

		[SerializeField]
		[Reorderable]
		private RectangleList rectangles;

		[SerializeField]
		private InsteData inste;

		public RectangleList Rectangles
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

		public string AppID
		{
			get
			{
				return appid.ID;
			}
		}

		public bool IsTestMode
		{
			get
			{
				return testmode == SwitchType.ON;
			}
		}

		/// <summary>
		/// データが使えるか否か（主にappIDでしか使用しない）
		/// </summary>
		/// <value><c>true</c> if this instance is availability; otherwise, <c>false</c>.</value>
		public bool IsAvailability
		{
			// Checks only the app ID. Rectangle and interstitial slots have their own
			// IsAvailability checks, which callers must test separately.
			get
			{
				return appid.IsAvailability;
			}
		}

		public void Editor_AdCodeAllDelete()
		{
		}
	}
}
