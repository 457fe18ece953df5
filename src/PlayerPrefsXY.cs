using UnityEngine;

/// <summary>
/// Stores bools in PlayerPrefs as int 1 or 0.
/// </summary>
public class PlayerPrefsXY
{
    public static void SetBool(string name, bool booleanValue)
    {
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }

    public static bool GetBool(string name)
    {
        // Any stored value other than 1 reads as false; a missing key reads 0, so false.
        return PlayerPrefs.GetInt(name) == 1;
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        // Distinguishes "never set" from false, which the one-argument overload cannot.
        if (PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }
        return defaultValue;
    }
}
