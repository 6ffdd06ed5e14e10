// A small stand-in for the SimpleJSON library, written over System.Text.Json, with only the members the scripts call.

using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// Parses JSON text with System.Text.Json into a tree of nodes. Objects keep their keys in
    /// order, and strings, numbers, true, false and null become values that hold their text.
    /// Reading a key or index that is absent gives a placeholder node, and writing a key through
    /// that placeholder builds the objects it needs in its parent. ToString writes the tree back as
    /// compact JSON.
    /// </summary>
    public static class JSON
    {
        static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        /// <summary>The root node of the text, or null for an empty or blank text.</summary>
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            using (JsonDocument document = JsonDocument.Parse(text.TrimStart('\uFEFF'), Options))
            {
                return FromElement(document.RootElement);
            }
        }

        static JSONNode FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONObject obj = new JSONObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj[property.Name] = FromElement(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.Items.Add(FromElement(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return new JSONValue(element.GetString(), true);
                case JsonValueKind.Null:
                    return new JSONValue(null, false);
                // In SimpleJSON a number is held as a double, so writing it back can change its
                // text: 1.50 comes out as 1.5. Here the raw text is kept, so 1.50 stays 1.50.
                default:
                    // Numbers keep their text as written; true and false too.
                    return new JSONValue(element.GetRawText(), false);
            }
        }
    }

    /// <summary>
    /// A node of the tree. Reading a key or index that is not there gives a missing node: its
    /// ToString() is "", its string cast is null, and writing a key through it creates the objects
    /// on the way in its parent.
    /// </summary>
    public abstract class JSONNode
    {
        public virtual JSONNode this[string key]
        {
            // The missing node made here is a real object, so a test such as N["x"] != null is
            // true for an absent key. In SimpleJSON a missing node compares equal to null. Code
            // that must run with both should test the string cast, which gives null here.
            get { return new JSONMissing(this, key); }
            set { }
        }

        public virtual JSONNode this[int index]
        {
            get { return new JSONMissing(null, null); }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual IEnumerable<string> Keys
        {
            get { return new string[0]; }
        }

        /// <summary>The raw value: unquoted text of a string, text of a number; JSON text of an object or array.</summary>
        public abstract string Value { get; }

        public virtual JSONNode Remove(string key)
        {
            return null;
        }

        public double AsDouble
        {
            get
            {
                double result;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
        }

        public static implicit operator string(JSONNode node)
        {
            return node == null ? null : node.Value;
        }

        public static implicit operator JSONNode(string text)
        {
            return new JSONValue(text, text != null);
        }

        internal abstract void Write(StringBuilder builder);

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            Write(builder);
            return builder.ToString();
        }

        internal static void WriteQuoted(StringBuilder builder, string text)
        {
            builder.Append('"');
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
    }

    /// <summary>An object: its keys keep the order in which they came.</summary>
    public class JSONObject : JSONNode
    {
        readonly OrderedDictionary<string, JSONNode> members = new OrderedDictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                return members.TryGetValue(key, out node) ? node : new JSONMissing(this, key);
            }
            set { members[key] = value ?? new JSONValue(null, false); }
        }

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < members.Count ? members.GetAt(index).Value : new JSONMissing(null, null); }
        }

        public override int Count
        {
            get { return members.Count; }
        }

        public override IEnumerable<string> Keys
        {
            get { return members.Keys; }
        }

        public override string Value
        {
            get { return ToString(); }
        }

        public override JSONNode Remove(string key)
        {
            JSONNode node;
            return members.Remove(key, out node) ? node : null;
        }

        internal override void Write(StringBuilder builder)
        {
            builder.Append('{');
            bool first = true;
            foreach (KeyValuePair<string, JSONNode> member in members)
            {
                if (!first)
                {
                    builder.Append(',');
                }
                first = false;
                WriteQuoted(builder, member.Key);
                builder.Append(':');
                member.Value.Write(builder);
            }
            builder.Append('}');
        }
    }

    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> Items = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < Items.Count ? Items[index] : new JSONMissing(null, null); }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        public override string Value
        {
            get { return ToString(); }
        }

        internal override void Write(StringBuilder builder)
        {
            builder.Append('[');
            for (int i = 0; i < Items.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(',');
                }
                Items[i].Write(builder);
            }
            builder.Append(']');
        }
    }

    /// <summary>A string, number, true, false or null (text null).</summary>
    public class JSONValue : JSONNode
    {
        readonly string text;
        readonly bool isString;

        public JSONValue(string text, bool isString)
        {
            this.text = text;
            this.isString = isString;
        }

        public override string Value
        {
            get { return text; }
        }

        internal override void Write(StringBuilder builder)
        {
            if (text == null)
            {
                builder.Append("null");
            }
            else if (isString)
            {
                WriteQuoted(builder, text);
            }
            else
            {
                builder.Append(text);
            }
        }
    }

    /// <summary>
    /// What a key or index that is not there reads as. Writing a key through it puts an object
    /// under its key in its parent (making the parent's own missing objects too), once.
    /// </summary>
    public class JSONMissing : JSONNode
    {
        readonly JSONNode parent;
        readonly string key;
        JSONNode made;

        public JSONMissing(JSONNode parent, string key)
        {
            this.parent = parent;
            this.key = key;
        }

        public override JSONNode this[string childKey]
        {
            get { return made != null ? made[childKey] : new JSONMissing(this, childKey); }
            set
            {
                if (made == null)
                {
                    // Another reader may have made the object since this node was read.
                    made = parent == null ? null : parent[key];
                    if (!(made is JSONObject))
                    {
                        made = new JSONObject();
                        if (parent != null)
                        {
                            parent[key] = made;
                        }
                    }
                }
                made[childKey] = value;
            }
        }

        public override string Value
        {
            get { return null; }
        }

        internal override void Write(StringBuilder builder)
        {
        }
    }
}
