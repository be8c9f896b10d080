#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;

using ExcelDataReader;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a database which reads an Excel workbook (.xls or .xlsx): each sheet gives a table named after it.
    /// </summary>
    public class StiExcelDatabase : StiFileDatabase
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBool(nameof(FirstRowIsHeader), FirstRowIsHeader, true);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(FirstRowIsHeader));
            if (property != null)
                this.FirstRowIsHeader = property.DeserializeBool();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether the first row of a sheet gives the names of the columns.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(true)]
        public bool FirstRowIsHeader { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Opens the designer's dialog of the connection.
        /// </summary>
        public override System.Windows.Forms.DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().ExcelDatabaseEdit(this, dictionary, newDatabase);
        }

        protected override DataSet CreateDataSet(byte[] content)
        {
            var dataSet = new DataSet(Name);

            using (var stream = new MemoryStream(content))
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
                    dataSet.Tables.Add(CreateTable(reader.Name, rows));
                }
                while (reader.NextResult());
            }
            return dataSet;
        }

        /// <summary>
        /// Makes the table of a sheet. A column takes the type of its values when they all have one type, otherwise string.
        /// </summary>
        private DataTable CreateTable(string tableName, List<object[]> rows)
        {
            var table = new DataTable(tableName);

            rows = rows.Where(r => r.Any(v => v != null && !(v is DBNull))).ToList();
            var header = FirstRowIsHeader && rows.Count > 0 ? rows[0] : null;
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

        #region Constructors
        public StiExcelDatabase()
        {
        }

        public StiExcelDatabase(string name, string pathData) : base(name, pathData)
        {
        }
        #endregion
    }
}
