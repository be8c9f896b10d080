#region Using

using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a database which reads CSV files: PathData is a file (one table) or a folder (a table for each .csv file).
    /// The first line of a file gives the names of the columns; all values are strings.
    /// </summary>
    public class StiCsvDatabase : StiFileDatabase
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyInt(nameof(CodePage), CodePage);
            jObject.AddPropertyStringNullOrEmpty(nameof(Separator), Separator);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(CodePage):
                        this.CodePage = property.DeserializeInt();
                        break;

                    case nameof(Separator):
                        this.Separator = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the code page of the files; 0 reads them as UTF-8.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(0)]
        public int CodePage { get; set; }

        private string separator = string.Empty;
        /// <summary>
        /// Gets or sets the separator of the values; empty takes a comma.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Separator
        {
            get
            {
                return separator;
            }
            set
            {
                separator = value ?? string.Empty;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Opens the designer's dialog of the connection.
        /// </summary>
        public override System.Windows.Forms.DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().CsvDatabaseEdit(this, dictionary, newDatabase);
        }

        public override DataSet GetDataSet()
        {
            if (EmbeddedData != null || !Directory.Exists(PathData))
                return base.GetDataSet();

            var dataSet = new DataSet(Name);
            foreach (var file in Directory.GetFiles(PathData, "*.csv").OrderBy(f => f))
                dataSet.Tables.Add(ReadTable(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)));

            return dataSet;
        }

        protected override DataSet CreateDataSet(byte[] content)
        {
            var dataSet = new DataSet(Name);
            dataSet.Tables.Add(ReadTable(Path.GetFileNameWithoutExtension(PathData), content));
            return dataSet;
        }

        private DataTable ReadTable(string tableName, byte[] content)
        {
            var encoding = CodePage == 0 ? Encoding.UTF8 : Encoding.GetEncoding(CodePage);
            var text = encoding.GetString(content);
            var delimiter = string.IsNullOrEmpty(Separator) ? ',' : Separator[0];

            return ReadTable(tableName, text, delimiter);
        }

        /// <summary>
        /// Reads the table of a CSV text: the first record names the columns (of strings), the others are the rows.
        /// </summary>
        internal static DataTable ReadTable(string tableName, string text, char delimiter)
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

        #region Constructors
        public StiCsvDatabase()
        {
        }

        public StiCsvDatabase(string name, string pathData) : base(name, pathData)
        {
        }

        public StiCsvDatabase(string name, string alias, string pathData, string key) : base(name, alias, pathData, key)
        {
        }
        #endregion
    }
}
