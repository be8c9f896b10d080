using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// A table of strings kept packed in one string (the manually entered data of the dashboards' elements, the headers of
    /// a GraphQL source): JSON {"Columns":[names], "Rows":[[cells]]}, GZip-packed and written as Base64. The rows read from a
    /// packed string are kept by that string, so an element whose data is unchanged finds them again.
    /// </summary>
    public static class StiStringsTableHelper
    {
        #region Fields
        private static readonly ConcurrentDictionary<string, List<string[]>> rowsCache = new ConcurrentDictionary<string, List<string[]>>();
        private static readonly ConcurrentDictionary<string, KeyValuePair<string[], List<string[]>>> columnsAndRowsCache = new ConcurrentDictionary<string, KeyValuePair<string[], List<string[]>>>();
        #endregion

        #region Methods
        public static string SaveDataTableToPackedString(DataTable table)
        {
            var columns = new JArray(table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            var rows = new JArray(table.Rows.Cast<DataRow>().Select(r => new JArray(r.ItemArray.Select(v => v == null || v == System.DBNull.Value ? null : v.ToString()))));

            return StiGZipHelper.Pack(new JObject { ["Columns"] = columns, ["Rows"] = rows }.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>
        /// The columns and rows of a packed string; no rows (and no columns) where the string is empty.
        /// </summary>
        public static List<string[]> LoadColumnsAndStringRowsFromPackedString(string packedString, out string[] columns)
        {
            columns = new string[0];
            if (string.IsNullOrWhiteSpace(packedString))
                return null;

            var json = JObject.Parse(StiGZipHelper.Unpack(packedString));
            columns = (json["Columns"] as JArray)?.Select(c => (string)c).ToArray() ?? new string[0];
            var rows = (json["Rows"] as JArray)?.Select(r => ((JArray)r).Select(c => (string)c).ToArray()).ToList() ?? new List<string[]>();

            columnsAndRowsCache[packedString] = new KeyValuePair<string[], List<string[]>>(columns, rows);
            return rows;
        }

        /// <summary>
        /// The rows of a packed string with their cells in the order of the given columns (null where the string has no
        /// such column).
        /// </summary>
        public static List<string[]> LoadStringRowsFromPackedString(string packedString, string[] columns)
        {
            var rows = LoadColumnsAndStringRowsFromPackedString(packedString, out var packedColumns);
            if (rows == null)
                return null;

            var indexes = columns.Select(c => System.Array.IndexOf(packedColumns, c)).ToArray();
            var result = rows.Select(r => indexes.Select(i => i >= 0 && i < r.Length ? r[i] : null).ToArray()).ToList();

            rowsCache[packedString] = result;
            return result;
        }

        /// <summary>
        /// The rows read before from the element's manually entered data, null where they were not read yet.
        /// </summary>
        public static List<string[]> LoadStringRowsFromCache(IStiElement element)
        {
            var content = (element as IStiManuallyEnteredData)?.ManuallyEnteredData;

            return content != null && rowsCache.TryGetValue(content, out var rows) ? rows : null;
        }

        public static List<string[]> LoadColumnsAndStringRowsFromCache(IStiElement element, out string[] columns)
        {
            var content = (element as IStiManuallyEnteredData)?.ManuallyEnteredData;

            if (content != null && columnsAndRowsCache.TryGetValue(content, out var pair))
            {
                columns = pair.Key;
                return pair.Value;
            }

            columns = new string[0];
            return null;
        }
        #endregion
    }
}
