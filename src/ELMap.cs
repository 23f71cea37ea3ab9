using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// A JSON object as the server sends and receives it: string keys in insertion order, values that
/// are strings, numbers, bools, nested ELMaps or ILists. Nested objects are wrapped as ELMaps when
/// built from a Hashtable, so lists of objects can be enumerated as ELMap. ToString gives the
/// compact JSON text.
/// </summary>
public class ELMap
{
	private Dictionary<string, object> map = new Dictionary<string, object>();

	public ELMap()
	{
	}

	/// <summary>
	/// A null table gives an empty map.
	/// </summary>
	public ELMap(Hashtable table)
	{
		if (table != null)
		{
			foreach (DictionaryEntry entry in table)
			{
				map[entry.Key.ToString()] = Wrap(entry.Value);
			}
		}
	}

	private static object Wrap(object value)
	{
		if (value is Hashtable)
			return new ELMap((Hashtable)value);
		if (value is IList)
		{
			ArrayList list = new ArrayList();
			foreach (object item in (IList)value)
			{
				list.Add(Wrap(item));
			}
			return list;
		}
		return value;
	}

	public int count
	{
		get { return map.Count; }
	}

	public bool ContainsProperty(string key)
	{
		return map.ContainsKey(key);
	}

	/// <summary>
	/// The stored value itself, or null when the key is missing.
	/// </summary>
	public object GetProperty(string key)
	{
		object value;
		map.TryGetValue(key, out value);
		return value;
	}

	public void SetProperty<T>(string key, T value)
	{
		map[key] = value;
	}

	/// <summary>
	/// The stored list itself, so changes to it change the map; null when the key is missing or not
	/// a list.
	/// </summary>
	public IList GetIList(string key)
	{
		return GetProperty(key) as IList;
	}

	public IDictionary<string, object> GetDictionary()
	{
		return map;
	}

	public List<object> GetAllValuesN()
	{
		return new List<object>(map.Values);
	}

	// The typed getters convert any stored number or numeric string; a missing, null or
	// unconvertible value gives the default.
	public int GetIntValueForKey(string key, int def)
	{
		return Read(key, def, v => Convert.ToInt32(v, CultureInfo.InvariantCulture));
	}

	public long GetLongValueForKey(string key, long def)
	{
		return Read(key, def, v => Convert.ToInt64(v, CultureInfo.InvariantCulture));
	}

	public double GetDoubleValueForKey(string key, double def)
	{
		return Read(key, def, v => Convert.ToDouble(v, CultureInfo.InvariantCulture));
	}

	public string GetStringValueForKey(string key, string def)
	{
		return Read(key, def, v => Convert.ToString(v, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Numbers count as true when not 0; strings "true" and "1" count as true.
	/// </summary>
	public bool GetBoolValueForKey(string key, bool def)
	{
		return Read(key, def, v => (v is string) ? ((string)v == "1" || ((string)v).Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToBoolean(v, CultureInfo.InvariantCulture));
	}

	private T Read<T>(string key, T def, Func<object, T> convert)
	{
		object value = GetProperty(key);
		if (value == null)
			return def;
		try
		{
			return convert(value);
		}
		catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
		{
			return def;
		}
	}

	/// <summary>
	/// Compact JSON, e.g. {"tiles":[{"tileId":"a","duration":60}]}; string values are written as
	/// JSON strings.
	/// </summary>
	public override string ToString()
	{
		return ToJson(false);
	}

	/// <summary>
	/// As ToString, except that a string value holding JSON object or array text (as the saved
	/// files BackwardCompatibility reads) is written as that JSON rather than as a string.
	/// </summary>
	public string ToStringNew()
	{
		return ToJson(true);
	}

	private string ToJson(bool embedJsonStrings)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				Write(writer, this, embedJsonStrings);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	private static void Write(Utf8JsonWriter writer, object value, bool embedJsonStrings)
	{
		if (value == null)
		{
			writer.WriteNullValue();
		}
		else if (value is string)
		{
			string text = (string)value;
			if (embedJsonStrings && IsJsonContainer(text))
				writer.WriteRawValue(text);
			else
				writer.WriteStringValue(text);
		}
		else if (value is bool)
		{
			writer.WriteBooleanValue((bool)value);
		}
		else if (value is ELMap)
		{
			Write(writer, ((ELMap)value).map, embedJsonStrings);
		}
		else if (value is IDictionary)
		{
			writer.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				writer.WritePropertyName(entry.Key.ToString());
				Write(writer, entry.Value, embedJsonStrings);
			}
			writer.WriteEndObject();
		}
		else if (value is IEnumerable)
		{
			writer.WriteStartArray();
			foreach (object item in (IEnumerable)value)
			{
				Write(writer, item, embedJsonStrings);
			}
			writer.WriteEndArray();
		}
		else if (value is float)
		{
			writer.WriteNumberValue((float)value);
		}
		else if (value is double || value is decimal)
		{
			writer.WriteNumberValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
		}
		else if (value is ulong)
		{
			writer.WriteNumberValue((ulong)value);
		}
		else if (value is int || value is long || value is short || value is byte || value is sbyte || value is ushort || value is uint || value is Enum)
		{
			writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
		}
		else
		{
			writer.WriteStringValue(value.ToString());
		}
	}

	private static bool IsJsonContainer(string text)
	{
		string trimmed = text.Trim();
		if (!(trimmed.StartsWith("{") || trimmed.StartsWith("[")))
			return false;
		try
		{
			using (JsonDocument.Parse(trimmed))
			{
				return true;
			}
		}
		catch (JsonException)
		{
			return false;
		}
	}
}
