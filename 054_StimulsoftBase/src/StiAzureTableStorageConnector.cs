namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for Azure Table Storage through the provider of the Stimulsoft.Data.AzureTableStorage adapter
    /// assembly: the tables of the storage account that the connection string names.
    /// </summary>
    public class StiAzureTableStorageConnector : StiNoSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.AzureTableStorageDataSource;

        public override string Name => "Azure Table Storage";
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return "DefaultEndpointsProtocol=https;AccountName=myAccountName;AccountKey=myAccountKey";
        }
        #endregion

        #region Constructors
        public StiAzureTableStorageConnector(string connectionString = null) : base(connectionString)
        {
            NameAssembly = "Stimulsoft.Data.AzureTableStorage.dll";
            TypeProvider = "Stimulsoft.Data.AzureTableStorage.StiAzureTableStorageProvider";
        }
        #endregion
    }
}
