// Stand-in for the CryptoPrefs library (encrypted PlayerPrefs): here the values go to PlayerPrefs under the same keys.
using UnityEngine;

public static class CryptoPrefs
{
    public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
    public static string GetString(string key) { return PlayerPrefs.GetString(key); }
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
    public static float GetFloat(string key) { return PlayerPrefs.GetFloat(key); }
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
}
