// Replaces NGUI's Localization: a key -> text table for the chosen language. Get returns the key itself when
// the key is absent. Load gives the table of the current language from a "key = value" text asset; choosing a
// language with no table yet reads the text asset named after it from Resources.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();
    static Dictionary<string, string> current = new Dictionary<string, string>();
    static string mLanguage;

    public static string language
    {
        get { return mLanguage; }
        set
        {
            if (string.IsNullOrEmpty(value)) return;
            mLanguage = value;
            if (!tables.ContainsKey(value))
            {
                TextAsset t = Resources.Load(value, typeof(TextAsset)) as TextAsset;
                if (t != null) tables[value] = Parse(t.text);
            }
            current = tables.TryGetValue(value, out Dictionary<string, string> table) ? table : new Dictionary<string, string>();
        }
    }

    public static string Get(string key)
    {
        if (key == null) return null;
        return current.TryGetValue(key, out string v) ? v : key;
    }

    // A "key = value" text asset for the current language (or the asset's name when none is chosen yet).
    public static void Load(TextAsset asset)
    {
        if (asset == null) return;
        if (mLanguage == null) mLanguage = asset.name;
        tables[mLanguage] = current = Parse(asset.text);
    }

    static string Unescape(string s) { return s.Replace("\\n", "\n"); }

    static Dictionary<string, string> Parse(string text)
    {
        Dictionary<string, string> d = new Dictionary<string, string>();
        foreach (string raw in text.Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            if (line.StartsWith("//")) continue;
            int eq = line.IndexOf('=');
            if (eq <= 0) continue;
            d[line.Substring(0, eq).Trim()] = Unescape(line.Substring(eq + 1).Trim());
        }
        return d;
    }
}
