/*
 * Holds string constants that name groups of commands. Each field here has a field of the same
 * name in CommandExecutorGroups, and the two values differ only in the suffix: for example,
 * Reports gives StiReportCommands here and StiReportCommandExecutors there. As const values they
 * are compiled into the code that uses them, so a changed value takes effect only after that code
 * is rebuilt.
 */
namespace Stimulsoft.Server.Objects {
    public class CommandGroups {

        #region Fields

        public const string Connections = "StiConnectionCommands";

        public const string BusinessCompanies = "StiCompanyCommands";

        public const string BusinessCustomers = "StiCustomerCommands";

        public const string BusinessInvoices = "StiInvoiceCommands";

        public const string BusinessInvoiceFiles = "StiInvoiceFileCommands";

        public const string BusinessInvoiceFileResources = "StiInvoiceFileResourceCommands";

        public const string BusinessInvoicePayments = "StiInvoicePaymentCommands";

        public const string BusinessNumbers = "StiNumberCommands";

        public const string BusinessPaymentMethods = "StiPaymentMethodCommands";

        public const string BusinessPaymentTerms = "StiPaymentTermsCommands";

        public const string BusinessProducts = "StiProductCommands";

        public const string BusinessTaxes = "StiTaxCommands";

        /// <summary>
        /// The order of these two fields is the reverse of CommandExecutorGroups; declaration order
        /// has no effect on const values or on how they are looked up.
        /// </summary>
        public const string BusinessTemplateResources = "StiTemplateResourceCommands";

        public const string BusinessTemplates = "StiTemplateCommands";

        public const string DataQueries = "StiDataQueryCommands";

        public const string DataSources = "StiDataSourceCommands";

        public const string DataTables = "StiDataTableCommands";

        public const string DeveloperBuilds = "StiDeveloperBuildCommands";

        public const string DeveloperFiles = "StiDeveloperFileCommands";

        public const string DeveloperFileResources = "StiDeveloperFileResourceCommands";

        public const string DeveloperProducts = "StiDeveloperProductCommands";

        public const string DeveloperReleases = "StiDeveloperReleaseCommands";

        public const string DeveloperSearch = "StiDeveloperSearchCommands";

        public const string DeveloperServerActivations = "StiDeveloperServerActivationCommands";

        public const string Emails = "StiEmailCommands";

        public const string EmailTemplates = "StiEmailTemplateCommands";

        public const string Items = "StiItemCommands";

        public const string ItemResources = "StiItemResourceCommands";

        public const string Licenses = "StiLicenseCommands";

        public const string Monitor = "StiMonitorCommands";

        public const string Notifications = "StiNotificationCommands";

        public const string Orders = "StiOrderCommands";

        public const string Reports = "StiReportCommands";

        public const string Roles = "StiRoleCommands";

        public const string Schedulers = "StiSchedulerCommands";

        /// <summary>
        /// This is a command group name ending in Commands, a different string from the entries of
        /// SignalGroups, which end in Signals.
        /// </summary>
        public const string Signals = "StiSignalCommands";

        /// <summary>
        /// The class has no field for CommandList, Localizations, Software, System, Tasks or
        /// TinyKey, unlike CommandExecutorGroups.
        /// </summary>
        public const string Users = "StiUserCommands";

        public const string Workspaces = "StiWorkspaceCommands";

        public const string WorkspaceLogs = "StiWorkspaceLogCommands";

        #endregion
    }
}
