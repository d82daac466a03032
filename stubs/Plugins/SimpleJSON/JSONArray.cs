// Replaces the SimpleJSON plug-in: the array node.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        readonly List<JSONNode> list = new List<JSONNode>();

        /// <summary>An index past the end reads as a missing node; setting it appends.</summary>
        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < list.Count ? list[index] : new JSONMissing(this, null); }
            set
            {
                if (index >= 0 && index < list.Count) list[index] = Stored(value);
                else Add(value);
            }
        }
        public override int Count { get { return list.Count; } }
        public override IEnumerable<JSONNode> Childs { get { return list; } }
        public override void Add(string key, JSONNode item) { list.Add(Stored(item)); }

        public IEnumerator<JSONNode> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }

        public static JSONArray FromIntArry(IEnumerable<int> items)
        {
            var a = new JSONArray(); foreach (int i in items) a.Add(new JSONData(i)); return a;
        }
        public static JSONArray FromLongArry(IEnumerable<long> items)
        {
            var a = new JSONArray(); foreach (long l in items) a.Add(new JSONData(l)); return a;
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); list[i].Write(sb); }
            sb.Append(']');
        }
    }
}
