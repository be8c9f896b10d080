using Stimulsoft.Base;
using static Stimulsoft.Server.StiCommandListCommandExecutors;
using static Stimulsoft.Server.StiConnectionCommandExecutors;
using static Stimulsoft.Server.StiDataQueryCommandExecutors;
using static Stimulsoft.Server.StiDataSourceCommandExecutors;
using static Stimulsoft.Server.StiDataTableCommandExecutors;
using static Stimulsoft.Server.StiDeveloperBuildCommandExecutors;
using static Stimulsoft.Server.StiDeveloperFileCommandExecutors;
using static Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors;
using static Stimulsoft.Server.StiDeveloperProductCommandExecutors;
using static Stimulsoft.Server.StiDeveloperReleaseCommandExecutors;
using static Stimulsoft.Server.StiDeveloperSearchCommandExecutors;
using static Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors;
using static Stimulsoft.Server.StiEmailCommandExecutors;
using static Stimulsoft.Server.StiEmailTemplateCommandExecutors;
using static Stimulsoft.Server.StiFormCommandExecutors;
using static Stimulsoft.Server.StiItemCommandExecutors;
using static Stimulsoft.Server.StiItemResourceCommandExecutors;
using static Stimulsoft.Server.StiLicenseCommandExecutors;
using static Stimulsoft.Server.StiLocalizationCommandExecutors;
using static Stimulsoft.Server.StiMonitorCommandExecutors;
using static Stimulsoft.Server.StiNotificationCommandExecutors;
using static Stimulsoft.Server.StiOrderCommandExecutors;
using static Stimulsoft.Server.StiQuoteTrainingCommandExecutors;
using static Stimulsoft.Server.StiReportCommandExecutors;
using static Stimulsoft.Server.StiRoleCommandExecutors;
using static Stimulsoft.Server.StiSchedulerCommandExecutors;
using static Stimulsoft.Server.StiSessionCommandExecutors;
using static Stimulsoft.Server.StiSignalCommandExecutors;
using static Stimulsoft.Server.StiSoftwareCommandExecutors;
using static Stimulsoft.Server.StiSubscriptionCommandExecutors;
using static Stimulsoft.Server.StiSystemCommandExecutors;
using static Stimulsoft.Server.StiTaskCommandExecutors;
using static Stimulsoft.Server.StiTinyKeyCommandExecutors;
using static Stimulsoft.Server.StiUserCommandExecutors;
using static Stimulsoft.Server.StiWorkspaceCommandExecutors;
using static Stimulsoft.Server.StiWorkspaceLogCommandExecutors;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// <InheritedDocs />
    /// </summary>
    public static class StiCommandExecutorCreator
    {
        #region static

        /// <summary>
        /// <InheritedDocs />
        /// </summary>
        public static StiCommandExecutor New(StiCommandIdent ident)
        {
            // Each call builds a fresh executor, so callers never share state through an instance
            // returned here. Adding a new command identifier means adding a case in this switch.
            // Without one, the identifier falls through to the default branch and throws instead
            // of running.
            switch (ident)
            {
                //StiCommandList
                case StiCommandIdent.CommandList_Run:
                    // Handler class names such as Run, Get, Save, Delete and FetchAll exist in
                    // several of the imported executor namespaces. Those cases are written fully
                    // qualified because a short name would be ambiguous and would not compile.
                    // Keep new cases fully qualified unless the class name is unique across every
                    // namespace imported above.
                    return new Stimulsoft.Server.StiCommandListCommandExecutors.Run();

                //StiConnection
                case StiCommandIdent.Connection_Authorize: return new Stimulsoft.Server.StiConnectionCommandExecutors.Authorize();
                // Connection commands map one to one onto executors in the connection namespace.
                // Download, Refresh, RetrieveSchema and RunQuery need their namespace because
                // other command groups define classes with the same names.
                case StiCommandIdent.Connection_Download: return new Stimulsoft.Server.StiConnectionCommandExecutors.Download();
                case StiCommandIdent.Connection_Refresh: return new Stimulsoft.Server.StiConnectionCommandExecutors.Refresh();
                // RetrieveFiles is written without a namespace, which compiles only while exactly
                // one imported namespace defines that class name. Adding a same-named class to any
                // imported namespace would make this line ambiguous.
                case StiCommandIdent.Connection_RetrieveFiles: return new RetrieveFiles();
                case StiCommandIdent.Connection_RetrieveSchema: return new Stimulsoft.Server.StiConnectionCommandExecutors.RetrieveSchema();
                case StiCommandIdent.Connection_RunQuery: return new Stimulsoft.Server.StiConnectionCommandExecutors.RunQuery();
                // Test and Upload are likewise left unqualified. They depend on those names
                // staying unique among the imported namespaces.
                case StiCommandIdent.Connection_Test: return new Test();
                case StiCommandIdent.Connection_Upload: return new Upload();

                //StiDataQuery
                case StiCommandIdent.DataQuery_RetrieveSchema: return new Stimulsoft.Server.StiDataQueryCommandExecutors.RetrieveSchema();
                // This Run belongs to the data query group and must not be confused with the Run
                // handlers for command lists, reports and the scheduler.
                case StiCommandIdent.DataQuery_Run: return new Stimulsoft.Server.StiDataQueryCommandExecutors.Run();

                //StiDataSource
                case StiCommandIdent.DataSource_GetData: return new Stimulsoft.Server.StiDataSourceCommandExecutors.GetData();
                // Data sources and data tables each have their own GetData and RetrieveSchema
                // handlers. The namespace prefix is what routes each identifier to the right
                // group.
                case StiCommandIdent.DataSource_RetrieveSchema: return new Stimulsoft.Server.StiDataSourceCommandExecutors.RetrieveSchema();
                case StiCommandIdent.DataSource_RunQuery: return new Stimulsoft.Server.StiDataSourceCommandExecutors.RunQuery();

                //StiDataTable
                case StiCommandIdent.DataTable_GetData: return new Stimulsoft.Server.StiDataTableCommandExecutors.GetData();
                case StiCommandIdent.DataTable_RetrieveSchema: return new Stimulsoft.Server.StiDataTableCommandExecutors.RetrieveSchema();

                //StiDeveloperBuild
                case StiCommandIdent.DeveloperBuild_Get: return new Stimulsoft.Server.StiDeveloperBuildCommandExecutors.Get();
                // Build commands only read data here: one returns a build and the other its
                // modifications.
                case StiCommandIdent.DeveloperBuild_GetModifications: return new Stimulsoft.Server.StiDeveloperBuildCommandExecutors.GetModifications();
                
                //StiDeveloperFile
                case StiCommandIdent.DeveloperFile_Delete: return new Stimulsoft.Server.StiDeveloperFileCommandExecutors.Delete();
                // Developer file commands follow the same fetch, get, save and delete pattern used
                // by most groups below. Only the namespace prefix separates them from the item,
                // role or user handlers of the same name.
                case StiCommandIdent.DeveloperFile_FetchAll: return new Stimulsoft.Server.StiDeveloperFileCommandExecutors.FetchAll();
                case StiCommandIdent.DeveloperFile_Get: return new Stimulsoft.Server.StiDeveloperFileCommandExecutors.Get();
                case StiCommandIdent.DeveloperFile_Save: return new Stimulsoft.Server.StiDeveloperFileCommandExecutors.Save();

                //StiDeveloperFileResource
                case StiCommandIdent.DeveloperFileResource_Create: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.Create();
                // File resource handlers mirror the item resource handlers further down, including
                // the checksum, permissions and size queries. Both sets must be kept fully
                // qualified because of this overlap.
                case StiCommandIdent.DeveloperFileResource_Get: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.Get();
                case StiCommandIdent.DeveloperFileResource_GetCheckSum: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.GetCheckSum();
                case StiCommandIdent.DeveloperFileResource_GetPermissions: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.GetPermissions();
                case StiCommandIdent.DeveloperFileResource_GetSize: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.GetSize();
                case StiCommandIdent.DeveloperFileResource_Put: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.Put();
                case StiCommandIdent.DeveloperFileResource_Save: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.Save();

                //StiDeveloperProduct
                case StiCommandIdent.DeveloperProduct_Delete: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.Delete();
                case StiCommandIdent.DeveloperProduct_FetchAll: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.FetchAll();
                // FetchAllAtServer is a separate identifier and handler from FetchAll. The two are
                // not interchangeable when adding or renaming cases.
                case StiCommandIdent.DeveloperProduct_FetchAllAtServer: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.FetchAllAtServer();
                case StiCommandIdent.DeveloperProduct_Get: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.Get();
                case StiCommandIdent.DeveloperProduct_Save: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.Save();
                // SaveWhiteLabel has its own identifier rather than being a mode of Save, so it
                // needs its own case.
                case StiCommandIdent.DeveloperProduct_SaveWhiteLabel: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.SaveWhiteLabel();

                //StiDeveloperRelease
                case StiCommandIdent.DeveloperRelease_FetchAll: return new Stimulsoft.Server.StiDeveloperReleaseCommandExecutors.FetchAll();

                //StiDeveloperSearch
                case StiCommandIdent.DeveloperSearch_Search: return new Stimulsoft.Server.StiDeveloperSearchCommandExecutors.Search();

                //StiDeveloperServerActivation
                case StiCommandIdent.DeveloperServerActivation_Authorize: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Authorize();
                // Server activation commands include both Delete and DeleteAll. Each maps to its
                // own executor, so removing one case does not remove the other.
                case StiCommandIdent.DeveloperServerActivation_Delete: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Delete();
                case StiCommandIdent.DeveloperServerActivation_DeleteAll: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.DeleteAll();
                case StiCommandIdent.DeveloperServerActivation_FetchAll: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.FetchAll();
                case StiCommandIdent.DeveloperServerActivation_Get: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Get();
                // Push is specific to server activations among the shown cases.
                case StiCommandIdent.DeveloperServerActivation_Push: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Push();
                case StiCommandIdent.DeveloperServerActivation_Save: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Save();

                //StiEmail
                case StiCommandIdent.Email_Send: return new Stimulsoft.Server.StiEmailCommandExecutors.Send();

                //StiForm
                case StiCommandIdent.Form_GetSubmissionsInfo: return new GetSubmissionsInfo();
                // GetSubmissionsInfo and SaveResponse are unqualified and rely on their names
                // being unique among the imports, like RetrieveFiles above.
                case StiCommandIdent.Form_SaveResponse: return new SaveResponse();

                //StiEmailTemplate
                case StiCommandIdent.EmailTemplate_FetchAll: return new Stimulsoft.Server.StiEmailTemplateCommandExecutors.FetchAll();
                // Email template Reset is a distinct command from Save. Both sit in the template
                // namespace, not the email sending namespace.
                case StiCommandIdent.EmailTemplate_Get: return new Stimulsoft.Server.StiEmailTemplateCommandExecutors.Get();
                case StiCommandIdent.EmailTemplate_Reset: return new Stimulsoft.Server.StiEmailTemplateCommandExecutors.Reset();
                case StiCommandIdent.EmailTemplate_Save: return new Stimulsoft.Server.StiEmailTemplateCommandExecutors.Save();

                //StiItem
                case StiCommandIdent.Item_CleanRecycleBin: return new Stimulsoft.Server.StiItemCommandExecutors.CleanRecycleBin();
                // The item group is the largest. Order of cases has no effect on matching, but
                // keeping them grouped by prefix makes a missing identifier easier to spot.
                case StiCommandIdent.Item_Delete: return new Stimulsoft.Server.StiItemCommandExecutors.Delete();
                case StiCommandIdent.Item_FetchAll: return new Stimulsoft.Server.StiItemCommandExecutors.FetchAll();
                case StiCommandIdent.Item_FetchLog: return new Stimulsoft.Server.StiItemCommandExecutors.FetchLog();
                case StiCommandIdent.Item_FetchUsing: return new Stimulsoft.Server.StiItemCommandExecutors.FetchUsing();
                case StiCommandIdent.Item_FetchVersions: return new Stimulsoft.Server.StiItemCommandExecutors.FetchVersions();
                case StiCommandIdent.Item_Get: return new Stimulsoft.Server.StiItemCommandExecutors.Get();
                // GetByName is also defined for workspaces, so this case must keep the item
                // namespace.
                case StiCommandIdent.Item_GetByName: return new Stimulsoft.Server.StiItemCommandExecutors.GetByName();
                case StiCommandIdent.Item_GetAttachedItems: return new Stimulsoft.Server.StiItemCommandExecutors.GetAttachedItems();
                case StiCommandIdent.Item_GetAttachedItemResources: return new Stimulsoft.Server.StiItemCommandExecutors.GetAttachedItemResources();
                case StiCommandIdent.Item_GetImage: return new Stimulsoft.Server.StiItemCommandExecutors.GetImage();
                case StiCommandIdent.Item_GetShareInfo: return new Stimulsoft.Server.StiItemCommandExecutors.GetShareInfo();
                case StiCommandIdent.Item_IdentifyContentType: return new Stimulsoft.Server.StiItemCommandExecutors.IdentifyContentType();
                case StiCommandIdent.Item_Move: return new Stimulsoft.Server.StiItemCommandExecutors.Move();
                case StiCommandIdent.Item_RefreshShareUrl: return new Stimulsoft.Server.StiItemCommandExecutors.RefreshShareUrl();
                // Restore handlers exist for items, roles, users and workspaces. Each case routes
                // only to the handler of its own group.
                case StiCommandIdent.Item_Restore: return new Stimulsoft.Server.StiItemCommandExecutors.Restore();
                case StiCommandIdent.Item_Save: return new Stimulsoft.Server.StiItemCommandExecutors.Save();
                case StiCommandIdent.Item_SendByEmail: return new Stimulsoft.Server.StiItemCommandExecutors.SendByEmail();
                case StiCommandIdent.Item_SaveImage: return new Stimulsoft.Server.StiItemCommandExecutors.SaveImage();
                case StiCommandIdent.Item_SetFavorite: return new Stimulsoft.Server.StiItemCommandExecutors.SetFavorite();
                case StiCommandIdent.Item_SetShareInfo: return new Stimulsoft.Server.StiItemCommandExecutors.SetShareInfo();
                case StiCommandIdent.Item_TakeRefresh: return new Stimulsoft.Server.StiItemCommandExecutors.TakeRefresh();
                case StiCommandIdent.Item_Transfer: return new Stimulsoft.Server.StiItemCommandExecutors.Transfer();
                // Update also exists for notifications, so the item prefix is needed here.
                case StiCommandIdent.Item_Update: return new Stimulsoft.Server.StiItemCommandExecutors.Update();

                //StiItemResource
                case StiCommandIdent.ItemResource_Create: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Create();
                // Item resource Fetch is distinct from Get. GetShared exists only in this group
                // among the shown cases.
                case StiCommandIdent.ItemResource_Fetch: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Fetch();
                case StiCommandIdent.ItemResource_Get: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Get();
                case StiCommandIdent.ItemResource_GetCheckSum: return new Stimulsoft.Server.StiItemResourceCommandExecutors.GetCheckSum();
                case StiCommandIdent.ItemResource_GetPermissions: return new Stimulsoft.Server.StiItemResourceCommandExecutors.GetPermissions();
                case StiCommandIdent.ItemResource_GetSize: return new Stimulsoft.Server.StiItemResourceCommandExecutors.GetSize();
                case StiCommandIdent.ItemResource_GetShared: return new Stimulsoft.Server.StiItemResourceCommandExecutors.GetShared();
                case StiCommandIdent.ItemResource_Put: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Put();
                case StiCommandIdent.ItemResource_Save: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Save();

                //StiLicense
                case StiCommandIdent.License_Activate: return new Stimulsoft.Server.StiLicenseCommandExecutors.Activate();
                // Licence commands activate, deactivate, read and refresh. Refresh also exists for
                // connections, hence the full name.
                case StiCommandIdent.License_Deactivate: return new Stimulsoft.Server.StiLicenseCommandExecutors.Deactivate();
                case StiCommandIdent.License_Get: return new Stimulsoft.Server.StiLicenseCommandExecutors.Get();
                case StiCommandIdent.License_Refresh: return new Stimulsoft.Server.StiLicenseCommandExecutors.Refresh();

                //StiLocalization
                case StiCommandIdent.Localization_Get: return new Stimulsoft.Server.StiLocalizationCommandExecutors.Get();
                // Localization has a single Get and a GetList; neither is shared with another
                // command of the same group.
                case StiCommandIdent.Localization_GetList: return new Stimulsoft.Server.StiLocalizationCommandExecutors.GetList();

                //StiMonitor
                case StiCommandIdent.Monitor_Attach: return new Stimulsoft.Server.StiMonitorCommandExecutors.Attach();
                // Monitor commands attach to and detach from monitoring, and fetch logs,
                // processors and tasks. SetStatusProcessor is the only one here that changes
                // state.
                case StiCommandIdent.Monitor_Check: return new Stimulsoft.Server.StiMonitorCommandExecutors.Check();
                case StiCommandIdent.Monitor_Detach: return new Stimulsoft.Server.StiMonitorCommandExecutors.Detach();
                case StiCommandIdent.Monitor_FetchAllLog: return new Stimulsoft.Server.StiMonitorCommandExecutors.FetchAllLog();
                case StiCommandIdent.Monitor_FetchAllProcessors: return new Stimulsoft.Server.StiMonitorCommandExecutors.FetchAllProcessors();
                case StiCommandIdent.Monitor_FetchAllTasks: return new Stimulsoft.Server.StiMonitorCommandExecutors.FetchAllTasks();
                case StiCommandIdent.Monitor_SetStatusProcessor: return new Stimulsoft.Server.StiMonitorCommandExecutors.SetStatusProcessor();

                //StiNotification
                case StiCommandIdent.Notification_Delete: return new Stimulsoft.Server.StiNotificationCommandExecutors.Delete();
                // Notification DeleteAll is separate from Delete, and Send here differs from the
                // email, signal and task Send handlers.
                case StiCommandIdent.Notification_DeleteAll: return new Stimulsoft.Server.StiNotificationCommandExecutors.DeleteAll();
                case StiCommandIdent.Notification_FetchAll: return new Stimulsoft.Server.StiNotificationCommandExecutors.FetchAll();
                case StiCommandIdent.Notification_Get: return new Stimulsoft.Server.StiNotificationCommandExecutors.Get();
                case StiCommandIdent.Notification_GetCount: return new Stimulsoft.Server.StiNotificationCommandExecutors.GetCount();
                case StiCommandIdent.Notification_Save: return new Stimulsoft.Server.StiNotificationCommandExecutors.Save();
                case StiCommandIdent.Notification_Send: return new Stimulsoft.Server.StiNotificationCommandExecutors.Send();
                case StiCommandIdent.Notification_Show: return new Stimulsoft.Server.StiNotificationCommandExecutors.Show();
                case StiCommandIdent.Notification_Update: return new Stimulsoft.Server.StiNotificationCommandExecutors.Update();

                //StiOrder
                case StiCommandIdent.Order_Delete: return new Stimulsoft.Server.StiOrderCommandExecutors.Delete();
                case StiCommandIdent.Order_FetchAll: return new Stimulsoft.Server.StiOrderCommandExecutors.FetchAll();
                case StiCommandIdent.Order_Get: return new Stimulsoft.Server.StiOrderCommandExecutors.Get();
                // GetAPIOrder and GetById are separate lookups from the plain Get, each with its
                // own executor.
                case StiCommandIdent.Order_GetAPIOrder: return new Stimulsoft.Server.StiOrderCommandExecutors.GetAPIOrder();
                case StiCommandIdent.Order_GetById: return new Stimulsoft.Server.StiOrderCommandExecutors.GetById();
                case StiCommandIdent.Order_GetInvoice: return new Stimulsoft.Server.StiOrderCommandExecutors.GetInvoice();
                case StiCommandIdent.Order_Save: return new Stimulsoft.Server.StiOrderCommandExecutors.Save();

                //StiQuoteTraining
                case StiCommandIdent.QuoteTraining_Save: return new Stimulsoft.Server.StiQuoteTrainingCommandExecutors.Save();

                //StiReport
                case StiCommandIdent.Report_Design: return new Stimulsoft.Server.StiReportCommandExecutors.Design();
                // Report Download shares its class name with the connection Download. Routing
                // depends entirely on the namespace written here.
                case StiCommandIdent.Report_Download: return new Stimulsoft.Server.StiReportCommandExecutors.Download();
                case StiCommandIdent.Report_Export: return new Stimulsoft.Server.StiReportCommandExecutors.Export();
                case StiCommandIdent.Report_FindBookmark: return new Stimulsoft.Server.StiReportCommandExecutors.FindBookmark();
                case StiCommandIdent.Report_FindHyperlink: return new Stimulsoft.Server.StiReportCommandExecutors.FindHyperlink();
                case StiCommandIdent.Report_FindPublic: return new Stimulsoft.Server.StiReportCommandExecutors.FindPublic();
                case StiCommandIdent.Report_FindText: return new Stimulsoft.Server.StiReportCommandExecutors.FindText();
                case StiCommandIdent.Report_GetBookmark: return new Stimulsoft.Server.StiReportCommandExecutors.GetBookmark();
                case StiCommandIdent.Report_GetInfo: return new Stimulsoft.Server.StiReportCommandExecutors.GetInfo();
                case StiCommandIdent.Report_GetPage: return new Stimulsoft.Server.StiReportCommandExecutors.GetPage();
                // Page count and parameter count are separate commands from fetching pages or
                // parameter infos.
                case StiCommandIdent.Report_GetPagesCount: return new Stimulsoft.Server.StiReportCommandExecutors.GetPagesCount();
                case StiCommandIdent.Report_GetParameterInfos: return new Stimulsoft.Server.StiReportCommandExecutors.GetParameterInfos();
                case StiCommandIdent.Report_GetParametersCount: return new Stimulsoft.Server.StiReportCommandExecutors.GetParametersCount();
                case StiCommandIdent.Report_GetReportInfo: return new Stimulsoft.Server.StiReportCommandExecutors.GetReportInfo();
                case StiCommandIdent.Report_GetThumbnail: return new Stimulsoft.Server.StiReportCommandExecutors.GetThumbnail();
                case StiCommandIdent.Report_Import: return new Stimulsoft.Server.StiReportCommandExecutors.Import();
                // Report Run and RunMailing are distinct. RunMailing is not a flag on Run.
                case StiCommandIdent.Report_Run: return new Stimulsoft.Server.StiReportCommandExecutors.Run();
                case StiCommandIdent.Report_RunMailing: return new Stimulsoft.Server.StiReportCommandExecutors.RunMailing();
                case StiCommandIdent.Report_SaveThumbnail: return new Stimulsoft.Server.StiReportCommandExecutors.SaveThumbnail();
                case StiCommandIdent.Report_View: return new Stimulsoft.Server.StiReportCommandExecutors.View();

                //StiRole
                case StiCommandIdent.Role_Current: return new Stimulsoft.Server.StiRoleCommandExecutors.Current();
                // Current and Default are role lookups. Current also exists for software, users
                // and workspaces.
                case StiCommandIdent.Role_Default: return new Stimulsoft.Server.StiRoleCommandExecutors.Default();
                case StiCommandIdent.Role_Delete: return new Stimulsoft.Server.StiRoleCommandExecutors.Delete();
                case StiCommandIdent.Role_FetchAll: return new Stimulsoft.Server.StiRoleCommandExecutors.FetchAll();
                case StiCommandIdent.Role_Get: return new Stimulsoft.Server.StiRoleCommandExecutors.Get();
                case StiCommandIdent.Role_Restore: return new Stimulsoft.Server.StiRoleCommandExecutors.Restore();
                case StiCommandIdent.Role_Save: return new Stimulsoft.Server.StiRoleCommandExecutors.Save();

                //StiScheduler
                case StiCommandIdent.Scheduler_GetStatus: return new Stimulsoft.Server.StiSchedulerCommandExecutors.GetStatus();
                // Scheduler Run and SetStatus act on the scheduler; GetStatus only reads it.
                case StiCommandIdent.Scheduler_Run: return new Stimulsoft.Server.StiSchedulerCommandExecutors.Run();
                case StiCommandIdent.Scheduler_SetStatus: return new Stimulsoft.Server.StiSchedulerCommandExecutors.SetStatus();

                //StiSession
                case StiCommandIdent.Session_Delete: return new Stimulsoft.Server.StiSessionCommandExecutors.Delete();
                // Session commands use the common delete, fetch, get and save names and need their
                // namespace.
                case StiCommandIdent.Session_FetchAll: return new Stimulsoft.Server.StiSessionCommandExecutors.FetchAll();
                case StiCommandIdent.Session_Get: return new Stimulsoft.Server.StiSessionCommandExecutors.Get();
                case StiCommandIdent.Session_Save: return new Stimulsoft.Server.StiSessionCommandExecutors.Save();

                //StiSignal
                case StiCommandIdent.Signal_FetchAll: return new Stimulsoft.Server.StiSignalCommandExecutors.FetchAll();
                // Signal Send is one of several Send handlers, each in its own namespace.
                case StiCommandIdent.Signal_Send: return new Stimulsoft.Server.StiSignalCommandExecutors.Send();

                //StiSoftware
                case StiCommandIdent.Software_About: return new About();
                // About and GetLicense are unqualified and rely on those names being unique among
                // the imports. Software Current is qualified because Current is shared.
                case StiCommandIdent.Software_GetLicense: return new GetLicense();
                case StiCommandIdent.Software_Current: return new Stimulsoft.Server.StiSoftwareCommandExecutors.Current();

                //StiSubscription
                case StiCommandIdent.Subscription_DeleteRecurringBilling: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.DeleteRecurringBilling();
                // Subscription commands come in post and delete pairs for recurring billing and
                // renewal notifications. Each half of a pair has its own identifier.
                case StiCommandIdent.Subscription_DeleteRenewalNotifications: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.DeleteRenewalNotifications();
                case StiCommandIdent.Subscription_Get: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.Get();
                case StiCommandIdent.Subscription_GetHistory: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.GetHistory();
                case StiCommandIdent.Subscription_GetInvoice: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.GetInvoice();
                case StiCommandIdent.Subscription_GetPaymentInfo: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.GetPaymentInfo();
                // The next renewal price lookup is its own command, separate from the payment info
                // and history queries.
                case StiCommandIdent.Subscription_GetSubscriptionNextRenewalPrice: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.GetSubscriptionNextRenewalPrice();
                case StiCommandIdent.Subscription_PostRecurringBilling: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.PostRecurringBilling();
                case StiCommandIdent.Subscription_PostRenewalNotifications: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.PostRenewalNotifications();

                //StiSystem
                case StiCommandIdent.System_CleanLostElements: return new Stimulsoft.Server.StiSystemCommandExecutors.CleanLostElements();
                // This identifier is recognised but yields null rather than an executor or an
                // exception. Callers of New must therefore handle a null result.
                case StiCommandIdent.System_DeleteEntry: return null;
                case StiCommandIdent.System_GetEntry: return new Stimulsoft.Server.StiSystemCommandExecutors.GetEntry();
                case StiCommandIdent.System_GetPublicSearchStatistics: return new Stimulsoft.Server.StiSystemCommandExecutors.GetPublicSearchStatistics();
                // This case also returns null, so it differs from the default branch, which
                // throws.
                case StiCommandIdent.System_RefreshConfig: return null;
                case StiCommandIdent.System_ReportError: return new Stimulsoft.Server.StiSystemCommandExecutors.ReportError();
                case StiCommandIdent.System_SaveEntry: return new Stimulsoft.Server.StiSystemCommandExecutors.SaveEntry();
                // This case returns null as well. Three system identifiers in total produce no
                // executor.
                case StiCommandIdent.System_SendConfig: return null;
                // SetConfig does return an executor, unlike the neighbouring config cases that
                // return null.
                case StiCommandIdent.System_SetConfig: return new Stimulsoft.Server.StiSystemCommandExecutors.SetConfig();

                //StiTask
                case StiCommandIdent.Task_Send: return new Stimulsoft.Server.StiTaskCommandExecutors.Send();
                // Task Status reads state; Stop and StopAndRemoveAll change it and are separate
                // commands.
                case StiCommandIdent.Task_Status: return new Stimulsoft.Server.StiTaskCommandExecutors.Status();
                case StiCommandIdent.Task_Stop: return new Stimulsoft.Server.StiTaskCommandExecutors.Stop();
                case StiCommandIdent.Task_StopAndRemoveAll: return new Stimulsoft.Server.StiTaskCommandExecutors.StopAndRemoveAll();

                //StiTinyKey
                case StiCommandIdent.TinyKey_GetObject: return new Stimulsoft.Server.StiTinyKeyCommandExecutors.GetObject();

                //StiUser
                case StiCommandIdent.User_Activate: return new Stimulsoft.Server.StiUserCommandExecutors.Activate();
                // User commands cover sign-up, activation, invites, password resets, logins,
                // linked external logins, settings and subscriptions. Several come as a start and
                // complete pair, and each step has its own identifier.
                case StiCommandIdent.User_ActivationComplete: return new Stimulsoft.Server.StiUserCommandExecutors.ActivationComplete();
                case StiCommandIdent.User_Any: return new Stimulsoft.Server.StiUserCommandExecutors.Any();
                // Adding and removing Google and GitHub logins are four separate commands, one per
                // provider and direction.
                case StiCommandIdent.User_AddLoginWithGoogle: return new Stimulsoft.Server.StiUserCommandExecutors.AddLoginWithGoogle();
                case StiCommandIdent.User_AddLoginWithGitHub: return new Stimulsoft.Server.StiUserCommandExecutors.AddLoginWithGitHub();
                case StiCommandIdent.User_ChangePassword: return new Stimulsoft.Server.StiUserCommandExecutors.ChangePassword();
                case StiCommandIdent.User_Current: return new Stimulsoft.Server.StiUserCommandExecutors.Current();
                case StiCommandIdent.User_Delete: return new Stimulsoft.Server.StiUserCommandExecutors.Delete();
                case StiCommandIdent.User_DeleteInvite: return new Stimulsoft.Server.StiUserCommandExecutors.DeleteInvite();
                // Destroy is a separate command from Delete and maps to its own executor.
                case StiCommandIdent.User_Destroy: return new Stimulsoft.Server.StiUserCommandExecutors.Destroy();
                case StiCommandIdent.User_FetchAll: return new Stimulsoft.Server.StiUserCommandExecutors.FetchAll();
                case StiCommandIdent.User_FetchAllAtServer: return new Stimulsoft.Server.StiUserCommandExecutors.FetchAllAtServer();
                case StiCommandIdent.User_FetchAllRecipients: return new Stimulsoft.Server.StiUserCommandExecutors.FetchAllRecipients();
                case StiCommandIdent.User_FetchAllInvite: return new Stimulsoft.Server.StiUserCommandExecutors.FetchAllInvite();
                case StiCommandIdent.User_Get: return new Stimulsoft.Server.StiUserCommandExecutors.Get();
                case StiCommandIdent.User_GetCount: return new Stimulsoft.Server.StiUserCommandExecutors.GetCount();
                case StiCommandIdent.User_GetInfo: return new Stimulsoft.Server.StiUserCommandExecutors.GetInfo();
                case StiCommandIdent.User_GetSettings: return new Stimulsoft.Server.StiUserCommandExecutors.GetSettings();
                case StiCommandIdent.User_GetSubscription: return new Stimulsoft.Server.StiUserCommandExecutors.GetSubscription();
                // Idle, Sleep and WakeUp are three distinct user commands, each with its own
                // handler.
                case StiCommandIdent.User_Idle: return new Stimulsoft.Server.StiUserCommandExecutors.Idle();
                case StiCommandIdent.User_Invite: return new Stimulsoft.Server.StiUserCommandExecutors.Invite();
                case StiCommandIdent.User_InviteComplete: return new Stimulsoft.Server.StiUserCommandExecutors.InviteComplete();
                case StiCommandIdent.User_Login: return new Stimulsoft.Server.StiUserCommandExecutors.Login();
                case StiCommandIdent.User_Logout: return new Stimulsoft.Server.StiUserCommandExecutors.Logout();
                case StiCommandIdent.User_NewSession: return new Stimulsoft.Server.StiUserCommandExecutors.NewSession();
                case StiCommandIdent.User_RemoveLoginWithGoogle: return new Stimulsoft.Server.StiUserCommandExecutors.RemoveLoginWithGoogle();
                case StiCommandIdent.User_RemoveLoginWithGitHub: return new Stimulsoft.Server.StiUserCommandExecutors.RemoveLoginWithGitHub();
                case StiCommandIdent.User_ResetPassword: return new Stimulsoft.Server.StiUserCommandExecutors.ResetPassword();
                case StiCommandIdent.User_ResetPasswordComplete: return new Stimulsoft.Server.StiUserCommandExecutors.ResetPasswordComplete();
                case StiCommandIdent.User_Restore: return new Stimulsoft.Server.StiUserCommandExecutors.Restore();
                case StiCommandIdent.User_Save: return new Stimulsoft.Server.StiUserCommandExecutors.Save();
                case StiCommandIdent.User_SaveSettings: return new Stimulsoft.Server.StiUserCommandExecutors.SaveSettings();
                case StiCommandIdent.User_SignUp: return new Stimulsoft.Server.StiUserCommandExecutors.SignUp();
                case StiCommandIdent.User_Sleep: return new Stimulsoft.Server.StiUserCommandExecutors.Sleep();
                case StiCommandIdent.User_Subscribe: return new Stimulsoft.Server.StiUserCommandExecutors.Subscribe();
                case StiCommandIdent.User_WakeUp: return new Stimulsoft.Server.StiUserCommandExecutors.WakeUp();
                case StiCommandIdent.User_Unsubscribe: return new Stimulsoft.Server.StiUserCommandExecutors.Unsubscribe();
                // UnsubscribeSendPulse is separate from Unsubscribe; the two are not aliases.
                case StiCommandIdent.User_UnsubscribeSendPulse: return new Stimulsoft.Server.StiUserCommandExecutors.UnsubscribeSendPulse();

                //StiWorkspace
                case StiCommandIdent.Workspace_Current: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Current();
                case StiCommandIdent.Workspace_Delete: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Delete();
                // Exists, NewName and Merge are the workspace commands beyond the common fetch,
                // get, save, delete and restore set.
                case StiCommandIdent.Workspace_Exists: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Exists();
                case StiCommandIdent.Workspace_FetchAll: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.FetchAll();
                case StiCommandIdent.Workspace_Get: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Get();
                case StiCommandIdent.Workspace_GetByName: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.GetByName();
                case StiCommandIdent.Workspace_GetCount: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.GetCount();
                case StiCommandIdent.Workspace_Merge: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Merge();
                case StiCommandIdent.Workspace_NewName: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.NewName();
                case StiCommandIdent.Workspace_Restore: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Restore();
                case StiCommandIdent.Workspace_Save: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Save();

                //StiWorkspaceLog
                case StiCommandIdent.WorkspaceLog_Delete: return new Stimulsoft.Server.StiWorkspaceLogCommandExecutors.Delete();
                // Workspace log commands follow the same pattern, in their own namespace.
                case StiCommandIdent.WorkspaceLog_FetchAll: return new Stimulsoft.Server.StiWorkspaceLogCommandExecutors.FetchAll();
                case StiCommandIdent.WorkspaceLog_Get: return new Stimulsoft.Server.StiWorkspaceLogCommandExecutors.Get();                
                case StiCommandIdent.WorkspaceLog_Save: return new Stimulsoft.Server.StiWorkspaceLogCommandExecutors.Save();
                

                // Any identifier without a case, including one newly added to the enumeration,
                // ends here.
                default:
                    // Unmapped identifiers surface as an exception instead of a null executor,
                    // unlike the three system cases above.
                    throw StiNotRecognizedException.Get(ident);
            }
        }

        #endregion
    }
}
