/*
 * Caches typed preference values in a static Hashtable and persists them through Unity's
 * PlayerPrefs, where each value is stored as a string under its own key. The static constructor
 * rebuilds the table from a "KeysInfo" entry that lists every key with a two-character type
 * suffix. Setters and the getters that take a default change only the table and raise the dirty
 * flag. Nothing reaches PlayerPrefs until Flush rewrites each key and KeysInfo and then calls
 * PlayerPrefs.Save. DeleteKey and DeleteAll remove entries from PlayerPrefs at once.
 */
using System;
using System.Collections;
using UnityEngine;


public static class MyPlayerPrefs
{
    //-----変数-----
    private static Hashtable playerPrefsHashtable;
    /// <summary>
    /// Dirty flag read by Flush. It is set by every setter, by the getters that store a default,
    /// and by DeleteKey.
    /// </summary>
    private static bool hashTableChanged;
    /// <summary>
    /// Type suffixes appended to each key in KeysInfo. Each must be exactly two characters, because
    /// the loader splits them off with Length-2.
    /// </summary>
    private static string Integer;
    private static string Float;
    private static string Boolean;
    private static string String;


    static MyPlayerPrefs()
    {
        playerPrefsHashtable = new Hashtable();
        hashTableChanged = false;

        Integer = "_i";
        Float = "_f";
        Boolean = "_b";
        String = "_s";

        // KeysInfo holds entries like "score_i,name_s"; an empty or absent entry leaves the table
        // empty.
        string keysInfo = PlayerPrefs.GetString("KeysInfo", string.Empty);

        if( keysInfo != string.Empty )
        {
            string[] keys = keysInfo.Split(',');
            foreach( string element in keys )
            {
                // For "score_i", add is "_i" and value is "score", which is also the PlayerPrefs
                // key of the stored string. An entry whose suffix matches none of the four is
                // skipped.
                string add = element.Substring(element.Length-2);
                string value = element.Substring(0, element.Length-2);

                if( add == Integer)
                {
                    // Flush always saves values as strings, so each type is parsed back here. The
                    // fallback is used only if the key itself is missing.
                    string readValue = PlayerPrefs.GetString(value, "0");
                    playerPrefsHashtable.Add(value, Convert.ToInt32(readValue));
                }
                else if( add == Float )
                {
                    string readValue = PlayerPrefs.GetString(value, "0.0");
                    playerPrefsHashtable.Add(value, Convert.ToSingle(readValue));
                }
                else if( add == Boolean )
                {
                    string readValue = PlayerPrefs.GetString(value, "False");
                    // Flush writes bools with ToString, giving "True" or "False", so any other
                    // text loads as false.
                    if( readValue == "True" ) playerPrefsHashtable.Add(value, true);
                    else playerPrefsHashtable.Add(value, false);
                }
                else if( add == String )
                {
                    string readValue = PlayerPrefs.GetString(value, string.Empty );
                    playerPrefsHashtable.Add(value, readValue);
                }
            }
        }
    }


    //-----指定したキーが保存されているかどうかのチェック-----
    public static bool HasKey (string key) 
    {
        // Checks only the in-memory table, so a key added by a defaulting getter counts even
        // before Flush.
        return playerPrefsHashtable.ContainsKey( key );
    }


    //-----セッター-----
    public static void SetString(string key, string value)
    {
        // A key may change type here: after SetInt and then SetString the table holds a string,
        // and GetInt on that key then throws InvalidCastException.
        if( playerPrefsHashtable.ContainsKey( key ) ) playerPrefsHashtable[key] = value;
        else playerPrefsHashtable.Add(key, value);

        
        hashTableChanged = true;
    }

    public static void SetInt(string key, int value)
    {
        if( playerPrefsHashtable.ContainsKey( key ) )	playerPrefsHashtable[key] = value;
        else playerPrefsHashtable.Add(key, value);
        
        
        hashTableChanged = true;
    }

    public static void SetFloat(string key, float value)
    {
        if( playerPrefsHashtable.ContainsKey( key ) ) playerPrefsHashtable[key] = value;
        else playerPrefsHashtable.Add(key, value);
        
        
        hashTableChanged = true;
    }

    public static void SetBoolean(string key, bool value)
    {
        if( playerPrefsHashtable.ContainsKey( key ) ) playerPrefsHashtable[key] = value;
		else playerPrefsHashtable.Add(key, value);


        hashTableChanged = true;
    }


    //-----ゲッター-----
    public static string GetString(string key)
    {
        // Works for any stored type because it goes through ToString. Returns null for a missing
        // key without adding it, and for a key set to null.
        if( playerPrefsHashtable.ContainsKey( key ) ) return playerPrefsHashtable[key]?.ToString();

        return null;
    }
    /// <summary>
    /// Unlike the one-argument overload, a missing key is stored with defaultValue, so it is saved
    /// on the next Flush and reported by HasKey.
    /// </summary>
    public static string GetString(string key, string defaultValue)
    {
        if( playerPrefsHashtable.ContainsKey( key ) )
            return playerPrefsHashtable[key]?.ToString();

        playerPrefsHashtable.Add( key, defaultValue );
        hashTableChanged = true;
        return defaultValue;
    }

    /// <summary>
    /// The cast unboxes, so the stored object must be an int; a key set with SetFloat throws
    /// InvalidCastException here. A missing key returns 0 without being stored.
    /// </summary>
    public static int GetInt(string key)
    {
        if( playerPrefsHashtable.ContainsKey( key ) )
            return (int)playerPrefsHashtable[key];

        return 0;
    }
    public static int GetInt(string key, int defaultValue)
    {
        if( playerPrefsHashtable.ContainsKey( key ) )
            return (int)playerPrefsHashtable[key];
        
        playerPrefsHashtable.Add( key, defaultValue );
        hashTableChanged = true;
        return defaultValue;
    }

    public static float GetFloat(string key)
    {
        if( playerPrefsHashtable.ContainsKey( key ) )
            return (float)playerPrefsHashtable[key];
        
        return 0f;
    }
    public static float GetFloat(string key, float defaultValue)
    {
        if( playerPrefsHashtable.ContainsKey( key ) )
            return (float)playerPrefsHashtable[key];
        
        playerPrefsHashtable.Add( key, defaultValue );
        hashTableChanged = true;
        return defaultValue;
    }

    public static bool GetBoolean(string key)
    {
        if( playerPrefsHashtable.ContainsKey( key ) )
            return (bool)playerPrefsHashtable[key];
        
        return false;
    }
    public static bool GetBoolean(string key, bool defaultValue)
    {
        if( playerPrefsHashtable.ContainsKey( key ) )
            return (bool)playerPrefsHashtable[key];
        
        playerPrefsHashtable.Add( key, defaultValue );
        hashTableChanged = true;
        return defaultValue;
    }


    //-----便利関数-----
    public static void SetValue<Type>(string arg_key, Type arg_value)
    {
        // Any type can be stored, but Flush writes types other than int, float and bool with
        // ToString and the "_s" suffix. After a restart such a key holds a string, and GetValue
        // with the original type throws.
        if( playerPrefsHashtable.ContainsKey( arg_key ) ) playerPrefsHashtable[arg_key] = arg_value;
        else playerPrefsHashtable.Add(arg_key, arg_value);
        
        
        hashTableChanged = true;
    }


    /// <summary>
    /// Stores the default for a missing key like GetInt(key, defaultValue), then casts the stored
    /// object to Type.
    /// </summary>
    public static Type GetValue<Type>(string arg_key, Type arg_default_value)
    {
        if( playerPrefsHashtable.ContainsKey( arg_key ) )
            return (Type)playerPrefsHashtable[arg_key];
        
        playerPrefsHashtable.Add( arg_key, arg_default_value );
        hashTableChanged = true;
        return arg_default_value;
    }
    public static Type GetValue<Type>(string arg_key)
    {
        if( playerPrefsHashtable.ContainsKey( arg_key ) )
            return (Type)playerPrefsHashtable[arg_key];
        
        // default(Type) is null for reference types and zero or false for value types; the key is
        // not added.
        return default(Type);
    }


    /// <summary>
    /// Removes the key immediately and marks the table dirty, so the next Flush rewrites KeysInfo
    /// without it.
    /// </summary>
    public static void DeleteKey(string key)
    {
        playerPrefsHashtable.Remove(key);
        PlayerPrefs.DeleteKey(key);
        hashTableChanged = true;
    }

    public static void DeleteAll()
    {
        Debug.LogWarning("PlayerPrefs::DeleteAll()");

        // Empties both the table and PlayerPrefs, KeysInfo included, so the next start loads
        // nothing.
        playerPrefsHashtable.Clear();

        PlayerPrefs.DeleteAll();
    }

    public static void Flush()
    {
        if(hashTableChanged)
        {
            //Keyをすべて文字列にして「,」で区切ってPlayerPrefに保存
            string keysInfo = string.Empty;
            // Each value is rewritten under its key and its suffixed key is appended: "score"=5
            // and "name"="A" give "score_i,name_s", in table order.
            foreach( object keys in playerPrefsHashtable.Keys )
            {
                string add = string.Empty;
                // A null value is saved as an empty string.
                object value = playerPrefsHashtable[keys] ?? string.Empty;

                // GetType compares exact runtime types, so other numeric types such as long or
                // double fall through to the string branch.
                if( value.GetType() == typeof(int) )
                {
                    PlayerPrefs.SetString(keys.ToString(), value.ToString());
                    add = Integer;
                }
                else if( value.GetType() == typeof(float) )
                {
                    PlayerPrefs.SetString(keys.ToString(), value.ToString());
                    add = Float;
                }
                else if( value.GetType() == typeof(bool) )
                {
                    PlayerPrefs.SetString(keys.ToString(), value.ToString());
                    add = Boolean;
                }
                else
                {
                    PlayerPrefs.SetString(keys.ToString(), value.ToString());
                    add = String;
                }

                // The first key gets no leading comma, matching the Split(',') in the static
                // constructor.
                if( keysInfo == string.Empty ) keysInfo += keys + add;
                else keysInfo += "," + keys + add;
            }
            PlayerPrefs.SetString("KeysInfo", keysInfo );
        }

        // Save runs even when the table is unchanged, which still writes anything set directly
        // through PlayerPrefs.
        PlayerPrefs.Save();
    }

    public static void ShowTable()
    {
        foreach( object key in playerPrefsHashtable.Keys )
        {
            // Prints each key and value to the Unity console.
            UnityEngine.Debug.Log(key + " -> " + playerPrefsHashtable[key]);
        }
    }
}
