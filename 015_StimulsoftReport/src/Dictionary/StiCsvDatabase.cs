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

            return StiCsvHelper.ReadTable(tableName, text, delimiter);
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
