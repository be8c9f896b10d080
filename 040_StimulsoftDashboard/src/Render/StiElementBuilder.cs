using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Render
{
    /// <summary>
    /// Base of the builders that turn the data table of an element into its entries: one entry for
    /// each key of the series column (a single entry where the element has no series), with the values
    /// of that key's row.
    /// </summary>
    internal abstract class StiElementBuilder
    {
        #region Methods
        /// <summary>
        /// The most series keys that an element shows; no limit is set (-1).
        /// </summary>
        protected int GetSeriesKeysLimitCount(IStiElement element)
        {
            return -1;
        }

        /// <summary>
        /// The distinct values of the series column in the order of the rows; a single null key where the
        /// table has no series column. A limit above zero cuts the list.
        /// </summary>
        protected IEnumerable<object> GetSeriesKeys(StiDataTable table, int seriesIndex, int limit)
        {
            if (table == null || seriesIndex == -1)
                return new List<object> { null };

            var keys = table.Rows.Select(r => r[seriesIndex]).Distinct().ToList();
            return limit > 0 ? keys.Take(limit).ToList() : keys;
        }

        /// <summary>
        /// The text of a series key; null for the single entry of an element without series.
        /// </summary>
        protected string GetSeries(StiDataTable table, int seriesIndex, object seriesKey, StiReport report)
        {
            if (seriesIndex == -1 || seriesKey == null)
                return null;

            return seriesKey.ToString();
        }

        /// <summary>
        /// The value of the column for the series key: the first row of the key, or the sum of all its
        /// rows where sumRows is set; 0 where the table has no such column or row.
        /// </summary>
        protected decimal GetValue(StiDataTable table, int valueIndex, int seriesIndex, int seriesKeysCount, object seriesKey, bool sumRows)
        {
            var rows = GetRows(table, valueIndex, seriesIndex, seriesKeysCount, seriesKey);
            if (!rows.Any()) return 0;

            return sumRows
                ? rows.Sum(r => StiValueHelper.TryToDecimal(r[valueIndex]))
                : StiValueHelper.TryToDecimal(rows.First()[valueIndex]);
        }

        /// <summary>
        /// The value of the column for the series key, or null where the table has no such column or
        /// row, or the value is empty.
        /// </summary>
        protected decimal? GetNullableValue(StiDataTable table, int valueIndex, int seriesIndex, int seriesKeysCount, object seriesKey)
        {
            var rows = GetRows(table, valueIndex, seriesIndex, seriesKeysCount, seriesKey);
            if (!rows.Any()) return null;

            return StiValueHelper.TryToNullableDecimal(rows.First()[valueIndex]);
        }

        private static IEnumerable<object[]> GetRows(StiDataTable table, int valueIndex, int seriesIndex, int seriesKeysCount, object seriesKey)
        {
            if (table == null || valueIndex == -1 || seriesKeysCount == 0)
                return Enumerable.Empty<object[]>();

            if (seriesIndex == -1)
                return table.Rows;

            return table.Rows.Where(r => Equals(r[seriesIndex], seriesKey));
        }
        #endregion
    }
}
