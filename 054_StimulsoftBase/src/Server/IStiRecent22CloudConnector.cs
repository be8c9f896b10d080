using System.Threading.Tasks;

namespace Stimulsoft.Base.Server
{
    /// <summary>
    /// Reaches the cloud for the open and save menus: it fills the levels of a cloud file structure
    /// and makes, finds and deletes items. The accounts assembly implements it.
    /// </summary>
    public interface IStiRecent22CloudConnector
    {
        IStiAuthorizationWindow GetAuthorizationWindow();

        Task FillLevelAsync(IStiRecentCloudFileStructureLevel level);

        Task FillLevelsAsync(IStiRecentCloudFileStructure fileStructure, string itemKey);

        /// <summary>
        /// Returns the key of the new folder, or an exception when it could not be made.
        /// </summary>
        Task<object> CreateNewFolderAsync(string folderName, string folderKey);

        Task<string> GetFullPathAsync(string itemKey);

        /// <summary>
        /// Returns the text of the error, or null when the item is deleted.
        /// </summary>
        Task<string> DeleteItemAsync(string itemKey);

        Task<StiRecentCreateReportTemplateResult> CreateReportTemplateAsync(object report, string folderKey, string reportName, byte[] reportByteArray,
            string changes = null, Stimulsoft.Accounts.Wpf.StiProgressDelegate progress = null);

        /// <summary>
        /// Returns the text of the error, or null when the data is written.
        /// </summary>
        Task<string> UpdateReportTemplateDataAsync(string itemKey, byte[] reportByteArray, string changes, Stimulsoft.Accounts.Wpf.StiProgressDelegate progress = null);

        Task<System.Collections.Generic.List<IStiRecentCloudFileStructureItem>> GetReportTemplateListByNameAsync(string folderKey, string reportName,
            CreateRecentCloudFileStructureItem createItem);

        /// <summary>
        /// Returns the loaded report (a StiLoadResult) or the exception that stopped the download.
        /// </summary>
        Task<object> GetReportAsync(string itemKey);

        /// <summary>
        /// The largest file (in bytes) that the account may save, and the message shown when a file is larger.
        /// </summary>
        int GetMaxFileSize();

        string GetQuotaMaximumFileSizeExceededText();
    }
}
