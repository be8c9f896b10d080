/*
 * Turns a command identifier, given as an enum value or as its name, into a new StiCommand object
 * for the server to run. The string overload parses the name case-insensitively and passes the
 * enum value to the switch-based overload. That overload maps each listed identifier to a nested
 * command class and builds a new instance on every call. A second, reflection-based route also
 * exists. GetName cuts the group prefix off an identifier's name to get the nested class name.
 * CreateCommand joins that name with an assembly and container-class name, loads the type, caches
 * it in a static Hashtable keyed by identifier, and creates the object through StiActivator.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Holds no instance state. The only shared state is the type cache below, which only the
    /// reflection path in CreateCommand reads or fills; the switch path never touches it.
    /// </summary>
    public static class StiCommandCreator
    {
        /// <summary>
        /// Maps a boxed StiCommandIdent to the Type found for it by reflection. It is written only
        /// after a type has been found, so a lookup that failed is not remembered. Being static, it
        /// lives as long as the class is loaded and is shared by all callers.
        /// </summary>
        private static Hashtable typeToCommandType = new Hashtable();

        /// <summary>
        /// Returns null instead of throwing when the text is null, empty, or cannot be parsed as an
        /// identifier, so callers must check the result. Any parsed value goes through the same
        /// switch as a direct enum call.
        /// </summary>
        public static StiCommand New(string identName)
        {
            // Tested before parsing so that a missing name yields null without reaching
            // Enum.TryParse.
            if (string.IsNullOrEmpty(identName))
                return null;

            // The true argument makes the match ignore case: "userlogin" and "USERLOGIN" both give
            // UserLogin. Enum.TryParse also accepts numeric text such as "5". If that number
            // matches no case in the switch, the call below reaches the default branch and throws
            // instead of returning null.
            if (!Enum.TryParse<StiCommandIdent>(identName, true, out var ident))
                return null;

            // The string overload adds nothing beyond parsing; all construction happens in the
            // enum overload.
            return New(ident);
        }

        /// <summary>
        /// Explicit identifier-to-class mapping with no reflection and no cache. Each call returns
        /// a newly constructed object, and this method keeps no reference to it.
        /// </summary>
        public static StiCommand New(StiCommandIdent ident)
        {
            // Cases follow a group-plus-action pattern: UserLogin builds the Login class nested in
            // StiUserCommands. An identifier that has no case here falls to the default branch and
            // throws, so adding an enum value also needs a case.
            switch (ident)
            {
                // The group name here is CommandList, so the identifier CommandListRun splits into
                // StiCommandListCommands and Run.
                case StiCommandIdent.CommandListRun:
                    return new StiCommandListCommands.Run();

                case StiCommandIdent.AIFeatchAllAISearchResult:
                    return new StiAICommands.FeatchAllAISearchResult();

                case StiCommandIdent.AIGetAIInfo:
                    return new StiAICommands.GetAIInfo();

                case StiCommandIdent.AISaveAIInfo:
                    return new StiAICommands.SaveAIInfo();

                case StiCommandIdent.AISearch:
                    return new StiAICommands.Search();

                case StiCommandIdent.ConnectionAuthorize:
                    return new StiConnectionCommands.Authorize();

                case StiCommandIdent.ConnectionDownload:
                    return new StiConnectionCommands.Download();

                case StiCommandIdent.ConnectionRefresh:
                    return new StiConnectionCommands.Refresh();

                case StiCommandIdent.ConnectionRetrieveFiles:
                    return new StiConnectionCommands.RetrieveFiles();

                case StiCommandIdent.ConnectionRetrieveSchema:
                    return new StiConnectionCommands.RetrieveSchema();

                case StiCommandIdent.ConnectionRunQuery:
                    return new StiConnectionCommands.RunQuery();

                case StiCommandIdent.ConnectionTest:
                    return new StiConnectionCommands.Test();

                case StiCommandIdent.ConnectionUpload:
                    return new StiConnectionCommands.Upload();

                case StiCommandIdent.DataQueryRetrieveSchema:
                    return new StiDataQueryCommands.RetrieveSchema();

                case StiCommandIdent.DataQueryRun:
                    return new StiDataQueryCommands.Run();

                case StiCommandIdent.DataSourceGetData:
                    return new StiDataSourceCommands.GetData();

                case StiCommandIdent.DataSourceRetrieveSchema:
                    return new StiDataSourceCommands.RetrieveSchema();

                case StiCommandIdent.DataSourceRunQuery:
                    return new StiDataSourceCommands.RunQuery();

                case StiCommandIdent.DataTableGetData:
                    return new StiDataTableCommands.GetData();

                case StiCommandIdent.DataTableRetrieveSchema:
                    return new StiDataTableCommands.RetrieveSchema();

                case StiCommandIdent.DeveloperBuildGet:
                    return new StiDeveloperBuildCommands.Get();

                case StiCommandIdent.DeveloperBuildGetModifications:
                    return new StiDeveloperBuildCommands.GetModifications();

                case StiCommandIdent.DeveloperFileDelete:
                    return new StiDeveloperFileCommands.Delete();

                case StiCommandIdent.DeveloperFileFetchAll:
                    return new StiDeveloperFileCommands.FetchAll();

                case StiCommandIdent.DeveloperFileGet:
                    return new StiDeveloperFileCommands.Get();

                case StiCommandIdent.DeveloperFileSave:
                    return new StiDeveloperFileCommands.Save();

                // DeveloperFileResource identifiers belong to StiDeveloperFileResourceCommands, a
                // different group from the DeveloperFile cases above, even though both names start
                // with DeveloperFile.
                case StiCommandIdent.DeveloperFileResourceCreate:
                    return new StiDeveloperFileResourceCommands.Create();

                case StiCommandIdent.DeveloperFileResourceGet:
                    return new StiDeveloperFileResourceCommands.Get();

                case StiCommandIdent.DeveloperFileResourceGetCheckSum:
                    return new StiDeveloperFileResourceCommands.GetCheckSum();

                case StiCommandIdent.DeveloperFileResourceGetPermissions:
                    return new StiDeveloperFileResourceCommands.GetPermissions();

                case StiCommandIdent.DeveloperFileResourceGetSize:
                    return new StiDeveloperFileResourceCommands.GetSize();

                case StiCommandIdent.DeveloperFileResourcePut:
                    return new StiDeveloperFileResourceCommands.Put();

                case StiCommandIdent.DeveloperFileResourceSave:
                    return new StiDeveloperFileResourceCommands.Save();

                case StiCommandIdent.DeveloperProductDelete:
                    return new StiDeveloperProductCommands.Delete();

                case StiCommandIdent.DeveloperProductFetchAll:
                    return new StiDeveloperProductCommands.FetchAll();

                case StiCommandIdent.DeveloperProductFetchAllAtServer:
                    return new StiDeveloperProductCommands.FetchAllAtServer();

                case StiCommandIdent.DeveloperProductFetchAllAtWorkspace:
                    return new StiDeveloperProductCommands.FetchAllAtWorkspace();

                case StiCommandIdent.DeveloperProductGet:
                    return new StiDeveloperProductCommands.Get();

                case StiCommandIdent.DeveloperProductGetQoute:
                    return new StiDeveloperProductCommands.GetQoute();

                case StiCommandIdent.DeveloperProductSave:
                    return new StiDeveloperProductCommands.Save();

                case StiCommandIdent.DeveloperProductSaveWhiteLabel:
                    return new StiDeveloperProductCommands.SaveWhiteLabel();

                case StiCommandIdent.DeveloperReleaseFetchAll:
                    return new StiDeveloperReleaseCommands.FetchAll();

                case StiCommandIdent.DeveloperSearch:
                    // This identifier has no separate action part. The whole name DeveloperSearch
                    // names the group, and the built class is Search inside
                    // StiDeveloperSearchCommands.
                    return new StiDeveloperSearchCommands.Search();

                case StiCommandIdent.DeveloperServerActivationAuthorize:
                    return new StiDeveloperServerActivationCommands.Authorize();

                case StiCommandIdent.DeveloperServerActivationDelete:
                    return new StiDeveloperServerActivationCommands.Delete();

                case StiCommandIdent.DeveloperServerActivationDeleteAll:
                    return new StiDeveloperServerActivationCommands.DeleteAll();

                case StiCommandIdent.DeveloperServerActivationFetchAll:
                    return new StiDeveloperServerActivationCommands.FetchAll();

                case StiCommandIdent.DeveloperServerActivationGet:
                    return new StiDeveloperServerActivationCommands.Get();

                case StiCommandIdent.DeveloperServerActivationPush:
                    return new StiDeveloperServerActivationCommands.Push();

                case StiCommandIdent.DeveloperServerActivationSave:
                    return new StiDeveloperServerActivationCommands.Save();

                case StiCommandIdent.EmailSend:
                    return new StiEmailCommands.Send();

                case StiCommandIdent.EmailTemplateFetchAll:
                    return new StiEmailTemplateCommands.FetchAll();

                case StiCommandIdent.EmailTemplateGet:
                    return new StiEmailTemplateCommands.Get();

                case StiCommandIdent.EmailTemplateReset:
                    return new StiEmailTemplateCommands.Reset();

                case StiCommandIdent.EmailTemplateSave:
                    return new StiEmailTemplateCommands.Save();

                case StiCommandIdent.FormSaveSubmit:
                    return new StiFormCommands.SaveSubmit();

                case StiCommandIdent.FormFetchSubmissions:
                    return new StiFormCommands.FetchSubmissions();

                case StiCommandIdent.FormRefreshSubmissions:
                    return new StiFormCommands.RefreshSubmissions();

                case StiCommandIdent.ItemCleanRecycleBin:
                    return new StiItemCommands.CleanRecycleBin();

                case StiCommandIdent.ItemDelete:
                    return new StiItemCommands.Delete();

                case StiCommandIdent.ItemDeleteAllRefreshes:
                    return new StiItemCommands.DeleteAllRefreshes();

                case StiCommandIdent.ItemFetchAll:
                    return new StiItemCommands.FetchAll();

                case StiCommandIdent.ItemFetchLog:
                    return new StiItemCommands.FetchLog();

                case StiCommandIdent.ItemFetchUsing:
                    return new StiItemCommands.FetchUsing();

                case StiCommandIdent.ItemFetchVersions:
                    return new StiItemCommands.FetchVersions();

                case StiCommandIdent.ItemGet:
                    return new StiItemCommands.Get();

                case StiCommandIdent.ItemGetByName:
                    return new StiItemCommands.GetByName();

                case StiCommandIdent.ItemGetByPath:
                    return new StiItemCommands.GetByPath();

                case StiCommandIdent.ItemGetImage:
                    return new StiItemCommands.GetImage();

                case StiCommandIdent.ItemGetAttachedItemResources:
                    return new StiItemCommands.GetAttachedItemResources();

                case StiCommandIdent.ItemGetAttachedItems:
                    return new StiItemCommands.GetAttachedItems();

                case StiCommandIdent.ItemGetShareInfo:
                    return new StiItemCommands.GetShareInfo();

                case StiCommandIdent.ItemIdentifyContentType:
                    return new StiItemCommands.IdentifyContentType();

                case StiCommandIdent.ItemMove:
                    return new StiItemCommands.Move();

                case StiCommandIdent.ItemRefreshShareUrl:
                    return new StiItemCommands.RefreshShareUrl();

                case StiCommandIdent.ItemRestore:
                    return new StiItemCommands.Restore();

                case StiCommandIdent.ItemSave:
                    return new StiItemCommands.Save();

                case StiCommandIdent.ItemSaveImage:
                    return new StiItemCommands.SaveImage();

                case StiCommandIdent.ItemSendByEmail:
                    return new StiItemCommands.SendByEmail();

                case StiCommandIdent.ItemSetFavorite:
                    return new StiItemCommands.SetFavorite();

                case StiCommandIdent.ItemSetShareInfo:
                    return new StiItemCommands.SetShareInfo();

                case StiCommandIdent.ItemTakeRefresh:
                    return new StiItemCommands.TakeRefresh();

                case StiCommandIdent.ItemTransfer:
                    return new StiItemCommands.Transfer();

                case StiCommandIdent.ItemUpdate:
                    return new StiItemCommands.Update();

                // ItemResource identifiers go to StiItemResourceCommands, not StiItemCommands,
                // although their names also begin with Item.
                case StiCommandIdent.ItemResourceCreate:
                    return new StiItemResourceCommands.Create();

                case StiCommandIdent.ItemResourceFetch:
                    return new StiItemResourceCommands.Fetch();

                case StiCommandIdent.ItemResourceGet:
                    return new StiItemResourceCommands.Get();

                case StiCommandIdent.ItemResourceGetCheckSum:
                    return new StiItemResourceCommands.GetCheckSum();

                case StiCommandIdent.ItemResourceGetPermissions:
                    return new StiItemResourceCommands.GetPermissions();

                case StiCommandIdent.ItemResourceGetSize:
                    return new StiItemResourceCommands.GetSize();

                case StiCommandIdent.ItemResourceGetShared:
                    return new StiItemResourceCommands.GetShared();

                case StiCommandIdent.ItemResourcePut:
                    return new StiItemResourceCommands.Put();

                case StiCommandIdent.ItemResourceSave:
                    return new StiItemResourceCommands.Save();

                case StiCommandIdent.LicenseActivate:
                    return new StiLicenseCommands.Activate();

                case StiCommandIdent.LicenseDeactivate:
                    return new StiLicenseCommands.Deactivate();

                case StiCommandIdent.LicenseGet:
                    return new StiLicenseCommands.Get();

                case StiCommandIdent.LicenseRefresh:
                    return new StiLicenseCommands.Refresh();

                case StiCommandIdent.LicenseBlacklistDelete:
                    return new StiLicenseBlacklistCommands.Delete();

                case StiCommandIdent.LicenseBlacklistExists:
                    return new StiLicenseBlacklistCommands.Exists();

                case StiCommandIdent.LicenseBlacklistFetchAll:
                    return new StiLicenseBlacklistCommands.FetchAll();

                case StiCommandIdent.LicenseBlacklistFetchAllByWorkspace:
                    return new StiLicenseBlacklistCommands.FetchAllByWorkspace();

                case StiCommandIdent.LicenseBlacklistFetchAllEmails:
                    return new StiLicenseBlacklistCommands.FetchAllEmails();

                case StiCommandIdent.LicenseBlacklistGetCount:
                    return new StiLicenseBlacklistCommands.GetCount();

                case StiCommandIdent.LicenseBlacklistSave:
                    return new StiLicenseBlacklistCommands.Save();

                case StiCommandIdent.LicenseBlacklistSearch:
                    return new StiLicenseBlacklistCommands.Search();

                case StiCommandIdent.LocalizationGet:
                    return new StiLocalizationCommands.Get();

                case StiCommandIdent.LocalizationGetList:
                    return new StiLocalizationCommands.GetList();

                case StiCommandIdent.MonitorAttach:
                    return new StiMonitorCommands.Attach();

                case StiCommandIdent.MonitorCheck:
                    return new StiMonitorCommands.Check();

                case StiCommandIdent.MonitorDetach:
                    return new StiMonitorCommands.Detach();

                case StiCommandIdent.MonitorFetchAllLog:
                    return new StiMonitorCommands.FetchAllLog();

                case StiCommandIdent.MonitorFetchAllProcessors:
                    return new StiMonitorCommands.FetchAllProcessors();

                case StiCommandIdent.MonitorFetchAllTasks:
                    return new StiMonitorCommands.FetchAllTasks();

                case StiCommandIdent.MonitorSetStatusProcessor:
                    return new StiMonitorCommands.SetStatusProcessor();

                case StiCommandIdent.NotificationDelete:
                    return new StiNotificationCommands.Delete();

                case StiCommandIdent.NotificationDeleteAll:
                    return new StiNotificationCommands.DeleteAll();

                case StiCommandIdent.NotificationFetchAll:
                    return new StiNotificationCommands.FetchAll();

                case StiCommandIdent.NotificationGet:
                    return new StiNotificationCommands.Get();

                case StiCommandIdent.NotificationGetCount:
                    return new StiNotificationCommands.GetCount();

                case StiCommandIdent.NotificationSave:
                    return new StiNotificationCommands.Save();

                case StiCommandIdent.NotificationSend:
                    return new StiNotificationCommands.Send();

                case StiCommandIdent.NotificationShow:
                    return new StiNotificationCommands.Show();

                case StiCommandIdent.NotificationUpdate:
                    return new StiNotificationCommands.Update();

                case StiCommandIdent.OrderDelete:
                    return new StiOrderCommands.Delete();

                case StiCommandIdent.OrderFetchAll:
                    return new StiOrderCommands.FetchAll();

                case StiCommandIdent.OrderGet:
                    return new StiOrderCommands.Get();

                case StiCommandIdent.OrderGetAPIOrder:
                    return new StiOrderCommands.GetAPIOrder();

                case StiCommandIdent.OrderGetById:
                    return new StiOrderCommands.GetById();

                case StiCommandIdent.OrderGetInvoice:
                    return new StiOrderCommands.GetInvoice();

                case StiCommandIdent.OrderSave:
                    return new StiOrderCommands.Save();

                case StiCommandIdent.QuoteTrainingSave:
                    return new StiQuoteTrainingCommands.Save();

                case StiCommandIdent.ReportDesign:
                    return new StiReportCommands.Design();

                case StiCommandIdent.ReportDownload:
                    return new StiReportCommands.Download();

                case StiCommandIdent.ReportExport:
                    return new StiReportCommands.Export();

                case StiCommandIdent.ReportFindBookmark:
                    return new StiReportCommands.FindBookmark();

                case StiCommandIdent.ReportFindHyperlink:
                    return new StiReportCommands.FindHyperlink();

                case StiCommandIdent.ReportFindPublic:
                    return new StiReportCommands.FindPublic();

                case StiCommandIdent.ReportFindText:
                    return new StiReportCommands.FindText();

                case StiCommandIdent.ReportGetBookmark:
                    return new StiReportCommands.GetBookmark();

                case StiCommandIdent.ReportGetInfo:
                    return new StiReportCommands.GetInfo();

                case StiCommandIdent.ReportGetPage:
                    return new StiReportCommands.GetPage();

                case StiCommandIdent.ReportGetPagesCount:
                    return new StiReportCommands.GetPagesCount();

                case StiCommandIdent.ReportGetParameterInfos:
                    return new StiReportCommands.GetParameterInfos();

                case StiCommandIdent.ReportGetParametersCount:
                    return new StiReportCommands.GetParametersCount();

                case StiCommandIdent.ReportGetReportInfo:
                    return new StiReportCommands.GetReportInfo();

                case StiCommandIdent.ReportGetThumbnail:
                    return new StiReportCommands.GetThumbnail();

                case StiCommandIdent.ReportRun:
                    return new StiReportCommands.Run();

                case StiCommandIdent.ReportRunMailing:
                    return new StiReportCommands.RunMailing();

                case StiCommandIdent.ReportSaveThumbnail:
                    return new StiReportCommands.SaveThumbnail();

                case StiCommandIdent.ReportView:
                    return new StiReportCommands.View();

                case StiCommandIdent.RoleCurrent:
                    return new StiRoleCommands.Current();

                case StiCommandIdent.RoleDefault:
                    return new StiRoleCommands.Default();

                case StiCommandIdent.RoleDelete:
                    return new StiRoleCommands.Delete();

                case StiCommandIdent.RoleFetchAll:
                    return new StiRoleCommands.FetchAll();

                case StiCommandIdent.RoleGet:
                    return new StiRoleCommands.Get();

                case StiCommandIdent.RoleRestore:
                    return new StiRoleCommands.Restore();

                case StiCommandIdent.RoleSave:
                    return new StiRoleCommands.Save();

                case StiCommandIdent.SchedulerGetStatus:
                    return new StiSchedulerCommands.GetStatus();

                case StiCommandIdent.SchedulerRun:
                    return new StiSchedulerCommands.Run();

                case StiCommandIdent.SchedulerSetStatus:
                    return new StiSchedulerCommands.SetStatus();

                case StiCommandIdent.SessionDelete:
                    return new StiSessionCommands.Delete();

                case StiCommandIdent.SessionDeleteAllAnonymous:
                    return new StiSessionCommands.DeleteAllAnonymous();

                case StiCommandIdent.SessionLogoutAllDevices:
                    return new StiSessionCommands.LogoutAllDevices();

                case StiCommandIdent.SessionLogoutByDevice:
                    return new StiSessionCommands.LogoutByDevice();

                case StiCommandIdent.SessionFetchAll:
                    return new StiSessionCommands.FetchAll();

                case StiCommandIdent.SessionFetchAllDevices:
                    return new StiSessionCommands.FetchAllDevices();

                case StiCommandIdent.SessionGet:
                    return new StiSessionCommands.Get();

                case StiCommandIdent.SessionRefresh:
                    return new StiSessionCommands.Refresh();

                case StiCommandIdent.SessionSave:
                    return new StiSessionCommands.Save();

                case StiCommandIdent.SignalFetchAll:
                    return new StiSignalCommands.FetchAll();

                case StiCommandIdent.SignalSend:
                    return new StiSignalCommands.Send();

                case StiCommandIdent.SoftwareAbout:
                    return new StiSoftwareCommands.About();

                case StiCommandIdent.SoftwareGetLicense:
                    return new StiSoftwareCommands.GetLicense();

                case StiCommandIdent.SoftwareCurrent:
                    return new StiSoftwareCommands.Current();

                case StiCommandIdent.SubscriptionPostRecurringBilling:
                    return new StiSubscriptionCommands.PostRecurringBilling();

                case StiCommandIdent.SubscriptionDeleteRecurringBilling:
                    return new StiSubscriptionCommands.DeleteRecurringBilling();

                case StiCommandIdent.SubscriptionGet:
                    return new StiSubscriptionCommands.Get();

                case StiCommandIdent.SubscriptionGetHistory:
                    return new StiSubscriptionCommands.GetHistory();

                case StiCommandIdent.SubscriptionGetInvoice:
                    return new StiSubscriptionCommands.GetInvoice();

                case StiCommandIdent.SubscriptionGetPaymentInfo:
                    return new StiSubscriptionCommands.GetPaymentInfo();

                case StiCommandIdent.SubscriptionGetNextRenewalPrice:
                    // The nested class is GetSubscriptionNextRenewalPrice, not the identifier's
                    // suffix GetNextRenewalPrice. This pairing therefore cannot be read off the
                    // identifier name and must stay written out here.
                    return new StiSubscriptionCommands.GetSubscriptionNextRenewalPrice();

                case StiCommandIdent.SubscriptionPostRenewalNotifications:
                    return new StiSubscriptionCommands.PostRenewalNotifications();

                case StiCommandIdent.SubscriptionDeleteRenewalNotifications:
                    return new StiSubscriptionCommands.DeleteRenewalNotifications();

                case StiCommandIdent.SystemCleanLostElements:
                    return new StiSystemCommands.CleanLostElements();

                case StiCommandIdent.SystemException:
                    return new StiSystemCommands.Exception();

                case StiCommandIdent.SystemGetPublicSearchStatistics:
                    return new StiSystemCommands.GetPublicSearchStatistics();

                case StiCommandIdent.SystemNope:
                    return new StiSystemCommands.Nope();

                case StiCommandIdent.SystemReportError:
                    return new StiSystemCommands.ReportError();

                case StiCommandIdent.SystemSetConfig:
                    return new StiSystemCommands.SetConfig();

                case StiCommandIdent.SystemGetEntry:
                    return new StiSystemCommands.GetEntry();

                case StiCommandIdent.SystemSaveEntry:
                    return new StiSystemCommands.SaveEntry();

                case StiCommandIdent.TaskRun:
                    return new StiTaskCommands.Run();

                case StiCommandIdent.TaskSend:
                    return new StiTaskCommands.Send();

                case StiCommandIdent.TaskStatus:
                    return new StiTaskCommands.Status();

                case StiCommandIdent.TaskStop:
                    return new StiTaskCommands.Stop();

                case StiCommandIdent.TaskStopAndRemoveAll:
                    return new StiTaskCommands.StopAndRemoveAll();

                case StiCommandIdent.TinyKeyGetObject:
                    return new StiTinyKeyCommands.GetObject();

                case StiCommandIdent.UserActivate:
                    return new StiUserCommands.Activate();

                case StiCommandIdent.UserActivationComplete:
                    return new StiUserCommands.ActivationComplete();

                case StiCommandIdent.UserAny:
                    return new StiUserCommands.Any();

                case StiCommandIdent.UserAddLoginWithFacebook:
                    return new StiUserCommands.AddLoginWithFacebook();

                case StiCommandIdent.UserAddLoginWithGitHub:
                    return new StiUserCommands.AddLoginWithGitHub();

                case StiCommandIdent.UserAddLoginWithGoogle:
                    return new StiUserCommands.AddLoginWithGoogle();

                case StiCommandIdent.UserAddLoginWithGoogleV2:
                    return new StiUserCommands.AddLoginWithGoogleV2();

                case StiCommandIdent.UserChangePassword:
                    return new StiUserCommands.ChangePassword();

                case StiCommandIdent.UserCurrent:
                    return new StiUserCommands.Current();

                case StiCommandIdent.UserDelete:
                    return new StiUserCommands.Delete();

                case StiCommandIdent.UserDeleteAllAnonymous:
                    return new StiUserCommands.DeleteAllAnonymous();

                case StiCommandIdent.UserDeleteAllExpiredActivations:
                    return new StiUserCommands.DeleteAllExpiredActivations();

                case StiCommandIdent.UserDeleteAllNotActivated:
                    return new StiUserCommands.DeleteAllNotActivated();

                case StiCommandIdent.UserDeleteInvite:
                    return new StiUserCommands.DeleteInvite();

                case StiCommandIdent.UserDestroy:
                    return new StiUserCommands.Destroy();

                case StiCommandIdent.UserFacebookLogin:
                    return new StiUserCommands.FacebookLogin();

                case StiCommandIdent.UserFetchAll:
                    return new StiUserCommands.FetchAll();

                case StiCommandIdent.UserFetchAllAtServer:
                    return new StiUserCommands.FetchAllAtServer();

                case StiCommandIdent.UserFetchAllParameters:
                    return new StiUserCommands.FetchAllParameters();

                case StiCommandIdent.UserFetchAllRecipients:
                    return new StiUserCommands.FetchAllRecipients();

                case StiCommandIdent.UserFetchAllInvite:
                    return new StiUserCommands.FetchAllInvite();

                case StiCommandIdent.UserGet:
                    return new StiUserCommands.Get();

                case StiCommandIdent.UserGetCount:
                    return new StiUserCommands.GetCount();

                case StiCommandIdent.UserGetInfo:
                    return new StiUserCommands.GetInfo();

                case StiCommandIdent.UserGetSettings:
                    return new StiUserCommands.GetSettings();

                case StiCommandIdent.UserGetSubscription:
                    return new StiUserCommands.GetSubscription();

                case StiCommandIdent.UserIdle:
                    return new StiUserCommands.Idle();

                case StiCommandIdent.UserInvite:
                    return new StiUserCommands.Invite();

                case StiCommandIdent.UserInviteComplete:
                    return new StiUserCommands.InviteComplete();

                case StiCommandIdent.UserGoogleLogin:
                    return new StiUserCommands.GoogleLogin();

                case StiCommandIdent.UserGoogleSettings:
                    return new StiUserCommands.GoogleSettings();

                case StiCommandIdent.UserGitHubLogin:
                    return new StiUserCommands.GitHubLogin();

                case StiCommandIdent.UserLogin:
                    return new StiUserCommands.Login();

                case StiCommandIdent.UserLogout:
                    return new StiUserCommands.Logout();

                case StiCommandIdent.UserNewSession:
                    return new StiUserCommands.NewSession();

                case StiCommandIdent.UserRemoveLoginWithFacebook:
                    return new StiUserCommands.RemoveLoginWithFacebook();

                case StiCommandIdent.UserRemoveLoginWithGitHub:
                    return new StiUserCommands.RemoveLoginWithGitHub();

                case StiCommandIdent.UserRemoveLoginWithGoogle:
                    return new StiUserCommands.RemoveLoginWithGoogle();

                case StiCommandIdent.UserResetPassword:
                    return new StiUserCommands.ResetPassword();

                case StiCommandIdent.UserResetPasswordComplete:
                    return new StiUserCommands.ResetPasswordComplete();

                case StiCommandIdent.UserRestore:
                    return new StiUserCommands.Restore();

                case StiCommandIdent.UserSave:
                    return new StiUserCommands.Save();

                case StiCommandIdent.UserSaveParameter:
                    return new StiUserCommands.SaveParameter();

                case StiCommandIdent.UserDeleteParameter:
                    return new StiUserCommands.DeleteParameter();

                case StiCommandIdent.UserSaveSettings:
                    return new StiUserCommands.SaveSettings();

                case StiCommandIdent.UserSignUp:
                    return new StiUserCommands.SignUp();

                case StiCommandIdent.UserSleep:
                    return new StiUserCommands.Sleep();

                case StiCommandIdent.UserSubscribe:
                    return new StiUserCommands.Subscribe();

                case StiCommandIdent.UserWakeUp:
                    return new StiUserCommands.WakeUp();

                case StiCommandIdent.UserUnsubscribe:
                    return new StiUserCommands.Unsubscribe();

                case StiCommandIdent.UserUnsubscribeSendPulse:
                    return new StiUserCommands.UnsubscribeSendPulse();

                // UserProduct identifiers map to StiUserProductCommands, a separate group from the
                // StiUserCommands cases above, even though their names also start with User.
                case StiCommandIdent.UserProductGetUsersByProduct:
                    return new StiUserProductCommands.GetUsersByProduct();

                case StiCommandIdent.UserProductGetProductsByUser:
                    return new StiUserProductCommands.GetProductsByUser();

                case StiCommandIdent.UserProductSaveProducts:
                    return new StiUserProductCommands.SaveProducts();

                case StiCommandIdent.UserProductSaveUsers:
                    return new StiUserProductCommands.SaveUsers();

                case StiCommandIdent.WorkspaceCurrent:
                    return new StiWorkspaceCommands.Current();

                case StiCommandIdent.WorkspaceDelete:
                    return new StiWorkspaceCommands.Delete();

                case StiCommandIdent.WorkspaceExists:
                    return new StiWorkspaceCommands.Exists();

                case StiCommandIdent.WorkspaceFetchAll:
                    return new StiWorkspaceCommands.FetchAll();

                case StiCommandIdent.WorkspaceFetchAllTrial:
                    return new StiWorkspaceCommands.FetchAllTrial();

                case StiCommandIdent.WorkspaceGet:
                    return new StiWorkspaceCommands.Get();

                case StiCommandIdent.WorkspaceGetByName:
                    return new StiWorkspaceCommands.GetByName();

                case StiCommandIdent.WorkspaceGetCount:
                    return new StiWorkspaceCommands.GetCount();

                case StiCommandIdent.WorkspaceMerge:
                    return new StiWorkspaceCommands.Merge();

                case StiCommandIdent.WorkspaceNewName:
                    return new StiWorkspaceCommands.NewName();

                case StiCommandIdent.WorkspaceRestore:
                    return new StiWorkspaceCommands.Restore();

                case StiCommandIdent.WorkspaceSave:
                    return new StiWorkspaceCommands.Save();

                // WorkspaceLog identifiers map to StiWorkspaceLogCommands rather than
                // StiWorkspaceCommands; GetName also strips this two-word prefix explicitly.
                case StiCommandIdent.WorkspaceLogDelete:
                    return new StiWorkspaceLogCommands.Delete();

                case StiCommandIdent.WorkspaceLogFetchAll:
                    return new StiWorkspaceLogCommands.FetchAll();

                case StiCommandIdent.WorkspaceLogGet:
                    return new StiWorkspaceLogCommands.Get();

                case StiCommandIdent.WorkspaceLogSave:
                    return new StiWorkspaceLogCommands.Save();

                // Reached by any identifier without a case above, including an undefined number
                // parsed by the string overload. StiNotRecognizedException.Get builds the
                // exception from the identifier, and it is thrown here rather than a null being
                // returned.
                default:
                    throw StiNotRecognizedException.Get(ident);
            }
        }

        /// <summary>
        /// Derives the nested class name from an identifier's name by removing its group prefix:
        /// EmailTemplateGet gives Get. Multi-word groups are tested by name first, and the
        /// capital-letter loop at the end handles one-word groups. A longer prefix is always tested
        /// before a shorter one it begins with. Otherwise DeveloperFileResourceGet would match
        /// DeveloperFile first and give ResourceGet.
        /// </summary>
        private static string GetName(StiCommandIdent ident)
        {
            // Enum.GetName gives the declared member name, such as "SessionFetchAllDevices", which
            // the tests below slice.
            string identName = Enum.GetName(typeof(StiCommandIdent), ident);

            // Listed explicitly because the generic loop stops at the second capital letter and
            // would return TemplateGet for EmailTemplateGet. String.Replace removes every
            // occurrence of the prefix text, not only the leading one.
            if (identName.StartsWith(@"EmailTemplate"))
                return identName.Replace(@"EmailTemplate", string.Empty);

            // DataQueryRun becomes Run here; the loop at the end would give QueryRun.
            if (identName.StartsWith(@"DataQuery"))
                return identName.Replace(@"DataQuery", string.Empty);

            // DataSourceGetData becomes GetData here; without this test the result would be
            // SourceGetData.
            if (identName.StartsWith(@"DataSource"))
                return identName.Replace(@"DataSource", string.Empty);

            // DataTableRetrieveSchema becomes RetrieveSchema here.
            if (identName.StartsWith(@"DataTable"))
                return identName.Replace(@"DataTable", string.Empty);

            // ItemResourceGetCheckSum becomes GetCheckSum here, while plain Item identifiers such
            // as ItemMove are left to the loop, which gives Move.
            if (identName.StartsWith(@"ItemResource"))
                return identName.Replace(@"ItemResource", string.Empty);

            // Must stay ahead of the DeveloperFile test below, or DeveloperFileResourcePut would
            // lose only DeveloperFile and come out as ResourcePut.
            if (identName.StartsWith(@"DeveloperFileResource"))
                return identName.Replace(@"DeveloperFileResource", string.Empty);

            // DeveloperBuildGetModifications becomes GetModifications.
            if (identName.StartsWith(@"DeveloperBuild"))
                return identName.Replace(@"DeveloperBuild", string.Empty);

            // Safe to test only after DeveloperFileResource. By this point DeveloperFileFetchAll
            // and similar names are the only ones left to match, and they give FetchAll.
            if (identName.StartsWith(@"DeveloperFile"))
                return identName.Replace(@"DeveloperFile", string.Empty);

            // DeveloperProductFetchAllAtServer becomes FetchAllAtServer.
            if (identName.StartsWith(@"DeveloperProduct"))
                return identName.Replace(@"DeveloperProduct", string.Empty);

            // DeveloperReleaseFetchAll becomes FetchAll.
            if (identName.StartsWith(@"DeveloperRelease"))
                return identName.Replace(@"DeveloperRelease", string.Empty);

            // DeveloperServerActivationDeleteAll becomes DeleteAll; the three-word prefix would
            // otherwise leave ServerActivationDeleteAll.
            if (identName.StartsWith(@"DeveloperServerActivation"))
                return identName.Replace(@"DeveloperServerActivation", string.Empty);

            // Business groups follow the same rule, with each longer prefix tested before any
            // shorter prefix it contains.
            if (identName.StartsWith(@"BusinessTemplateResource"))
                return identName.Replace(@"BusinessTemplateResource", string.Empty);

            if (identName.StartsWith(@"BusinessPaymentMethod"))
                return identName.Replace(@"BusinessPaymentMethod", string.Empty);

            if (identName.StartsWith(@"BusinessPaymentTerms"))
                return identName.Replace(@"BusinessPaymentTerms", string.Empty);

            // Kept before the BusinessInvoiceFile test below, whose text it starts with, so the
            // Resource word is removed together with the prefix.
            if (identName.StartsWith(@"BusinessInvoiceFileResource"))
                return identName.Replace(@"BusinessInvoiceFileResource", string.Empty);
            
            if (identName.StartsWith(@"BusinessInvoiceFile"))
                return identName.Replace(@"BusinessInvoiceFile", string.Empty);

            if (identName.StartsWith(@"BusinessInvoicePayment"))
                return identName.Replace(@"BusinessInvoicePayment", string.Empty);

            // Unlike the tests above, this one does not return. It only removes "Business", so the
            // remainder still passes through the WorkspaceLog test and the capital-letter loop. A
            // name BusinessXyzGet becomes XyzGet here and then Get after the loop.
            if (identName.StartsWith(@"Business"))
                identName = identName.Replace("Business", string.Empty);

            // The last explicit prefix: WorkspaceLogFetchAll becomes FetchAll, whereas the loop
            // would give LogFetchAll.
            if (identName.StartsWith(@"WorkspaceLog"))
                return identName.Replace(@"WorkspaceLog", string.Empty);

            // Starting at 1 skips the group word's own first capital, so the loop finds the
            // capital that begins the action part.
            int startIndex = 1;
            // The condition is checked and then incremented, so each pass looks at the next
            // character. The loop leaves startIndex on the first capital after position 0.
            do
            {
                // Only an upper-case letter stops the search; lower-case letters and digits keep
                // it going.
                if (char.IsUpper(identName[startIndex]))
                    break;
            }
            while (startIndex++ < identName.Length);
            
            // Keeps everything from the first inner capital onward. For UserLogin, indexes 1 to 3
            // are lower case and index 4 is 'L', so the result is Substring(4), which is "Login".
            // SessionFetchAllDevices gives FetchAllDevices in the same way.
            return identName.Substring(startIndex);
        }

        /// <summary>
        /// Builds a command by reflection instead of the switch. commandsName names the container
        /// class, such as StiUserCommands. assemblyName serves both as the file name without ".dll"
        /// and as the namespace prefix of the type. Missing assembly, missing type, and an object
        /// that is not a StiCommand each raise a different exception.
        /// </summary>
        private static StiCommand CreateCommand(StiCommandIdent ident, string commandsName, string assemblyName)
        {
            // The Hashtable indexer gives null for an absent key, and the cast with as keeps that
            // null, so the first call for an identifier goes to the lookup below.
            Type type = typeToCommandType[ident] as Type;

            if (type == null)
            {
                // The file name is formed by appending ".dll" to assemblyName.
                Assembly assembly = StiAssemblyFinder.GetAssembly(assemblyName + ".dll", true);
                // Thrown with the bare assembly name, not the file name.
                if (assembly == null)
                    throw new StiAssemblyNotFoundException(assemblyName);

                // The "+" separator is how reflection names a nested type. With assemblyName "A",
                // commandsName "StiUserCommands" and UserLogin, the result is
                // "A.StiUserCommands+Login".
                string fullName = assemblyName + "." + commandsName + "+" + GetName(ident);
                // Assembly.GetType with only a name returns null when no such type exists, and the
                // check below turns that null into an exception.
                type = assembly.GetType(fullName);
                // The exception carries the full type name that was tried, which shows exactly
                // what GetName produced.
                if (type == null)
                    throw new StiTypeNotFoundException(fullName);

                // The cache key is the identifier alone. A later call with the same identifier but
                // different assembly or container names gets this cached type without a new
                // lookup.
                typeToCommandType[ident] = type;
            }

            // Creation goes through StiActivator on each call, so only the Type is reused, never
            // the object. The as cast yields null when the created object is not a StiCommand.
            var command = StiActivator.CreateObject(type) as StiCommand;
            // Reports a type that exists but does not produce a StiCommand as an unrecognised
            // identifier, the same exception the switch's default branch throws.
            if (command == null)
                throw StiNotRecognizedException.Get(ident);

            // The caller receives a new command built from the cached or newly found type.
            return command;
        }
    }
}
