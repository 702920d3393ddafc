// Stand-in for the community ArrayPrefs2 script (PlayerPrefsX): string arrays kept in PlayerPrefs.
using UnityEngine;

/// <summary>
/// Keeps a string array under one PlayerPrefs key, its entries joined by '|'.
/// </summary>
public static class PlayerPrefsX
{
    public static bool SetStringArray(string key, string[] stringArray)
    {
        PlayerPrefs.SetString(key, string.Join("|", stringArray));
        return true;
    }

    /// <summary>
    /// An empty array for a missing key; a stored empty array reads back as one empty string.
    /// </summary>
    public static string[] GetStringArray(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return new string[0];
        }
        return PlayerPrefs.GetString(key).Split('|');
    }
}
