using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes a list of commands available in the current API version.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiCommandIdent
    {
        /// <summary>
        /// Performs a list of commands with a single method call.
        /// </summary>
        CommandListRun = 1,

        /// <summary>
        /// Returns a list of all AI search result items.
        /// </summary>
        AIFeatchAllAISearchResult = 2,

        /// <summary>
        /// Returns an information about the AI chat session.
        /// </summary>
        AIGetAIInfo = 3,

        /// <summary>
        /// Saves an information about the AI chat session.
        /// </summary>
        AISaveAIInfo = 4,

        /// <summary>
        /// Performs searching in the server.
        /// </summary>
        AISearch = 5,

        /// <summary>
        /// Performs authorization on the specified server.
        /// </summary>
        ConnectionAuthorize = 6,

        /// <summary>
        /// Downloads data from the specified connection.
        /// </summary>
        ConnectionDownload = 7,

        /// <summary>
        /// Refreshes all data sources for the specified connection.
        /// </summary>
        ConnectionRefresh = 8,

        /// <summary>
        /// Returns a list of files from the specified connection.
        /// </summary>
        ConnectionRetrieveFiles = 9,

        /// <summary>
        /// Returns a schema of the specified connection.
        /// </summary>
        ConnectionRetrieveSchema = 10,

        /// <summary>
        /// Returns a result of executing a query for the specified connection.
        /// </summary>
        ConnectionRunQuery = 11,

        /// <summary>
        /// Tests the specified connection.
        /// </summary>
        ConnectionTest = 12,

        /// <summary>
        /// Uploads data to the specified connection.
        /// </summary>
        ConnectionUpload = 13,

        /// <summary>
        /// Returns a schema by the specified data query.
        /// </summary>
        DataQueryRetrieveSchema = 14,

        /// <summary>
        /// Returns a result of executing the specified query.
        /// </summary>
        DataQueryRun = 15,

        /// <summary>
        /// Returns data by the specified data source.
        /// </summary>
        DataSourceGetData = 16,

        /// <summary>
        /// Returns a schema by the specified data source.
        /// </summary>
        DataSourceRetrieveSchema = 17,

        /// <summary>
        /// Returns a result of executing the specified data source query.
        /// </summary>
        DataSourceRunQuery = 18,

        /// <summary>
        /// Returns data from the specified data table.
        /// </summary>
        DataTableGetData = 19,

        /// <summary>
        /// Returns a schema by the specified data table.
        /// </summary>
        DataTableRetrieveSchema = 20,

        /// <summary>
        /// Gets a information about a build executable file.
        /// </summary>
        DeveloperBuildGet = 21,

        /// <summary>
        /// Gets modifications of build executable file.
        /// </summary>
        DeveloperBuildGetModifications = 22,

        /// <summary>
        /// Deletes a development file.
        /// </summary>
        DeveloperFileDelete = 23,

        /// <summary>
        /// Returns a list of the all development files.
        /// </summary>
        DeveloperFileFetchAll = 24,

        /// <summary>
        /// Returns a development file.
        /// </summary>
        DeveloperFileGet = 25,

        /// <summary>
        /// Saves a development file .
        /// </summary>
        DeveloperFileSave = 26,

        /// <summary>
        /// Creates an empty development file resource.
        /// </summary>
        DeveloperFileResourceCreate = 27,

        /// <summary>
        /// Gets a development file resource.
        /// </summary>
        DeveloperFileResourceGet = 28,

        /// <summary>
        /// Returns a check sum information of development file resource.
        /// </summary>
        DeveloperFileResourceGetCheckSum = 29,

        /// <summary>
        /// Gets a development file resource permissions.
        /// </summary>
        DeveloperFileResourceGetPermissions = 30,

        /// <summary>
        /// Returns a size of a development file resource.
        /// </summary>
        DeveloperFileResourceGetSize = 31,

        /// <summary>
        /// Returns uploads a development file resource.
        /// </summary>
        DeveloperFileResourcePut = 32,

        /// <summary>
        /// Saves a development file resource.
        /// </summary>
        DeveloperFileResourceSave = 33,

        /// <summary>
        /// Deletes a custom product.
        /// </summary>
        DeveloperProductDelete = 34,

        /// <summary>
        /// Returns a list of all custom products
        /// </summary>
        DeveloperProductFetchAll = 35,

        /// <summary>
        /// Returns a list of all custom products at server
        /// </summary>
        DeveloperProductFetchAllAtServer = 36,

        /// <summary>
        /// Returns a list of all custom products at whole workspace
        /// </summary>
        DeveloperProductFetchAllAtWorkspace = 37,

        /// <summary>
        /// Returns a information about a custom product.
        /// </summary>
        DeveloperProductGet = 38,

        /// <summary>
        /// Returns a custom product qoute.
        /// </summary>
        DeveloperProductGetQoute = 39,

        /// <summary>
        /// Saves an custom product.
        /// </summary>
        DeveloperProductSave = 40,

        /// <summary>
        /// Saves a white label product.
        /// </summary>
        DeveloperProductSaveWhiteLabel = 41,

        /// <summary>
        /// Returns a list of all product releases.
        /// </summary>
        DeveloperReleaseFetchAll = 42,

        /// <summary>
        /// Performs searching all development files.
        /// </summary>
        DeveloperSearch = 43,

        /// <summary>
        /// Performs authorization for the current server activation.
        /// </summary>
        DeveloperServerActivationAuthorize = 44,

        /// <summary>
        /// Deletes the current server activation.
        /// </summary>
        DeveloperServerActivationDelete = 45,

        /// <summary>
        /// Deletes all server activations.
        /// </summary>
        DeveloperServerActivationDeleteAll = 46,

        /// <summary>
        /// Returns a list of all server activations.
        /// </summary>
        DeveloperServerActivationFetchAll = 47,

        /// <summary>
        /// Returns the current server activation key.
        /// </summary>
        DeveloperServerActivationGet = 48,

        /// <summary>
        /// Sends a connection authorization message.
        /// </summary>
        DeveloperServerActivationPush = 49,

        /// <summary>
        /// Saves/Sets the current server activation.
        /// </summary>
        DeveloperServerActivationSave = 50,

        /// <summary>
        /// Sends the email.
        /// </summary>
        EmailSend = 51,

        /// <summary>
        /// Saves form data.
        /// </summary>
        FormSaveSubmit = 52,

        /// <summary>
        /// Fetches all form submissions.
        /// </summary>
        FormFetchSubmissions = 53,

        /// <summary>
        /// Refreshes form data.
        /// </summary>
        FormRefreshSubmissions = 54,

        /// <summary>
        /// Returns a list of the all email templates.
        /// </summary>
        EmailTemplateFetchAll = 55,

        /// <summary>
        /// Returns an email template.
        /// </summary>
        EmailTemplateGet = 56,

        /// <summary>
        /// Resets email template to default.
        /// </summary>
        EmailTemplateReset = 57,

        /// <summary>
        /// Saves an email template.
        /// </summary>
        EmailTemplateSave = 58,

        /// <summary>
        /// Completely deletes all objects from the Recycle Bin.
        /// </summary>
        ItemCleanRecycleBin = 59,

        /// <summary>
        /// Deletes an application model element.
        /// </summary>
        ItemDelete = 60,

        /// <summary>
        /// Completely deletes all refreshes of an element.
        /// </summary>
        ItemDeleteAllRefreshes = 61,

        /// <summary>
        /// Returns a list of all the application model elements.
        /// </summary>
        ItemFetchAll = 62,

        /// <summary>
        /// Returns a log by the specified item.
        /// </summary>
        ItemFetchLog = 63,

        /// <summary>
        /// Returns a list of the elements using specified element.
        /// </summary>
        ItemFetchUsing = 64,

        /// <summary>
        /// Returns a list of exists versions of an item.
        /// </summary>
        ItemFetchVersions = 65,

        /// <summary>
        /// Returns an application model element.
        /// </summary>
        ItemGet = 66,

        /// <summary>
        /// Gets the item by the name.
        /// </summary>
        ItemGetByName = 67,

        /// <summary>
        /// Gets the item by the path.
        /// </summary>
        ItemGetByPath = 68,

        /// <summary>
        /// Returns a list of attached items by the specified element.
        /// </summary>
        ItemGetAttachedItems = 69,

        /// <summary>
        /// Returns a list of resources of the attached items.
        /// </summary>
        ItemGetAttachedItemResources = 70,

        /// <summary>
        /// Returns a resource image of an application model element.
        /// </summary>
        ItemGetImage = 71,

        /// <summary>
        /// Returns a share information about specified item.
        /// </summary>
        ItemGetShareInfo = 72,

        /// <summary>
        /// Checks content for an application model element by extension.
        /// </summary>
        ItemIdentifyContentType = 73,

        /// <summary>
        /// Moves an item to the destination folder.
        /// </summary>
        ItemMove = 74,

        /// <summary>
        /// Refreshes a shared URL for an item.
        /// </summary>
        ItemRefreshShareUrl = 75,

        /// <summary>
        /// Restores a previously removed application model element.
        /// </summary>
        ItemRestore = 76,

        /// <summary>
        /// Saves an application model element.
        /// </summary>
        ItemSave = 77,

        /// <summary>
        /// Sends an item by email.
        /// </summary>
        ItemSendByEmail = 78,

        /// <summary>
        /// Saves a resource image.
        /// </summary>
        ItemSaveImage = 79,

        /// <summary>
        /// Sets favorite flag for element.
        /// </summary>
        ItemSetFavorite = 80,

        /// <summary>
        /// Sets/Resets share info access for specified item.
        /// </summary>
        ItemSetShareInfo = 81,

        /// <summary>
        /// Takes a refresh of an application model element.
        /// </summary>
        ItemTakeRefresh = 82,

        /// <summary>
        /// Transfers (coping or moving) the items.
        /// </summary>
        ItemTransfer = 83,

        /// <summary>
        /// Updates an information about the item in the Index.
        /// </summary>
        ItemUpdate = 84,

        /// <summary>
        /// Creates a resource application model element.
        /// </summary>
        ItemResourceCreate = 85,

        /// <summary>
        /// Fetches a resource elements.
        /// </summary>
        ItemResourceFetch = 86,

        /// <summary>
        /// Returns a stream resource by the key.
        /// </summary>
        ItemResourceGet = 87,

        /// <summary>
        /// A check sum information of application model element resource.
        /// </summary>
        ItemResourceGetCheckSum = 88,

        /// <summary>
        /// A permissions of application model element resource.
        /// </summary>
        ItemResourceGetPermissions = 89,

        /// <summary>
        /// Returns a size of a resource by the key.
        /// </summary>
        ItemResourceGetSize = 90,

        /// <summary>
        /// Returns a IStiSharedAccess by the key.
        /// </summary>
        ItemResourceGetShared = 91,

        /// <summary>
        /// Puts a resource byte to server.
        /// </summary>
        ItemResourcePut = 92,

        /// <summary>
        /// Saves a resource application model element.
        /// </summary>
        ItemResourceSave = 93,

        /// <summary>
        /// Deletes from the black list.
        /// </summary>
        LicenseBlacklistDelete = 94,

        /// <summary>
        /// Checkes the specified email for existing in the black list.
        /// </summary>
        LicenseBlacklistExists = 95,

        /// <summary>
        /// Returns a list of the all blacklisted emails.
        /// </summary>
        LicenseBlacklistFetchAll = 96,

        /// <summary>
        /// Returns a list of the all blacklisted emails by the specified pagination and workspace.
        /// </summary>
        LicenseBlacklistFetchAllByWorkspace = 97,

        /// <summary>
        /// Returns a list of the all emails.
        /// </summary>
        LicenseBlacklistFetchAllEmails = 98,

        /// <summary>
        /// Returns a count of emails in the black list.
        /// </summary>
        LicenseBlacklistGetCount = 99,

        /// <summary>
        /// Saves/Overrides list of bl entries.
        /// </summary>
        LicenseBlacklistSave = 100,

        /// <summary>
        /// Performs custom search in the blacklist.
        /// </summary>
        LicenseBlacklistSearch = 101,

        /// <summary>
        /// Performs activation of the Stimulsoft Server.
        /// </summary>
        LicenseActivate = 102,

        /// <summary>
        /// Performs deactivation of the Stimulsoft Server.
        /// </summary>
        LicenseDeactivate = 103,

        /// <summary>
        /// Returns a license information.
        /// </summary>
        LicenseGet = 104,

        /// <summary>
        /// Refreshes a license information from the Stimulsoft License Server.
        /// </summary>
        LicenseRefresh = 105,

        /// <summary>
        /// Returns a localized not empty string by the key.
        /// </summary>
        LocalizationGet = 106,

        /// <summary>
        /// Returns a localized dictionary.
        /// </summary>
        LocalizationGetList = 107,

        /// <summary>
        /// Attaches monitoring.
        /// </summary>
        MonitorAttach = 108,

        /// <summary>
        /// Performs a check of current monitoring connection.
        /// </summary>
        MonitorCheck = 109,

        /// <summary>
        /// Detaches current monitoring.
        /// </summary>
        MonitorDetach = 110,

        /// <summary>
        /// Fetches all server log.
        /// </summary>
        MonitorFetchAllLog = 111,

        /// <summary>
        /// Fetches all server performance.
        /// </summary>
        MonitorFetchAllProcessors = 112,

        /// <summary>
        /// Fetches all CPU tasks.
        /// </summary>
        MonitorFetchAllTasks = 113,

        /// <summary>
        /// Sets the status of the core processor.
        /// </summary>
        MonitorSetStatusProcessor = 114,

        /// <summary>
        /// Delete an existing notification from server.
        /// </summary>
        NotificationDelete = 115,

        /// <summary>
        /// Deletes all notifications for current user user.
        /// </summary>
        NotificationDeleteAll = 116,

        /// <summary>
        /// Fetches all existed notifications.
        /// </summary>
        NotificationFetchAll = 117,

        /// <summary>
        /// Gets notifications for current user user.
        /// </summary>
        NotificationGet = 118,

        /// <summary>
        /// Gets notifications count for current user user.
        /// </summary>
        NotificationGetCount = 119,

        /// <summary>
        /// Saves an notification.
        /// </summary>
        NotificationSave = 120,

        /// <summary>
        /// Sends notification to all clients.
        /// </summary>
        NotificationSend = 121,

        /// <summary>
        /// Shows notification.
        /// </summary>
        NotificationShow = 122,

        /// <summary>
        /// Updates a list of notifications in the current server.
        /// </summary>
        NotificationUpdate = 123,

        /// <summary>
        /// Deletes a order.
        /// </summary>
        OrderDelete = 124,

        /// <summary>
        /// Returns a list of all orders.
        /// </summary>
        OrderFetchAll = 125,

        /// <summary>
        /// Returns an order by its ID.
        /// </summary>
        OrderGet = 126,

        /// <summary>
        /// Gets an order by a payment orderId
        /// </summary>
        OrderGetAPIOrder = 127,

        /// <summary>
        /// Returns an order by its ID.
        /// </summary>
        OrderGetById = 128,

        /// <summary>
        /// Gets an order invoice URL.
        /// </summary>
        OrderGetInvoice = 129,

        /// <summary>
        /// Saves an order.
        /// </summary>
        OrderSave = 130,

        /// <summary>
        /// Saves a new quote training item instance.
        /// </summary>
        QuoteTrainingSave = 131,

        /// <summary>
        /// Design specified report using special proxy.
        /// </summary>
        ReportDesign = 132,

        /// <summary>
        /// Downloads a report for the proxy server.
        /// </summary>
        ReportDownload = 133,

        /// <summary>
        /// Exports a snapshot to the specified format.
        /// </summary>
        ReportExport = 134,

        /// <summary>
        /// Returns an index of the specified bookmark.
        /// </summary>
        ReportFindBookmark = 135,

        /// <summary>
        /// Returns a hyperlink value by the specified parameters.
        /// </summary>
        ReportFindHyperlink = 136,

        /// <summary>
        /// Searchs the page with the specified public element.
        /// </summary>
        ReportFindPublic = 137,

        /// <summary>
        /// Find a page number with specified text in the report.
        /// </summary>
        ReportFindText = 138,

        /// <summary>
        /// Gets a bookmark(report component object) from the report snapshot by the specified bookmark index.
        /// </summary>
        ReportGetBookmark = 139,

        /// <summary>
        /// Returns a information for downloading report.
        /// </summary>
        ReportGetInfo = 140,

        /// <summary>
        /// Gets a report page by the specified page number.
        /// </summary>
        ReportGetPage = 141,

        /// <summary>
        /// Gets count of pages of the specified report.
        /// </summary>
        ReportGetPagesCount = 142,

        /// <summary>
        /// Gets a list of the report parameters of each variable.
        /// </summary>
        ReportGetParameterInfos = 143,

        /// <summary>
        /// Gets count of variables in the report snapshot.
        /// </summary>
        ReportGetParametersCount = 144,

        /// <summary>
        /// Get a variables of the report.
        /// </summary>
        ReportGetReportInfo = 145,

        /// <summary>
        /// Gets a thumbnail (gif image) for the report.
        /// </summary>
        ReportGetThumbnail = 146,

        /// <summary>
        /// Imports a report to the ItemDir folder.
        /// </summary>
        [Obsolete("The ReportImport is not supported more. Please don't use it more!")]
        ReportImport = 147,

        /// <summary>
        /// Runs the report with the specified parameters and performs the specified action.
        /// </summary>
        ReportRun = 148,

        /// <summary>
        /// Manually runs file mailings.
        /// </summary>
        ReportRunMailing = 149,

        /// <summary>
        /// Saves a thumbnail page for the report.
        /// </summary>
        ReportSaveThumbnail = 150,

        /// <summary>
        /// Shows the report viewer from the specified URL with the given jquery command and parameters.
        /// </summary>
        ReportView = 151,

        /// <summary>
        /// Returns a state of the role of the current user.
        /// </summary>
        RoleCurrent = 152,

        /// <summary>
        /// Returns default state of the role.
        /// </summary>
        RoleDefault = 153,

        /// <summary>
        /// Deletes a state of role.
        /// </summary>
        RoleDelete = 154,

        /// <summary>
        /// Fetches all the roles.
        /// </summary>
        RoleFetchAll = 155,

        /// <summary>
        /// Returns a state of the role.
        /// </summary>
        RoleGet = 156,

        /// <summary>
        /// Restores default states of all roles.
        /// </summary>
        RoleRestore = 157,

        /// <summary>
        /// Saves a state of role.
        /// </summary>
        RoleSave = 158,

        /// <summary>
        /// Gets the Server Agent Trigger status.
        /// </summary>
        SchedulerGetStatus = 159,

        /// <summary>
        /// Run the Server Agent Trigger.
        /// </summary>
        SchedulerRun = 160,

        /// <summary>
        /// Sets the Server Agent Trigger status.
        /// </summary>
        SchedulerSetStatus = 161,

        /// <summary>
        /// Deletes an existing session by its ID.
        /// </summary>
        SessionDelete = 162,

        /// <summary>
        /// Deletes an all anonymous sessions from the server.
        /// </summary>
        SessionDeleteAllAnonymous = 163,

        /// <summary>
        /// Returns a list of all active sessions.
        /// </summary>
        SessionFetchAll = 164,

        /// <summary>
        /// Gets all devices attached to current session.
        /// </summary>
        SessionFetchAllDevices = 165,

        /// <summary>
        /// Returns a session by key.
        /// </summary>
        SessionGet = 166,

        /// <summary>
        /// Sign out from all devices attached to current user.
        /// </summary>
        SessionLogoutAllDevices = 167,

        /// <summary>
        /// Signs out the selected device attached to current user.
        /// </summary>
        SessionLogoutByDevice = 168,

        /// <summary>
        /// Refreshes the current session.
        /// </summary>
        SessionRefresh = 169,

        /// <summary>
        /// Saves/Registrates current user session.
        /// </summary>
        SessionSave = 170,

        /// <summary>
        /// Fetches all signals of the current persistence for current user.
        /// </summary>
        SignalFetchAll = 171,

        /// <summary>
        /// Sends the signals to the current persistence for current user. Returns a list of responsed signals.
        /// </summary>
        SignalSend = 172,

        /// <summary>
        /// Gets an information of the Stimulsoft Server.
        /// </summary>
        SoftwareAbout = 173,

        /// <summary>
        /// Gets a limits of the current license.
        /// </summary>
        SoftwareGetLicense = 174,

        /// <summary>
        /// Returns a setting for the current server.
        /// </summary>
        SoftwareCurrent = 175,

        /// <summary>
        /// Deletes the recurring billing if the subscription is based on recurring payments.
        /// </summary>
        SubscriptionDeleteRecurringBilling = 176,

        /// <summary>
        /// Deletes the send renewal notification by email if the subscription is based on recurring payments.
        /// </summary>
        SubscriptionDeleteRenewalNotifications = 177,

        /// <summary>
        /// Returns a subscription for the specified account on the other Stimulsoft site.
        /// </summary>
        SubscriptionGet = 178,

        /// <summary>
        /// Returns a history of changed orders.
        /// </summary>
        SubscriptionGetHistory = 179,

        /// <summary>
        /// Gets an invoice URL for the specified account from the other Stimulsoft site.
        /// </summary>
        SubscriptionGetInvoice = 180,

        /// <summary>
        /// Returns a payment method specified for an automatic subscription renewal.
        /// </summary>
        SubscriptionGetPaymentInfo = 181,

        /// <summary>
        /// Gets a price for the next subscription renewal.
        /// </summary>
        SubscriptionGetNextRenewalPrice = 182,

        /// <summary>
        /// Sets the recurring billing if the subscription is based on recurring payments.
        /// </summary>
        SubscriptionPostRecurringBilling = 183,

        /// <summary>
        /// Sets the send renewal notification by email if the subscription is based on recurring payments.
        /// </summary>
        SubscriptionPostRenewalNotifications = 184,

        /// <summary>
        /// Releases the lost items from the database.
        /// </summary>
        SystemCleanLostElements = 185,

        /// <summary>
        /// Occurs when server exception has been happened.
        /// </summary>
        SystemException = 186,

        /// <summary>
        /// Gets a list of search statistics.
        /// </summary>
        SystemGetPublicSearchStatistics = 187,

        /// <summary>
        /// A quite command.
        /// </summary>
        SystemNope = 188,

        /// <summary>
        /// An event occurs when error occurs.
        /// </summary>
        SystemReportError = 189,

        /// <summary>
        /// Sets a config to the system.
        /// </summary>
        SystemSetConfig = 190,

        /// <summary>
        /// Saves a entry value.
        /// </summary>
        SystemSaveEntry = 191,

        /// <summary>
        /// Gets a entry value.
        /// </summary>
        SystemGetEntry = 192,

        /// <summary>
        /// Runs a task.
        /// </summary>
        TaskRun = 193,

        /// <summary>
        /// Sends a task to the core.
        /// </summary>
        TaskSend = 194,

        /// <summary>
        /// Gets a task status.
        /// </summary>
        TaskStatus = 195,

        /// <summary>
        /// Stops and removes a task manifest with a queue.
        /// </summary>
        TaskStop = 196,

        /// <summary>
        /// Stops and removes all task manifests.
        /// </summary>
        TaskStopAndRemoveAll = 197,

        /// <summary>
        /// Returns an application model element by the specified TinyKey.
        /// </summary>
        TinyKeyGetObject = 198,

        /// <summary>
        /// Activates specified user in the system.
        /// </summary>
        UserActivate = 199,

        /// <summary>
        /// Completes user activation in the system.
        /// </summary>
        UserActivationComplete = 200,

        /// <summary>
        /// Checks if the user with this email exists; if so, throws StiUserEmailExistException.
        /// </summary>
        UserAny = 201,

        /// <summary>
        /// Adds login to Google account
        /// </summary>
        UserAddLoginWithGoogle = 202,

        /// <summary>
        /// Adds login to Google account (version 2).
        /// </summary>
        UserAddLoginWithGoogleV2 = 203,

        /// <summary>
        /// Adds github Login
        /// </summary>
        UserAddLoginWithGitHub = 204,

        /// <summary>
        /// Adds login to facebook
        /// </summary>
        UserAddLoginWithFacebook = 205,

        /// <summary>
        /// Changes user password.
        /// </summary>
        UserChangePassword = 206,

        /// <summary>
        /// Returns a state of the logged in user.
        /// </summary>
        UserCurrent = 207,

        /// <summary>
        /// Deletes an user from any authentication provider.
        /// </summary>
        UserDelete = 208,

        /// <summary>
        /// Deletes an all anonymous users from the server.
        /// </summary>
        UserDeleteAllAnonymous = 209,

        /// <summary>
        /// Deletes all expirerd users activation.
        /// </summary>
        UserDeleteAllExpiredActivations = 210,

        /// <summary>
        /// Deletes all users who haven't been previously confirmed their registration.
        /// </summary>
        UserDeleteAllNotActivated = 211,

        /// <summary>
        /// Deletes an user invite by email.
        /// </summary>
        UserDeleteInvite = 212,

        /// <summary>
        /// Deletes a parameter of an user.
        /// </summary>
        UserDeleteParameter = 213,

        /// <summary>
        /// Destory an user and all users attached to it.
        /// </summary>
        UserDestroy = 214,

        /// <summary>
        /// Logs in via Facebook account.
        /// </summary>
        UserFacebookLogin = 215,

        /// <summary>
        /// Fetches all users.
        /// </summary>
        UserFetchAll = 216,

        /// <summary>
        /// Fetches users by pagination.
        /// </summary>
        UserFetchAllAtServer = 217,

        /// <summary>
        /// Fetches parameters of an user.
        /// </summary>
        UserFetchAllParameters = 218,

        /// <summary>
        /// Fetches all users in a newsletter subscription.
        /// </summary>
        UserFetchAllRecipients = 219,

        /// <summary>
        /// Fetches all invites.
        /// </summary>
        UserFetchAllInvite = 220,

        /// <summary>
        /// Returns a user by its ID.
        /// </summary>
        UserGet = 221,

        /// <summary>
        /// Gets a count of users in the dabase.
        /// </summary>
        UserGetCount = 222,

        /// <summary>
        /// Gets the user context.
        /// </summary>
        UserGetInfo = 223,

        /// <summary>
        /// Returns settings of the current user.
        /// </summary>
        UserGetSettings = 224,

        /// <summary>
        /// Gets the user subscriptions info.
        /// </summary>
        UserGetSubscription = 225,

        /// <summary>
        /// Gets the settings to authenticate using a Google Account.
        /// </summary>
        UserGoogleSettings = 226,

        /// <summary>
        /// Logs in via Google account.
        /// </summary>
        UserGoogleLogin = 227,

        /// <summary>
        /// Logs in via GitHub account.
        /// </summary>
        UserGitHubLogin = 228,

        /// <summary>
        /// Sets an IDLE status to current user.
        /// </summary>
        UserIdle = 229,

        /// <summary>
        /// Sends an inivitation by email.
        /// </summary>
        UserInvite = 230,

        /// <summary>
        /// Completes a users invitation.
        /// </summary>
        UserInviteComplete = 231,

        /// <summary>
        /// Performs login for precified user.
        /// </summary>
        UserLogin = 232,

        /// <summary>
        /// Performs log off of the current user.
        /// </summary>
        UserLogout = 233,

        /// <summary>
        /// Creates new user session with specified username.
        /// </summary>
        UserNewSession = 234,

        /// <summary>
        /// Removes login from facebook account
        /// </summary>
        UserRemoveLoginWithFacebook = 235,

        /// <summary>
        /// Removes login from google account
        /// </summary>
        UserRemoveLoginWithGoogle = 236,

        /// <summary>
        /// Removes Login with Github account
        /// </summary>
        UserRemoveLoginWithGitHub = 237,

        /// <summary>
        /// Resets user password
        /// </summary>
        UserResetPassword = 238,

        /// <summary>
        /// Completes user password reset request.
        /// </summary>
        UserResetPasswordComplete = 239,

        /// <summary>
        /// Restores an user and all users attached to it.
        /// </summary>
        UserRestore = 240,

        /// <summary>
        /// Saves an user.
        /// </summary>
        UserSave = 241,

        /// <summary>
        /// Saves a parameter of an user.
        /// </summary>
        UserSaveParameter = 242,

        /// <summary>
        /// Saves settings for the current user.
        /// </summary>
        UserSaveSettings = 243,

        /// <summary>
        /// Signs up new user to the system.
        /// </summary>
        UserSignUp = 244,

        /// <summary>
        /// Sets a sleep status to current user.
        /// </summary>
        UserSleep = 245,

        /// <summary>
        /// Subscribes current user to the stimulsoft newsletters.
        /// </summary>
        UserSubscribe = 246,

        /// <summary>
        /// Sets a wake up status to current user.
        /// </summary>
        UserWakeUp = 247,

        /// <summary>
        /// Unsubscribes current user from the stimulsoft newsletters.
        /// </summary>
        UserUnsubscribe = 248,

        /// <summary>
        /// Unsubscribes current user from the stimulsoft newsletters from SendPulse
        /// </summary>
        UserUnsubscribeSendPulse = 249,

        /// <summary>
        /// Gets a user content for a workspace
        /// </summary>
        UserProductGetProductsByUser = 250,

        /// <summary>
        /// Gets a user content for a product
        /// </summary>
        UserProductGetUsersByProduct = 251,

        /// <summary>
        /// Saves a user content for a product
        /// </summary>
        UserProductSaveProducts = 252,

        /// <summary>
        /// Saves a product user content for a workspace
        /// </summary>
        UserProductSaveUsers = 253,

        /// <summary>
        /// Returns a current workspace.
        /// </summary>
        WorkspaceCurrent = 254,

        /// <summary>
        /// Deletes an workspace by its ID.
        /// </summary>
        WorkspaceDelete = 255,

        /// <summary>
        /// Check the query workspace on exists.
        /// </summary>
        WorkspaceExists = 256,

        /// <summary>
        /// Returns a list of all workspaces.
        /// </summary>
        WorkspaceFetchAll = 257,

        /// <summary>
        /// Returns a list of all trial workspaces.
        /// </summary>
        WorkspaceFetchAllTrial = 258,

        /// <summary>
        /// Returns a workspace by its ID.
        /// </summary>
        WorkspaceGet = 259,

        /// <summary>
        /// Gets workspace by name
        /// </summary>
        WorkspaceGetByName = 260,

        /// <summary>
        /// Gets count of workspaces.
        /// </summary>
        WorkspaceGetCount = 261,

        /// <summary>
        /// Merges two workspaces.
        /// </summary>
        WorkspaceMerge = 262,

        /// <summary>
        /// Gets a new workspace name.
        /// </summary>
        WorkspaceNewName = 263,

        /// <summary>
        /// Restores an workspace and all objects attached to it.
        /// </summary>
        WorkspaceRestore = 264,

        /// <summary>
        /// Saves an workspace.
        /// </summary>
        WorkspaceSave = 265,

        /// <summary>
        /// Deletes the workspace log entry.
        /// </summary>
        WorkspaceLogDelete = 266,

        /// <summary>
        /// Returns all workspace log entries.
        /// </summary>
        WorkspaceLogFetchAll = 267,

        /// <summary>
        /// Returns the workspace log entry.
        /// </summary>
        WorkspaceLogGet = 268,

        /// <summary>
        /// Saves the workspace log entry.
        /// </summary>
        WorkspaceLogSave = 269,

        // Members the server's callers name.
        CheckVersion = 270,
        Delete = 271,
        Restore = 272,
        GetAllLoggerTasks = 273,
        GetAllSchedulerItemTasks = 274,
        GetAllSchedulerTasks = 275,
        GetQueueTasks = 276,
        GetVersionList = 277,
        SetLicense = 278,
        SystemDeleteEntry = 279,
        SystemRefreshConfig = 280,
        SystemSendConfig = 281,
        FormGetSubmissionsInfo = 282,
        FormSaveResponse = 283,
    }
}
