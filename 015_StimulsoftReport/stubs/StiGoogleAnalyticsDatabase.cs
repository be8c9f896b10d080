// Stand-in: the reports of Google Analytics (Google Analytics), a cloud service that is not reached here. The designer's data editors
// name it and edit its settings (kept as keys of its connection string); it is not registered among the
// databases, and reading its data refuses.
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Data.Connectors;

namespace Stimulsoft.Report.Dictionary
{
    public class StiGoogleAnalyticsDatabase : StiNoSqlDatabase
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
        public string AccountId
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "AccountId");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "AccountId", value);
        }

        [Browsable(false)]
        public string PropertyId
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "PropertyId");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "PropertyId", value);
        }

        [Browsable(false)]
        public string ViewId
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "ViewId");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "ViewId", value);
        }

        [Browsable(false)]
        public string Metrics
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Metrics");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "Metrics", value);
        }

        [Browsable(false)]
        public string Dimensions
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Dimensions");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "Dimensions", value);
        }

        [Browsable(false)]
        public string StartDate
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "StartDate");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "StartDate", value);
        }

        [Browsable(false)]
        public string EndDate
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "EndDate");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "EndDate", value);
        }
        #endregion

        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiGoogleAnalyticsConnector(connectionString ?? ConnectionString);
        }

        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("Google Analytics is not reached.");
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            throw new NotSupportedException("Google Analytics is not reached.");
        }

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("Google Analytics is not reached.");
        }
        #endregion
    }
}
