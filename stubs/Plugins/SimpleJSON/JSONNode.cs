// Replaces the SimpleJSON plug-in: the node base class, with conversions, comparisons and the null-like missing node.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public virtual JSONNode this[string key] { get { return new JSONMissing(this, key); } set { } }
        public virtual JSONNode this[int index] { get { return new JSONMissing(this, null); } set { } }
        public virtual string Value { get { return ""; } }
        public virtual int Count { get { return 0; } }
        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }
        public virtual void Add(string key, JSONNode item) { }
        public virtual void Add(JSONNode item) { Add(null, item); }

        /// <summary>True for a JSON null and for a key or index that is not there.</summary>
        internal virtual bool IsNullLike { get { return false; } }

        public virtual double AsDouble
        {
            get
            {
                string v = Value;
                // Here the text "true" reads as 1. In SimpleJSON, AsDouble of non-numeric text is
                // 0, and AsInt of text that int.TryParse rejects is 0. So "2.7" gives 0 there,
                // where this code falls back to AsDouble and gives 2.
                if (v == "true") return 1;
                double d;
                return double.TryParse(v, NumberStyles.Float, Inv, out d) ? d : 0;
            }
        }
        public float AsFloat { get { return (float)AsDouble; } }
        public long AsLong
        {
            get { long l; return long.TryParse(Value, NumberStyles.Integer, Inv, out l) ? l : (long)AsDouble; }
        }
        public int AsInt
        {
            get { int i; return int.TryParse(Value, NumberStyles.Integer, Inv, out i) ? i : (int)AsDouble; }
        }
        public bool AsBool
        {
            // For text that is not a bool, this falls back to a number test, so "0" or "" gives
            // false. SimpleJSON's AsBool gives true there for any non-empty text.
            get { string v = Value.Trim(); bool b; return bool.TryParse(v, out b) ? b : AsDouble != 0; }
        }
        public JSONArray AsArray { get { return this as JSONArray; } }

        // What a container keeps for an added node: a JSON null for null or a missing node, else the node itself.
        internal static JSONNode Stored(JSONNode n)
        {
            var m = n as JSONMissing;
            if (m is object) n = m.Made;
            return ReferenceEquals(n, null) ? new JSONNull() : n;
        }

        internal virtual void Write(StringBuilder sb) { sb.Append("null"); }
        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }

        public static JSONNode Parse(string json) { return JSON.Parse(json); }

        public static implicit operator JSONNode(string s) { return s == null ? new JSONNull() : new JSONData(s); }
        public static implicit operator JSONNode(int n) { return new JSONData(n); }
        public static implicit operator JSONNode(long n) { return new JSONData(n); }
        public static implicit operator JSONNode(float n) { return new JSONData(n); }
        public static implicit operator JSONNode(double n) { return new JSONData(n); }
        public static implicit operator JSONNode(bool b) { return new JSONData(b); }
        /// <summary>
        /// A missing key gives "" here, through its Value. SimpleJSON's own conversion tests with
        /// its == operator, so a missing key gives null there.
        /// </summary>
        public static implicit operator string(JSONNode n) { return ReferenceEquals(n, null) ? null : n.Value; }
        public static implicit operator int(JSONNode n) { return ReferenceEquals(n, null) ? 0 : n.AsInt; }
        public static implicit operator long(JSONNode n) { return ReferenceEquals(n, null) ? 0 : n.AsLong; }
        public static implicit operator float(JSONNode n) { return ReferenceEquals(n, null) ? 0 : n.AsFloat; }
        public static implicit operator double(JSONNode n) { return ReferenceEquals(n, null) ? 0 : n.AsDouble; }
        public static implicit operator bool(JSONNode n) { return ReferenceEquals(n, null) ? false : n.AsBool; }
        // Arrays of numbers: a node that is no array (a missing key too) gives an empty array.
        public static implicit operator int[](JSONNode n)
        {
            if (ReferenceEquals(n, null)) return null;
            var r = new int[n is JSONArray ? n.Count : 0];
            for (int i = 0; i < r.Length; i++) r[i] = n[i].AsInt;
            return r;
        }
        public static implicit operator long[](JSONNode n)
        {
            if (ReferenceEquals(n, null)) return null;
            var r = new long[n is JSONArray ? n.Count : 0];
            for (int i = 0; i < r.Length; i++) r[i] = n[i].AsLong;
            return r;
        }

        // A missing key or a JSON null equals null; a value node equals a string, number or bool of the same value.
        public static bool operator ==(JSONNode a, object b)
        {
            // SimpleJSON's == compares by reference, with a missing-key node equal only to null.
            // Here value nodes also compare equal by their text or value, and a JSON null equals
            // null.
            if (ReferenceEquals(a, b)) return true;
            bool an = ReferenceEquals(a, null) || a.IsNullLike;
            JSONNode bn = b as JSONNode;
            if (b is null || (bn is object && bn.IsNullLike)) return an;
            if (an) return false;
            if (bn is object) return a is JSONData && bn is JSONData && a.Value == bn.Value;
            if (b is string) return a.Value == (string)b;
            if (b is bool) return a.AsBool == (bool)b;
            TypeCode t = Convert.GetTypeCode(b);
            if (t >= TypeCode.SByte && t <= TypeCode.Decimal) return a.AsDouble == Convert.ToDouble(b, Inv);
            return false;
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    /// <summary>A JSON null literal: equals null, and its text is "null" (callers test for that text).</summary>
    internal class JSONNull : JSONNode
    {
        internal override bool IsNullLike { get { return true; } }
        public override string Value { get { return "null"; } }
    }

    /// <summary>What reading an absent key or index gives: null-like, but assigning through it
    /// creates the object (or array, on Add) in its parent.</summary>
    internal class JSONMissing : JSONNode
    {
        readonly JSONNode parent; readonly string key; JSONNode made;
        internal JSONMissing(JSONNode parent, string key) { this.parent = parent; this.key = key; }
        internal override bool IsNullLike { get { return made is null; } }
        internal JSONNode Made { get { return made; } }

        T Make<T>() where T : JSONNode, new()
        {
            if (made is null) { made = new T(); Attach(made); }
            return made as T;
        }
        void Attach(JSONNode node)
        {
            if (parent is JSONArray || key == null) parent.Add(node); else parent[key] = node;
        }

        public override JSONNode this[string k]
        {
            get { return made is object ? made[k] : new JSONMissing(this, k); }
            set { (made ?? Make<JSONClass>())[k] = value; }
        }
        public override JSONNode this[int i]
        {
            get { return made is object ? made[i] : new JSONMissing(this, null); }
            set { (made ?? Make<JSONArray>())[i] = value; }
        }
        public override string Value { get { return made is object ? made.Value : ""; } }
        public override int Count { get { return made is object ? made.Count : 0; } }
        public override IEnumerable<JSONNode> Childs { get { return made is object ? made.Childs : base.Childs; } }
        public override void Add(string k, JSONNode item)
        {
            (made ?? (k == null ? (JSONNode)Make<JSONArray>() : Make<JSONClass>())).Add(k, item);
        }
        internal override void Write(StringBuilder sb) { if (made is object) made.Write(sb); else sb.Append("null"); }
    }
}
