/*
 * Maps a StiCommandIdent to a newly created executor object through a single switch, with one case
 * per identifier, grouped by the executor class that holds the nested executor types. Every call
 * builds a fresh instance, so nothing is cached or shared between callers of New. Three system
 * identifiers return null instead of an executor, and any identifier without a case throws. Adding
 * a command identifier means adding a case here, or New throws for it.
 */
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
            // Each case returns directly, so no break is needed and no case falls through. Any
            // identifier with no matching case reaches default, including an integer cast to
            // StiCommandIdent that names no member. Case order does not change the result, and a
            // second case label for the same identifier would not compile.
            switch (ident)
            {
                //StiCommandList
                case StiCommandIdent.CommandListRun:
                    // Run is fully qualified because the using static imports bring in nested Run
                    // types from the command list, data query, report and scheduler executor
                    // classes, and an unqualified Run would be ambiguous.
                    return new Stimulsoft.Server.StiCommandListCommandExecutors.Run();

                //StiConnection
                case StiCommandIdent.ConnectionAuthorize: return new Stimulsoft.Server.StiConnectionCommandExecutors.Authorize();
                // Authorize, Download and Refresh have namesakes in the server activation, report
                // and license executor classes, so each is qualified to pick the connection
                // version.
                case StiCommandIdent.ConnectionDownload: return new Stimulsoft.Server.StiConnectionCommandExecutors.Download();
                case StiCommandIdent.ConnectionRefresh: return new Stimulsoft.Server.StiConnectionCommandExecutors.Refresh();
                // RetrieveFiles has no class prefix and is found through the using static imports;
                // this works only while exactly one imported executor class has a nested type with
                // that name, and adding another would make this line fail to compile.
                case StiCommandIdent.ConnectionRetrieveFiles: return new RetrieveFiles();
                // RetrieveSchema exists in the connection, data query, data source and data table
                // executor classes, so the prefix decides which of the four is created for each of
                // the four identifiers.
                case StiCommandIdent.ConnectionRetrieveSchema: return new Stimulsoft.Server.StiConnectionCommandExecutors.RetrieveSchema();
                // RunQuery is shared with the data source executors further down; the two
                // identifiers produce different classes even though the nested names match.
                case StiCommandIdent.ConnectionRunQuery: return new Stimulsoft.Server.StiConnectionCommandExecutors.RunQuery();
                // Test and Upload, like RetrieveFiles, rely on the using static imports to
                // resolve; the switch itself does not name the class they come from.
                case StiCommandIdent.ConnectionTest: return new Test();
                case StiCommandIdent.ConnectionUpload: return new Upload();

                //StiDataQuery
                case StiCommandIdent.DataQueryRetrieveSchema: return new Stimulsoft.Server.StiDataQueryCommandExecutors.RetrieveSchema();
                // DataQueryRun gets the data query Run, one of the four Run types; dropping the
                // prefix here would not compile because of that ambiguity.
                case StiCommandIdent.DataQueryRun: return new Stimulsoft.Server.StiDataQueryCommandExecutors.Run();

                //StiDataSource
                case StiCommandIdent.DataSourceGetData: return new Stimulsoft.Server.StiDataSourceCommandExecutors.GetData();
                // The data source and data table groups both have GetData and RetrieveSchema, so
                // swapping a prefix here would route the identifier to the other group's executor
                // and still compile.
                case StiCommandIdent.DataSourceRetrieveSchema: return new Stimulsoft.Server.StiDataSourceCommandExecutors.RetrieveSchema();
                // DataSourceRunQuery receives the data source RunQuery, not the connection one
                // above.
                case StiCommandIdent.DataSourceRunQuery: return new Stimulsoft.Server.StiDataSourceCommandExecutors.RunQuery();

                //StiDataTable
                case StiCommandIdent.DataTableGetData: return new Stimulsoft.Server.StiDataTableCommandExecutors.GetData();
                // DataTableRetrieveSchema is the fourth RetrieveSchema mapping; each of the four
                // identifiers has its own case and its own containing class.
                case StiCommandIdent.DataTableRetrieveSchema: return new Stimulsoft.Server.StiDataTableCommandExecutors.RetrieveSchema();

                //StiDeveloperBuild
                case StiCommandIdent.DeveloperBuildGet: return new Stimulsoft.Server.StiDeveloperBuildCommandExecutors.Get();
                // GetModifications appears only in the developer build group in this switch, but
                // it keeps the full prefix like every other case in that group.
                case StiCommandIdent.DeveloperBuildGetModifications: return new Stimulsoft.Server.StiDeveloperBuildCommandExecutors.GetModifications();
                
                //StiDeveloperFile
                case StiCommandIdent.DeveloperFileDelete: return new Stimulsoft.Server.StiDeveloperFileCommandExecutors.Delete();
                // FetchAll is defined in many of the imported executor classes, among them
                // developer file, developer product, item, notification, role, user and workspace,
                // so every FetchAll case must carry its prefix.
                case StiCommandIdent.DeveloperFileFetchAll: return new Stimulsoft.Server.StiDeveloperFileCommandExecutors.FetchAll();
                // Get and Save, like FetchAll, recur across many groups; the prefix is the only
                // thing telling these cases apart from the matching ones elsewhere.
                case StiCommandIdent.DeveloperFileGet: return new Stimulsoft.Server.StiDeveloperFileCommandExecutors.Get();
                // When copying a case from another group, change both the identifier and the
                // prefix; a mismatch still compiles because the nested names exist in several
                // classes.
                case StiCommandIdent.DeveloperFileSave: return new Stimulsoft.Server.StiDeveloperFileCommandExecutors.Save();

                //StiDeveloperFileResource
                case StiCommandIdent.DeveloperFileResourceCreate: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.Create();
                // The developer file resource group uses the same nested names as the item
                // resource group further down: Create, Get, GetCheckSum, GetPermissions, GetSize,
                // Put and Save.
                case StiCommandIdent.DeveloperFileResourceGet: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.Get();
                case StiCommandIdent.DeveloperFileResourceGetCheckSum: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.GetCheckSum();
                case StiCommandIdent.DeveloperFileResourceGetPermissions: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.GetPermissions();
                case StiCommandIdent.DeveloperFileResourceGetSize: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.GetSize();
                case StiCommandIdent.DeveloperFileResourcePut: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.Put();
                // As with every mapping in this group, the prefix keeps this identifier away from
                // the item resource Save at the end of that group.
                case StiCommandIdent.DeveloperFileResourceSave: return new Stimulsoft.Server.StiDeveloperFileResourceCommandExecutors.Save();

                //StiDeveloperProduct
                case StiCommandIdent.DeveloperProductDelete: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.Delete();
                // FetchAll and, two lines down, FetchAllAtServer are distinct executors;
                // FetchAllAtServer also has a namesake in the user executors, so it stays
                // qualified.
                case StiCommandIdent.DeveloperProductFetchAll: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.FetchAll();
                case StiCommandIdent.DeveloperProductFetchAllAtServer: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.FetchAllAtServer();
                case StiCommandIdent.DeveloperProductGet: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.Get();
                case StiCommandIdent.DeveloperProductSave: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.Save();
                // SaveWhiteLabel is a separate identifier and executor from Save on the line
                // above, each with its own case.
                case StiCommandIdent.DeveloperProductSaveWhiteLabel: return new Stimulsoft.Server.StiDeveloperProductCommandExecutors.SaveWhiteLabel();

                //StiDeveloperRelease
                case StiCommandIdent.DeveloperReleaseFetchAll: return new Stimulsoft.Server.StiDeveloperReleaseCommandExecutors.FetchAll();

                //StiDeveloperSearch
                case StiCommandIdent.DeveloperSearch: return new Stimulsoft.Server.StiDeveloperSearchCommandExecutors.Search();

                //StiDeveloperServerActivation
                case StiCommandIdent.DeveloperServerActivationAuthorize: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Authorize();
                case StiCommandIdent.DeveloperServerActivationDelete: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Delete();
                // DeleteAll is also a nested name in the notification executors, and Authorize
                // just above has a connection namesake, so both stay qualified to the server
                // activation class.
                case StiCommandIdent.DeveloperServerActivationDeleteAll: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.DeleteAll();
                case StiCommandIdent.DeveloperServerActivationFetchAll: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.FetchAll();
                case StiCommandIdent.DeveloperServerActivationGet: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Get();
                // Push appears only in this group in the switch; it maps
                // DeveloperServerActivationPush to the server activation Push type.
                case StiCommandIdent.DeveloperServerActivationPush: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Push();
                case StiCommandIdent.DeveloperServerActivationSave: return new Stimulsoft.Server.StiDeveloperServerActivationCommandExecutors.Save();

                //StiEmail
                case StiCommandIdent.EmailSend: return new Stimulsoft.Server.StiEmailCommandExecutors.Send();

                //StiForm
                case StiCommandIdent.FormGetSubmissionsInfo: return new GetSubmissionsInfo();
                // GetSubmissionsInfo and SaveResponse are unqualified, so they resolve through the
                // using static imports under the same one-match rule as RetrieveFiles.
                case StiCommandIdent.FormSaveResponse: return new SaveResponse();

                //StiEmailTemplate
                case StiCommandIdent.EmailTemplateFetchAll: return new Stimulsoft.Server.StiEmailTemplateCommandExecutors.FetchAll();
                // The email template cases sit after the form group rather than in name order;
                // order in a switch does not change which case is chosen.
                case StiCommandIdent.EmailTemplateGet: return new Stimulsoft.Server.StiEmailTemplateCommandExecutors.Get();
                case StiCommandIdent.EmailTemplateReset: return new Stimulsoft.Server.StiEmailTemplateCommandExecutors.Reset();
                case StiCommandIdent.EmailTemplateSave: return new Stimulsoft.Server.StiEmailTemplateCommandExecutors.Save();

                //StiItem
                case StiCommandIdent.ItemCleanRecycleBin: return new Stimulsoft.Server.StiItemCommandExecutors.CleanRecycleBin();
                // The item group is the largest block; its Delete, Get, FetchAll, Save and Restore
                // share names with types in other groups and need the item prefix.
                case StiCommandIdent.ItemDelete: return new Stimulsoft.Server.StiItemCommandExecutors.Delete();
                case StiCommandIdent.ItemFetchAll: return new Stimulsoft.Server.StiItemCommandExecutors.FetchAll();
                case StiCommandIdent.ItemFetchLog: return new Stimulsoft.Server.StiItemCommandExecutors.FetchLog();
                case StiCommandIdent.ItemFetchUsing: return new Stimulsoft.Server.StiItemCommandExecutors.FetchUsing();
                case StiCommandIdent.ItemFetchVersions: return new Stimulsoft.Server.StiItemCommandExecutors.FetchVersions();
                case StiCommandIdent.ItemGet: return new Stimulsoft.Server.StiItemCommandExecutors.Get();
                // GetByName also exists in the workspace executors, so the item and workspace
                // GetByName identifiers map to different classes.
                case StiCommandIdent.ItemGetByName: return new Stimulsoft.Server.StiItemCommandExecutors.GetByName();
                // GetByPath and GetByName are distinct item identifiers; only GetByName has a
                // workspace namesake.
                case StiCommandIdent.ItemGetByPath: return new Stimulsoft.Server.StiItemCommandExecutors.GetByPath();
                case StiCommandIdent.ItemGetAttachedItems: return new Stimulsoft.Server.StiItemCommandExecutors.GetAttachedItems();
                case StiCommandIdent.ItemGetAttachedItemResources: return new Stimulsoft.Server.StiItemCommandExecutors.GetAttachedItemResources();
                case StiCommandIdent.ItemGetImage: return new Stimulsoft.Server.StiItemCommandExecutors.GetImage();
                case StiCommandIdent.ItemGetShareInfo: return new Stimulsoft.Server.StiItemCommandExecutors.GetShareInfo();
                case StiCommandIdent.ItemIdentifyContentType: return new Stimulsoft.Server.StiItemCommandExecutors.IdentifyContentType();
                case StiCommandIdent.ItemMove: return new Stimulsoft.Server.StiItemCommandExecutors.Move();
                case StiCommandIdent.ItemRefreshShareUrl: return new Stimulsoft.Server.StiItemCommandExecutors.RefreshShareUrl();
                // Restore has namesakes in the role, user and workspace executors.
                case StiCommandIdent.ItemRestore: return new Stimulsoft.Server.StiItemCommandExecutors.Restore();
                case StiCommandIdent.ItemSave: return new Stimulsoft.Server.StiItemCommandExecutors.Save();
                // The item cases are not fully in name order, since SendByEmail comes before
                // SaveImage; lookup does not depend on order.
                case StiCommandIdent.ItemSendByEmail: return new Stimulsoft.Server.StiItemCommandExecutors.SendByEmail();
                case StiCommandIdent.ItemSaveImage: return new Stimulsoft.Server.StiItemCommandExecutors.SaveImage();
                case StiCommandIdent.ItemSetFavorite: return new Stimulsoft.Server.StiItemCommandExecutors.SetFavorite();
                case StiCommandIdent.ItemSetShareInfo: return new Stimulsoft.Server.StiItemCommandExecutors.SetShareInfo();
                case StiCommandIdent.ItemTakeRefresh: return new Stimulsoft.Server.StiItemCommandExecutors.TakeRefresh();
                case StiCommandIdent.ItemTransfer: return new Stimulsoft.Server.StiItemCommandExecutors.Transfer();
                // Update shares its name with the notification Update, so the prefix picks the
                // item version.
                case StiCommandIdent.ItemUpdate: return new Stimulsoft.Server.StiItemCommandExecutors.Update();

                //StiItemResource
                case StiCommandIdent.ItemResourceCreate: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Create();
                // Fetch here and FetchAll in the item group are separate identifiers with separate
                // executor types.
                case StiCommandIdent.ItemResourceFetch: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Fetch();
                case StiCommandIdent.ItemResourceGet: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Get();
                case StiCommandIdent.ItemResourceGetCheckSum: return new Stimulsoft.Server.StiItemResourceCommandExecutors.GetCheckSum();
                case StiCommandIdent.ItemResourceGetPermissions: return new Stimulsoft.Server.StiItemResourceCommandExecutors.GetPermissions();
                case StiCommandIdent.ItemResourceGetSize: return new Stimulsoft.Server.StiItemResourceCommandExecutors.GetSize();
                // GetShared appears only in the item resource group; the remaining names in this
                // group mirror the developer file resource group.
                case StiCommandIdent.ItemResourceGetShared: return new Stimulsoft.Server.StiItemResourceCommandExecutors.GetShared();
                case StiCommandIdent.ItemResourcePut: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Put();
                case StiCommandIdent.ItemResourceSave: return new Stimulsoft.Server.StiItemResourceCommandExecutors.Save();

                //StiLicense
                case StiCommandIdent.LicenseActivate: return new Stimulsoft.Server.StiLicenseCommandExecutors.Activate();
                // Activate, the case above, also exists in the user executors, and Refresh below
                // also exists in the connection executors, so the license prefix matters for both.
                case StiCommandIdent.LicenseDeactivate: return new Stimulsoft.Server.StiLicenseCommandExecutors.Deactivate();
                case StiCommandIdent.LicenseGet: return new Stimulsoft.Server.StiLicenseCommandExecutors.Get();
                case StiCommandIdent.LicenseRefresh: return new Stimulsoft.Server.StiLicenseCommandExecutors.Refresh();

                //StiLocalization
                case StiCommandIdent.LocalizationGet: return new Stimulsoft.Server.StiLocalizationCommandExecutors.Get();
                // GetList and Get are two separate localization identifiers, each creating its own
                // executor type.
                case StiCommandIdent.LocalizationGetList: return new Stimulsoft.Server.StiLocalizationCommandExecutors.GetList();

                //StiMonitor
                case StiCommandIdent.MonitorAttach: return new Stimulsoft.Server.StiMonitorCommandExecutors.Attach();
                // Every monitor case carries the monitor prefix; FetchAllLog here is a different
                // nested name from FetchLog in the item group.
                case StiCommandIdent.MonitorCheck: return new Stimulsoft.Server.StiMonitorCommandExecutors.Check();
                case StiCommandIdent.MonitorDetach: return new Stimulsoft.Server.StiMonitorCommandExecutors.Detach();
                case StiCommandIdent.MonitorFetchAllLog: return new Stimulsoft.Server.StiMonitorCommandExecutors.FetchAllLog();
                case StiCommandIdent.MonitorFetchAllProcessors: return new Stimulsoft.Server.StiMonitorCommandExecutors.FetchAllProcessors();
                case StiCommandIdent.MonitorFetchAllTasks: return new Stimulsoft.Server.StiMonitorCommandExecutors.FetchAllTasks();
                case StiCommandIdent.MonitorSetStatusProcessor: return new Stimulsoft.Server.StiMonitorCommandExecutors.SetStatusProcessor();

                //StiNotification
                case StiCommandIdent.NotificationDelete: return new Stimulsoft.Server.StiNotificationCommandExecutors.Delete();
                // In this group, DeleteAll, GetCount, Send and Update each also exist in at least
                // one other imported executor class.
                case StiCommandIdent.NotificationDeleteAll: return new Stimulsoft.Server.StiNotificationCommandExecutors.DeleteAll();
                case StiCommandIdent.NotificationFetchAll: return new Stimulsoft.Server.StiNotificationCommandExecutors.FetchAll();
                case StiCommandIdent.NotificationGet: return new Stimulsoft.Server.StiNotificationCommandExecutors.Get();
                case StiCommandIdent.NotificationGetCount: return new Stimulsoft.Server.StiNotificationCommandExecutors.GetCount();
                case StiCommandIdent.NotificationSave: return new Stimulsoft.Server.StiNotificationCommandExecutors.Save();
                // Send is shared with the email, signal and task executors, giving four
                // identifiers that all end in Send but create different classes.
                case StiCommandIdent.NotificationSend: return new Stimulsoft.Server.StiNotificationCommandExecutors.Send();
                case StiCommandIdent.NotificationShow: return new Stimulsoft.Server.StiNotificationCommandExecutors.Show();
                case StiCommandIdent.NotificationUpdate: return new Stimulsoft.Server.StiNotificationCommandExecutors.Update();

                //StiOrder
                case StiCommandIdent.OrderDelete: return new Stimulsoft.Server.StiOrderCommandExecutors.Delete();
                case StiCommandIdent.OrderFetchAll: return new Stimulsoft.Server.StiOrderCommandExecutors.FetchAll();
                case StiCommandIdent.OrderGet: return new Stimulsoft.Server.StiOrderCommandExecutors.Get();
                // Get, GetAPIOrder, GetById and GetInvoice are four separate order identifiers,
                // each producing its own executor type.
                case StiCommandIdent.OrderGetAPIOrder: return new Stimulsoft.Server.StiOrderCommandExecutors.GetAPIOrder();
                case StiCommandIdent.OrderGetById: return new Stimulsoft.Server.StiOrderCommandExecutors.GetById();
                // GetInvoice also exists in the subscription executors; this one is the order
                // version.
                case StiCommandIdent.OrderGetInvoice: return new Stimulsoft.Server.StiOrderCommandExecutors.GetInvoice();
                case StiCommandIdent.OrderSave: return new Stimulsoft.Server.StiOrderCommandExecutors.Save();

                //StiQuoteTraining
                case StiCommandIdent.QuoteTrainingSave: return new Stimulsoft.Server.StiQuoteTrainingCommandExecutors.Save();

                //StiReport
                case StiCommandIdent.ReportDesign: return new Stimulsoft.Server.StiReportCommandExecutors.Design();
                // Download and Run in the report group have namesakes in the connection group and
                // in the command list, data query and scheduler groups, so they stay qualified.
                case StiCommandIdent.ReportDownload: return new Stimulsoft.Server.StiReportCommandExecutors.Download();
                case StiCommandIdent.ReportExport: return new Stimulsoft.Server.StiReportCommandExecutors.Export();
                case StiCommandIdent.ReportFindBookmark: return new Stimulsoft.Server.StiReportCommandExecutors.FindBookmark();
                case StiCommandIdent.ReportFindHyperlink: return new Stimulsoft.Server.StiReportCommandExecutors.FindHyperlink();
                case StiCommandIdent.ReportFindPublic: return new Stimulsoft.Server.StiReportCommandExecutors.FindPublic();
                case StiCommandIdent.ReportFindText: return new Stimulsoft.Server.StiReportCommandExecutors.FindText();
                case StiCommandIdent.ReportGetBookmark: return new Stimulsoft.Server.StiReportCommandExecutors.GetBookmark();
                // GetInfo also exists in the user executors; ReportGetInfo and ReportGetReportInfo
                // are distinct identifiers with distinct executors.
                case StiCommandIdent.ReportGetInfo: return new Stimulsoft.Server.StiReportCommandExecutors.GetInfo();
                case StiCommandIdent.ReportGetPage: return new Stimulsoft.Server.StiReportCommandExecutors.GetPage();
                // GetPage and GetPagesCount, like GetParameterInfos and GetParametersCount, are
                // separate identifiers mapped to separate report executor types.
                case StiCommandIdent.ReportGetPagesCount: return new Stimulsoft.Server.StiReportCommandExecutors.GetPagesCount();
                case StiCommandIdent.ReportGetParameterInfos: return new Stimulsoft.Server.StiReportCommandExecutors.GetParameterInfos();
                case StiCommandIdent.ReportGetParametersCount: return new Stimulsoft.Server.StiReportCommandExecutors.GetParametersCount();
                case StiCommandIdent.ReportGetReportInfo: return new Stimulsoft.Server.StiReportCommandExecutors.GetReportInfo();
                case StiCommandIdent.ReportGetThumbnail: return new Stimulsoft.Server.StiReportCommandExecutors.GetThumbnail();
                case StiCommandIdent.ReportImport: return new Stimulsoft.Server.StiReportCommandExecutors.Import();
                case StiCommandIdent.ReportRun: return new Stimulsoft.Server.StiReportCommandExecutors.Run();
                case StiCommandIdent.ReportRunMailing: return new Stimulsoft.Server.StiReportCommandExecutors.RunMailing();
                case StiCommandIdent.ReportSaveThumbnail: return new Stimulsoft.Server.StiReportCommandExecutors.SaveThumbnail();
                // Design, Export, Import and View appear only in this group among these cases, but
                // keep the same prefix style.
                case StiCommandIdent.ReportView: return new Stimulsoft.Server.StiReportCommandExecutors.View();

                //StiRole
                case StiCommandIdent.RoleCurrent: return new Stimulsoft.Server.StiRoleCommandExecutors.Current();
                // Current, the case above, is also a nested name in the software, user and
                // workspace executors, which is why RoleCurrent needs the role prefix.
                case StiCommandIdent.RoleDefault: return new Stimulsoft.Server.StiRoleCommandExecutors.Default();
                case StiCommandIdent.RoleDelete: return new Stimulsoft.Server.StiRoleCommandExecutors.Delete();
                case StiCommandIdent.RoleFetchAll: return new Stimulsoft.Server.StiRoleCommandExecutors.FetchAll();
                case StiCommandIdent.RoleGet: return new Stimulsoft.Server.StiRoleCommandExecutors.Get();
                case StiCommandIdent.RoleRestore: return new Stimulsoft.Server.StiRoleCommandExecutors.Restore();
                case StiCommandIdent.RoleSave: return new Stimulsoft.Server.StiRoleCommandExecutors.Save();

                //StiScheduler
                case StiCommandIdent.SchedulerGetStatus: return new Stimulsoft.Server.StiSchedulerCommandExecutors.GetStatus();
                // Scheduler Run is the fourth Run type; GetStatus and SetStatus here differ from
                // the task Status executor.
                case StiCommandIdent.SchedulerRun: return new Stimulsoft.Server.StiSchedulerCommandExecutors.Run();
                case StiCommandIdent.SchedulerSetStatus: return new Stimulsoft.Server.StiSchedulerCommandExecutors.SetStatus();

                //StiSession
                case StiCommandIdent.SessionDelete: return new Stimulsoft.Server.StiSessionCommandExecutors.Delete();
                // Session cases use only names shared with other groups, so all four depend on
                // their prefix.
                case StiCommandIdent.SessionFetchAll: return new Stimulsoft.Server.StiSessionCommandExecutors.FetchAll();
                case StiCommandIdent.SessionGet: return new Stimulsoft.Server.StiSessionCommandExecutors.Get();
                case StiCommandIdent.SessionSave: return new Stimulsoft.Server.StiSessionCommandExecutors.Save();

                //StiSignal
                case StiCommandIdent.SignalFetchAll: return new Stimulsoft.Server.StiSignalCommandExecutors.FetchAll();
                // Signal Send and FetchAll are both shared names and stay qualified.
                case StiCommandIdent.SignalSend: return new Stimulsoft.Server.StiSignalCommandExecutors.Send();

                //StiSoftware
                case StiCommandIdent.SoftwareAbout: return new About();
                // GetLicense is unqualified like About above, so it resolves through the using
                // static imports; the license group's executor for LicenseGet is a different type
                // named Get.
                case StiCommandIdent.SoftwareGetLicense: return new GetLicense();
                // Current is qualified here because the role, user and workspace executors also
                // define a Current type.
                case StiCommandIdent.SoftwareCurrent: return new Stimulsoft.Server.StiSoftwareCommandExecutors.Current();

                //StiSubscription
                case StiCommandIdent.SubscriptionDeleteRecurringBilling: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.DeleteRecurringBilling();
                case StiCommandIdent.SubscriptionDeleteRenewalNotifications: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.DeleteRenewalNotifications();
                case StiCommandIdent.SubscriptionGet: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.Get();
                case StiCommandIdent.SubscriptionGetHistory: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.GetHistory();
                case StiCommandIdent.SubscriptionGetInvoice: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.GetInvoice();
                case StiCommandIdent.SubscriptionGetPaymentInfo: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.GetPaymentInfo();
                // The identifier SubscriptionGetNextRenewalPrice maps to a type named
                // GetSubscriptionNextRenewalPrice; the names differ, so search by the type name
                // when tracing this command.
                case StiCommandIdent.SubscriptionGetNextRenewalPrice: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.GetSubscriptionNextRenewalPrice();
                // The post and delete variants for recurring billing and renewal notifications are
                // four separate identifiers with four separate executor types.
                case StiCommandIdent.SubscriptionPostRecurringBilling: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.PostRecurringBilling();
                case StiCommandIdent.SubscriptionPostRenewalNotifications: return new Stimulsoft.Server.StiSubscriptionCommandExecutors.PostRenewalNotifications();

                //StiSystem
                case StiCommandIdent.SystemCleanLostElements: return new Stimulsoft.Server.StiSystemCommandExecutors.CleanLostElements();
                // SystemDeleteEntry returns null rather than an executor, so a caller of New must
                // handle a null result for this identifier.
                case StiCommandIdent.SystemDeleteEntry: return null;
                case StiCommandIdent.SystemGetEntry: return new Stimulsoft.Server.StiSystemCommandExecutors.GetEntry();
                case StiCommandIdent.SystemGetPublicSearchStatistics: return new Stimulsoft.Server.StiSystemCommandExecutors.GetPublicSearchStatistics();
                // SystemRefreshConfig also returns null; these null cases return normally, unlike
                // default, which throws.
                case StiCommandIdent.SystemRefreshConfig: return null;
                case StiCommandIdent.SystemReportError: return new Stimulsoft.Server.StiSystemCommandExecutors.ReportError();
                case StiCommandIdent.SystemSaveEntry: return new Stimulsoft.Server.StiSystemCommandExecutors.SaveEntry();
                // SystemSendConfig is the third identifier that returns null; a caller that
                // dereferences the result for any of these three gets a NullReferenceException.
                case StiCommandIdent.SystemSendConfig: return null;
                // SetConfig does create an executor, so of the config identifiers only send and
                // refresh yield null.
                case StiCommandIdent.SystemSetConfig: return new Stimulsoft.Server.StiSystemCommandExecutors.SetConfig();

                //StiTask
                case StiCommandIdent.TaskSend: return new Stimulsoft.Server.StiTaskCommandExecutors.Send();
                // Status, Stop and StopAndRemoveAll are task-only names; Send in this group is
                // shared with the email, notification and signal executors.
                case StiCommandIdent.TaskStatus: return new Stimulsoft.Server.StiTaskCommandExecutors.Status();
                case StiCommandIdent.TaskStop: return new Stimulsoft.Server.StiTaskCommandExecutors.Stop();
                case StiCommandIdent.TaskStopAndRemoveAll: return new Stimulsoft.Server.StiTaskCommandExecutors.StopAndRemoveAll();

                //StiTinyKey
                case StiCommandIdent.TinyKeyGetObject: return new Stimulsoft.Server.StiTinyKeyCommandExecutors.GetObject();

                //StiUser
                case StiCommandIdent.UserActivate: return new Stimulsoft.Server.StiUserCommandExecutors.Activate();
                // The user group is long and mixes unique names such as Any, Idle and Sleep with
                // shared ones such as Activate, Current, Get and Restore.
                case StiCommandIdent.UserActivationComplete: return new Stimulsoft.Server.StiUserCommandExecutors.ActivationComplete();
                case StiCommandIdent.UserAny: return new Stimulsoft.Server.StiUserCommandExecutors.Any();
                // Google and GitHub logins have separate add and remove identifiers, each mapped
                // to its own executor type.
                case StiCommandIdent.UserAddLoginWithGoogle: return new Stimulsoft.Server.StiUserCommandExecutors.AddLoginWithGoogle();
                case StiCommandIdent.UserAddLoginWithGitHub: return new Stimulsoft.Server.StiUserCommandExecutors.AddLoginWithGitHub();
                case StiCommandIdent.UserChangePassword: return new Stimulsoft.Server.StiUserCommandExecutors.ChangePassword();
                case StiCommandIdent.UserCurrent: return new Stimulsoft.Server.StiUserCommandExecutors.Current();
                case StiCommandIdent.UserDelete: return new Stimulsoft.Server.StiUserCommandExecutors.Delete();
                case StiCommandIdent.UserDeleteInvite: return new Stimulsoft.Server.StiUserCommandExecutors.DeleteInvite();
                case StiCommandIdent.UserDestroy: return new Stimulsoft.Server.StiUserCommandExecutors.Destroy();
                case StiCommandIdent.UserFetchAll: return new Stimulsoft.Server.StiUserCommandExecutors.FetchAll();
                // FetchAllAtServer has a developer product namesake, and FetchAllRecipients and
                // FetchAllInvite are separate user identifiers.
                case StiCommandIdent.UserFetchAllAtServer: return new Stimulsoft.Server.StiUserCommandExecutors.FetchAllAtServer();
                case StiCommandIdent.UserFetchAllRecipients: return new Stimulsoft.Server.StiUserCommandExecutors.FetchAllRecipients();
                case StiCommandIdent.UserFetchAllInvite: return new Stimulsoft.Server.StiUserCommandExecutors.FetchAllInvite();
                case StiCommandIdent.UserGet: return new Stimulsoft.Server.StiUserCommandExecutors.Get();
                case StiCommandIdent.UserGetCount: return new Stimulsoft.Server.StiUserCommandExecutors.GetCount();
                // GetInfo has a report namesake, so UserGetInfo keeps the user prefix.
                case StiCommandIdent.UserGetInfo: return new Stimulsoft.Server.StiUserCommandExecutors.GetInfo();
                case StiCommandIdent.UserGetSettings: return new Stimulsoft.Server.StiUserCommandExecutors.GetSettings();
                case StiCommandIdent.UserGetSubscription: return new Stimulsoft.Server.StiUserCommandExecutors.GetSubscription();
                case StiCommandIdent.UserIdle: return new Stimulsoft.Server.StiUserCommandExecutors.Idle();
                case StiCommandIdent.UserInvite: return new Stimulsoft.Server.StiUserCommandExecutors.Invite();
                case StiCommandIdent.UserInviteComplete: return new Stimulsoft.Server.StiUserCommandExecutors.InviteComplete();
                case StiCommandIdent.UserLogin: return new Stimulsoft.Server.StiUserCommandExecutors.Login();
                case StiCommandIdent.UserLogout: return new Stimulsoft.Server.StiUserCommandExecutors.Logout();
                case StiCommandIdent.UserNewSession: return new Stimulsoft.Server.StiUserCommandExecutors.NewSession();
                case StiCommandIdent.UserRemoveLoginWithGoogle: return new Stimulsoft.Server.StiUserCommandExecutors.RemoveLoginWithGoogle();
                case StiCommandIdent.UserRemoveLoginWithGitHub: return new Stimulsoft.Server.StiUserCommandExecutors.RemoveLoginWithGitHub();
                // ResetPassword and ResetPasswordComplete, like Invite and InviteComplete and
                // Activate and ActivationComplete, are pairs of separate identifiers with separate
                // executor types.
                case StiCommandIdent.UserResetPassword: return new Stimulsoft.Server.StiUserCommandExecutors.ResetPassword();
                case StiCommandIdent.UserResetPasswordComplete: return new Stimulsoft.Server.StiUserCommandExecutors.ResetPasswordComplete();
                case StiCommandIdent.UserRestore: return new Stimulsoft.Server.StiUserCommandExecutors.Restore();
                case StiCommandIdent.UserSave: return new Stimulsoft.Server.StiUserCommandExecutors.Save();
                case StiCommandIdent.UserSaveSettings: return new Stimulsoft.Server.StiUserCommandExecutors.SaveSettings();
                case StiCommandIdent.UserSignUp: return new Stimulsoft.Server.StiUserCommandExecutors.SignUp();
                case StiCommandIdent.UserSleep: return new Stimulsoft.Server.StiUserCommandExecutors.Sleep();
                case StiCommandIdent.UserSubscribe: return new Stimulsoft.Server.StiUserCommandExecutors.Subscribe();
                case StiCommandIdent.UserWakeUp: return new Stimulsoft.Server.StiUserCommandExecutors.WakeUp();
                // Unsubscribe and UnsubscribeSendPulse are separate identifiers and types; the
                // second is matched only by its own case.
                case StiCommandIdent.UserUnsubscribe: return new Stimulsoft.Server.StiUserCommandExecutors.Unsubscribe();
                case StiCommandIdent.UserUnsubscribeSendPulse: return new Stimulsoft.Server.StiUserCommandExecutors.UnsubscribeSendPulse();

                //StiWorkspace
                case StiCommandIdent.WorkspaceCurrent: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Current();
                // Workspace Current, GetByName, GetCount and Restore all have namesakes in other
                // groups and need the workspace prefix.
                case StiCommandIdent.WorkspaceDelete: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Delete();
                case StiCommandIdent.WorkspaceExists: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Exists();
                case StiCommandIdent.WorkspaceFetchAll: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.FetchAll();
                case StiCommandIdent.WorkspaceGet: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Get();
                case StiCommandIdent.WorkspaceGetByName: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.GetByName();
                case StiCommandIdent.WorkspaceGetCount: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.GetCount();
                // Exists, Merge and NewName appear only in the workspace group.
                case StiCommandIdent.WorkspaceMerge: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Merge();
                case StiCommandIdent.WorkspaceNewName: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.NewName();
                case StiCommandIdent.WorkspaceRestore: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Restore();
                case StiCommandIdent.WorkspaceSave: return new Stimulsoft.Server.StiWorkspaceCommandExecutors.Save();

                //StiWorkspaceLog
                case StiCommandIdent.WorkspaceLogDelete: return new Stimulsoft.Server.StiWorkspaceLogCommandExecutors.Delete();
                // The workspace log group uses its own executor class, so WorkspaceLogGet creates
                // a different type from WorkspaceGet despite the shared Get name.
                case StiCommandIdent.WorkspaceLogFetchAll: return new Stimulsoft.Server.StiWorkspaceLogCommandExecutors.FetchAll();
                case StiCommandIdent.WorkspaceLogGet: return new Stimulsoft.Server.StiWorkspaceLogCommandExecutors.Get();                
                // Save completes the workspace log group; a new identifier added after it also
                // needs its own case before default.
                case StiCommandIdent.WorkspaceLogSave: return new Stimulsoft.Server.StiWorkspaceLogCommandExecutors.Save();
                

                // Reached for every identifier with no case above; the three cases that return
                // null do not reach here.
                default:
                    // StiNotRecognizedException.Get builds the exception from the identifier and
                    // the throw raises it, so New never returns for an unrecognised identifier.
                    throw StiNotRecognizedException.Get(ident);
            }
        }

        #endregion
    }
}
