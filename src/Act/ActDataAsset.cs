/*
 * Stores string key/value settings in a ScriptableObject and reads them back as typed values.
 * Convert first asks HasKey whether any entry has the key. GetData then picks the first entry with
 * that key whose device type is ANDROID or ALL. A Convert helper parses that entry's string as
 * bool, int, float or string. A missing key, a key present only for other device types, or any
 * other type argument gives default(T). SetValue is the only runtime setter.
 */
using System.Collections.Generic;
using UnityEngine;
using Act.Extensions;
using System;

namespace Act
{
    /// <summary>
    /// One serialized entry: a key, its raw string value, and the device, load and data types it is
    /// tagged with. Only the value can be changed at runtime.
    /// </summary>
    [System.Serializable]
    public class Data
    {
        [SerializeField]
        private string key;

        public string Key => key;

        [SerializeField]
        private string value;

        public string Value => value;

        [SerializeField]
        private DEVICE_TYPE devicetype;

        public DEVICE_TYPE DeviceType => devicetype;

        [SerializeField]
        private LOAD_TYPE loadtype;

        public LOAD_TYPE LoadType => loadtype;

        [SerializeField]
        private bool isdelete;

        [SerializeField]
        private DATA_TYPE datatype;

        public DATA_TYPE DataType => datatype;

        /// <summary>
        /// Replaces only the in-memory string. Convert parses the value on every call, so later
        /// reads see the new text.
        /// </summary>
        public void SetValue(string newvalue)
        {
            this.value = newvalue;
        }
    }

    public class ActDataAsset : ScriptableObject
    {
        [SerializeField] private bool isconect;

        [SerializeField] private List<Data> datas;

        /// <summary>
        /// Each access builds a new array, but the Data objects in it are the same instances held
        /// in datas.
        /// </summary>
        public Data[] GetDatas => datas.ToArray();



        /// <summary>
        /// Hides this asset from the Inspector each time it is loaded or enabled.
        /// </summary>
        private void OnEnable()
        {
            hideFlags = HideFlags.HideInInspector;
        }


        public int Count => datas.Count;

        /// <summary>
        /// Linear scan that stops at the first equal key, so an empty list gives false. Device type
        /// is not checked here.
        /// </summary>
        public bool HasKey(string key)
        {
            var check = false;
            for (int i = 0; i < datas.Count; i++)
            {
                check = datas[i].Key == key;

                if (check)
                {
                    break;
                }
            }

            return check;
        }

        /// <summary>
        /// Example: a value "TRUE" read as bool gives true, "12" read as int gives 12, and "1.5"
        /// read as int gives 0 because int.TryParse rejects it.
        /// </summary>
        public T Convert<T>(string key)
        {
            T value = default(T);
            if(!HasKey(key))
            {
                return value;
            }

            var data = GetData(key);

            if(data == null)
            {
                return value;
            }
            
            // Each branch boxes the parsed value as object and unboxes it to T; the typeof check
            // before it makes that cast match.
            if(typeof(T) == typeof(bool))
            {
                value = (T)ConvertBool(data.Value);
            }
            else if(typeof(T) == typeof(int))
            {
                value = (T)ConvertInt(data.Value);
            }
            else if(typeof(T) == typeof(float))
            {
                value = (T)ConvertFloat(data.Value);
            }
            else if(typeof(T) == typeof(string))
            {
                value = (T)ConvertString(data.Value);
            }


            return value;
        }

        /// <summary>
        /// Returns the first entry in list order whose key matches and whose device type is ANDROID
        /// or ALL. Entries with the key but another device type are passed over, giving null if
        /// none qualify.
        /// </summary>
        private Data GetData(string key)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if(datas[i].Key == key)
                {
                    if(datas[i].DeviceType == Extensions.DEVICE_TYPE.ANDROID)
                    {
                        return datas[i];
                    }
                    else if(datas[i].DeviceType == Extensions.DEVICE_TYPE.ALL)
                    {
                        return datas[i];
                    }
                }
            }

            return null;
        }

        private object ConvertBool(string value)
        {
            // Lower-casing makes the match case-insensitive: "True" and "TRUE" give true, while
            // any other text, including "1" or "yes", gives false.
            var newvalue = value.ToLower();

            return newvalue == "true";
        }

        private object ConvertInt(string value)
        {
            int resultvalue = 0;
            // When parsing fails, TryParse outputs 0, so malformed or empty text reads as 0.
            int.TryParse(value, out resultvalue);

            return resultvalue;
        }

        private object ConvertFloat(string value)
        {
            float resultvalue = 0.0f;
            // Uses the same fallback as ConvertInt: text that float.TryParse cannot parse reads as
            // 0.
            float.TryParse(value, out resultvalue);

            return resultvalue;
        }

        private object ConvertString(string value)
        {
            return value;
        }
    }

}
