/*
 * Provides small serializable value holders for the ad settings: a string key/value pair and two
 * margin types. One margin type is a class with float sides; the other is a struct with int sides
 * that can also be built in code.
 */
using System;
using UnityEngine;
using Malee;

namespace AdDataExtension
{

	[Serializable]
	public class TwoDataObj
	{

		[SerializeField]
		private string key;

		[SerializeField]
		private string value;

		public string Key
		{
			get
			{
				return key;
			}
		}

		/// <summary>
		/// Returns the stored string typed as object, so callers must cast it back.
		/// </summary>
		public object Value
		{
			get
			{
				return value;
			}
		}

	}


	[Serializable]
	public class ViewMargin
	{
		/// <summary>
		/// 左
		/// </summary>
		[SerializeField]
		private float left;

		/// <summary>
		/// 上
		/// </summary>
		[SerializeField]
		private float top;

		/// <summary>
		/// 右
		/// </summary>
		[SerializeField]
		private float right;

		/// <summary>
		/// 下
		/// </summary>
		[SerializeField]
		private float bottom;

		public float Left
		{
			get
			{
				return left;
			}
		}


		public float Top
		{
			get
			{
				return top;
			}
		}

		public float Right
		{
			get
			{
				return right;
			}
		}

		public float Bottom
		{
			get
			{
				return bottom;
			}
		}
	}

	/// <summary>
	/// Because this is a struct, a default WebViewMargin has all four sides at zero, and each copy
	/// is independent of the original.
	/// </summary>
	[Serializable]
	public struct WebViewMargin
	{
		[SerializeField]
		private int left;

		[SerializeField]
		private int top;

		[SerializeField]
		private int right;

		[SerializeField]
		private int bottom;


		public WebViewMargin(int _left, int _top, int _right, int _bottom)
		{
			left = _left;
			top = _top;
			right = _right;
			bottom = _bottom;
		}

		public int Left
		{
			get
			{
				return left;
			}
		}

		public int Top
		{
			get
			{
				return top;
			}
		}

		public int Right
		{
			get
			{
				return right;
			}
		}

		public int Bottom
		{
			get
			{
				return bottom;
			}
		}
	}
}
