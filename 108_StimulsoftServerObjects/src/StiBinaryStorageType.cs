using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes possible storage types for the application and BI system.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiBinaryStorageType
    {
        /// <summary>
        /// Azure Blob Storage.
        /// </summary>
        AzureBlobStorage = 1,

        /// <summary>
        /// AzureFileStorage.
        /// </summary>
        AzureFileStorage = 2,

        /// <summary>
        /// Database.
        /// </summary>
        Database = 3,

        /// <summary>
        /// FileSystem.
        /// </summary>
        FileSystem = 4,
        SqlCe,
        Azure = AzureBlobStorage,
        AzureFile = AzureFileStorage,
        File = FileSystem,

        // Members the server's callers name.
        Memory = 6,
    }
}
