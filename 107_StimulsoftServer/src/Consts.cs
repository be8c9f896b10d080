/*
 * Holds the fixed names the server uses for its message queues, stored resource categories and
 * tables, plus account and template settings for outside services. Every member is a compile-time
 * constant except Queues.All, a static readonly array, so none of these values can be reassigned
 * at run time. Queue and table names are capitalised hyphenated words, while resource names are
 * lower-case hyphenated words.
 */
namespace Stimulsoft.Server
{
    /// <summary>
    /// Because this outer class is internal, its nested public classes and public constants can
    /// still only be reached from inside this assembly.
    /// </summary>
    internal static class Consts
    {
        public static class Queues
        {
            #region Queues.Fields

            /// <summary>
            /// Each queue constant is a complete queue name string, compared exactly as written.
            /// </summary>
            internal const string SystemEmailTasks = "System-Email-Tasks";
            internal const string SystemMonitorChecks = "System-Monitor-Checks";
            internal const string SystemQuotaTasks = "System-Quota-Tasks";
            internal const string SystemTasks = "System-Tasks";
            /// <summary>
            /// All repeats the four queue names as literals, in the same order as the constants
            /// above, rather than referring to them. Adding or renaming a queue therefore means
            /// editing both the constant and this array; otherwise any code that loops over All
            /// misses it or uses the old name.
            /// </summary>
            internal static readonly string[] All = { "System-Email-Tasks", "System-Monitor-Checks", "System-Quota-Tasks", "System-Tasks" };
            #endregion
        }

        public static class GatewayAPI
        {
            #region GatewayAPI.Fields

            /// <summary>
            /// These gateway values are const, so the compiler copies them into every place that
            /// uses them. Setting different account values means rebuilding, not changing
            /// configuration.
            /// </summary>
            internal const int PayProVendorAccountId = 0;
            internal const string PayProApiSecretKey = "";
            internal const string TwoCoVenderCode = "";
            internal const string TwoCoSecretKey = "";
            #endregion
        }

        public static class Resources
        {
            #region Resources.Fields

            /// <summary>
            /// Each resource constant names one category of stored objects. Note that Item maps to
            /// the plural value "items".
            /// </summary>
            public const string BusinessInvoiceFile = "business-invoice-files";
            public const string BusinessTemplate = "business-templates";
            public const string BusinessThumbnail = "business-thumbnails";
            public const string DeveloperFile = "developer-files";
            public const string Item = "items";
            public const string ItemImages = "item-images";
            public const string ReportBigThumbnail = "report-big-thumbnails";
            public const string ReportBookmark = "report-bookmarks";
            public const string ReportHotPage = "report-hot-pages";
            public const string ReportMetric = "report-metrics";
            public const string ReportPage = "report-pages";
            public const string ReportPageBlock = "report-page-blocks";
            public const string ReportSmallThumbnail = "report-small-thumbnails";
            public const string ReportVeryBigThumbnail = "report-verybig-thumbnails";
            public const string SystemCheck = "system-checks";
            public const string SystemEmailTemplate = "system-email-templates";
            public const string SystemLicenseKey = "system-license-keys";
            public const string SystemTaskManifest = "system-task-manifests";
            #endregion
        }

        /// <summary>
        /// Groups the credentials, API address, template ids and mailing-list ids used by code that
        /// talks to the mail service named by this class.
        /// </summary>
        public static class Sendpulse
        {
            #region SendPulse.Fields

            internal const string UserId = "";
            internal const string SecretKey = "";
            internal const string ApiUrl = "https://api.sendpulse.com";

            /// <summary>
            /// There is one template id per language, marked by the En, De and Ru suffix. The ids
            /// are stored as strings rather than numbers, so they can be used as text without
            /// conversion.
            /// </summary>
            internal const string WelcomTamplateEnId = "489743";
            internal const string WelcomTamplateDeId = "493050";
            internal const string WelcomTamplateRuId = "493041";

            /// <summary>
            /// The mailing lists follow the same En, De and Ru pattern. MailingListsAllId is a
            /// fourth id kept alongside the three per-language ids.
            /// </summary>
            internal const string MailingListsEnId = "1142189";
            internal const string MailingListsDeId = "1142994";
            internal const string MailingListsRuId = "1142995";
            internal const string MailingListsAllId = "1143003";
            #endregion
        }

        /// <summary>
        /// Each table constant is the exact table name used for storage, in capitalised hyphenated
        /// form.
        /// </summary>
        internal static class Tables
        {
            #region Tables.Fields

            internal const string DeveloperFiles = "Developer-Files";
            internal const string DeveloperReleases = "Developer-Releases";
            internal const string DeveloperProducts = "Developer-Products";
            internal const string DeveloperServerActivations = "Developer-Server-Activations";
            internal const string DeveloperMachineAddresses = "Developer-Machine-Addresses";
            internal const string DeveloperMachineGuids = "Developer-Machine-Guids";
            internal const string Items = "Items";
            internal const string ItemDataManifests = "Item-Data-Manifests";
            internal const string ItemFileManifests = "Item-File-Manifests";
            internal const string ItemLog = "Item-Log";
            internal const string ItemRefreshes = "Item-Refreshes";
            internal const string ItemVersions = "Item-Versions";
            internal const string FormResponses = "Form-Responses";
            internal const string FormFieldResponses = "Form-Field-Responses";
            internal const string ReportHotPages = "Report-Hot-Pages";
            internal const string ReportHotPageRequests = "Report-Hot-Page-Requests";
            internal const string ReportManifests = "Report-Manifests";
            /// <summary>
            /// The member name includes "Public", but the table name it holds is
            /// "Report-Find-Requests"; anything that matches on the stored name must use the value,
            /// not the member name.
            /// </summary>
            internal const string ReportPublicFindRequests = "Report-Find-Requests";
            internal const string ReportPages = "Report-Pages";
            internal const string ReportPageBlocks = "Report-Page-Blocks";
            internal const string SystemCommandErrors = "System-Command-Errors";
            internal const string SystemExceptions = "System-Exceptions";
            internal const string SystemLicenseKeys = "System-License-Keys";
            internal const string SystemLog = "System-Log";
            internal const string SystemMonitorReceivers = "System-Monitor-Receivers";
            internal const string SystemResources = "System-Resources";
            internal const string SystemSemaphores = "System-Semaphores";
            internal const string SystemSignals = "System-Signals";
            internal const string SystemStopEvents = "System-Stop-Events";
            internal const string SystemTaskManifests = "System-Task-Manifests";
            internal const string SystemTinyKeys = "System-Tiny-Keys";
            internal const string Users = "Users";
            internal const string UserActivations = "User-Activations";
            internal const string UserInvites = "User-Invites";
            internal const string UserNotifications = "User-Notifications";
            internal const string UserOrders = "User-Orders";
            internal const string UserResetPasswords = "User-Reset-Passwords";
            internal const string UserRoles = "User-Roles";
            internal const string UserSessions = "User-Sessions";
            internal const string UserSettings = "User-Settings";
            internal const string UserSubscriptions = "User-Subscriptions";
            internal const string UserWorkspaces = "User-Workspaces";
            internal const string UserWorkspaceLogs = "User-Workspace-Logs";
            #endregion
        }
    }
}
