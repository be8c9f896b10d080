using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The code pages that the connection forms of CSV (and dBase) files offer (the codes and their names, item i
    /// of one standing for item i of the other; code 0 is the default, UTF-8, as the CSV database reads it), and the
    /// reading of a CSV text into a table, as the CSV database, the user source and the forms that import a file read it.
    /// </summary>
    public static class StiCsvHelper
    {
        #region Properties
        public static int[] CodePageCodes { get; } =
        {
            0, 65001, 1200, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,
            437, 850, 866, 28591, 20866, 932, 936, 949, 950
        };

        public static string[] CodePageNames { get; } =
        {
            "Default", "Unicode (UTF-8)", "Unicode (UTF-16)", "Central European (Windows)", "Cyrillic (Windows)",
            "Western European (Windows)", "Greek (Windows)", "Turkish (Windows)", "Hebrew (Windows)", "Arabic (Windows)",
            "Baltic (Windows)", "Vietnamese (Windows)", "OEM United States", "Western European (DOS)", "Cyrillic (DOS)",
            "Western European (ISO)", "Cyrillic (KOI8-R)", "Japanese (Shift-JIS)", "Chinese Simplified (GB2312)",
            "Korean", "Chinese Traditional (Big5)"
        };
        #endregion

        #region Methods
        public static DataTable GetTable(string path)
        {
            return GetTable(path, File.ReadAllBytes(path));
        }

        public static DataTable GetTable(byte[] content)
        {
            return GetTable(null, content);
        }

        /// <summary>
        /// Reads the CSV content in the code page (0: UTF-8) with the first character of the separator (none: a comma).
        /// </summary>
        public static DataTable GetTable(byte[] content, int codePage, string separator)
        {
            if (content == null) return null;

            var encoding = codePage == 0 ? Encoding.UTF8 : Encoding.GetEncoding(codePage);
            var delimiter = string.IsNullOrEmpty(separator) ? ',' : separator[0];
            return ReadTable("Table", encoding.GetString(content), delimiter);
        }

        private static DataTable GetTable(string path, byte[] content)
        {
            if (content == null) return null;

            var name = path != null ? Path.GetFileNameWithoutExtension(path) : "Table";
            return ReadTable(name, Encoding.UTF8.GetString(content), ',');
        }

        /// <summary>
        /// Reads the table of a CSV text: the first record names the columns (of strings), the others are the rows.
        /// </summary>
        public static DataTable ReadTable(string tableName, string text, char delimiter)
        {
            var table = new DataTable(tableName);
            var records = ParseRecords(text, delimiter);
            if (records.Count == 0) return table;

            foreach (var header in records[0])
            {
                var columnName = string.IsNullOrWhiteSpace(header) ? $"Column{table.Columns.Count + 1}" : header.Trim();
                while (table.Columns.Contains(columnName))
                    columnName += "_";

                table.Columns.Add(columnName, typeof(string));
            }

            table.BeginLoadData();
            foreach (var record in records.Skip(1))
            {
                if (record.Count == 1 && record[0].Length == 0) continue;

                var values = new object[table.Columns.Count];
                for (var index = 0; index < values.Length; index++)
                    values[index] = index < record.Count ? record[index] : null;

                table.Rows.Add(values);
            }
            table.EndLoadData();

            return table;
        }

        /// <summary>
        /// Splits CSV text into records and values. Values in double quotes may hold the separator, line breaks and doubled quotes.
        /// </summary>
        private static List<List<string>> ParseRecords(string text, char delimiter)
        {
            var records = new List<List<string>>();
            var record = new List<string>();
            var value = new StringBuilder();
            var inQuotes = false;

            for (var index = 0; index < text.Length; index++)
            {
                var ch = text[index];

                if (inQuotes)
                {
                    if (ch == '"' && index + 1 < text.Length && text[index + 1] == '"')
                    {
                        value.Append('"');
                        index++;
                    }
                    else if (ch == '"')
                        inQuotes = false;
                    else
                        value.Append(ch);
                }
                else if (ch == '"')
                    inQuotes = true;
                else if (ch == delimiter)
                {
                    record.Add(value.ToString());
                    value.Clear();
                }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && index + 1 < text.Length && text[index + 1] == '\n') index++;

                    record.Add(value.ToString());
                    value.Clear();
                    records.Add(record);
                    record = new List<string>();
                }
                else if (ch != '\uFEFF')
                    value.Append(ch);
            }

            if (value.Length > 0 || record.Count > 0)
            {
                record.Add(value.ToString());
                records.Add(record);
            }
            return records;
        }
        #endregion
    }
}
