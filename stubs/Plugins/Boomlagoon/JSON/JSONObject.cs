// Stands in for Boomlagoon.JSON's JSONObject: a JSON object of named JSONValues, parsed and written by System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Boomlagoon.JSON
{
    public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
    {
        private readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

        public static JSONObject Parse(string jsonString)
        {
            JsonObject parsed;
            try
            {
                parsed = JsonNode.Parse(jsonString) as JsonObject;
            }
            catch (JsonException)
            {
                return null;
            }
            if (parsed == null)
            {
                return null;
            }
            JSONObject result = new JSONObject();
            foreach (KeyValuePair<string, JsonNode> item in parsed)
            {
                result.values[item.Key] = new JSONValue(item.Value);
            }
            return result;
        }

        public void Add(string key, JSONValue value)
        {
            values[key] = value;
        }

        public bool ContainsKey(string key)
        {
            return values.ContainsKey(key);
        }

        public double GetNumber(string key)
        {
            JSONValue value;
            if (values.TryGetValue(key, out value) && value.node != null && value.node.GetValueKind() == JsonValueKind.Number)
            {
                return value.node.GetValue<double>();
            }
            return 0;
        }

        public override string ToString()
        {
            JsonObject result = new JsonObject();
            foreach (KeyValuePair<string, JSONValue> item in values)
            {
                result[item.Key] = item.Value.node == null ? null : item.Value.node.DeepClone();
            }
            return result.ToJsonString(JSONValue.plainText);
        }

        public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
