using System.Data;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace Stimulsoft.Base.Excel
{
    /// <summary>
    /// Reads the sheets of an Excel file into tables whose columns all hold text (no types are guessed): the xlsx form
    /// or the older xls form, the first row naming the columns where asked.
    /// </summary>
    public static class StiExcelHelper
    {
        public static DataSet GetDataSetFromXlsxWithoutTypes(Stream stream, bool firstRowIsHeader)
        {
            using (var reader = ExcelReaderFactory.CreateOpenXmlReader(stream))
                return Read(reader, firstRowIsHeader);
        }

        public static DataSet GetDataSetFromXlsWithoutTypes(Stream stream, bool firstRowIsHeader)
        {
            using (var reader = ExcelReaderFactory.CreateBinaryReader(stream))
                return Read(reader, firstRowIsHeader);
        }

        private static DataSet Read(IExcelDataReader reader, bool firstRowIsHeader)
        {
            var dataSet = new DataSet();
            do
            {
                var table = new DataTable(reader.Name);
                var first = true;
                while (reader.Read())
                {
                    var values = Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetValue(i)?.ToString()).ToArray();
                    while (table.Columns.Count < values.Length)
                    {
                        var header = first && firstRowIsHeader ? values[table.Columns.Count] : null;
                        var name = string.IsNullOrWhiteSpace(header) ? $"Column{table.Columns.Count + 1}" : header.Trim();
                        while (table.Columns.Contains(name)) name += "_";
                        table.Columns.Add(name, typeof(string));
                    }

                    if (!(first && firstRowIsHeader))
                        table.Rows.Add(values.Cast<object>().ToArray());
                    first = false;
                }
                dataSet.Tables.Add(table);
            }
            while (reader.NextResult());
            return dataSet;
        }
    }
}
