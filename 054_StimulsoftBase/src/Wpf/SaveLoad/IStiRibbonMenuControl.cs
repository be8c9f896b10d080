using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Stimulsoft.Base.RecentFiles;

namespace Stimulsoft.Base.Wpf.SaveLoad
{
    /// <summary>
    /// The ribbon menu (backstage) of a designer as its open, save and import pages reach it: the
    /// owner window, messages, settings and the opening and saving of files.
    /// </summary>
    public interface IStiRibbonMenuControl
    {
        #region Properties
        bool ShowFileRecentFiles { get; }

        bool ShowMainMenuRecentFiles { get; }
        #endregion

        #region Methods
        object GetDesignerControl();

        object GetOwnerWindow();

        IntPtr GetOwnerWindowHandle();

        void ShowMessage(string message);

        bool GetSettingsBool(string key, string subkey, bool defValue);

        void SetSettingsBool(string key, string subkey, bool value);

        Task OpenFileAsync(string path);

        Task OpenFileAsync(StiRecentFile recentFile);

        Task<bool> OpenCloudFileAsync(string itemKey);

        Task<bool> OpenCloudFileAsync(StiRecentFile recentFile);

        Task<bool> OpenGoogleDriveFileAsync(string id);

        /// <summary>
        /// Closes the menu (the Google Drive pages close it before their sign-in).
        /// </summary>
        void CloseMenu();

        /// <summary>
        /// Returns the designed report saved to bytes (the Google Drive save page uploads them).
        /// </summary>
        Task<byte[]> SaveReportToByteArray();

        /// <summary>
        /// Returns the name of the designed report (the Google Drive save page's file name).
        /// </summary>
        string GetReportName();

        /// <summary>
        /// Shows the open dialog of the designer, starting in the folder given (or its last one).
        /// </summary>
        Task ProcessBrowseReportAsync(string initDirectory = null);

        void SaveAsBrowse();

        void SaveToLocalFolder(string path);

        List<StiImportTag> GetImportData();

        void ProcessActiveReports();

        void ProcessComponentOne();

        void ProcessCrystalReports();

        void ProcessDevExpress();

        void ProcessListAndLabel();

        void ProcessFastReport();

        void ProcessMicrosoftReportingServices();

        void ProcessReportSharpShooter();

        void ProcessRichTextRTF();

        void ProcessTelerikReporting();

        void ProcessVisualFoxPro();
        #endregion
    }
}
