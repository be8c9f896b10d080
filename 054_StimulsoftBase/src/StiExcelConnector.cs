using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Reads an Excel file (xls, xlsx) into one table a sheet; the first row names the columns where the options say
    /// so, and a column takes the type of its values when they all have one type, else string.
    /// </summary>
    public class StiExcelConnector : StiFileDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.ExcelDataSource;

        public override string Name => "Excel";

        public override StiFileType FileType => StiFileType.Excel;
        #endregion

        #region Methods
        public override DataSet GetDataSet(StiFileDataOptions options)
        {
            var excel = (StiExcelOptions)options;
            var dataSet = new DataSet();

            using (var stream = new MemoryStream(excel.Content ?? new byte[0]))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        for (var index = 0; index < values.Length; index++)
                            values[index] = reader.GetValue(index);
                        rows.Add(values);
                    }
                    dataSet.Tables.Add(CreateTable(reader.Name, rows, excel.FirstRowIsHeader));
                }
                while (reader.NextResult());
            }
            return dataSet;
        }

        private static DataTable CreateTable(string tableName, List<object[]> rows, bool firstRowIsHeader)
        {
            var table = new DataTable(tableName);

            rows = rows.Where(r => r.Any(v => v != null && !(v is DBNull))).ToList();
            var header = firstRowIsHeader && rows.Count > 0 ? rows[0] : null;
            var dataRows = header != null ? rows.Skip(1).ToList() : rows;
            var width = rows.Count == 0 ? 0 : rows.Max(r => r.Length);

            for (var index = 0; index < width; index++)
            {
                var headerText = header != null && index < header.Length ? header[index]?.ToString() : null;
                var columnName = string.IsNullOrWhiteSpace(headerText) ? $"Column{index + 1}" : headerText.Trim();
                while (table.Columns.Contains(columnName))
                    columnName += "_";

                var types = dataRows
                    .Select(r => index < r.Length ? r[index] : null)
                    .Where(v => v != null && !(v is DBNull))
                    .Select(v => v.GetType())
                    .Distinct().ToList();

                table.Columns.Add(columnName, types.Count == 1 ? types[0] : typeof(string));
            }

            table.BeginLoadData();
            foreach (var row in dataRows)
            {
                var values = new object[width];
                for (var index = 0; index < width; index++)
                {
                    var value = index < row.Length ? row[index] : null;
                    if (value == null || value is DBNull)
                        values[index] = DBNull.Value;
                    else
                        values[index] = table.Columns[index].DataType == typeof(string) ? value.ToString() : value;
                }
                table.Rows.Add(values);
            }
            table.EndLoadData();

            return table;
        }
        #endregion
    }
}
