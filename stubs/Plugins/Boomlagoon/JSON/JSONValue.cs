// Stands in for Boomlagoon.JSON's JSONValue: one JSON value, held as a System.Text.Json node.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Boomlagoon.JSON
{
    public class JSONValue
    {
        internal static readonly JsonSerializerOptions plainText = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        internal readonly JsonNode node;

        public JSONValue(string str)
        {
            node = JsonValue.Create(str);
        }

        internal JSONValue(JsonNode node)
        {
            this.node = node;
        }

        public static implicit operator JSONValue(string str)
        {
            return new JSONValue(str);
        }

        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString(plainText);
        }
    }
}
