// Replaces the SimpleJSON plug-in: a value node (string, number or bool) that remembers which it is.
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        internal enum Kind { String, Number, Bool }
        string value; Kind kind;

        internal JSONData(string text, Kind kind) { value = text; this.kind = kind; }
        public JSONData(string s) { value = s ?? ""; kind = Kind.String; }
        public JSONData(int n) : this(n.ToString(CultureInfo.InvariantCulture), Kind.Number) { }
        public JSONData(long n) : this(n.ToString(CultureInfo.InvariantCulture), Kind.Number) { }
        public JSONData(float n) { SetReal(n, n.ToString("R", CultureInfo.InvariantCulture)); }
        public JSONData(double n) { SetReal(n, n.ToString("R", CultureInfo.InvariantCulture)); }
        public JSONData(bool b) : this(b ? "true" : "false", Kind.Bool) { }

        // NaN and the infinities are no JSON numbers: they are kept as strings.
        void SetReal(double n, string text)
        {
            value = text;
            kind = double.IsNaN(n) || double.IsInfinity(n) ? Kind.String : Kind.Number;
        }

        public override string Value { get { return value; } }

        internal override void Write(StringBuilder sb)
        {
            if (kind == Kind.String) JSON.WriteString(sb, value); else sb.Append(value);
        }
    }
}
