/*
 * Holds string constants that name groups of command executors, one per area such as business
 * records, developer files, reports or workspaces. Every value follows the pattern Sti + subject +
 * CommandExecutors, and the class keeps no state and has no methods. Each value is a const, so C#
 * copies it into every assembly that uses it when that assembly is compiled. Changing a value
 * therefore means rebuilding those assemblies too, or they keep the old string.
 */
namespace Stimulsoft.Server.Objects {
    public class CommandExecutorGroups {

        #region Fields

        /// <summary>
        /// CommandList, Localizations, Software, System, Tasks and TinyKey have no field of the
        /// same name in CommandGroups, so not every executor group here has a matching command
        /// group.
        /// </summary>
        public const string CommandList = "StiCommandListCommandExecutors";

        public const string Connections = "StiConnectionCommandExecutors";

        public const string BusinessCompanies = "StiCompanyCommandExecutors";

        public const string BusinessCustomers = "StiCustomerCommandExecutors";

        public const string BusinessInvoices = "StiInvoiceCommandExecutors";

        public const string BusinessInvoiceFiles = "StiInvoiceFileCommandExecutors";

        public const string BusinessInvoiceFileResources = "StiInvoiceFileResourceCommandExecutors";

        public const string BusinessInvoicePayments = "StiInvoicePaymentCommandExecutors";

        public const string BusinessNumbers = "StiNumberCommandExecutors";

        public const string BusinessPaymentMethods = "StiPaymentMethodCommandExecutors";

        /// <summary>
        /// Values are not formed mechanically from field names. Business fields drop the Business
        /// prefix and mostly turn singular, as BusinessCompanies becomes
        /// StiCompanyCommandExecutors, but this one keeps the plural Terms. Use the constant rather
        /// than building the string.
        /// </summary>
        public const string BusinessPaymentTerms = "StiPaymentTermsCommandExecutors";

        public const string BusinessProducts = "StiProductCommandExecutors";

        public const string BusinessTaxes = "StiTaxCommandExecutors";

        public const string BusinessTemplates = "StiTemplateCommandExecutors";

        public const string BusinessTemplateResources = "StiTemplateResourceCommandExecutors";

        public const string DataQueries = "StiDataQueryCommandExecutors";

        public const string DataSources = "StiDataSourceCommandExecutors";

        public const string DataTables = "StiDataTableCommandExecutors";

        public const string DeveloperBuilds = "StiDeveloperBuildCommandExecutors";

        public const string DeveloperFiles = "StiDeveloperFileCommandExecutors";

        public const string DeveloperFileResources = "StiDeveloperFileResourceCommandExecutors";

        public const string DeveloperProducts = "StiDeveloperProductCommandExecutors";

        public const string DeveloperReleases = "StiDeveloperReleaseCommandExecutors";

        public const string DeveloperSearch = "StiDeveloperSearchCommandExecutors";

        public const string DeveloperServerActivations = "StiDeveloperServerActivationCommandExecutors";

        public const string Emails = "StiEmailCommandExecutors";

        public const string EmailTemplates = "StiEmailTemplateCommandExecutors";

        public const string Items = "StiItemCommandExecutors";

        public const string ItemResources = "StiItemResourceCommandExecutors";

        public const string Licenses = "StiLicenseCommandExecutors";

        public const string Localizations = "StiLocalizationCommandExecutors";

        public const string Monitor = "StiMonitorCommandExecutors";

        public const string Notifications = "StiNotificationCommandExecutors";

        public const string Orders = "StiOrderCommandExecutors";

        public const string Roles = "StiRoleCommandExecutors";

        public const string Reports = "StiReportCommandExecutors";

        public const string Schedulers = "StiSchedulerCommandExecutors";

        public const string Signals = "StiSignalCommandExecutors";

        public const string Software = "StiSoftwareCommandExecutors";

        /// <summary>
        /// Inside this class the field name System hides the System namespace. Any code added here
        /// that needs that namespace must write global::System instead of the short name.
        /// </summary>
        public const string System = "StiSystemCommandExecutors";

        public const string Tasks = "StiTaskCommandExecutors";

        public const string TinyKey = "StiTinyKeyCommandExecutors";

        public const string Workspaces = "StiWorkspaceCommandExecutors";

        public const string WorkspaceLogs = "StiWorkspaceLogCommandExecutors";

        public const string Users = "StiUserCommandExecutors";

        #endregion
    }
}
