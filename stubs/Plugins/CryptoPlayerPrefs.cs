// Stand-in for the CryptoPlayerPrefs plug-in: the game's saved ints, kept in the engine's PlayerPrefs.
using UnityEngine;

public static class CryptoPlayerPrefs
{
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }
    public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static void Save() { PlayerPrefs.Save(); }
}
