using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Stimulsoft.Report.Data
{
    #region XAnalysis
    /// <summary>
    /// Groups the rows of a table by dimensions and calculates measures for each group: the result has a
    /// column for each dimension and each measure and a row for each group, ordered by the dimensions.
    /// </summary>
    public static class XAnalysis
    {
        /// <summary>
        /// The rows which pass all filters are grouped. The join type is the one which the table was built
        /// with; the table is used as it is.
        /// </summary>
        public static DataTable RunAnalysis(DataTable table, List<XDimensionField> dimensions, List<XMeasureField> measures, List<XFilter> filters, XDataJoinType joinType)
        {
            dimensions = dimensions ?? new List<XDimensionField>();
            measures = measures ?? new List<XMeasureField>();

            var result = new DataTable();
            foreach (var dimension in dimensions)
                AddColumn(result, dimension.Name, dimension.Type ?? typeof(object));

            foreach (var measure in measures)
                AddColumn(result, measure.Name, measure.Type);

            if (table == null || (dimensions.Count == 0 && measures.Count == 0))
                return result;

            var activeFilters = filters?.Where(f => f != null && f.SuccessFilter()).ToList() ?? new List<XFilter>();
            var rows = table.Rows.Cast<DataRow>()
                .Where(r => r.RowState != DataRowState.Deleted && activeFilters.All(f => f.Check(GetFilterValue(r, f))))
                .ToList();

            var groups = rows
                .GroupBy(r => dimensions.Select(d => d.GetValue(GetValue(r, d.DataColumn))).ToArray(), new XArrayEqualityComparer())
                .OrderBy(g => g.Key, new XArrayComparer { Dimensions = dimensions });

            result.BeginLoadData();
            foreach (var group in groups)
            {
                var values = new List<object>(group.Key.Select(v => v ?? DBNull.Value));

                foreach (var measure in measures)
                {
                    var items = group.Select(r => GetValue(r, measure.DataColumn)).ToArray();
                    values.Add(measure.Calculate(items) ?? DBNull.Value);
                }

                result.Rows.Add(values.ToArray());
            }
            result.EndLoadData();

            return result;
        }

        private static void AddColumn(DataTable table, string name, Type type)
        {
            var columnName = name ?? string.Empty;
            while (table.Columns.Contains(columnName))
                columnName += "_";

            table.Columns.Add(columnName, Nullable.GetUnderlyingType(type) ?? type);
        }

        private static object GetValue(DataRow row, string columnName)
        {
            if (string.IsNullOrEmpty(columnName) || !row.Table.Columns.Contains(columnName))
                return null;

            var value = row[columnName];
            return value is DBNull ? null : value;
        }

        /// <summary>
        /// Returns the value which the filter checks: a double for number filters, a string for string filters,
        /// the value itself for the object filter.
        /// </summary>
        private static object GetFilterValue(DataRow row, XFilter filter)
        {
            var value = GetValue(row, filter.Column);
            if (value == null) return null;

            switch (filter.Ident)
            {
                case XFilterIdent.Object:
                    return value;

                case XFilterIdent.NumberBetween:
                case XFilterIdent.NumberNotBetween:
                case XFilterIdent.NumberEqualTo:
                case XFilterIdent.NumberNotEqualTo:
                case XFilterIdent.NumberGreaterThan:
                case XFilterIdent.NumberGreaterThanOrEqualTo:
                case XFilterIdent.NumberLessThan:
                case XFilterIdent.NumberLessThanOrEqualTo:
                    try
                    {
                        return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        return null;
                    }

                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
    #endregion
}
