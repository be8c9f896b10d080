// Stand-in: a file (CSV, Excel, JSON or XML) kept in Azure Blob Storage (Azure Blob Storage), a cloud service that is not reached here. The designer's data editors
// name it and edit its settings (kept as keys of its connection string); it is not registered among the
// databases, and reading its data refuses.
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Data.Connectors;

namespace Stimulsoft.Report.Dictionary
{
    public class StiAzureBlobStorageDatabase : StiNoSqlDatabase
    {
        #region Properties
        public override StiConnectionType ConnectionType => StiConnectionType.Azure;

        [Browsable(false)]
        public string AccountKey
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "AccountKey");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "AccountKey", value);
        }

        [Browsable(false)]
        public string AccountName
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "AccountName");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "AccountName", value);
        }

        [Browsable(false)]
        public string ContainerName
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "ContainerName");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "ContainerName", value);
        }

        [Browsable(false)]
        public string BlobName
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "BlobName");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "BlobName", value);
        }

        [Browsable(false)]
        public string BlobContentType
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "BlobContentType");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "BlobContentType", value);
        }

        [Browsable(false)]
        public int CodePage
        {
            get => int.TryParse(StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "CodePage"), out var value) ? value : 0;
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "CodePage", value.ToString());
        }

        [Browsable(false)]
        public string Delimiter
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Delimiter");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "Delimiter", value);
        }

        [Browsable(false)]
        public bool FirstRowIsHeader
        {
            get => !bool.TryParse(StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "FirstRowIsHeader"), out var value) || value;
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "FirstRowIsHeader", value.ToString());
        }
        #endregion

        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiAzureBlobStorageConnector(connectionString ?? ConnectionString);
        }

        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("Azure Blob Storage is not reached.");
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            throw new NotSupportedException("Azure Blob Storage is not reached.");
        }

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("Azure Blob Storage is not reached.");
        }
        #endregion
    }
}
