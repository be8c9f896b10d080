#region Using

using System;
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;

#endregion

namespace Stimulsoft.Server
{
    /// <summary>
    /// Provides a set of properties and methods for working with the server configuration.
    /// </summary>
    public static class StiServerConfig
    {
        #region StiServerConfig.Accounts

        /// <summary>
        /// Provides a set of properties and methods for customizing user account settings.
        /// </summary>
		public static class Accounts
        {
            /// <summary>
            /// Gets or sets a value which indicates that users' activations must be confirm by email or using the Stimulsoft Administrator panel.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool ActivationByEmail = false;

            /// <summary>
            /// Gets or sets lifetime of the account activation.
            /// </summary>
            public static TimeSpan ActivationLifeTime = TimeSpan.FromDays(30);

            /// <summary>
            /// Gets or sets lifetime of short access of the anonymous account.
            /// </summary>
            public static TimeSpan AnonymousLifeTime = TimeSpan.FromMinutes(10);

            /// <summary>
            /// Gets or sets lifetime of the access to reset password form.
            /// </summary>
            public static TimeSpan ResetPasswordLifeTime = TimeSpan.FromDays(2);

            /// <summary>
            /// Gets or sets lifetime of the account invite.
            /// </summary>
            public static TimeSpan InviteLifeTime = TimeSpan.FromDays(2);

            /// <summary>
            /// Gets or sets maximum timeout for an inactive user session.
            /// </summary>
            public static TimeSpan SessionTimeOut = TimeSpan.FromDays(16);

            /// <summary>
            /// Gets or sets session sleep time.
            /// </summary>
            public static TimeSpan SessionSleepTime = TimeSpan.FromMinutes(5);

            /// <summary>
            /// Gets or sets lifetime for an expired user session with the last session state. For example, this lifetime allows to open the same Designer window.
            /// </summary>
            public static TimeSpan SessionExpiredLifeTime = TimeSpan.FromDays(1);
        }

        #endregion

        #region StiServerConfig.Data

        /// <summary>
        /// Provides a set of properties and methods for customizing data settings.
        /// </summary>
		public static class Data
        {
            /// <summary>
            /// Gets or sets time to wait while establishing a connection before terminating the attempt and generating an error.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(30)]
            public static int ConnectionTimeOut = 30;
        }

        #endregion

        #region StiServerConfig.Processors

        /// <summary>
        /// Provides a set of properties and methods for customizing processors settings.
        /// </summary>
		public static class Processors
        {
            /// <summary>
            /// Gets or sets the timeout value indicating the size of the queue checking interval by the processor.
            /// </summary>
			public static TimeSpan ElementsProcessorSuspendTime = TimeSpan.FromHours(1);

            /// <summary>
            /// Gets or sets the timeout value indicating the size of the queue checking interval by the email sender.
            /// </summary>
			public static TimeSpan EmailsProcessorSuspendTime = TimeSpan.FromSeconds(20);

            /// <summary>
            /// Gets or sets the timeout value indicating the size of the queue checking interval by the tasks processor.
            /// </summary>
			public static TimeSpan TasksProcessorSuspendTime = TimeSpan.FromMilliseconds(500);

            /// <summary>
            /// Gets or sets the timeout value indicating the frequency of utils handling by the clean-up processor.
            /// </summary> 
			public static TimeSpan UtilsProcessorSuspendTime = TimeSpan.FromDays(1);
        }
        #endregion

        #region StiServerConfig.Log

        /// <summary>
        /// Provides a set of properties and methods for customizing log settings.
        /// </summary>
		public static class Log
        {
            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to a debug window.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowWriteToDebug = false;

            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to a console window.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowWriteToConsole = false;

            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to a event log.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowWriteToEventLog = false;

            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to files. NOT ACTIVE.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowWriteToFile = false;

            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to trace.axd file.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowWriteToTrace = false;

            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to System-Exceptions azure table.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool AllowWriteToExceptionTable = true;

            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to System-Log azure table.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowWriteToLogTable = false;

            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to System-Monitor azure table.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool AllowWriteToMonitor = true;

            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to System-Errors azure table.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowWriteToCommandErrors = false;

            /// <summary>
            /// Gets or sets value which indicates the necessary to write logs to Item-Log azure table.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowWriteToWorkspaceLog = false;
        }
        #endregion

        #region StiServerConfig.LoginUi

        /// <summary>
        /// Provides a set of properties and methods for customizing login user interface.
        /// </summary>
        public class LoginUi
        {
            /// <summary>
            /// Gets or sets value which indicates that a signup link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowSignUp { get; set; } = true;
        }
        #endregion

        #region StiServerConfig.MainUi

        /// <summary>
        /// Provides a set of properties and methods for customizing items pages user interface.
        /// </summary>
        public class MainUi
        {
            /// <summary>
            /// Gets or sets value which indicates that a 'More' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowMore { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'Show Versions' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowVersions { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'Show Usage' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowUsing { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'Show Acces Keys' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowAccessKey { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'Upload' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowUpload { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'Download' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowDownload { get; set; } = true;
        }
        #endregion

        #region StiServerConfig.NavigationUi

        /// <summary>
        /// Provides a set of properties and methods for customizing window head user interface.
        /// </summary>
        public class NavigationUi
        {
            /// <summary>
            /// Gets or sets value which indicates that a 'New' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowNew { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'All Elements' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowAllElements { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'Reports' section is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowReports { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'Data' section is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowData { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'System' section is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowSystem { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'Schedulers' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowSchedulers { get; set; } = true;

            /// <summary>
            /// Gets or sets value which indicates that a 'Users' link is displayed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool ShowUsers { get; set; } = true;
        }
        #endregion

        #region StiServerConfig.Reports

        /// <summary>
        /// Provides a set of properties and methods for customizing reports settings.
        /// </summary>
        public static class Reports
        {
            #region StiServerConfig.Reports.ReportRenderingCache

            /// <summary>
            /// Provides a set of properties and methods for customizing cache settings.
            /// </summary>
            public static class ReportRenderingCache
            {
                /// <summary>
                /// Gets or sets value which indicates that cache mechanism must be used.
                /// </summary>
                [global::System.ComponentModel.DefaultValue(false)]
                public static bool AllowReportCache = false;

                /// <summary>
                /// Gets or sets the size of the data after which the viewing mode is switched from non-cached to pagination
                /// </summary>
                [global::System.ComponentModel.DefaultValue(10000000)]
                public static int EnablePaginationAfterSnapshotSize = 10000000;

                /// <summary>
                /// Gets or sets the number of pages that are always present in the cache, and excluded from rendering.
                /// </summary>
                [global::System.ComponentModel.DefaultValue(50)]
                public static int AmountOfQuickAccessPages
                {
                    // There is no backing field; the value lives in StiOptions.Engine.ReportCache.
                    // It is shared with every other reader of that engine option, and setting it
                    // here changes it for the whole process.
                    get
                    {
                        // If this is the first touch of the class, the static constructor runs
                        // just before this read and it returns 50. Later reads follow any direct
                        // change to the engine option.
                        return StiOptions.Engine.ReportCache.AmountOfQuickAccessPages;
                    }
                    set
                    {
                        // There is no range check here. Any int, including zero or a negative
                        // number, goes straight to the engine.
                        StiOptions.Engine.ReportCache.AmountOfQuickAccessPages = value;
                    }
                }
                /// <summary>
                /// Gets or sets the number of pages after which the caching mode will be used. Valid only if AllowCache is set true.
                /// </summary>
                [global::System.ComponentModel.DefaultValue(100)]
                public static int LimitForStartUsingCache
                {
                    // Reads the engine option directly, like the property above.
                    get
                    {
                        return StiOptions.Engine.ReportCache.LimitForStartUsingCache;
                    }
                    set
                    {
                        // Stored even when AllowReportCache is false. The condition in the summary
                        // is not checked here.
                        StiOptions.Engine.ReportCache.LimitForStartUsingCache = value;
                    }
                }
                /// <summary>
                /// Gets or sets the number that determine a need to start GC.Collect after the processing each number of pages.
                /// </summary>
                [global::System.ComponentModel.DefaultValue(1000)]
                public static int AmountOfProcessedPagesForStartGcCollect
                {
                    // The engine option behind this is paired with AllowGcCollect below.
                    get
                    {
                        return StiOptions.Engine.ReportCache.AmountOfProcessedPagesForStartGCCollect;
                    }
                    set
                    {
                        StiOptions.Engine.ReportCache.AmountOfProcessedPagesForStartGCCollect = value;
                    }
                }
                /// <summary>
                /// Gets or sets value that determines a need to GC.Collect using.
                /// </summary>
                [global::System.ComponentModel.DefaultValue(true)]
                public static bool AllowGcCollect
                {
                    // Backed by StiOptions.Engine.ReportCache.AllowGCCollect. The engine option
                    // spells "GC" in capitals, unlike this property, which matters when searching
                    // for it.
                    get
                    {
                        return StiOptions.Engine.ReportCache.AllowGCCollect;
                    }
                    set
                    {
                        StiOptions.Engine.ReportCache.AllowGCCollect = value;
                    }
                }

                /// <summary>
                /// Runs once, just before the first access to any member of ReportRenderingCache,
                /// and writes these values into the engine options. Until then the engine keeps its
                /// own values. The constructor finishes before the first setter body runs, so a
                /// value the host assigns first is not overwritten. The DefaultValue attributes
                /// assign nothing, so keep them equal to these numbers.
                /// </summary>
                static ReportRenderingCache()
                {
                    AmountOfQuickAccessPages = 50;
                    LimitForStartUsingCache = 100;
                    AmountOfProcessedPagesForStartGcCollect = 1000;
                    AllowGcCollect = true;
                }
            }
            #endregion

            /// <summary>
            /// Gets or sets value that determines a need to report compilation using.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool AllowReportCompilation = true;

            /// <summary>
            /// Gets or sets value that determines a need to reports engine using.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(true)]
            public static bool AllowReportEngine = true;

            /// <summary>
            /// Gets or sets lifetime of report snapshot in a cache and in a database.
            /// </summary>
            public static TimeSpan CompiledReportLifeTime = TimeSpan.FromDays(1);

            /// <summary>
            /// Gets or sets value which indicates that the report rendering progress will be call each n sec.
            /// </summary>
            public static TimeSpan InvokeReportRenderingProgressEachTime = TimeSpan.FromSeconds(0.5);

            /// <summary>
            /// Gets or sets value which indicates that the mailing will be call each n sec.
            /// </summary>
            public static TimeSpan InvokeMailingProgressEachTime = TimeSpan.FromSeconds(0.5);

            /// <summary>
            /// Gets or sets value which indicates that the report exporting progress will be call each n sec.
            /// </summary>
            public static TimeSpan InvokeReportExportingProgressEachTime = TimeSpan.FromSeconds(0.5);

            /// <summary>
            /// Gets or sets lifetime of a saved report page.
            /// </summary>
            public static TimeSpan ReportHotPageLifeTime = TimeSpan.FromHours(1);

            /// <summary>
            /// Gets or sets lifetime of last user view on the server.
            /// </summary>
            public static TimeSpan ReportUserViewLifeTime = TimeSpan.FromHours(4);

            /// <summary>
            /// Gets or sets the maximum domain usage counter.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(10)]
            public static int MaximumDomainUsageCounter = 10;

            /// <summary>
            /// Gets or sets the maximum number of pages in a subreport. The memory usage increases with a high number of pages.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(200)]
            public static int MaximumPagesInSubReport = 200;

            /// <summary>
            /// Gets or sets the QR Code ECI mode.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(StiQRCodeECIMode.Win1251)]
            public static StiQRCodeECIMode QRCodeECIMode = StiQRCodeECIMode.Win1251;

            /// <summary>
            /// These are plain fields with no link to the engine options, unlike
            /// ReportRenderingCache. A value set here reaches only code that reads these fields.
            /// With the defaults, blocks start after page 20 and hold up to 30 pages, with
            /// BlockSize as the size threshold.
            /// </summary>
            public static class ReportBlocks
            {
                /// <summary>
                /// Gets or sets value, that determines ability to save parts of report snapshot as independent blocks.
                /// </summary>
                [global::System.ComponentModel.DefaultValue(true)]
                public static bool AllowReportBlocks = true;

                /// <summary>
                /// Gets or sets the number of pages after the engine will start blocks saving. Valid only if Core.Reports.ReportIntermediateSave is set True.
                /// </summary>
                [global::System.ComponentModel.DefaultValue(20)]
                public static int EnableBlockAfterPage = 20;

                /// <summary>
                /// Gets or sets the size of block after which the engine will begin creating a new block. Valid only if Core.Reports.ReportIntermediateSave is set True.
                /// </summary>
                [global::System.ComponentModel.DefaultValue(10000000)]
                public static int BlockSize = 10000000;

                /// <summary>
                /// Gets or sets the amount of pages that will be put in a block. Valid only if Core.Reports.ReportIntermediateSave is set True.
                /// </summary>
                [global::System.ComponentModel.DefaultValue(30)]
                public static int PagesInOneBlock = 30;
            }
        }
        #endregion

        #region StiServerConfig.Smtp

        /// <summary>
        /// Provides a set of properties and methods for customizing smtp server settings.
        /// </summary>
        public class Smtp
        {
            /// <summary>
            /// Gets or sets the name of host SMTP address used for sending mail.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string Host = "";

            /// <summary>
            /// Gets or sets name of host SMTP port used for sending mail.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(0)]
            public static int Port = 0;

            /// <summary>
            /// Gets or sets the user name of SMTP server.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string UserName = "";

            /// <summary>
            /// Gets or sets the password of SMTP server.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string Password = "";

            /// <summary>
            /// Gets or sets the sender email of SMTP server.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string SenderEmail = "";

            /// <summary>
            /// Gets or sets a value indicating whether the SMTP server uses the Secure Sockets Layer (SSL) protocol to encrypt the data.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool EnableSsl { get; set; } = false;

            /// <summary>
            /// Gets or sets a value false if the SMTP server will be manually added in each new user account.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowAutoSharing { get; set; } = false;

            /// <summary>
            /// Gets or sets the amount of time after which an active attempt to establish a connection to SMTP server will be dropped in a moment.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(100000)]
            public static int Timeout = 100000;

            /// <summary>
            /// Gets or sets the max attachment size value.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(5000000L)]
            public static long MaxAttachmentSize = 5000000;
        }
        #endregion

        #region StiServerConfig.SmtpServer

        /// <summary>
        /// Provides a set of properties and methods for customizing smtp server settings.
        /// </summary>
        public class SmtpServer
        {
            /// <summary>
            /// Gets or sets the name of host SMTP address used for sending mail.
            /// </summary>
            [Obsolete("Please use StiServerConfig.Smtp.Host instead StiServerConfig.SmtpServer.Host!")]
            public static string Host
            {
                // This obsolete wrapper has no storage of its own, so Smtp.Host and
                // SmtpServer.Host always hold the same value. Obsolete without the error flag only
                // raises a compiler warning where it is used.
                get
                {
                    return Smtp.Host;
                }
                set
                {
                    // Assigned without checks; null is stored as is in Smtp.Host.
                    Smtp.Host = value;
                }
            }
            /// <summary>
            /// Gets or sets name of host SMTP port used for sending mail.
            /// </summary>
            [Obsolete("Please use StiServerConfig.Smtp.Port instead StiServerConfig.SmtpServer.Port!")]
            public static int Port
            {
                // Forwards to Smtp.Port, so reads also see changes made through Smtp.Port
                // directly.
                get
                {
                    return Smtp.Port;
                }
                set
                {
                    // No range check is made here; any int reaches Smtp.Port.
                    Smtp.Port = value;
                }
            }

            /// <summary>
            /// Gets or sets the user name of SMTP server.
            /// </summary>
            [Obsolete("Please use StiServerConfig.Smtp.UserName instead StiServerConfig.SmtpServer.UserName!")]
            public static string UserName
            {
                get
                {
                    return Smtp.UserName;
                }
                set
                {
                    Smtp.UserName = value;
                }
            }

            /// <summary>
            /// Gets or sets the password of SMTP server.
            /// </summary>
            [Obsolete("Please use StiServerConfig.Smtp.Password instead StiServerConfig.SmtpServer.Password!")]
            public static string Password
            {
                get
                {
                    return Smtp.Password;
                }
                set
                {
                    Smtp.Password = value;
                }
            }

            /// <summary>
            /// Gets or sets the sender email of SMTP server.
            /// </summary>
            [Obsolete("Please use StiServerConfig.Smtp.SenderEmail instead StiServerConfig.SmtpServer.SenderEmail!")]
            public static string SenderEmail
            {
                get
                {
                    return Smtp.SenderEmail;
                }
                set
                {
                    Smtp.SenderEmail = value;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether the SMTP server uses the Secure Sockets Layer (SSL) protocol to encrypt the data.
            /// </summary>
            [Obsolete("Please use StiServerConfig.Smtp.EnableSsl instead StiServerConfig.SmtpServer.EnableSsl!")]
            public static bool EnableSsl
            {
                // Smtp.EnableSsl is an auto-property rather than a field, so this wrapper goes
                // through its accessors.
                get
                {
                    return Smtp.EnableSsl;
                }
                set
                {
                    Smtp.EnableSsl = value;
                }
            }

            /// <summary>
            /// Gets or sets the amount of time after which an active attempt to establish a connection to SMTP server will be dropped in a moment.
            /// </summary>
            [Obsolete("Please use StiServerConfig.Smtp.Timeout instead StiServerConfig.SmtpServer.Timeout!")]
            public static int Timeout
            {
                // Forwards the raw int. Nothing here converts units, so it means whatever readers
                // of Smtp.Timeout take it to mean.
                get
                {
                    return Smtp.Timeout;
                }
                set
                {
                    Smtp.Timeout = value;
                }
            }

            /// <summary>
            /// Gets or sets the max attachment size value.
            /// </summary>
            [Obsolete("Please use StiServerConfig.Smtp.MaxAttachmentSize instead StiServerConfig.SmtpServer.MaxAttachmentSize!")]
            public static long MaxAttachmentSize
            {
                // Typed long to match Smtp.MaxAttachmentSize, so values above int.MaxValue pass
                // through without truncation.
                get
                {
                    return Smtp.MaxAttachmentSize;
                }
                set
                {
                    Smtp.MaxAttachmentSize = value;
                }
            }
        }
        #endregion

        #region StiServerConfig.Stop

        /// <summary>
        /// Provides a set of properties and methods for customizing stop button behaviour settings.
        /// </summary>
		public static class Stop
        {
            /// <summary>
            /// Gets or sets lifetime of the same StopEvent for each rendering.
            /// </summary>
            public static TimeSpan StopRenderingAfterTime = TimeSpan.FromSeconds(15);
        }
        #endregion

        #region StiServerConfig.Storage

        /// <summary>
        /// Provides a set of properties and methods for customizing storage settings.
        /// </summary>
		public static class Storage
        {
            #region StiServerConfig.Storage.Databases

            /// <summary>
            /// Provides a set of properties and methods for working with databases.
            /// </summary>
            public static class Databases
            {
                #region StiServerConfig.Storage.Databases.MySql

                /// <summary>
                /// Provides a set of properties and methods for working with MySql databases.
                /// </summary>
                public static class MySql
                {
                    /// <summary>
                    /// Gets or sets a connection string for MySql databases.
                    /// </summary>
					[Obsolete("Please use StiServerConfig.Storage.MySqlConnectionString instead StiServerConfig.Storage.Databases.MySql.ConnectionString!")]
                    public static string ConnectionString
                    {
                        // Returns the raw setting, which may be empty. GetConnectionString below
                        // always yields a non-empty string.
                        get
                        {
                            return StiServerConfig.Storage.MySqlConnectionString;
                        }
                        set
                        {
                            // Writes the same field as Storage.MySqlConnectionString, so the old
                            // and new names stay in step.
                            StiServerConfig.Storage.MySqlConnectionString = value;
                        }
                    }

                    /// <summary>
                    /// Returns the configured MySQL connection string, or a fixed literal when none
                    /// is set.
                    /// </summary>
                    public static string GetConnectionString()
                    {
                        // Null, empty and whitespace-only values all count as not set. For
                        // example, "  " falls through to the literal below.
                        if (!string.IsNullOrWhiteSpace(StiServerConfig.Storage.MySqlConnectionString))
                            return StiServerConfig.Storage.MySqlConnectionString;

                        // This is a fixed literal that no setting can alter. Callers receive it
                        // whenever MySqlConnectionString is blank.
                        return "Server=myServerAddress; Database=myDataBase;UserId=myUsername; Pwd=myPassword;";
                    }
                }
                #endregion

                #region StiServerConfig.Storage.Databases.MsSql

                /// <summary>
                /// Provides a set of properties and methods for working with MsSql databases.
                /// </summary>
                public static class MsSql
                {
                    /// <summary>
                    /// Gets or sets a connection string for MsSql databases.
                    /// </summary>
					[Obsolete("Please use StiServerConfig.Storage.MsSqlConnectionString instead StiServerConfig.Storage.Databases.MsSql.ConnectionString!")]
                    public static string ConnectionString
                    {
                        get
                        {
                            return StiServerConfig.Storage.MsSqlConnectionString;
                        }
                        set
                        {
                            StiServerConfig.Storage.MsSqlConnectionString = value;
                        }
                    }

                    /// <summary>
                    /// Same rule as the MySQL variant: a blank MsSqlConnectionString returns the
                    /// literal below.
                    /// </summary>
                    public static string GetConnectionString()
                    {
                        if (!string.IsNullOrWhiteSpace(StiServerConfig.Storage.MsSqlConnectionString))
                            return StiServerConfig.Storage.MsSqlConnectionString;

                        // Integrated Security=False makes SQL Server authenticate with the User ID
                        // and Password in the string rather than the Windows account of the
                        // process.
                        return "Data Source=myServerAddress;Initial Catalog=myDataBase; User ID=myUsername; Password=myPassword;Integrated Security=False;";
                    }
                }
                #endregion

                #region StiServerConfig.Storage.Databases.SqlCe

                /// <summary>
                /// Provides a set of properties and methods for working with SqlCe databases.
                /// </summary>
                public static class SqlCe
                {
                    /// <summary>
                    /// Gets or sets a connection string for SqlCe databases.
                    /// </summary>
					[Obsolete("Please use StiServerConfig.Storage.SqlCeConnectionString instead StiServerConfig.Storage.Databases.SqlCe.ConnectionString!")]
                    public static string ConnectionString
                    {
                        get
                        {
                            return StiServerConfig.Storage.SqlCeConnectionString;
                        }
                        set
                        {
                            StiServerConfig.Storage.SqlCeConnectionString = value;
                        }
                    }

                    /// <summary>
                    /// Uses the same blank check as the other two, but the fallback is built from a
                    /// file path rather than a fixed literal.
                    /// </summary>
                    public static string GetConnectionString()
                    {
                        if (!string.IsNullOrWhiteSpace(StiServerConfig.Storage.SqlCeConnectionString))
                            return StiServerConfig.Storage.SqlCeConnectionString;

                        // Built on every call from StiServerFile.Databases.GetSqlCeDatabaseFile(),
                        // so the result follows whatever that returns at the time. The $@ prefix
                        // affects only the literal text; the inserted path is used exactly as
                        // returned. Persist Security Info=False keeps security details out of the
                        // connection string once it is open.
                        return $@"Data Source = {StiServerFile.Databases.GetSqlCeDatabaseFile()}; Persist Security Info=False;";
                    }
                }
                #endregion
            }
            #endregion

            /// <summary>
            /// Gets or sets a connection string for MySql database server.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string MySqlConnectionString = "";

            /// <summary>
            /// Gets or sets a connection string for MsSql database server.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string MsSqlConnectionString = "";

            /// <summary>
            /// Gets or sets a connection string for SqlCe database server.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string SqlCeConnectionString = "";

            /// <summary>
            /// Gets or sets a connection string for Azure Service Bus.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string AzureServiceBusConnectionString = "";

            /// <summary>
            /// Gets or sets a connection string for Redis server that supports Azure Cache.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string AzureRedisConnectionString = "";

            /// <summary>
            /// Gets or sets a connection string for Azure BLOB storage.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string AzureBlobStorageConnectionString = "";

            /// <summary>
            /// Gets or sets a connection string for Azure File storage.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string AzureFileStorageConnectionString = "";

            /// <summary>
            /// Gets or sets a connection string for different modifications (StorageParameter argument available to access).
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string ModificationsConnectionString = "";

            /// <summary>
            /// Gets or sets a path in a file system for binary objects.
            /// </summary>
			[global::System.ComponentModel.DefaultValue("")]
            public static string BinaryFileStoragePath = "";


            /// <summary>
            /// Gets or sets value which indicates that default MySql database server is used.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool GenericMySql = false;

            /// <summary>
            /// Gets or sets type of sql database server.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(PriviVelType.SqlCe)]
            public static PriviVelType DatabaseType = PriviVelType.SqlCe;

            /// <summary>
            /// Gets or sets type of service bus storage.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(StiServiceBusType.SqlQueue)]
            public static StiServiceBusType ServiceBusType = StiServiceBusType.SqlQueue;

            /// <summary>
            /// Gets or sets type of binary storage.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(StiBinaryStorageType.SqlCe)]
            public static StiBinaryStorageType BinaryStorageType = StiBinaryStorageType.SqlCe;

            /// <summary>
            /// Gets or sets type of signals storage.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(StiSignalsType.SqlTable)]
            public static StiSignalsType SignalsType = StiSignalsType.SqlTable;


            /// <summary>
            /// Gets or sets lifetime of service bus message in a queue.
            /// </summary>
            internal static TimeSpan QueueMessageLifeTime = TimeSpan.FromDays(10);

            /// <summary>
            /// Gets or sets lifetime of signals in a cache.
            /// </summary>
            internal static TimeSpan AzureRedisSignalLifeTime = TimeSpan.FromMinutes(1);

            /// <summary>
            /// Gets or sets value which indicates that it is necessary to auto-renew the service bus message.
            /// </summary>
            internal static TimeSpan QueueMessageRenewalTime = TimeSpan.FromMinutes(0.5);

            /// <summary>
            /// Gets or sets value which indicates that it is necessary to lock the service bus message for a certain period while it is awaiting some action.
            /// </summary>
            internal static TimeSpan QueueMessageLockDuration = TimeSpan.FromMinutes(2);
        }
        #endregion

        #region StiServerConfig.System

        /// <summary>
        /// Provides a set of properties and methods for customizing system settings.
        /// </summary>
		public static class System
        {
            /// <summary>
            /// Gets or sets value which determine a max amount items in one signal 
            /// </summary>
            public const int MaxItemsInOneSignal = 20;

            /// <summary>
            /// Gets or sets guest key value, If needed.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            public static string GuestKey { get; set; } = "";

            /// <summary>
            /// Gets or sets value which determine a max size of file in a solid mode.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(100000000L)]
            public static long MaxSolidFileSize = 100000000;

            /// <summary>
            /// Gets or sets request timeout for Viewer controls.
            /// </summary>
			[global::System.ComponentModel.DefaultValue(30)]
            public static int RequestTimeoutViewer = 30;

            /// <summary>
            /// Gets or sets request timeout for Designer controls.
            /// </summary>
			[global::System.ComponentModel.DefaultValue(30)]
            public static int RequestTimeoutDesigner = 30;

            /// <summary>
            /// Gets or sets value which determine the count of parallel processed tasks.
            /// </summary>
			[global::System.ComponentModel.DefaultValue(4)]
            public static int TaskProcessorsCount = 4;

            /// <summary>
            /// Gets or sets value which determine allows using threads for some operations.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(false)]
            public static bool AllowThread { get; set; } = false;

            /// <summary>
            /// Gets or sets value which determine a lifetime of temporary objects.
            /// </summary>
			public static TimeSpan BusinessObjectLifeTime = TimeSpan.FromDays(30);

            /// <summary>
            /// Gets or sets value which determine how often to transfer the progress of the operation is executed.
            /// </summary>
			public static TimeSpan InvokeProgressEachTime = TimeSpan.FromSeconds(1);

            /// <summary>
            /// Gets or sets value which determine a lifetime of lock notification messages.
            /// </summary>
			public static TimeSpan LockedNotificationLifeTime = TimeSpan.FromHours(1);

            /// <summary>
            /// Gets or sets value which determine a lifetime of semaphore elements in the storage.
            /// </summary>
			public static TimeSpan SemaphoreLifeTime = TimeSpan.FromHours(1);

            /// <summary>
            /// Gets or sets value which determine a lifetime of signal elements in the storage or cache.
            /// </summary>
			public static TimeSpan SignalLifeTime = TimeSpan.FromMinutes(10);

            /// <summary>
            /// Gets or sets value which determine a lifetime of elements in System-Logs table log.
            /// </summary>
			public static TimeSpan LogElementsLifeTime = TimeSpan.FromDays(1);

            /// <summary>
            /// Gets or sets value which determine a lifetime of Task Manifest object.
            /// </summary>
			public static TimeSpan TaskManifestLifeTime = TimeSpan.FromHours(1);

            /// <summary>
            /// Gets or sets value which determine a need of using the task manifest in the return task command.
            /// </summary>
			[global::System.ComponentModel.DefaultValue(false)]
            public static bool DelayForReturnTaskCommand = false;

            /// <summary>
            /// Gets or sets value which determine the need to pack messages when set a lot of events, should be set to true in production.
            /// </summary>
			[global::System.ComponentModel.DefaultValue(true)]
            public static bool AllowPacking
            {
                // There is no backing field; reads and writes go to
                // Base.Helpers.CydeRoer.AllowPacking. Nothing here sets it at startup, so the
                // DefaultValue(true) attribute only describes the intent. The actual starting
                // value is whatever CydeRoer holds.
                get
                {
                    return Base.Helpers.CydeRoer.AllowPacking;
                }
                set
                {
                    // Setting this changes packing for every user of CydeRoer in the process, not
                    // only for server code.
                    Base.Helpers.CydeRoer.AllowPacking = value;
                }
            }
        }
        #endregion

        #region StiServerConfig.Web

        /// <summary>
        /// Provides a set of properties and methods for customizing web links settings.
        /// </summary>
		public static class Web
        {
            /// <summary>
            /// Provides a backend implementation for HTTP. URLs for Stimulsoft ASP.NET WebServer.
            /// </summary>
            public static string CoreUrl = "http://localhost:40010";

            /// <summary>
            /// Provides a frontend implemenation for HTTP. URLs for HTML5 Viewer Frontend.
            /// </summary>
            public static string ShareUrl = "http://localhost:40010";

            /// <summary>
            /// Gets or sets a link to HOME page ot the project.
            /// </summary>
			public static string HomeUrl = "https://www.vendor.example/";

            /// <summary>
            /// Gets or sets a link to SUPPORT page ot the project.
            /// </summary>
			public static string SupportUrl = "https://www.vendor.example/support/";

            /// <summary>
            /// Gets or sets a link to LOGO of the project.
            /// </summary>
			public static string LogoUrl = "https://admin.vendor.example/logos/logo.png";
        }
        #endregion
    }
}
