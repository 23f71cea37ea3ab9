/*
 * Stores bools in PlayerPrefs as the integer 1 or 0. Reading treats only 1 as true, so a missing
 * key gives false.
 */
using UnityEngine;

public class PlayerPrefs2
{
    public static void SetBool(string key, bool state)
    {
        PlayerPrefs.SetInt(key, state ? 1 : 0);
    }

    public static bool GetBool(string key)
    {
        int val = PlayerPrefs.GetInt(key);
        if (val == 1)
        {
            return true;
        }
        return false;
    }
}
