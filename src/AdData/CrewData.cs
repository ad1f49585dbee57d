/*
 * Holds editor-filled ad settings as serialized Unity assets. BannerTagData groups four
 * reorderable string lists, and CrewData stores per-platform ad IDs and reports whether the
 * Android value can be loaded as a web address.
 */
using System;
using UnityEngine;
using AdDataExtension;
using Malee;

namespace AdData
{
	/// <summary>
	/// Closes the generic ReorderableArray over string so that fields can declare a concrete list
	/// type.
	/// </summary>
	[Serializable]
	public class StringList : Malee.ReorderableArray<string>
	{
	}

	public class BannerTagData
	{
		[SerializeField]
		[Reorderable]
		private StringList tops;

		[SerializeField]
		[Reorderable]
		private StringList bottoms;

		[SerializeField]
		[Reorderable]
		private StringList upbottoms;

		[SerializeField]
		[Reorderable]
		private StringList rectans;

		public StringList Tops
		{
			get
			{
				return tops;
			}
		}

		public StringList Bottoms
		{
			get
			{
				return bottoms;
			}
		}

		public StringList UpBottoms
		{
			get
			{
				return upbottoms;
			}
		}

		public StringList Rectans
		{
			get
			{
				return rectans;
			}
		}
	}

	/// <summary>
	/// クルー広告のデータを保持する(アプリ開発者が記入)
	/// </summary>
	[CreateAssetMenu(menuName = "ScriptableObject/AssetCreate/CrewData", fileName = "CrewDataTable", order = 110)]
	public class CrewData : ScriptableObject
	{
		[SerializeField]
		[HideInInspector]
		private bool foldout;

		/// <summary>
		/// android固有クルー広告呼び出しID
		/// </summary>
		[SerializeField]
		private string and;

		/// <summary>
		/// ios固有クルー広告呼び出しID
		/// </summary>
		[SerializeField]
		private string ios;

		/// <summary>
		/// True when the Android value passes the https?:// pattern, so both http and https
		/// addresses count. URL returns the same value without any check.
		/// </summary>
		public bool IsAvailability
		{
			get
			{
				var str = and;

				return str.IsMatch((@"https?://"));
			}
		}


		public string URL
		{
			get
			{
				return and;
			}
		}
	}
}
