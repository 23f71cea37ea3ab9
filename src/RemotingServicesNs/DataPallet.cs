/*
 * Wraps a string-to-string dictionary that is created lazily on first Get or Set, and moves it to
 * and from flat JSON objects through MiniJSON. DestroyData drops the store, so Data and Serialize
 * return null until the next Get or Set. Copying between pallets replaces the destination's
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using ExtensionsNs;
using _SysNs;


namespace RemotingServicesNs
{
	public class DataPallet
	{
		// data partition ---------
		protected Dictionary<string, string> _data;
		#region public

		public string Get(string key)
		{
			string result = null;
			if (_data == null)
			{
				this._data = new Dictionary<string, string> ();
			}
			// Reads also create the store, so a bare Get makes Data non-null; a missing key yields
			// null.
			_data.TryGetValue (key, out result);
			return result;
		}

		public void Set(string key, string value)
		{
			if (_data == null)
			{
				this._data = new Dictionary<string, string> ();
			}
			_data[key] = value;
		}

		public Dictionary<string, string> Data
		{
			get{ return _data; }
		}

		public void DestroyData()
		{
			Clear ();
			_data = null;
		}

		public void Clear()
		{
			if (_data != null) 
			{
				_data.Clear ();
			}
		}

		public void LoadFromOtherPallet(DataPallet source)
		{
			Clear ();
			// A source without a store leaves this one cleared but not destroyed.
			if (source._data != null) 
			{
				foreach (var kvp in source._data) 
				{
					Set (kvp.Key, kvp.Value);
				}
			}
		}

		public static void Clone(DataPallet source, ref DataPallet dest)
		{
			if (dest == null) 
			{
				dest = new DataPallet ();
			}
			dest.LoadFromOtherPallet (source);
		}

		#endregion

		public string Serialize()
		{
            if (_data == null) 
            {
                return null;
            }
            return Json.Serialize (_data);
		}

		public bool Deserialize(string json)
		{
          if (string.IsNullOrEmpty (json)) 
            {
                DestroyData ();
            } 
            else 
            {
                Dictionary<string, object> parsed = Json.Deserialize (json) as Dictionary<string, object>;
                if (parsed == null) 
                {
                    DestroyData ();
                } 
                else 
                {
                    foreach (KeyValuePair<string, object> parsedPair in parsed) 
                    {
                        // Values are stored as their ToString text and nulls stay null; existing
                        // entries are overwritten, and keys absent from the JSON are kept.
                        this.Set (parsedPair.Key, parsedPair.Value == null ? null : parsedPair.Value.ToString ());
                    }
                }
            }
			// Example: '{}' read into a pallet with no store sets nothing, so the store stays null
			// and the call returns false.
			if (_data == null) 
			{
                object parsedObject = Json.Deserialize (json);
                Debug.LogWarning ("Found bad Json on deserialization:'" + json + "' GetType:" + (parsedObject == null ? "null" : parsedObject.GetType ().ToString ()));
				return false;
			}
			return true;
		}
	}
}
