#region Using

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Helpers;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of the databases which read their data from files (or from data embedded in
    /// the report). A connected file database registers its DataSet in the data store under its name; its
    /// data sources are StiDataTableSource with the name in source "DatabaseName.TableName".
    /// </summary>
    public abstract class StiFileDatabase : PriviVel
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(PathData), PathData);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(PathData));
            if (property != null)
                this.PathData = property.DeserializeString();
        }
        #endregion

        #region Properties
        private string pathData = string.Empty;
        /// <summary>
        /// Gets or sets the path of the file with the data.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string PathData
        {
            get
            {
                return pathData;
            }
            set
            {
                pathData = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the data embedded in the report; when set it is used instead of the file.
        /// </summary>
        [Browsable(false)]
        public DataSet EmbeddedData { get; set; }

        /// <summary>
        /// Gets or sets the schema read from the file, kept while the file stays the same; the designer drops it
        /// (null) when the connection changes, so the schema is read again.
        /// </summary>
        [Browsable(false)]
        public DataSet DataSchema { get; set; }

        [Browsable(false)]
        public override StiConnectionType ConnectionType => StiConnectionType.File;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the DataSet which the content of a file gives.
        /// </summary>
        protected abstract DataSet CreateDataSet(byte[] content);

        /// <summary>
        /// Returns the DataSet of the database: the embedded data, or the data read from the file (or from the
        /// resource of the report, the variable or the web address which PathData names as a hyperlink).
        /// </summary>
        public virtual DataSet GetDataSet()
        {
            if (EmbeddedData != null) return EmbeddedData;
            if (string.IsNullOrWhiteSpace(PathData)) return null;

            var headers = RequestHeaders;
            var content = File.Exists(PathData)
                ? File.ReadAllBytes(PathData)
                : headers != null && headers.Count > 0 && IsWebAddress(PathData)
                    ? Stimulsoft.Base.Drawing.StiBytesFromURL.Load(PathData.Trim(), null, headers)
                    : StiHyperlinkProcessor.GetBytes(Dictionary?.Report, PathData, false, false);
            if (content == null) return null;

            var dataSet = CreateDataSet(content);
            if (dataSet != null && string.IsNullOrEmpty(dataSet.DataSetName))
                dataSet.DataSetName = Name;

            return dataSet;
        }

        /// <summary>
        /// Gets the headers of the request when the data is read from a web address (none by default).
        /// </summary>
        protected virtual NameValueCollection RequestHeaders => null;

        private static bool IsWebAddress(string path)
        {
            path = path.Trim();
            return path.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase) ||
                   path.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Registers the DataSet of the database in the data store of the dictionary under the name of the database.
        /// </summary>
        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            var dataSet = GetDataSet();
            if (dataSet == null) return;

            dictionary.DataStore.Remove(Name);
            dictionary.DataStore.Add(new StiData(Name, loadData ? dataSet : dataSet.Clone()) { IsReportData = true });
        }

        /// <summary>
        /// Registers the data of the database in the dictionary and creates a data source with its columns for each
        /// of its tables.
        /// </summary>
        public void CreateDataSources(StiDictionary dictionary)
        {
            var dataSet = GetDataSet();
            if (dataSet == null) return;

            dictionary.DataStore.Remove(Name);
            dictionary.DataStore.Add(new StiData(Name, dataSet) { IsReportData = true });
            dictionary.CreateDataSources(Name, dataSet);
        }

        /// <summary>
        /// Creates the data sources of the database (see CreateDataSources) away from the calling thread.
        /// </summary>
        public System.Threading.Tasks.Task CreateDataSourcesAsync(StiDictionary dictionary)
        {
            return System.Threading.Tasks.Task.Run(() => CreateDataSources(dictionary));
        }

        /// <summary>
        /// Returns the tables of the database with their columns.
        /// </summary>
        public override PriviVelInformation GetDatabaseInformation(StiReport report)
        {
            var info = new PriviVelInformation();

            var dataSet = GetDataSet();
            if (dataSet == null) return info;

            info.Tables.AddRange(dataSet.Tables.Cast<DataTable>().Select(t => t.Clone()));
            info.Relations.AddRange(dataSet.Relations.Cast<DataRelation>());
            return info;
        }

        /// <summary>
        /// Adds a data source for each selected table (its name in source "DatabaseName.TableName"), with the selected
        /// columns; a name taken in the dictionary gets a number. A relation read between two of its sources is added, as Synchronize adds it.
        /// </summary>
        public override void ApplyDatabaseInformation(PriviVelInformation information, StiReport report, PriviVelInformation informationAll = null)
        {
            foreach (var table in information.Tables)
            {
                var name = table.TableName;
                for (var index = 1; report.Dictionary.DataSources.Contains(name); index++)
                    name = table.TableName + index;

                var source = new StiDataTableSource($"{Name}.{table.TableName}", name, name);
                foreach (DataColumn column in table.Columns)
                    source.Columns.Add(new StiDataColumn(column.ColumnName, column.DataType));

                report.Dictionary.DataSources.Add(source);
            }

            foreach (var relation in information.Relations)
                report.Dictionary.SynchronizeRelation(relation);
        }
        #endregion

        #region Constructors
        protected StiFileDatabase() : this(string.Empty, string.Empty)
        {
        }

        protected StiFileDatabase(string name, string pathData) : this(name, name, pathData, null)
        {
        }

        protected StiFileDatabase(string name, string alias, string pathData, string key) : base(name, alias, key)
        {
            this.PathData = pathData;
        }
        #endregion
    }
}
