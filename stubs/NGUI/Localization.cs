// Stand-in for NGUI's Localization: a CSV sheet "KEY,<language>,<language>..." (quoted fields allowed) and the
// selected language's texts. Until a sheet is loaded, the first use loads the app's own copy, Localization.csv
// in its resources (env UNITY_RESOURCES_DIR).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class Localization
{
    static readonly List<string> s_languages = new List<string>();
    static readonly Dictionary<string, Dictionary<string, string>> s_texts = new Dictionary<string, Dictionary<string, string>>();
    static string s_language;
    static bool s_loaded;

    // The first language column until one is chosen. A choice is kept even before a sheet with that language
    // is loaded; until then texts come from the first column.
    public static string language
    {
        get { return s_language ?? (s_languages.Count > 0 ? s_languages[0] : null); }
        set
        {
            if (!string.IsNullOrEmpty(value))
                s_language = value;
        }
    }

    static string Column
    {
        get { return s_language != null && s_languages.Contains(s_language) ? s_language : (s_languages.Count > 0 ? s_languages[0] : null); }
    }

    public static bool LoadCSV(byte[] bytes)
    {
        List<List<string>> rows = ParseCsv(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
        if (rows.Count == 0 || rows[0].Count < 2 || rows[0][0] != "KEY")
            return false;
        s_loaded = true;
        s_languages.Clear();
        s_texts.Clear();
        List<string> header = rows[0];
        for (int c = 1; c < header.Count; c++)
            if (!s_languages.Contains(header[c]))
                s_languages.Add(header[c]);
        for (int r = 1; r < rows.Count; r++)
        {
            List<string> row = rows[r];
            if (row.Count == 0 || string.IsNullOrEmpty(row[0]))
                continue;
            Dictionary<string, string> texts;
            if (!s_texts.TryGetValue(row[0], out texts))
                s_texts[row[0]] = texts = new Dictionary<string, string>();
            for (int c = 1; c < header.Count && c < row.Count; c++)
                texts[header[c]] = row[c];
        }
        return true;
    }

    // The key itself when the sheet has no text for it.
    public static string Get(string key)
    {
        LoadOwnFile();
        Dictionary<string, string> texts;
        string text;
        if (key != null && Column != null && s_texts.TryGetValue(key, out texts) && texts.TryGetValue(Column, out text))
            return text;
        return key;
    }

    public static bool Exists(string key)
    {
        LoadOwnFile();
        return key != null && s_texts.ContainsKey(key);
    }

    static void LoadOwnFile()
    {
        if (s_loaded)
            return;
        s_loaded = true;
        string path = Path.Combine(Environment.GetEnvironmentVariable("UNITY_RESOURCES_DIR") ?? string.Empty, "Localization.csv");
        if (File.Exists(path))
            LoadCSV(File.ReadAllBytes(path));
    }

    // Fields split at commas and line ends; a quoted field may hold both, and "" stands for a quote.
    static List<List<string>> ParseCsv(string csv)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < csv.Length; i++)
        {
            char ch = csv[i];
            if (quoted)
            {
                if (ch != '"')
                    field.Append(ch);
                else if (i + 1 < csv.Length && csv[i + 1] == '"')
                    field.Append(csv[++i]);
                else
                    quoted = false;
            }
            else if (ch == '"')
                quoted = true;
            else if (ch == ',')
            {
                row.Add(field.ToString());
                field.Clear();
            }
            else if (ch == '\n' || ch == '\r')
            {
                if (ch == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n')
                    i++;
                row.Add(field.ToString());
                field.Clear();
                rows.Add(row);
                row = new List<string>();
            }
            else
                field.Append(ch);
        }
        if (field.Length > 0 || row.Count > 0)
        {
            row.Add(field.ToString());
            rows.Add(row);
        }
        return rows;
    }

    internal static void Reset()
    {
        s_languages.Clear();
        s_texts.Clear();
        s_language = null;
        s_loaded = false;
    }
}
