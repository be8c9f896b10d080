using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes an Azure Table Storage account: the connection string is the storage account's; its data sources
    /// (StiAzureTableStorageSource) read its tables.
    /// </summary>
    public class StiAzureTableStorageDatabase : StiNoSqlDatabase
    {
        #region Properties
        public override StiConnectionType ConnectionType => StiConnectionType.Azure;
        #endregion

        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiAzureTableStorageConnector(connectionString);
        }

        protected override Type GetDataAdapterType()
        {
            return typeof(StiAzureTableStorageAdapterService);
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            return new StiAzureTableStorageSource(nameInSource, name);
        }
        #endregion

        #region Constructors
        public StiAzureTableStorageDatabase()
        {
        }

        public StiAzureTableStorageDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }
        #endregion
    }
}
