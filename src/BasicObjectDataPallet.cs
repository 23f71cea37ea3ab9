/*
 * Stores string-keyed values in a dictionary identified by a pallet id and converts them to and
 * from JSON with MiniJSON. GetObj and SetObj recreate the dictionary if it is null. Deserialize
 * merges parsed pairs through SetObj, and AppendFromObjectDictionary merges pairs from another
 * dictionary. A time stamp travels alongside the data, and subclasses refresh it through
 * UpdateTimeStamp, which goes through the virtual SetTimeStamp.
 */
using System;
using System.Collections.Generic;

using MiniJSON;
using UnityEngine;

using ExtensionsNs;



public class BasicObjectDataPallet
{

    public readonly string PalletId;
    protected Dictionary<string, System.Object> _data = new Dictionary<string, object>();

    /// <summary>
    /// Holds the stamp of DateTime.MinValue until SetTimeStamp or UpdateTimeStamp replaces it.
    /// </summary>
    private string _timeStamp = DateTime.MinValue.ToTimeStamp();

    public BasicObjectDataPallet(string palletId)
    {
        this.PalletId = palletId;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so a caller that edits it changes the pallet
    /// directly.
    /// </summary>
    public Dictionary<string, System.Object> Data
    {
        get { return _data; }
    }
    public string LastTimeStamp
    {
        get { return _timeStamp; }
    }

    public virtual void SetTimeStamp(string newTimeStamp)
    {
        _timeStamp = newTimeStamp;
    }

    /// <summary>
    /// Passes the current UTC time through the virtual SetTimeStamp, so a subclass override also
    /// sees every automatic update.
    /// </summary>
    protected void UpdateTimeStamp()
    {
        SetTimeStamp(DateTime.UtcNow.ToTimeStamp());
    }
    /// <summary>
    /// Get object as it is
    /// </summary>
    public System.Object GetObj(string key)
    {
        // Null is returned both for a missing key and for a key stored with a null value.
        System.Object ret = null;
        if (_data == null) _data = new Dictionary<string, System.Object>();
        _data.TryGetValue(key, out ret);
        return ret;

    }
    /// <summary>
    /// Set object directly without any checks
    /// </summary>
    public void SetObj(string key, System.Object value)
    {
        if (_data == null) _data = new Dictionary<string, System.Object>();
        _data[key] = value;
    }
    /// <summary>
    /// Check if key exists in pallet
    /// </summary>
    public virtual bool HasKey(string key)
    {
        return _data != null && _data.ContainsKey(key);
    }


    public string AsString()
    {
        return "Last time stamp:" + LastTimeStamp+ "\n"+ Serialize();
    }

    /// <summary>
    /// Adds (or replaces existing pairs ) pairs from souce. Does not copy any pairs with null values
    /// </summary>
    public bool AppendFromObjectDictionary(IDictionary<string, System.Object> source)
    {
        if (source == null || source.Count == 0)
        {
            Debug.LogWarning("Loading empty data to pallet " + PalletId);
            return false;
        }

        int keysCount = source.Keys.Count;
        if (keysCount > 0)
        {
            // The keys are copied into an array before the loop, and each value is then fetched
            // with TryGetValue.
            string[] keys = new string[keysCount];
            string currentKey = String.Empty;
            System.Object currentValue = null;

            source.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keysCount; i++)
            {
                currentKey = keys[i];
                currentValue = null;

                source.TryGetValue(currentKey, out currentValue);

                // Null values are skipped, so they never overwrite an existing entry. For example,
                // source {a:1, b:null} stores a and leaves b as it was.
                if (currentValue != null)
                {
                    _data[currentKey] = currentValue;
                }
            }
        }
        // The count is of source keys, including those skipped for null values, so the example
        // above reports 2.
        Debug.Log("Added " + keysCount + " key/value pairs to pallet " + PalletId);
        return true;
    }

    public string Serialize()
    {
        // Returns null rather than an empty JSON object when there is no dictionary.
        if (_data == null) return null;
        var stringData = Json.Serialize(_data);
        return stringData;
    }

    /// <summary>
    /// Erases all pallet data.
    /// </summary>
    public void Clear()
    {
        if (_data != null && _data.Count > 0)
        {
            _data.Clear();
        }
    }
    /// <summary>
    /// Body for GetPalletObjectFromJson()
    /// </summary>
    public bool Deserialize(string json)
    {
        // Empty input wipes all current data.
        if (string.IsNullOrEmpty(json))
        {
            Clear();
        }
        else
        {
            // MiniJSON yields a Dictionary only for a JSON object, so an array, a bare value or
            // unparseable text fails the cast and the pallet is cleared.
            var loadedDictionary = Json.Deserialize(json) as Dictionary<string, System.Object>;
            if (loadedDictionary == null)
            {
                Clear();
            }
            else
            {
                // Pairs are merged, so keys already in the pallet but absent from the JSON stay.
                // Null JSON values are stored here, unlike in AppendFromObjectDictionary.
                foreach (var pair in loadedDictionary)
                {
                    SetObj(pair.Key, pair.Value);
                }
            }
        }

        if (_data == null)
        {
            Debug.LogWarning("Found bad Json on deserialization:'" + json + "' GetType:" + Json.Deserialize(json).GetType());
            return false;
        }
        return true;
    }
}
