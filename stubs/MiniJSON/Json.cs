// Stand-in for MiniJSON, the small JSON library the scripts call; System.Text.Json does the parsing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON {

	public static class Json {
		/// <summary>
		/// List&lt;object&gt;, Dictionary&lt;string, object&gt;, string, long, double, bool or null; null for text that is not JSON.
		/// </summary>
		public static object Deserialize(string json){
			if(json == null){
				return null;
			}
			try {
				using(JsonDocument document = JsonDocument.Parse(json)){
					return Convert(document.RootElement);
				}
			}
			catch(JsonException){
				return null;
			}
		}

		static object Convert(JsonElement element){
			long number;
			switch(element.ValueKind){
				case JsonValueKind.Object: return element.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return element.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return element.GetString();
				case JsonValueKind.Number: return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
