using System.Collections.Generic;
using System.Text.Json;

namespace Briletro
{
	//===============================================================
	//! JSON文字列の解読.
	//! An object becomes Dictionary<string, object>, an array List<object>, a whole number long,
	//! any other number double; text that is not JSON gives null.
	//===============================================================
	public static class JsonDecoder
	{
		//! @brief JSON文字列を解読.
		//! @param json JSON文字列.
		//! @return 解読した値、解読できなければnull.
		public static object Decode(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToValue(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object ToValue(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					dict[property.Name] = ToValue(property.Value);
				}
				return dict;

			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(ToValue(item));
				}
				return list;

			case JsonValueKind.String:
				return element.GetString();

			case JsonValueKind.Number:
				long l;
				if (element.TryGetInt64(out l))
				{
					return l;
				}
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
