/*
 * Defines two serializable key/value pairs. PostData keeps any object as its value, while GetData
 * turns its value into a string on construction. GetData's ToString passes '&', the key, '=' and
 * the URL-escaped value to PublicMethod.StringBuild.
 */
using UnityEngine;

namespace PririVan
{
	[System.Serializable]
	public struct PostData
	{
		private string key;
		private object value;

		public PostData(string _key, object _value)
		{
			this.key = _key;
			this.value = _value;
		}

		public string Key { get { return this.key; } }
		public object Value { get { return this.value; } }
	}

	[System.Serializable]
	public struct GetData
	{
		[SerializeField] private string key;
		[SerializeField] private string value;

		public GetData(string _key, object _value)
		{
			this.key = _key;
			// A null _value throws NullReferenceException here, since ToString is called on it.
			this.value = _value.ToString();
		}

		public string Key { get { return this.key; } }
		public string Value { get { return this.value; } }

		public override string ToString()
		{
			return PublicMethod.StringBuild("&", this.Key, "=", WWW.EscapeURL(this.Value));
		}

		// Editor上でKeyを設定
		public void EditorSetKey(string _key)
		{
			this.key = _key;
		}
		// Editor上でValueを設定
		public void EditorSetValue(object _value)
		{
			this.value = _value.ToString();
		}
	}
}
