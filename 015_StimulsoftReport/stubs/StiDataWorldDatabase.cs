// Stand-in: a dataset of data.world (data.world), a cloud service that is not reached here. The designer's data editors
// name it and edit its settings (kept as keys of its connection string); it is not registered among the
// databases, and reading its data refuses.
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Data.Connectors;

namespace Stimulsoft.Report.Dictionary
{
    public class StiDataWorldDatabase : StiNoSqlDatabase
    {
        #region Properties
        public override StiConnectionType ConnectionType => StiConnectionType.OnlineServices;

        [Browsable(false)]
        public string Owner
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Owner");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "Owner", value);
        }

        [Browsable(false)]
        public string Database
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Database");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "Database", value);
        }

        [Browsable(false)]
        public string Token
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Token");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "Token", value);
        }
        #endregion

        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiDataWorldConnector(connectionString ?? ConnectionString);
        }

        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("data.world is not reached.");
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            throw new NotSupportedException("data.world is not reached.");
        }

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("data.world is not reached.");
        }
        #endregion
    }
}
