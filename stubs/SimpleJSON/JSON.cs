// Stand-in for the SimpleJSON library: the few members that the game calls, on System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json)
        {
            return new JSONNode(JsonDocument.Parse(json).RootElement);
        }
    }

    public class JSONNode : IEnumerable<KeyValuePair<string, JSONNode>>
    {
        readonly JsonElement _element;

        internal JSONNode(JsonElement element)
        {
            _element = element;
        }

        /// <summary>The member of that name, null when it is missing.</summary>
        public JSONNode this[string key]
        {
            get { return _element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(key, out JsonElement e) ? new JSONNode(e) : null; }
        }

        /// <summary>A string as is, anything else as written.</summary>
        public string Value
        {
            get { return _element.ValueKind == JsonValueKind.String ? _element.GetString() : _element.GetRawText(); }
        }

        public JSONNode AsObject
        {
            get { return this; }
        }

        public static implicit operator string(JSONNode node)
        {
            return node?.Value;
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            return _element.EnumerateObject().Select(p => new KeyValuePair<string, JSONNode>(p.Name, new JSONNode(p.Value))).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
