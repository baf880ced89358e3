/*
 * Reads and writes Unity PlayerPrefs values under keys suffixed with a fixed save-slot id, so
 * callers pass bare keys and each accessor wraps them through WrapKey before delegating. Values
 * set here are written to disk when Save calls PlayerPrefs.Save.
 */
using UnityEngine;
using Newtonsoft.Json;

public static class PlayerPrefsWrapper
{
    /// <summary>
    /// Same for every key, so all stored values belong to one slot.
    /// </summary>
    static string _saveId => "save_01";

    static string WrapKey(string key)
    {
        // For example, key "coins" becomes "coins_save_01".
        return key + "_" + _saveId;
    }

    public static float GetFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(WrapKey(key), defaultValue);
    }

    public static float GetFloat(string key)
    {
        // A missing key returns PlayerPrefs' default of 0.
        return PlayerPrefs.GetFloat(WrapKey(key));
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(WrapKey(key), defaultValue);
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(WrapKey(key));
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(WrapKey(key), defaultValue);
    }

    public static string GetString(string key)
    {
        // A missing key returns an empty string.
        return PlayerPrefs.GetString(WrapKey(key));
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(WrapKey(key));
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(WrapKey(key), value);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(WrapKey(key), value);
    }

    public static void IncreaseInt(string key, int value = 1)
    {
        var wrappedKey = WrapKey(key);
        // Pass the raw key here, because GetInt wraps it again; passing wrappedKey would read
        // "coins_save_01_save_01". A missing key counts as 0.
        var val = GetInt(key, 0);
        // Read and write use the same wrapped key: a stored 5 with value 2 leaves 7.
        PlayerPrefs.SetInt(wrappedKey, val + value);
    }


    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(WrapKey(key), value);
    }
}
