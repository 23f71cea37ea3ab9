// Stand-in for NGUI's Localization and UILocalize: reads the language's text asset ("key = value"
// lines) through Resources.Load and hands back the key itself when it has no entry.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static string mLanguage = "English";
	static Dictionary<string, string> mDictionary;

	public static string language
	{
		get { return mLanguage; }
		set { mLanguage = value; mDictionary = null; }
	}

	public static string Get(string key)
	{
		if (key == null) return null;
		if (mDictionary == null) Load();
		string value;
		return mDictionary.TryGetValue(key, out value) ? value : key;
	}

	static void Load()
	{
		mDictionary = new Dictionary<string, string>();
		TextAsset asset = Resources.Load(mLanguage) as TextAsset;
		if (asset == null)
		{
			Debug.LogWarning("Localization: no text asset for " + mLanguage);
			return;
		}
		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			int eq = line.IndexOf('=');
			if (eq < 1 || line.StartsWith("//")) continue;
			mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}
}

public class UILocalize : MonoBehaviour
{
	[SerializeField] string mKey;

	// Setting the key shows its text at once, as the game sets keys on labels that have already started.
	public string key
	{
		get { return mKey; }
		set { mKey = value; UILabel label = GetComponent<UILabel>(); if (label != null && value != null) label.text = Localization.Get(value); }
	}

	void Start() { Localize(); }

	void OnEnable() { Localize(); }

	void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		if (string.IsNullOrEmpty(mKey)) mKey = label.text;
		if (!string.IsNullOrEmpty(mKey)) label.text = Localization.Get(mKey);
	}
}
