/*
 * Adds typed getters and setters over the base pallet's dictionary and implements IPlayerPrefs
 * with them. Each setter stores the value and refreshes the time stamp to the current UTC time.
 * Each getter converts the stored object with Convert and logs any conversion failure. On failure,
 * the plain getters fall back to a default, and the out-parameter versions give 0 and false. Flush
 * performs no storage.
 */
using System;

using UnityEngine;


using ExtensionsNs;


public class LightObjectDataPallet : BasicObjectDataPallet, IPlayerPrefs
{
    public LightObjectDataPallet(string palletId) : base(palletId)
    {

    }
    private static void showError(System.Exception e)
    {
        Debug.LogError("Error on convertation " + e.Message + " " + e.ToString());

    }

    public int Count()
    {
        return base.Data.Count;
    }

    public void Flush()
    {
        Debug.LogError("Attempt to call Flush() for LightObjectDataPallet object");
        //No any storage operations needed for LightObjectDataPallet object, as it is working directly with Ganja Server
    }

    public void SetInt(string key, int value)
    {
        UpdateTimeStamp();
        SetObj(key, value);
    }
    public int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    /// <summary>
    /// Any convertible stored type is accepted. A stored "12" or long 12 gives 12, and a stored
    /// double 2.5 gives 2 under Convert's round-to-even rule. A stored "abc", or a value beyond the
    /// int range, throws; the exception is logged and defaultValue is returned.
    /// </summary>
    public int GetInt(string key, int defaultValue)
    {
        int ret = defaultValue;
        var obj = GetObj(key);
        if (obj != null)
        {
            try
            {
                ret = Convert.ToInt32(obj);
            }
            catch (System.Exception e)
            {
                showError(e);

            }
        }
        return ret;
    }

    /// <summary>
    /// Returns false both for a missing key and for a failed conversion, with ret set to 0 in
    /// either case.
    /// </summary>
    public bool GetInt(string key, out int ret)
    {
        bool ok = false;
        ret = 0;
        var obj = GetObj(key);
        if (obj != null)
        {
            try
            {
                ret = Convert.ToInt32(obj);
                ok = true;
            }
            catch (System.Exception e)
            {
                showError(e);

            }
        }
        return ok;
    }

    public void SetFloat(string key, float value)
    {
        UpdateTimeStamp();
        SetObj(key, value);
    }

    /// <summary>
    /// Follows the same rules as GetInt using Convert.ToSingle, so a missing or unconvertible value
    /// returns defaultValue.
    /// </summary>
    public float GetFloat(string key, float defaultValue)
    {
        float ret = defaultValue;
        var obj = GetObj(key);
        if (obj != null)
        {
            try
            {
                ret = Convert.ToSingle(obj);
            }
            catch (System.Exception e)
            {
                showError(e);
            }
        }
        return ret;
    }

    public bool GetFloat(string key, out float ret)
    {
        bool ok = false;
        ret = 0;
        var obj = GetObj(key);
        if (obj != null)
        {
            try
            {
                ret = Convert.ToSingle(obj);
                ok = true;
            }
            catch (System.Exception e)
            {
                showError(e);
            }
        }
        return ok;
    }

    public void SetString(string key, string value)
    {
        UpdateTimeStamp();
        SetObj(key, value);
    }

    public string GetString(string key)
    {
        return GetString(key, "");
    }
    public string GetString(string key, string defaultValue)
    {
        string ret = defaultValue;
        var obj = GetObj(key);
        if (obj != null)
        {
            try
            {
                // Non-string values are formatted by Convert.ToString; for example, a stored int 5
                // gives "5".
                ret = Convert.ToString(obj);
            }
            catch (System.Exception e)
            {
                showError(e);
            }
        }
        return ret;
    }


    //IPlayerPrefs impl
    string IPlayerPrefs.LastTimeStamp
    {
        // This explicit interface member returns the same stamp as the base property.
        get { return base.LastTimeStamp; }
    }

    
}
