using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Moves a DataTable to and from its transfer forms: bytes (XML with the schema) for a data snapshot, and a string in
    /// the command's data format for the data requests between the client and the server; and gives its rows to LINQ.
    /// </summary>
    public static class DataTableExtensions
    {
        #region Methods
        public static System.Collections.Generic.IEnumerable<DataRow> AsEnumerable(this DataTable table)
        {
            return table.Rows.Cast<DataRow>();
        }

        public static byte[] WriteToArray(DataTable table)
        {
            using (var stream = new MemoryStream())
            {
                table.WriteXml(stream, XmlWriteMode.WriteSchema);
                return stream.ToArray();
            }
        }

        public static void Read(this DataTable table, byte[] content)
        {
            using (var stream = new MemoryStream(content))
            {
                table.ReadXml(stream);
            }
        }

        public static string WriteToString(this DataTable table, StiDataFormatType format)
        {
            switch (format)
            {
                case StiDataFormatType.Xml:
                    using (var writer = new StringWriter())
                    {
                        table.WriteXml(writer, XmlWriteMode.WriteSchema);
                        return writer.ToString();
                    }

                case StiDataFormatType.Csv:
                    var sb = new StringBuilder();
                    sb.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => ToCsv(c.ColumnName))));
                    foreach (DataRow row in table.Rows)
                    {
                        sb.AppendLine(string.Join(",", row.ItemArray.Select(v => ToCsv(v == DBNull.Value ? "" : Convert.ToString(v)))));
                    }
                    return sb.ToString();

                default:
                    return JsonConvert.SerializeObject(table);
            }
        }

        public static DataTable ReadFrom(StiDataFormatType format, string data)
        {
            if (string.IsNullOrEmpty(data)) return null;

            switch (format)
            {
                case StiDataFormatType.Xml:
                    var table = new DataTable();
                    using (var reader = new StringReader(data))
                    {
                        table.ReadXml(reader);
                    }
                    return table;

                case StiDataFormatType.Csv:
                    return ReadCsv(data);

                default:
                    return JsonConvert.DeserializeObject<DataTable>(data);
            }
        }

        private static string ToCsv(string value)
        {
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        private static DataTable ReadCsv(string data)
        {
            var table = new DataTable();
            var lines = data.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 0) return table;

            foreach (var name in SplitCsv(lines[0]))
            {
                table.Columns.Add(name);
            }

            foreach (var line in lines.Skip(1))
            {
                table.Rows.Add(SplitCsv(line).Cast<object>().Take(table.Columns.Count).ToArray());
            }

            return table;
        }

        private static string[] SplitCsv(string line)
        {
            var values = new System.Collections.Generic.List<string>();
            var value = new StringBuilder();
            var quoted = false;
            for (var index = 0; index < line.Length; index++)
            {
                var c = line[index];
                if (quoted)
                {
                    if (c == '"' && index + 1 < line.Length && line[index + 1] == '"') { value.Append('"'); index++; }
                    else if (c == '"') quoted = false;
                    else value.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { values.Add(value.ToString()); value.Clear(); }
                else value.Append(c);
            }
            values.Add(value.ToString());
            return values.ToArray();
        }
        #endregion
    }
}
