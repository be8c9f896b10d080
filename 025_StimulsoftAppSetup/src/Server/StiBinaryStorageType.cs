/*
 * Binary storage backends numbered 1 to 4; value 0 has no member.
 */
namespace Stimulsoft.App.Setup.Server
{
    public enum StiBinaryStorageType
    {
        AzureBlobStorage = 1,
        AzureFileStorage = 2,
        Database = 3,
        FileSystem = 4,
    }
}
