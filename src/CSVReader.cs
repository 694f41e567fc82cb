/*
 * Turns CSV text assets, decrypted with AES, into rows and typed objects. Read and ReadMulti
 * decrypt the text and split it into lines. They take the first non-empty line as column names and
 * the next non-empty line as column types, then turn each data line into a dictionary from column
 * name to an int, double, float or string value. Read returns every row in one list, while
 * ReadMulti groups rows into tables by first cell, keyed by second cell. LoadTable and
 * LoadMultiTable load by Resources path and pass each row to GetObject, which fills matching
 * public properties on a new instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Reflection;
using System;
using System.Globalization;
using LitJson;
using RalraRix;

public class CSVReader
{
    /// <summary>
    /// Splits on a comma only when an even number of double quotes follows it, so commas inside
    /// quoted cells stay in the cell, and the quote characters are kept. For a,"b,c",d the cells
    /// are a, "b,c" and d.
    /// </summary>
    static string SPLIT_RE = @",(?=(?:[^\""]*\""[^\""]*\"")*(?![^\""]*\""))";
    /// <summary>
    /// Alternatives are tried in order, so a CRLF or LFCR pair counts as one break instead of
    /// producing an extra empty line.
    /// </summary>
    static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";

    /// <summary>
    /// Appends one List&lt;T&gt; per table from ReadMulti to multiTable without clearing it first.
    /// filePath is a Resources path, and a missing asset or zero tables only logs an error.
    /// </summary>
    public static void LoadMultiTable<T>(string filePath, List<List<T>> multiTable)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            Debug.LogError("Cannot found .csv file : " + filePath);
            return;
        }

        var wholeTable = ReadMulti(filePath);

        if (wholeTable == null || wholeTable.Count == 0)
        {
            Debug.LogError(".csv file is empty!");
            return;
        }

        foreach (var table in wholeTable)
        {
            var desTable = new List<T>();
            // Rows are converted in the order the dictionary enumerates them, not sorted by their
            // key.
            foreach (var dict in table.Values)
            {
                desTable.Add(GetObject<T>(dict));
            }

            multiTable.Add(desTable);
        }
    }

    public static List<Dictionary<string, Dictionary<string, object>>> ReadMulti(string filePath)
    {
        TextAsset data = Resources.Load(filePath) as TextAsset;

        // A missing asset gives null, which the callers log.
        return data == null ? null : ReadMulti(data);
    }

    /// <summary>
    /// Consecutive rows that share a first cell form one table, keyed by their second cell, and a
    /// blank line or the end of the text closes the current table. For rows A,1 / A,2 / blank / B,1
    /// the result is two tables, {1,2} and {1}.
    /// </summary>
    public static List<Dictionary<string, Dictionary<string, object>>> ReadMulti(TextAsset textAsset)
    {
        // The whole asset text is decrypted before any splitting, so it must be text that
        // AES.AESDecrypt256 accepts.
        string srcBuffer = AES.AESDecrypt256(textAsset.text, "REPLACE_WITH_32_CHAR_AES_KEY____");
        string[] lines = System.Text.RegularExpressions.Regex.Split(srcBuffer, LINE_SPLIT_RE);

        var list = new List<Dictionary<string, Dictionary<string, object>>>();

        // Text with no line break gives one line, which cannot hold both the header row and the
        // type row, so an empty list is returned.
        if (lines.Length <= 1)
        {
            return list;
        }

        int lineUnitIndex = 0;
        var unitAttribute = Regex.Split(lines[lineUnitIndex], SPLIT_RE);

        // Skips leading empty lines before the header, then empty lines before the type line.
        while (string.IsNullOrEmpty(unitAttribute[0]))
        {
            unitAttribute = Regex.Split(lines[++lineUnitIndex], SPLIT_RE);
        }

        int typeLine = lineUnitIndex + 1;
        var type = Regex.Split(lines[typeLine], SPLIT_RE);

        while (string.IsNullOrEmpty(type[0]))
        {
            type = Regex.Split(lines[++typeLine], SPLIT_RE);
        }

        var table = new Dictionary<string, Dictionary<string, object>>();

        for (var i = typeLine + 1; i < lines.Length; i++)
        {
            var values = Regex.Split(lines[i], SPLIT_RE);
            // A row with an empty first cell, such as a blank separator line, is skipped, but it
            // still ends a table through the look-ahead done on the row before it.
            if (values == null || values.Length == 0 || string.IsNullOrEmpty(values[0]))
            {
                continue;
            }

            // The previous line is split again to compare first cells. The first data row has no
            // previous line, so it always starts a new table.
            string[] preValues = null;
            if (i > typeLine + 1)
            {
                preValues = Regex.Split(lines[i - 1], SPLIT_RE);
            }

            var entry = new Dictionary<string, object>();
            // Cells past the header count are dropped, and a short row just gets fewer keys. The
            // type row needs a cell for every column index reached here.
            for (var j = 0; j < unitAttribute.Length && j < values.Length; j++)
            {
                string value = values[j];
                // A literal backslash-n pair in a cell becomes a real newline, so multi-line text
                // can sit on one CSV line.
                value = value.Replace(@"\n", "\n");

                object v = value;

                // A type name containing "int" is parsed as an int; if parsing fails, the raw
                // string is kept. Decimals are read with a point whatever the device's locale.
                if (type[j].Contains("int"))
                {
                    int parsedInt;
                    if (int.TryParse(value, out parsedInt))
                    {
                        v = parsedInt;
                    }
                }
                else if (type[j].Contains("double"))
                {
                    double parsedDouble;
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedDouble))
                    {
                        v = parsedDouble;
                    }
                }
                else if (type[j].Contains("float"))
                {
                    float parsedFloat;
                    if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedFloat))
                    {
                        v = parsedFloat;
                    }
                }

                entry.Add(unitAttribute[j], v);
            }

            // A row with the same first cell as the previous line continues the current table.
            // Each row needs at least two cells, and Dictionary.Add throws if a second cell
            // repeats within one table.
            if ((preValues != null) && (values[0] == preValues[0]))
            {
                table.Add(values[1], entry);
            }
            else
            {
                // The table is copied before Clear so the list keeps its own rows. A table already
                // closed by a blank line is empty here and is not added again.
                var addData = new Dictionary<string, Dictionary<string, object>>(table);

                if (table.Count > 0)
                {
                    list.Add(addData);
                }

                table.Clear();
                table.Add(values[1], entry);
            }

            // Looks one line ahead: when the next line is missing or starts blank, the current
            // table is copied into the list here and then cleared.
            var nextValues = i + 1 < lines.Length ? Regex.Split(lines[i + 1], SPLIT_RE) : null;
            if (nextValues == null || string.IsNullOrEmpty(nextValues[0]))
            {
                //테이블 끝
                var addData = new Dictionary<string, Dictionary<string, object>>(table);
                list.Add(addData);
                table.Clear();
            }
        }

        return list;
    }

    /// <summary>
    /// Appends one T per row from Read to tableList without clearing it. A missing asset or a file
    /// with no data rows only logs an error.
    /// </summary>
    public static void LoadTable<T>(string filePath, List<T> tableList)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            Debug.LogError("Cannot found .csv file : " + filePath);
            return;
        }

        var data = Read(filePath);

        if (data == null || data.Count == 0)
        {
            Debug.LogError(".csv file is empty!");
            return;
        }

        foreach (var dict in data)
        {
            tableList.Add(GetObject<T>(dict));
        }
    }

    public static List<Dictionary<string, object>> Read(string filePath)
    {
        TextAsset data = Resources.Load(filePath) as TextAsset;

        return data == null ? null : Read(data);
    }

    /// <summary>
    /// Uses the same decryption, header, type and cell parsing as ReadMulti, but puts every row
    /// with a non-empty first cell into one flat list in file order, with no grouping.
    /// </summary>
    public static List<Dictionary<string, object>> Read(TextAsset textAsset)
    {
        // 1) 리소스에서 암호화된 문자열 얻기                
        string encText = textAsset.text;
        // 2) encText를 AES로 복호화하기
        string srcBuffer = AES.AESDecrypt256(encText, "REPLACE_WITH_32_CHAR_AES_KEY____");

        string[] lines = Regex.Split(srcBuffer, LINE_SPLIT_RE);

        var list = new List<Dictionary<string, object>>();

        if (lines.Length <= 1)
        {
            return list;
        }

        int lineUnitIndex = 0;
        var unitAttribute = Regex.Split(lines[lineUnitIndex], SPLIT_RE);

        while (string.IsNullOrEmpty(unitAttribute[0]))
        {
            unitAttribute = Regex.Split(lines[++lineUnitIndex], SPLIT_RE);
        }

        int typeLine = lineUnitIndex + 1;
        var type = Regex.Split(lines[typeLine], SPLIT_RE);

        while (string.IsNullOrEmpty(type[0]))
        {
            type = Regex.Split(lines[++typeLine], SPLIT_RE);
        }

        for (var i = typeLine + 1; i < lines.Length; i++)
        {
            var values = Regex.Split(lines[i], SPLIT_RE);
            if (values.Length == 0 || values[0] == string.Empty)
            {
                continue;
            }

            var entry = new Dictionary<string, object>();
            for (var j = 0; j < unitAttribute.Length && j < values.Length; j++)
            {
                string value = values[j];
                value = value.Replace(@"\n", "\n");

                object v = value;

                if (type[j].Contains("int"))
                {
                    int parsedInt;
                    if (int.TryParse(value, out parsedInt))
                    {
                        v = parsedInt;
                    }
                }
                else if (type[j].Contains("double"))
                {
                    double parsedDouble;
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedDouble))
                    {
                        v = parsedDouble;
                    }
                }
                else if (type[j].Contains("float"))
                {
                    float parsedFloat;
                    if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedFloat))
                    {
                        v = parsedFloat;
                    }
                }

                entry.Add(unitAttribute[j], v);
            }

            list.Add(entry);
        }


        return list;
    }

    /// <summary>
    /// Only public properties matching a column name are set; fields are not touched, unknown
    /// columns are ignored, and a blank cell leaves a value-typed property at its default.
    /// </summary>
    public static T GetObject<T>(Dictionary<string, object> dict)
    {
        return (T)GetObject(dict, typeof(T));
    }

    /// <summary>
    /// type needs a public parameterless constructor. Columns map to public properties by exact,
    /// case-sensitive name, and SetValue gets the parsed value with no conversion, so a column
    /// typed int must feed an int property or the call throws. Nested dictionaries are built
    /// recursively as the property's type.
    /// </summary>
    public static object GetObject(Dictionary<string, object> dict, Type type)
    {
        object obj = Activator.CreateInstance(type);
        foreach (var kv in dict)
        {
            var prop = type.GetProperty(kv.Key);
            if (prop == null || (prop.PropertyType.IsValueType && string.Empty.Equals(kv.Value)))
            {
                continue;
            }

            object value = kv.Value;
            if (value is Dictionary<string, object>)
            {
                value = GetObject((Dictionary<string, object>)value, prop.PropertyType);
            }

            prop.SetValue(obj, value, null);
        }

        return obj;
    }
}
