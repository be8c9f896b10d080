/*
 * Overwrites selected StiServerConfig settings with values from the Azure role's service
 * configuration, where each setting is keyed as Section.Member, such as Smtp.Port. Load applies
 * them through LoadInternal under a named StiMutex, stops calling it after one run that completes,
 * and logs any failure instead of rethrowing it. Each assignment passes the member's current value
 * as the fallback, so a setting that is blank or fails to parse leaves that member as it was. The
 * typed getters differ only in how they turn the setting text into a value.
 */
using System;
using Microsoft.WindowsAzure.ServiceRuntime;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	public static class StiServerConfigFromRoleLoader
	{
        #region Const

        private const string mutexGuid = "E625C284-690C-4357-A99B-1AB82FC1B9FD";

        #endregion

        /// <summary>
        /// Returns value indicating whether config from role environment was loaded.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        #region Methods

        /// <summary>
        /// Loads configuration from Azure environment service configuration settings.
        /// </summary>
        public static void Load()
		{
			// The flag is checked before the lock and not again inside it, so two callers arriving
			// together can both run LoadInternal, one after the other.
			if (IsInitialized)
                return;

            using (new StiMutex(mutexGuid))
            {
                try
                {
                    // If any read throws, the remaining assignments are skipped, the ones already
                    // made stay applied, and IsInitialized stays false, so the next Load starts
                    // over.
                    LoadInternal();
                    IsInitialized = true;
                }
                catch (Exception exception)
                {
                    StiLog.WriteException(exception);
                }
            }
		}

        /// <summary>
        /// Being public, it can be called directly, bypassing both the once-only check and the lock
        /// in Load. Assignments run in the order written, and each reads one key.
        /// </summary>
        public static void LoadInternal()
        {
            // For example, "TRUE" in the service configuration switches this on, while an empty
            // setting keeps the current value.
            StiServerConfig.Accounts.ActivationByEmail = GetBool("Accounts.ActivationByEmail", StiServerConfig.Accounts.ActivationByEmail);

            StiServerConfig.Data.ConnectionTimeOut = GetInt("Data.ConnectionTimeOut", StiServerConfig.Data.ConnectionTimeOut);

            StiServerConfig.Log.AllowWriteToConsole = GetBool("Log.AllowWriteToConsole", StiServerConfig.Log.AllowWriteToConsole);
            StiServerConfig.Log.AllowWriteToDebug = GetBool("Log.AllowWriteToDebug", StiServerConfig.Log.AllowWriteToDebug);
            StiServerConfig.Log.AllowWriteToEventLog = GetBool("Log.AllowWriteToEventLog", StiServerConfig.Log.AllowWriteToEventLog);
            StiServerConfig.Log.AllowWriteToExceptionTable = GetBool("Log.AllowWriteToExceptionTable", StiServerConfig.Log.AllowWriteToExceptionTable);
            StiServerConfig.Log.AllowWriteToFile = GetBool("Log.AllowWriteToFile", StiServerConfig.Log.AllowWriteToFile);
            StiServerConfig.Log.AllowWriteToLogTable = GetBool("Log.AllowWriteToLogTable", StiServerConfig.Log.AllowWriteToLogTable);
            StiServerConfig.Log.AllowWriteToMonitor = GetBool("Log.AllowWriteToMonitor", StiServerConfig.Log.AllowWriteToMonitor);
            StiServerConfig.Log.AllowWriteToTrace = GetBool("Log.AllowWriteToTrace", StiServerConfig.Log.AllowWriteToTrace);
            StiServerConfig.Log.AllowWriteToCommandErrors = GetBool("Log.AllowWriteToCommandErrors", StiServerConfig.Log.AllowWriteToCommandErrors);
            StiServerConfig.Log.AllowWriteToWorkspaceLog = GetBool("Log.AllowWriteToWorkspaceLog", StiServerConfig.Log.AllowWriteToWorkspaceLog);

            StiServerConfig.Reports.AllowReportCompilation = GetBool("Reports.AllowReportCompilation", StiServerConfig.Reports.AllowReportCompilation);
            StiServerConfig.Reports.AllowReportEngine = GetBool("Reports.AllowReportEngine", StiServerConfig.Reports.AllowReportEngine);
            // Enum settings are matched by name as written, unlike booleans, which are lowercased
            // first.
            StiServerConfig.Reports.QRCodeECIMode = GetEnum("Reports.QRCodeECIMode", StiServerConfig.Reports.QRCodeECIMode);

            StiServerConfig.LoginUi.ShowSignUp = GetBool("LoginUi.ShowSignUp", StiServerConfig.LoginUi.ShowSignUp);

            StiServerConfig.MainUi.ShowMore = GetBool("MainUi.ShowMore", StiServerConfig.MainUi.ShowMore);
            StiServerConfig.MainUi.ShowVersions = GetBool("MainUi.ShowVersions", StiServerConfig.MainUi.ShowVersions);
            StiServerConfig.MainUi.ShowUsing = GetBool("MainUi.ShowUsing", StiServerConfig.MainUi.ShowUsing);
            StiServerConfig.MainUi.ShowAccessKey = GetBool("MainUi.ShowAccessKey", StiServerConfig.MainUi.ShowAccessKey);
            StiServerConfig.MainUi.ShowUpload = GetBool("MainUi.ShowAllElements", StiServerConfig.MainUi.ShowUpload);
            StiServerConfig.MainUi.ShowDownload = GetBool("MainUi.ShowAllElements", StiServerConfig.MainUi.ShowDownload);

            StiServerConfig.NavigationUi.ShowAllElements = GetBool("NavigationUi.ShowAllElements", StiServerConfig.NavigationUi.ShowAllElements);
            StiServerConfig.NavigationUi.ShowData = GetBool("NavigationUi.ShowData", StiServerConfig.NavigationUi.ShowData);
            StiServerConfig.NavigationUi.ShowNew = GetBool("NavigationUi.ShowNew", StiServerConfig.NavigationUi.ShowNew);
            StiServerConfig.NavigationUi.ShowReports = GetBool("NavigationUi.ShowReports", StiServerConfig.NavigationUi.ShowReports);
            StiServerConfig.NavigationUi.ShowSchedulers = GetBool("NavigationUi.ShowSchedulers", StiServerConfig.NavigationUi.ShowSchedulers);
            StiServerConfig.NavigationUi.ShowSystem = GetBool("NavigationUi.ShowSystem", StiServerConfig.NavigationUi.ShowSystem);
            StiServerConfig.NavigationUi.ShowUsers = GetBool("NavigationUi.ShowUsers", StiServerConfig.NavigationUi.ShowUsers);

            StiServerConfig.Smtp.AllowAutoSharing = GetBool("Smtp.AllowAutoSharing", StiServerConfig.Smtp.AllowAutoSharing);
            StiServerConfig.Smtp.EnableSsl = GetBool("Smtp.EnableSsl", StiServerConfig.Smtp.EnableSsl);
            StiServerConfig.Smtp.Host = GetString("Smtp.Host", StiServerConfig.Smtp.Host);
            // Read as a long, so sizes beyond the int range, such as 5000000000, still parse.
            StiServerConfig.Smtp.MaxAttachmentSize = GetLong("Smtp.MaxAttachmentSize", StiServerConfig.Smtp.MaxAttachmentSize);
            StiServerConfig.Smtp.Password = GetString("Smtp.Password", StiServerConfig.Smtp.Password);
            // Any text that parses as an int is taken as is, so 99999 is stored unchanged; only
            // non-numeric text or text beyond the int range falls back.
            StiServerConfig.Smtp.Port = GetInt("Smtp.Port", StiServerConfig.Smtp.Port);
            StiServerConfig.Smtp.SenderEmail = GetString("Smtp.SenderEmail", StiServerConfig.Smtp.SenderEmail);
            StiServerConfig.Smtp.Timeout = GetInt("Smtp.Timeout", StiServerConfig.Smtp.Timeout);
            StiServerConfig.Smtp.UserName = GetString("Smtp.UserName", StiServerConfig.Smtp.UserName);

            // A misspelled storage type name keeps the current type rather than failing the load.
            StiServerConfig.Storage.BinaryStorageType = GetEnum("Storage.BinaryStorageType", StiServerConfig.Storage.BinaryStorageType);
            StiServerConfig.Storage.DatabaseType = GetEnum("Storage.DatabaseType", StiServerConfig.Storage.DatabaseType);
            StiServerConfig.Storage.ServiceBusType = GetEnum("Storage.ServiceBusType", StiServerConfig.Storage.ServiceBusType);
            StiServerConfig.Storage.SignalsType = GetEnum("Storage.SignalsType", StiServerConfig.Storage.SignalsType);

            StiServerConfig.Storage.GenericMySql = GetBool("GenericMySql", StiServerConfig.Storage.GenericMySql);
            StiServerConfig.Storage.MySqlConnectionString = GetString("Storage.MySqlConnectionString", StiServerConfig.Storage.MySqlConnectionString);
            StiServerConfig.Storage.MsSqlConnectionString = GetString("Storage.MsSqlConnectionString", StiServerConfig.Storage.MsSqlConnectionString);
            StiServerConfig.Storage.SqlCeConnectionString = GetString("Storage.SqlCeConnectionString", StiServerConfig.Storage.SqlCeConnectionString);

            StiServerConfig.Storage.AzureServiceBusConnectionString = GetString("Storage.AzureServiceBusConnectionString", StiServerConfig.Storage.AzureServiceBusConnectionString);
            StiServerConfig.Storage.AzureRedisConnectionString = GetString("Storage.AzureRedisConnectionString", StiServerConfig.Storage.AzureRedisConnectionString);
            StiServerConfig.Storage.AzureBlobStorageConnectionString = GetString("Storage.AzureBlobStorageConnectionString", StiServerConfig.Storage.AzureBlobStorageConnectionString);
            StiServerConfig.Storage.AzureFileStorageConnectionString = GetString("Storage.AzureFileStorageConnectionString", StiServerConfig.Storage.AzureFileStorageConnectionString);
            StiServerConfig.Storage.BinaryFileStoragePath = GetString("Storage.BinaryFileStoragePath", StiServerConfig.Storage.BinaryFileStoragePath);

            StiServerConfig.System.AllowThread = GetBool("System.AllowThread", StiServerConfig.System.AllowThread);
            StiServerConfig.System.AllowPacking = GetBool("System.AllowPacking", StiServerConfig.System.AllowPacking);
            StiServerConfig.System.MaxSolidFileSize = GetLong("System.MaxSolidFileSize", StiServerConfig.System.MaxSolidFileSize);
            StiServerConfig.System.RequestTimeoutDesigner = GetInt("System.RequestTimeoutDesigner", StiServerConfig.System.RequestTimeoutDesigner);
            StiServerConfig.System.RequestTimeoutViewer = GetInt("System.RequestTimeoutViewer", StiServerConfig.System.RequestTimeoutViewer);

            // URLs are stored as given, with no trimming or check of scheme or format.
            StiServerConfig.Web.CoreUrl = GetString("Web.CoreUrl", StiServerConfig.Web.CoreUrl);
            StiServerConfig.Web.ShareUrl = GetString("Web.ShareUrl", StiServerConfig.Web.ShareUrl);
            StiServerConfig.Web.HomeUrl = GetString("Web.HomeUrl", StiServerConfig.Web.HomeUrl);
            StiServerConfig.Web.SupportUrl = GetString("Web.SupportUrl", StiServerConfig.Web.SupportUrl);
            StiServerConfig.Web.LogoUrl = GetString("Web.LogoUrl", StiServerConfig.Web.LogoUrl);
        }

        #region Private

        /// <summary>
        /// Accepts only "true" or "false" after lowercasing, so "True" gives true, while "yes", "1"
        /// or " true " with spaces return the fallback.
        /// </summary>
        private static bool GetBool(string key, bool defaultValue = false)
        {
            var value = RoleEnvironment.GetConfigurationSettingValue(key);
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;

            value = value.ToLowerInvariant();

            if (value == "true")
                return true;

            if (value == "false")
                return false;

            return defaultValue;
        }

        /// <summary>
        /// int.TryParse here uses the thread's current culture, which is not fixed as it is in the
        /// file loader. Surrounding spaces and a leading sign are accepted, but "1,000" or
        /// "3000000000" fail and return the fallback. Lowercasing has no effect on digits.
        /// </summary>
        private static int GetInt(string key, int defaultValue = 0)
        {
            var value = RoleEnvironment.GetConfigurationSettingValue(key);
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;

            value = value.ToLowerInvariant();

            if (!int.TryParse(value, out var result))
                return defaultValue;

            return result;
        }

        /// <summary>
        /// Same steps as GetInt over the long range, so "3000000000" parses here.
        /// </summary>
        private static long GetLong(string key, long defaultValue = 0L)
        {
            var value = RoleEnvironment.GetConfigurationSettingValue(key);
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;

            value = value.ToLowerInvariant();

            if (!long.TryParse(value, out var result))
                return defaultValue;

            return result;
        }

        private static string GetString(string key, string defaultValue = "")
        {
            // Like the other getters, a null, empty or whitespace value falls back to the default.
            var value = RoleEnvironment.GetConfigurationSettingValue(key);
            // Text that is not blank is returned untrimmed, so " abc " keeps its spaces.
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
        }

        /// <summary>
        /// Enum.TryParse without the ignoreCase flag is case-sensitive, so names must match
        /// exactly. Numeric text is also accepted, including a number that names no member, such as
        /// "99", which is stored as that raw value.
        /// </summary>
        private static TEnum GetEnum<TEnum>(string key, TEnum defaultValue) where TEnum : struct 
	    {
            var value = RoleEnvironment.GetConfigurationSettingValue(key);
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;

            if (!Enum.TryParse(value, out TEnum result))
                return defaultValue;

            return result;
	    }

	    #endregion
	    #endregion
	}
}
