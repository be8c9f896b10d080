// Stand-in: a Firebase realtime database (Firebase), a cloud service that is not reached here. The designer's data editors
// name it and edit its settings (kept as keys of its connection string); it is not registered among the
// databases, and reading its data refuses.
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Data.Connectors;

namespace Stimulsoft.Report.Dictionary
{
    public class StiFirebaseDatabase : StiNoSqlDatabase
    {
        #region Properties
        public override StiConnectionType ConnectionType => StiConnectionType.Google;

        [Browsable(false)]
        public string AuthSecret
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "AuthSecret");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "AuthSecret", value);
        }

        [Browsable(false)]
        public string BasePath
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "BasePath");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "BasePath", value);
        }
        #endregion

        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiFirebaseConnector(connectionString ?? ConnectionString);
        }

        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("Firebase is not reached.");
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            throw new NotSupportedException("Firebase is not reached.");
        }

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("Firebase is not reached.");
        }
        #endregion
    }
}
