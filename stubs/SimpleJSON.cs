// Stand-in for the SimpleJSON source file, which no registry serves: the members that LoadData calls,
// handed on to System.Text.Json. A key that is not there gives an empty node (false, 0, "").
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON {

	public class JSONNode {
		readonly JsonElement element;

		JSONNode (JsonElement element) {
			this.element = element;
		}

		public static JSONNode Parse (string aJSON) {
			return new JSONNode (JsonDocument.Parse (aJSON).RootElement);
		}

		public JSONNode this[string aKey] {
			get {
				JsonElement child;
				if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty (aKey, out child))
					return new JSONNode (child);
				return new JSONNode (new JsonElement ());
			}
		}

		public string Value {
			get {
				switch (element.ValueKind) {
				case JsonValueKind.String:
					return element.GetString ();
				case JsonValueKind.Number:
				case JsonValueKind.True:
				case JsonValueKind.False:
					return element.GetRawText ();
				default:
					return "";
				}
			}
		}

		public bool AsBool {
			get {
				bool value;
				return bool.TryParse (Value, out value) && value;
			}
		}

		public int AsInt {
			get {
				double value;
				return double.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? (int)value : 0;
			}
		}
	}
}
