using System.Collections;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Utils
{
	/// <summary>
	/// Reads JSON text into the shapes the game's maps are built from: objects become Hashtables,
	/// arrays ArrayLists, whole numbers int (or long when too big for int), other numbers double.
	/// </summary>
	public static class JsonSerializer
	{
		/// <summary>
		/// Returns null for null or malformed text, so "Decode(s) as Hashtable" gives null and
		/// new ELMap(null) an empty map. A trailing comma in a list is accepted, as the models
		/// write their lists with one (MachineModel's slots).
		/// </summary>
		public static object Decode(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// Escapes text for a string value of hand-built JSON (quotes, backslashes, control
		/// characters); null gives an empty string.
		/// </summary>
		public static string Escape(string text)
		{
			return text == null ? string.Empty : JsonEncodedText.Encode(text, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).ToString();
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					table[property.Name] = ToObject(property.Value);
				}
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				int intValue;
				long longValue;
				if (element.TryGetInt32(out intValue))
					return intValue;
				if (element.TryGetInt64(out longValue))
					return longValue;
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
