/*
 * Keeps values for the running session in one static Hashtable keyed by string, with typed setters
 * and getters built on a generic Set/Get pair. Integers are stored shifted by a fixed constant and
 * shifted back on read, so raw table values differ from what callers passed. Getters taking a
 * second argument store it as a default when the key is absent, then read it back through the
 * plain getter.
 */
using UnityEngine;
using System.Collections;

public static class Session {
    private static Hashtable table = new Hashtable();

    private static void Set<T>(string key, T value) {

        if (table.ContainsKey(key) == true)
        {
            table[key] = null;
            table[key] = value;

        } else {
            table.Add(key,value);
        }
    }

    private static T Get<T>(string key)
    {
        if (table.ContainsKey(key))
        {
            // A key written as another type makes this cast throw; for example, GetFloat on a key
            // set by SetInt fails because a boxed int cannot unbox to float.
            return (T)table[key];
        }
        return default(T);
    }

    public static void ShowTable()
    {
        string str = "ShowTable Session\n";
        foreach (string key in table.Keys)
        {
            str += "\n" + key + " -> " + table[key];
        }
        Debug.Log(str);
    }

    public static void SetInt(string key, int value) {
        // For example, SetInt("score", 5) stores 912915762, and GetInt subtracts the same constant
        // to return 5; ShowTable prints the stored, shifted value.
        Set<int>(key, value + 912915757); //書き込み
    }

    public static int GetInt(string key) {
        // A missing key returns 0 here instead of default(int) minus the constant.
        if (table.ContainsKey(key) == false)
        {
            return 0;
        }
        return Get<int>(key) - 912915757; //取得
    }

    public static int GetInt(string key,int value) {
        if (table.ContainsKey(key) == false)
        {
            SetInt(key, value); //書き込み
        }
        return GetInt(key); //取得
    }

    public static void SetFloat(string key, float value) {
        Set<float>(key, value); //書き込み
    }

    public static float GetFloat(string key) {
        return Get<float>(key); //取得
    }

    public static float GetFloat(string key, float value)
    {
        if (table.ContainsKey(key) == false)
        {
            SetFloat(key, value); //書き込み
        }
        return GetFloat(key); //取得
    }

    public static void SetString(string key, string value) {
        Set<string>(key, value); //書き込み
    }

    public static string GetString(string key)
    {
        return Get<string>(key); //取得
    }

    public static string GetString(string key, string value) {
        if (table.ContainsKey(key) == false)
        {
            SetString(key, value); //書き込み
        }
        return GetString(key);
    }

    public static void SetBoolean(string key, bool value) {
        Set<bool>(key, value); //書き込み
    }

    public static bool GetBoolean(string key)
    {
        return Get<bool>(key); //取得
    }

    public static bool GetBoolean(string key, bool value) {
        if (table.ContainsKey(key) == false)
        {
            SetBoolean(key, value); //書き込み
        }
        return GetBoolean(key); //取得
    }

    public static void AllDelete()
    {
        table.Clear(); //全データ削除
    }

    public static void Delete(string key)
    {
        table.Remove(key); //指定データ削除
    }
}
