using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// One downloaded sheet export. GetInstance parses the CSV export (header row = field names of the
/// row class), GetInstanceFromJson the JSON export (an array of row objects).
/// </summary>
public class WWWData
{
    string m_Text;

    public WWWData(string a_Text)
    {
        m_Text = a_Text;
    }

    public byte[] Bytes
    {
        get { return Encoding.UTF8.GetBytes(m_Text); }
    }

    /// <summary>
    /// Reads the export of the sheet through WWW from GameDefine.TableFolder and hands it to the
    /// callback. The Localization sheet goes to NGUI's CSV reader, so it is always read as CSV.
    /// </summary>
    public static void RequestReadFromGoogleDrive(DataGID.GoogleID a_eID, Action<WWWData> a_Callback)
    {
        string ext = (GameDefine.IsTableEncodedAsJson && a_eID != DataGID.GoogleID.Localization) ? ".json" : ".csv";
        string path = Path.Combine(GameDefine.TableFolder, a_eID.ToString() + ext);

        WWW www = new WWW("file://" + path);
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(string.Format("{0} : {1}", path, www.error));
            return;
        }
        a_Callback(new WWWData(www.text));
    }

    public T GetInstanceFromJson<T>()
    {
        return JsonMapper.ToObject<T>(m_Text);
    }

    /// <summary>
    /// T is the row array type. Each data row becomes one element; a column whose header names no
    /// field is skipped and an empty cell keeps the field's default.
    /// </summary>
    public T GetInstance<T>()
    {
        Type rowType = typeof(T).GetElementType();
        List<List<string>> lines = ParseCSV(m_Text);

        List<object> rows = new List<object>();
        if (lines.Count > 0)
        {
            FieldInfo[] fields = new FieldInfo[lines[0].Count];
            for (int i = 0; i < fields.Length; ++i)
                fields[i] = rowType.GetField(lines[0][i].Trim(), BindingFlags.Public | BindingFlags.Instance);

            for (int r = 1; r < lines.Count; ++r)
            {
                object row = Activator.CreateInstance(rowType);
                for (int i = 0; i < fields.Length && i < lines[r].Count; ++i)
                {
                    if (fields[i] != null && lines[r][i].Length > 0)
                        fields[i].SetValue(row, ConvertCell(lines[r][i], fields[i].FieldType));
                }
                rows.Add(row);
            }
        }

        Array result = Array.CreateInstance(rowType, rows.Count);
        for (int i = 0; i < rows.Count; ++i)
            result.SetValue(rows[i], i);
        return (T)(object)result;
    }

    static object ConvertCell(string a_Cell, Type a_Type)
    {
        if (a_Type == typeof(string))
            return a_Cell;
        if (a_Type.IsEnum)
            return Enum.Parse(a_Type, a_Cell.Trim());
        if (a_Type == typeof(bool))
        {
            string value = a_Cell.Trim();
            return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
        return Convert.ChangeType(a_Cell.Trim(), a_Type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// RFC 4180 CSV: quoted cells may hold commas, line breaks and doubled quotes. Blank lines are
    /// dropped.
    /// </summary>
    static List<List<string>> ParseCSV(string a_Text)
    {
        List<List<string>> lines = new List<List<string>>();
        List<string> line = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        int start = (a_Text.Length > 0 && a_Text[0] == '\uFEFF') ? 1 : 0;

        for (int i = start; i < a_Text.Length; ++i)
        {
            char c = a_Text[i];
            if (quoted)
            {
                if (c != '"')
                    cell.Append(c);
                else if (i + 1 < a_Text.Length && a_Text[i + 1] == '"')
                    cell.Append(a_Text[++i]);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',')
            {
                line.Add(cell.ToString());
                cell.Length = 0;
            }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < a_Text.Length && a_Text[i + 1] == '\n')
                    ++i;
                EndLine(lines, ref line, cell);
            }
            else
                cell.Append(c);
        }
        EndLine(lines, ref line, cell);
        return lines;
    }

    static void EndLine(List<List<string>> a_Lines, ref List<string> a_Line, StringBuilder a_Cell)
    {
        a_Line.Add(a_Cell.ToString());
        a_Cell.Length = 0;
        if (a_Line.Count > 1 || a_Line[0].Length > 0)
            a_Lines.Add(a_Line);
        a_Line = new List<string>();
    }
}
