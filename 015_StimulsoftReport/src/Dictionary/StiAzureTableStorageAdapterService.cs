using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiAzureTableStorageSource data sources to the tables of their Azure Table Storage account.
    /// </summary>
    public class StiAzureTableStorageAdapterService : StiNoSqlAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiAzureTableStorageSource);
        }

        public override StiNoSqlDataConnector CreateConnector(string connectionString = null)
        {
            return new StiAzureTableStorageConnector(connectionString);
        }
        #endregion
    }
}
