// Stand-in: a spreadsheet of Google Sheets (Google Sheets), a cloud service that is not reached here. The designer's data editors
// name it and edit its settings (kept as keys of its connection string); it is not registered among the
// databases, and reading its data refuses.
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Data.Connectors;

namespace Stimulsoft.Report.Dictionary
{
    public class StiGoogleSheetsDatabase : StiNoSqlDatabase
    {
        #region Properties
        public override StiConnectionType ConnectionType => StiConnectionType.Google;

        [Browsable(false)]
        public string ClientId
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "ClientId");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "ClientId", value);
        }

        [Browsable(false)]
        public string ClientSecret
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "ClientSecret");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "ClientSecret", value);
        }

        [Browsable(false)]
        public string SpreadsheetId
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "SpreadsheetId");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "SpreadsheetId", value);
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
            return new StiGoogleSheetsConnector(connectionString ?? ConnectionString);
        }

        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("Google Sheets is not reached.");
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            throw new NotSupportedException("Google Sheets is not reached.");
        }

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("Google Sheets is not reached.");
        }
        #endregion
    }
}
