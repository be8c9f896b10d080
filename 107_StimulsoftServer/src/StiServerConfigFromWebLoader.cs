/*
 * Loads server settings from the application configuration section stimulsoft.server into the
 * static StiServerConfig groups. It falls back to StiServerConfigFromFileLoader when that section
 * is absent or names no storage. Load is the entry point. LoadWebConfig copies every value under a
 * lock and sets IsInitializedByWebConfig last; once that flag is true, later Load calls return at
 * once and the file loader is not consulted.
 */
using System.Configuration;


namespace Stimulsoft.Server
{
    public static class StiServerConfigFromWebLoader
    {
        #region Properties
        /// <summary>
        /// Set only by LoadWebConfig after all values are copied; being public, it can also be set
        /// from outside to skip loading.
        /// </summary>
        public static bool IsInitializedByWebConfig { get; set; } = false;
        #endregion

        #region Fields
        /// <summary>
        /// Serializes concurrent LoadWebConfig runs, so two copies do not interleave their writes
        /// to StiServerConfig.
        /// </summary>
        private static object lockObject = new object();
        #endregion

        #region Methods
        public static void Load()
        {
            if (IsInitializedByWebConfig)
                return;

            // The as cast yields null when the section is missing or of another type, and that
            // case goes to the file loader just like an undeclared section.
            var section = ConfigurationManager.GetSection("stimulsoft.server") as StiServerConfigurationSection;
            if (section != null && IsDeclared(section))
            {
                LoadWebConfig(section);
                return;
            }

            // Reached for a missing, undeclared or storage-less section. The web config flag stays
            // false, so the next Load call checks the section again.
            StiServerConfigFromFileLoader.LoadAndSaveIfRequired(null);
        }

        /// <summary>
        /// Copies values as they come, with no checks or conversions here.
        /// </summary>
        private static void LoadWebConfig(StiServerConfigurationSection section)
        {
            lock (lockObject)
            {
                StiServerConfig.Accounts.ActivationByEmail = section.Accounts.ActivationByEmail;

                StiServerConfig.Data.ConnectionTimeOut = section.Data.ConnectionTimeOut;

                StiServerConfig.Log.AllowWriteToConsole = section.Log.AllowWriteToConsole;
                StiServerConfig.Log.AllowWriteToDebug = section.Log.AllowWriteToDebug;
                StiServerConfig.Log.AllowWriteToEventLog = section.Log.AllowWriteToEventLog;
                StiServerConfig.Log.AllowWriteToExceptionTable = section.Log.AllowWriteToExceptionTable;
                StiServerConfig.Log.AllowWriteToFile = section.Log.AllowWriteToFile;
                StiServerConfig.Log.AllowWriteToLogTable = section.Log.AllowWriteToLogTable;
                StiServerConfig.Log.AllowWriteToMonitor = section.Log.AllowWriteToMonitor;
                StiServerConfig.Log.AllowWriteToTrace = section.Log.AllowWriteToTrace;
                StiServerConfig.Log.AllowWriteToCommandErrors = section.Log.AllowWriteToCommandErrors;
                StiServerConfig.Log.AllowWriteToWorkspaceLog = section.Log.AllowWriteToWorkspaceLog;

                StiServerConfig.LoginUi.ShowSignUp = section.LoginUi.ShowSignUp;

                StiServerConfig.MainUi.ShowMore = section.MainUi.ShowMore;
                StiServerConfig.MainUi.ShowVersions = section.MainUi.ShowVersions;
                StiServerConfig.MainUi.ShowUsing = section.MainUi.ShowUsing;
                StiServerConfig.MainUi.ShowAccessKey = section.MainUi.ShowAccessKey;
                StiServerConfig.MainUi.ShowUpload = section.MainUi.ShowUpload;
                StiServerConfig.MainUi.ShowDownload = section.MainUi.ShowDownload;

                StiServerConfig.NavigationUi.ShowNew = section.NavigationUi.ShowNew;
                StiServerConfig.NavigationUi.ShowAllElements = section.NavigationUi.ShowAllElements;
                StiServerConfig.NavigationUi.ShowData = section.NavigationUi.ShowData;
                StiServerConfig.NavigationUi.ShowReports = section.NavigationUi.ShowReports;
                StiServerConfig.NavigationUi.ShowSystem = section.NavigationUi.ShowSystem;
                StiServerConfig.NavigationUi.ShowSchedulers = section.NavigationUi.ShowSchedulers;
                StiServerConfig.NavigationUi.ShowUsers = section.NavigationUi.ShowUsers;

                StiServerConfig.Reports.AllowReportCompilation = section.Reports.AllowReportCompilation;
                StiServerConfig.Reports.AllowReportEngine = section.Reports.AllowReportEngine;
                StiServerConfig.Reports.QRCodeECIMode = section.Reports.QRCodeECIMode;

                // AllowAutoSharing decides, in item emails, whether private items are shared to
                // Registered or sent as attachments instead.
                StiServerConfig.Smtp.AllowAutoSharing = section.Smtp.AllowAutoSharing;
                StiServerConfig.Smtp.EnableSsl = section.Smtp.EnableSsl;
                StiServerConfig.Smtp.Host = section.Smtp.Host;
                StiServerConfig.Smtp.MaxAttachmentSize = section.Smtp.MaxAttachmentSize;
                StiServerConfig.Smtp.Password = section.Smtp.Password;
                StiServerConfig.Smtp.Port = section.Smtp.Port;
                StiServerConfig.Smtp.SenderEmail = section.Smtp.SenderEmail;
                StiServerConfig.Smtp.Timeout = section.Smtp.Timeout;
                StiServerConfig.Smtp.UserName = section.Smtp.UserName;

                // The type selectors and every connection string are copied even when blank.
                // IsDeclared has already required that at least one of the listed storage strings
                // or the file path is set.
                StiServerConfig.Storage.BinaryStorageType = section.Storage.BinaryStorageType;
                StiServerConfig.Storage.DatabaseType = section.Storage.DatabaseType;
                StiServerConfig.Storage.ServiceBusType = section.Storage.ServiceBusType;
                StiServerConfig.Storage.SignalsType = section.Storage.SignalsType;
                StiServerConfig.Storage.GenericMySql = section.Storage.GenericMySql;
                StiServerConfig.Storage.MySqlConnectionString = section.Storage.MySqlConnectionString;
                StiServerConfig.Storage.MsSqlConnectionString = section.Storage.MsSqlConnectionString;
                StiServerConfig.Storage.SqlCeConnectionString = section.Storage.SqlCeConnectionString;
                StiServerConfig.Storage.ModificationsConnectionString = section.Storage.ModificationsConnectionString;
                StiServerConfig.Storage.AzureServiceBusConnectionString = section.Storage.AzureServiceBusConnectionString;
                StiServerConfig.Storage.AzureRedisConnectionString = section.Storage.AzureRedisConnectionString;
                StiServerConfig.Storage.AzureBlobStorageConnectionString = section.Storage.AzureBlobStorageConnectionString;
                StiServerConfig.Storage.AzureFileStorageConnectionString = section.Storage.AzureFileStorageConnectionString;
                StiServerConfig.Storage.BinaryFileStoragePath = section.Storage.BinaryFileStoragePath;

                StiServerConfig.System.GuestKey = section.System.GuestKey;
                StiServerConfig.System.AllowThread = section.System.AllowThread;
                StiServerConfig.System.AllowPacking = section.System.AllowPacking;
                StiServerConfig.System.MaxSolidFileSize = section.System.MaxSolidFileSize;
                StiServerConfig.System.RequestTimeoutViewer = section.System.RequestTimeoutViewer;
                StiServerConfig.System.RequestTimeoutDesigner = section.System.RequestTimeoutDesigner;

                StiServerConfig.Web.CoreUrl = section.Web.CoreUrl;
                StiServerConfig.Web.ShareUrl = section.Web.ShareUrl;
                StiServerConfig.Web.HomeUrl = section.Web.HomeUrl;
                StiServerConfig.Web.SupportUrl = section.Web.SupportUrl;
                StiServerConfig.Web.LogoUrl = section.Web.LogoUrl;

                // Set inside the lock and after the last copy, so the flag turns true only once
                // the whole section is in StiServerConfig.
                IsInitializedByWebConfig = true;
            }
        }

        /// <summary>
        /// Needs both parts: the section declared or present, and at least one non-blank value
        /// among the MySQL, MS SQL, SQL CE and modifications connection strings and the binary file
        /// storage path. Example: a section with only Smtp settings fails, so Load ignores it and
        /// uses the file loader.
        /// </summary>
        private static bool IsDeclared(StiServerConfigurationSection section)
        {
            // Mono answers IsDeclared with false for every section: there the element's presence in the file tells it.
            return (section.SectionInformation.IsDeclared || section.ElementInformation.IsPresent)
                && (!string.IsNullOrWhiteSpace(section.Storage.MySqlConnectionString)
                || !string.IsNullOrWhiteSpace(section.Storage.MsSqlConnectionString)
                || !string.IsNullOrWhiteSpace(section.Storage.SqlCeConnectionString)
                || !string.IsNullOrWhiteSpace(section.Storage.ModificationsConnectionString)
                || !string.IsNullOrWhiteSpace(section.Storage.BinaryFileStoragePath));
        }
        #endregion
    }
}
