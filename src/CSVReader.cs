using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

/// <summary>
/// Reads a spec table: the first row names the fields, each following non-empty row becomes one
/// T. A cell goes into the public field its header names; headers with no such field are skipped.
/// </summary>
public class CSVReader<T> where T : new()
{
    private string name;
    private byte[] bytes;

    public CSVReader(string name, byte[] bytes)
    {
        this.name = name;
        this.bytes = bytes;
    }

    /// <summary>
    /// Throws, naming the file, row and column, for a cell that does not parse into its field.
    /// Rows count from 1 at the header.
    /// </summary>
    public List<T> ReadCSV()
    {
        var list = new List<T>();

        string text = Encoding.UTF8.GetString(bytes);
        // A byte order mark at the start would otherwise stick to the first header name.
        if (text.Length > 0 && text[0] == '\uFEFF')
        {
            text = text.Substring(1);
        }

        string[] lines = text.Split('\n');
        FieldInfo[] fields = null;
        string[] headers = null;

        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
        {
            string line = lines[lineIndex].TrimEnd('\r');
            if (line.Trim().Length == 0)
            {
                continue;
            }

            string[] cells = line.Split(',');
            int rowNumber = lineIndex + 1;

            if (headers == null)
            {
                headers = cells;
                fields = new FieldInfo[cells.Length];
                for (int i = 0; i < cells.Length; i++)
                {
                    headers[i] = cells[i].Trim();
                    fields[i] = typeof(T).GetField(headers[i], BindingFlags.Public | BindingFlags.Instance);
                }
                continue;
            }

            var item = new T();
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i] == null)
                {
                    continue;
                }

                if (i >= cells.Length)
                {
                    throw new Exception(Where(rowNumber, i, headers[i]) + ": the cell is missing");
                }

                string cell = cells[i].Trim();
                object value;
                try
                {
                    value = Parse(cell, fields[i].FieldType);
                }
                catch (Exception e)
                {
                    throw new Exception(Where(rowNumber, i, headers[i]) + ": cannot read \"" + cell + "\" as " + fields[i].FieldType.Name, e);
                }
                fields[i].SetValue(item, value);
            }
            list.Add(item);
        }

        return list;
    }

    private string Where(int rowNumber, int columnIndex, string header)
    {
        return "CSV " + name + " row " + rowNumber + " column " + (columnIndex + 1) + " (" + header + ")";
    }

    private static object Parse(string cell, Type type)
    {
        if (type == typeof(string))
        {
            return cell;
        }
        if (type == typeof(int))
        {
            return int.Parse(cell, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
        if (type == typeof(float))
        {
            return float.Parse(cell, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
        if (type == typeof(bool))
        {
            return bool.Parse(cell);
        }
        if (type.IsEnum)
        {
            // Only member names are taken, so a number or a misspelt name fails here.
            if (!Enum.IsDefined(type, cell))
            {
                throw new FormatException("no member named \"" + cell + "\"");
            }
            return Enum.Parse(type, cell);
        }
        throw new NotSupportedException("fields of type " + type.Name + " are not read from CSV");
    }
}
