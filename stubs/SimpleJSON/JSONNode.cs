// Plain stand-in for the SimpleJSON library (src/SimpleJSON/JSON.cs is its entry point). Written for
// this project: System.Text.Json does the parsing, and these classes give the node API the
// game's scripts call. A missing key or index gives an empty node: Value "" and numbers 0.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode : IEnumerable<KeyValuePair<string, JSONNode>>
    {
        /// <summary>
        /// Both indexers are get-only here, so assigning through them (node["key"] = value), which
        /// SimpleJSON allows, does not compile against this stub.
        /// </summary>
        public virtual JSONNode this[string key] => new JSONNode();

        public virtual JSONNode this[int index] => new JSONNode();

        public virtual string Value => string.Empty;

        public virtual int Count => 0;

        public int AsInt => (int)AsDouble;

        public float AsFloat => (float)AsDouble;

        public JSONArray AsArray => this as JSONArray;

        private double AsDouble
        {
            get
            {
                double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v);
                return v;
            }
        }

        public virtual IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public static implicit operator JSONNode(KeyValuePair<string, JSONNode> pair) => pair.Value;

        public static JSONNode Parse(string aJSON)
        {
            using JsonDocument doc = JsonDocument.Parse(aJSON);
            return From(doc.RootElement);
        }

        private static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        array.list.Add(From(item));
                    }
                    return array;
                case JsonValueKind.Object:
                    JSONObject obj = new JSONObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        // A repeated key is kept twice and the indexer returns the first match;
                        // SimpleJSON's own parser keeps the last value for that key instead.
                        obj.pairs.Add(new KeyValuePair<string, JSONNode>(p.Name, From(p.Value)));
                    }
                    return obj;
                case JsonValueKind.String:
                    return new JSONData(e.GetString());
                default:
                    return new JSONData(e.GetRawText());
            }
        }
    }

    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> list = new List<JSONNode>();

        public override JSONNode this[int index] => index >= 0 && index < list.Count ? list[index] : new JSONNode();

        public override int Count => list.Count;

        public override IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            foreach (JSONNode node in list)
            {
                yield return new KeyValuePair<string, JSONNode>(string.Empty, node);
            }
        }
    }

    public class JSONObject : JSONNode
    {
        internal readonly List<KeyValuePair<string, JSONNode>> pairs = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNode this[string key]
        {
            get
            {
                foreach (KeyValuePair<string, JSONNode> pair in pairs)
                {
                    if (pair.Key == key)
                    {
                        return pair.Value;
                    }
                }
                return new JSONNode();
            }
        }

        public override int Count => pairs.Count;

        public override IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() => pairs.GetEnumerator();
    }

    public class JSONData : JSONNode
    {
        private readonly string value;

        public JSONData(string value)
        {
            this.value = value;
        }

        public override string Value => value;
    }
}
