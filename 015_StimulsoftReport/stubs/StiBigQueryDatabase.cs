// Stand-in: a dataset of Google BigQuery (BigQuery), a cloud service that is not reached here. The designer's data editors
// name it and edit its settings (kept as keys of its connection string); it is not registered among the
// databases, and reading its data refuses.
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Data.Connectors;

namespace Stimulsoft.Report.Dictionary
{
    public class StiBigQueryDatabase : StiNoSqlDatabase
    {
        #region Properties
        public override StiConnectionType ConnectionType => StiConnectionType.Google;

        [Browsable(false)]
        public string Base64EncodedAuthSecret
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Base64EncodedAuthSecret");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "Base64EncodedAuthSecret", value);
        }

        [Browsable(false)]
        public string ProjectId
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "ProjectId");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "ProjectId", value);
        }

        [Browsable(false)]
        public string DatasetId
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "DatasetId");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "DatasetId", value);
        }
        #endregion

        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiBigQueryConnector(connectionString ?? ConnectionString);
        }

        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("BigQuery is not reached.");
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            throw new NotSupportedException("BigQuery is not reached.");
        }

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("BigQuery is not reached.");
        }
        #endregion
    }
}
