using System.Configuration;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	/// <summary>
	/// Config section element choosing storage backends and their connection strings. The enum
	/// defaults pick the Azure or MS SQL kinds when no attribute is given.
	/// </summary>
	public class StiStorageConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// Binary files storage type
		/// </summary>
		[ConfigurationProperty("binaryStorageType", DefaultValue = StiBinaryStorageType.AzureBlobStorage)]
		public StiBinaryStorageType BinaryStorageType
		{
			get => (StiBinaryStorageType) this["binaryStorageType"];
            set => this["binaryStorageType"] = value;
        }
		/// <summary>
		/// Database type
		/// </summary>
		[ConfigurationProperty("databaseType", DefaultValue = PriviVelType.MsSql)]
		public PriviVelType DatabaseType
		{
			get => (PriviVelType) this["databaseType"];
            set => this["databaseType"] = value;
        }
		/// <summary>
		/// Service Bus type
		/// </summary>
		[ConfigurationProperty("serviceBusType", DefaultValue = StiServiceBusType.AzureServiceBus)]
		public StiServiceBusType ServiceBusType
		{
			get => (StiServiceBusType) this["serviceBusType"];
            set => this["serviceBusType"] = value;
        }
		/// <summary>
		/// Signals type
		/// </summary>
		[ConfigurationProperty("signalsType", DefaultValue = StiSignalsType.AzureRedis)]
		public StiSignalsType SignalsType
		{
			get => (StiSignalsType) this["signalsType"];
            set => this["signalsType"] = value;
        }
		/// <summary>
		/// Value indicating whether to use generic MySQL
		/// </summary>
		[ConfigurationProperty("genericMySql", DefaultValue = false)]
		public bool GenericMySql
		{
			// The setter has an empty body, so assigning this property leaves the stored value
			// unchanged and the getter keeps returning what the attribute gave, or false.
			get => (bool) this["genericMySql"];
            set { }
        }
		/// <summary>
		/// MySQL connection string
		/// </summary>
		[ConfigurationProperty("mySqlConnectionString", DefaultValue = "")]
		public string MySqlConnectionString
		{
			// The connection strings default to empty strings, not null.
			get => (string) this["mySqlConnectionString"];
            set => this["mySqlConnectionString"] = value;
        }
		/// <summary>
		/// MS SQL connection string
		/// </summary>
		[ConfigurationProperty("msSqlConnectionString", DefaultValue = "")]
		public string MsSqlConnectionString
		{
			get => (string) this["msSqlConnectionString"];
            set => this["msSqlConnectionString"] = value;
        }
		/// <summary>
		/// SQL CE connection string
		/// </summary>
		[ConfigurationProperty("sqlCeConnectionString", DefaultValue = "")]
		public string SqlCeConnectionString
		{
			get => (string) this["sqlCeConnectionString"];
            set => this["sqlCeConnectionString"] = value;
        }
		/// <summary>
		/// Modifications connection string
		/// </summary>
		[ConfigurationProperty("modificationsConnectionString", DefaultValue = "")]
		public string ModificationsConnectionString
		{
			get => (string) this["modificationsConnectionString"];
            set => this["modificationsConnectionString"] = value;
        }
		/// <summary>
		/// Azure Service Bus connection string
		/// </summary>
		[ConfigurationProperty("azureServiceBusConnectionString", DefaultValue = "")]
		public string AzureServiceBusConnectionString
		{
			get => (string) this["azureServiceBusConnectionString"];
            set => this["azureServiceBusConnectionString"] = value;
        }
		/// <summary>
		/// Azure Redis connection string
		/// </summary>
		[ConfigurationProperty("azureRedisConnectionString", DefaultValue = "")]
		public string AzureRedisConnectionString
		{
			get => (string) this["azureRedisConnectionString"];
            set => this["azureRedisConnectionString"] = value;
        }
		/// <summary>
		/// Azure BlobStorage connection string
		/// </summary>
		[ConfigurationProperty("azureBlobStorageConnectionString", DefaultValue = "")]
		public string AzureBlobStorageConnectionString
		{
			get => (string) this["azureBlobStorageConnectionString"];
            set => this["azureBlobStorageConnectionString"] = value;
        }
		/// <summary>
		/// Azure FileStorage connection string
		/// </summary>
		[ConfigurationProperty("azureFileStorageConnectionString", DefaultValue = "")]
		public string AzureFileStorageConnectionString
		{
			get => (string) this["azureFileStorageConnectionString"];
            set => this["azureFileStorageConnectionString"] = value;
        }
		/// <summary>
		/// Path to the folder on the file system in which to store files
		/// </summary>
		[ConfigurationProperty("binaryFileStoragePath", DefaultValue = "")]
		public string BinaryFileStoragePath
		{
			// An empty string is returned when no folder is configured.
			get => (string) this["binaryFileStoragePath"];
            set => this["binaryFileStoragePath"] = value;
        }
	}
}
