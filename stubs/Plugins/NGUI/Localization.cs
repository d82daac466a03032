// Replaces NGUI's Localization: a key -> text table for the chosen language. Get returns the key itself when
// the key is absent. Setting language loads the table: one given by Set, else the "Localization" CSV
// (header "KEY,Language1,Language2,..."), else a text asset named after the language ("key = value" lines).
// Assets are read through loadFunction when the host sets it, else from Resources.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    public delegate byte[] LoadFunction(string path);
    public static LoadFunction loadFunction;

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
                byte[] csv = LoadBytes("Localization");
                if (csv != null) LoadCSV(csv);
            }
            if (!tables.ContainsKey(value))
            {
                byte[] kv = LoadBytes(value);
                if (kv != null) tables[value] = Parse(Decode(kv));
            }
            current = tables.TryGetValue(value, out Dictionary<string, string> t) ? t : new Dictionary<string, string>();
        }
    }

    public static string Get(string key)
    {
        if (key == null) return null;
        return current.TryGetValue(key, out string v) ? v : key;
    }

    // Gives the table of a language; it becomes the current one when that language is (or gets) chosen.
    public static void Set(string languageName, Dictionary<string, string> dictionary)
    {
        tables[languageName] = dictionary ?? new Dictionary<string, string>();
        if (mLanguage == null || mLanguage == languageName) { mLanguage = languageName; current = tables[languageName]; }
    }

    // A "key = value" text asset for the current language (or the asset's name when none is chosen yet).
    public static void Load(TextAsset asset)
    {
        if (asset == null) return;
        Set(mLanguage ?? asset.name, Parse(asset.text));
    }
    public static bool LoadCSV(TextAsset asset) { return asset != null && LoadCSV(asset.bytes); }
    public static bool LoadCSV(byte[] bytes)
    {
        List<List<string>> rows = ReadCSV(Decode(bytes));
        if (rows.Count == 0 || rows[0].Count < 2) return false;
        List<string> header = rows[0];
        for (int c = 1; c < header.Count; ++c)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            for (int r = 1; r < rows.Count; ++r)
                if (rows[r].Count > 0 && rows[r][0].Length > 0) table[rows[r][0]] = c < rows[r].Count ? rows[r][c] : "";
            Set(header[c], table);
        }
        if (mLanguage != null && tables.ContainsKey(mLanguage)) current = tables[mLanguage];
        return true;
    }

    static byte[] LoadBytes(string path)
    {
        if (loadFunction != null) return loadFunction(path);
        TextAsset t = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        return t != null ? t.bytes : null;
    }
    static string Decode(byte[] bytes) { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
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

    // CSV with quoted fields ("" is a quote inside one, and a quoted field may span lines).
    static List<List<string>> ReadCSV(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; ++i)
        {
            char ch = text[i];
            if (quoted)
            {
                if (ch != '"') cell.Append(ch);
                else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); ++i; }
                else quoted = false;
            }
            else if (ch == '"') quoted = true;
            else if (ch == ',') { row.Add(Unescape(cell.ToString())); cell.Clear(); }
            else if (ch == '\n' || ch == '\r')
            {
                if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ++i;
                row.Add(Unescape(cell.ToString())); cell.Clear();
                if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
                row = new List<string>();
            }
            else cell.Append(ch);
        }
        row.Add(Unescape(cell.ToString()));
        if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
        return rows;
    }
}
