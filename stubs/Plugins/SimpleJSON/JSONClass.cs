// Replaces the SimpleJSON plug-in: the object node, keys kept in insertion order.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        readonly OrderedDictionary<string, JSONNode> dict = new OrderedDictionary<string, JSONNode>();

        /// <summary>A missing key reads as a null-like node (assigning through it adds the key).</summary>
        public override JSONNode this[string key]
        {
            get { JSONNode n; return key != null && dict.TryGetValue(key, out n) ? n : new JSONMissing(this, key); }
            set { Add(key, value); }
        }
        public override int Count { get { return dict.Count; } }
        public override IEnumerable<JSONNode> Childs { get { return dict.Values; } }
        public bool ContainsKey(string key) { return key != null && dict.ContainsKey(key); }

        /// <summary>Adds or replaces; a null key gets a fresh unique one.</summary>
        public override void Add(string key, JSONNode item)
        {
            dict[key ?? System.Guid.NewGuid().ToString()] = Stored(item);
        }
        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in dict)
            {
                if (!first) sb.Append(',');
                first = false;
                JSON.WriteString(sb, kv.Key); sb.Append(':'); kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }
}
