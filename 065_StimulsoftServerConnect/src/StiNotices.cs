/*
 * Holds the English text for notice identifiers as public static string fields. StiNoticeConverter
 * finds a field by the identifier name through reflection, so each field name must match its
 * identifier exactly. Texts with {0} or {1} are filled from the notice arguments by string.Format.
 * The fields are writable, so assigning one changes the text every later conversion returns.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Every field must stay static, because the converter reads values with GetValue(null), which
    /// only works for static fields.
    /// </summary>
    public class StiNotices
    {
        /// <summary>
        /// None of the Activation texts has a placeholder, and string.Format with extra arguments
        /// returns such a text unchanged.
        /// </summary>
        public static string ActivationMaxActivationsReached = "You reached the maximum number of activations. Please contact our sales department at sales@vendor.example!";

        public static string ActivationExpiriedBeforeFirstRelease = "Your Subscription of Stimulsoft Reports.Ultimate expired earlier than the first version of our Stimulsoft Server was released!";

        public static string ActivationLicenseIsNotCorrect = "License file is not correct! Please contact our sales department at sales@vendor.example!";

        public static string ActivationLockedAccount = "Your account is locked. Please contact our sales department at sales@vendor.example!";

        public static string ActivationServerIsNotAvailableNow = "Stimulsoft Activation Server is not available now! Please try again later.";

        public static string ActivationSomeTroublesOccurred = "An error occurred during activation. Please try again later.";

        public static string ActivationServerVersionNotAllowed = "You cannot activate this version of Stimulsoft Server because your Subscription Program expired! Please log in to your account and check which version of the Stimulsoft Server you can intall and activate.";

        public static string ActivationUserNameOrPasswordIsWrong = "Your user name (Email) or password is wrong!";

        public static string ActivationWrongAccountType = "Your account type does not allow to activate Stimulsoft Server!";

        /// <summary>
        /// Auth texts without a placeholder come back verbatim unless a custom message is appended
        /// after a colon.
        /// </summary>
        public static string AuthAccountCantBeUsedNow = "The account cannot be used now!";

        public static string AuthAccountIsNotActivated = "The account is not activated yet! Please follow the instructions sent to the Email during registration.";

        public static string AuthCantChangeRoleBecauseLastAdministratorUser = "The user role cannot be changed because this is the last administrator user in this workspace!";

        public static string AuthCantChangeRoleBecauseLastSupervisorUser= "The user role cannot be changed because this is the last supervisor user at this server!";

        public static string AuthCantChangeSystemRole = "The system role cannot be changed!";

        public static string AuthCantDeleteHimselfUser = "The user cannot delete himself!";

        public static string AuthCantDeleteLastAdministratorUser = "The user cannot be deleted because this is the last administrator user in this workspace!";

        public static string AuthCantDeleteLastSupervisorUser = "The user cannot be deleted because this is the last supervisor user at this server!";

        public static string AuthCantDeleteSystemRole = "Cannot delete this role, because it is a system role!";

        public static string AuthCantDisableUserBecauseLastAdministratorUser = "The user cannot be disabled because this is the last administrator user in this workspace!";

        public static string AuthCantDisableUserBecauseLastSupervisorUser = "The user cannot be disabled because this is the last supervisor user at this server!";

        public static string AuthOAuthIdNotSpecified = "The OAuth identificator is not specified!";

        /// <summary>
        /// The minimum of 6 appears only in the words of this text; nothing in this class checks
        /// password length.
        /// </summary>
        public static string AuthPasswordIsTooShort = "The password is too short (a minimum length is 6 chars)!";

        public static string AuthPasswordIsNotCorrect = "The password is not correct!";

        public static string AuthPasswordIsNotSpecified = "The password is not specified!";

        public static string AuthFirstNameIsNotSpecified = "The first name is not specified!";

        public static string AuthLastNameIsNotSpecified = "The last name is not specified!";

        public static string AuthRoleCantBeDeletedBecauseUsedByUsers = "You cannot delete the role because it is used by other users.";

        /// <summary>
        /// Takes one argument, the role name, shown in quotes. A notice with no arguments returns
        /// the text with {0} still in it, because the converter only formats when arguments exist.
        /// </summary>
        public static string AuthRoleNameAlreadyExists = "The role with the specified name \"{0}\" already exists!";

        public static string AuthRoleNameIsSystemRole = "The role with the specified name \"{0}\" is a system role!";

        /// <summary>
        /// The single argument is placed inside quotes after the word "to".
        /// </summary>
        public static string AuthSendMessageWithInstructions = "A message with further instructions is sent to \"{0}\"!";

        public static string AuthUserHasLoggedOut = "You have logged out!";

        public static string AuthUserNameAlreadyExists = "The username (Email) is already in use!";

        public static string AuthUserNameIsNotSpecified = "The username (Email) is not specified!";

        public static string AuthUserNameOrPasswordIsNotCorrect = "The username (Email) or password is incorrect!";

        public static string AuthUserNameShouldLookLikeAnEmailAddress = "The username should be similar to the Email address!";

        public static string AuthWorkspaceNameAlreadyInUse = "The workspace name is already in use!";

        /// <summary>
        /// The texts from here down to the Item group take no arguments, apart from the Is texts.
        /// </summary>
        public static string CommandTimeOut = "Waiting time of processing the command is elapsed!";

        public static string ExecutionError = "Execution error";

        public static string EndDateShouldBeGreaterThanStartDate = "The end date should be greater than start date!";

        public static string EndDateShouldBeGreaterThanCurrentDate = "The end date should be greater than the current date!";

        /// <summary>
        /// These generic texts take the subject's name as {0}, so one identifier covers many
        /// objects. For example, the argument Command on IsNotSpecified formats to "Command" is not
        /// specified!
        /// </summary>
        public static string IsNotAuthorized = "No access to \"{0}\"!";

        public static string IsNotDeleted = "\"{0}\" is not deleted!";

        public static string IsNotCorrect = "\"{0}\" is incorrect!";

        public static string IsNotEqual = "\"{0}\" is not equal!";

        public static string IsNotFound = "\"{0}\" is not found!";

        public static string IsNotRecognized = "\"{0}\" is not recognized!";

        public static string IsNotSpecified = "\"{0}\" is not specified!";

        public static string ItemCantBeAttachedToItself = "The item cannot be attached to itself!";

        /// <summary>
        /// One argument, even though the sentence is plural; a list of names must already be joined
        /// into a single string.
        /// </summary>
        public static string ItemCantBeDeletedBecauseItemIsAttachedToOtherItems = "The elements \"{0}\" cannot be deleted because they are attached to other elements!";

        public static string ItemCantBeMovedToSpecifiedPlace = "The item cannot be moved to a specified place!";

        public static string ItemDoesNotSupport = "The item does not support \"{0}\"!";

        /// <summary>
        /// No placeholder, so the converter returns this text unchanged when the notice has no
        /// custom message.
        /// </summary>
        public static string KeyAndToKeyAreEqual = "A Key and ToKey are equal!";
        
        public static string NotificationFailed = "Failed result!";

        public static string NotificationItemDelete = "The items are deleting.";

        public static string NotificationItemDeleteComplete = "The items are deleted successfully.";

        public static string NotificationItemRestore = "The items are restoring.";

        public static string NotificationItemRestoreComplete = "The items are restored successfully.";

        public static string NotificationItemTransfer = "The items are transferring.";

        public static string NotificationItemTransferComplete = "The items are transferred successfully.";

        public static string NotificationItemWaitingProcessing = "The items are waiting processing.";

        /// <summary>
        /// Needs two arguments. With only one, string.Format throws FormatException because {1} has
        /// no value.
        /// </summary>
        public static string NotificationMailing = "Mailing to: \"{0}\", \"{1}\".";
        
        /// <summary>
        /// Each Mailing, Report, Scheduler and FileUploading text here takes one argument placed in
        /// quotes.
        /// </summary>
        public static string NotificationMailingComplete = "The mailing \"{0}\" is complete.";

        public static string NotificationMailingWaitingProcessing = "The mailing \"{0}\" is waiting processing.";

        public static string NotificationOperationAborted = "Operation aborted!";

        public static string NotificationRecycleBinCleaning = "The Recycle Bin is cleaning.";

        public static string NotificationRecycleBinCleaningComplete = "The Recycle Bin is cleaned successfully.";

        public static string NotificationRecycleBinWaitingProcessing = "The Recycle Bin cleaning is waiting processing.";

        public static string NotificationFileUploading = "The file \"{0}\" is uploading.";

        public static string NotificationFilesUploadingComplete = "The files uploaded successfully.";

        public static string NotificationReportExporting = "The report \"{0}\" is exporting";

        public static string NotificationReportExportingComplete = "The report \"{0}\" is exported successfully.";

        public static string NotificationReportRendering = "The report \"{0}\" is rendering";

        public static string NotificationReportRenderingComplete = "The report \"{0}\" is rendered.";

        public static string NotificationReportWaitingProcessing = "The report \"{0}\" is waiting processing.";

        /// <summary>
        /// Both Transferring texts need two arguments, the source as {0} and the destination as
        /// {1}; fewer makes string.Format throw.
        /// </summary>
        public static string NotificationTransferring = "The \"{0}\" is tranferring to \"{1}\".";

        public static string NotificationTransferringComplete = "The \"{0}\" is succesfully transffered to \"{1}\".";

        public static string NotificationSchedulerRunning = "The scheduler \"{0}\" is running.";

        public static string NotificationSchedulerRunningComplete = "The scheduler \"{0}\" running complete.";

        public static string NotificationSchedulerWaitingProcessing = "The scheduler \"{0}\" is waiting processing.";

        /// <summary>
        /// Of the Title texts, only NotificationTitleFilesUploading has no placeholder; the others
        /// take one quoted argument.
        /// </summary>
        public static string NotificationTitleFilesUploading = "Uploading files";

        public static string NotificationTitleMailing = "Mailing \"{0}\"";

        public static string NotificationTitleItemRefreshing = "Refreshing item \"{0}\"";

        public static string NotificationTitleItemTransferring = "Transferring item \"{0}\"";

        public static string NotificationTitleReportExporting = "Exporting report \"{0}\"";

        public static string NotificationTitleReportRendering = "Rendering report \"{0}\"";

        public static string NotificationTitleSchedulerRunning = "Running scheduler \"{0}\"";

        /// <summary>
        /// Unlike most one-argument texts here, {0} is not wrapped in quotes.
        /// </summary>
        public static string NotificationValueIsNotCorrect = "This value is not correct for the type {0}";

        public static string OutOfRange = "Out of range (\"{0}\")!";

        /// <summary>
        /// The five Quota fields share the prefix that StiNoticeConverter.IsQuotaNotice looks for
        /// in identifier names. Since field names equal identifiers, renaming either side away from
        /// Quota changes that test as well as the lookup.
        /// </summary>
        public static string QuotaMaximumComputingCyclesCountExceeded = "Maximum computing cycles count exceeded.";

        public static string QuotaMaximumFileSizeExceeded = "Maximum file size exceeded.";

        public static string QuotaMaximumReportPagesCountExceeded = "Maximum report pages count exceeded.";

        public static string QuotaMaximumUsersCountExceeded = "Maximum users count exceeded.";

        public static string QuotaMaximumWorkspacesCountExceeded = "Maximum workspaces count exceeded.";

        /// <summary>
        /// The fields below are not grouped by prefix. Lookup is by name only, so their order in
        /// the class has no effect.
        /// </summary>
        public static string AccessDenied = "Access Denied!";

        /// <summary>
        /// The single argument is appended after the colon, with no quotes around it.
        /// </summary>
        public static string ParsingCommandException = "An exception of processing the command in the specified xml: {0}";

        public static string SchedulerCantRunItSelf = "The scheduler cannot run itself!";

        public static string SessionTimeOut = "Session timeout";

        public static string SnapshotAlreadyProcessed = "The report snapshot is already processed!";

        /// <summary>
        /// Both texts here take one argument in quotes, the kind or name of the item involved.
        /// </summary>
        public static string SpecifiedItemIsNot = "The specified item is not \"{0}\"!";

        public static string WithSpecifiedKeyIsNotFound = "\"{0}\" with the specified key is not found!";

        /// <summary>
        /// Every Version text takes one quoted argument, except VersionNewItemCreation, which has
        /// none.
        /// </summary>
        public static string VersionCopyFromItem = "Copy from item \"{0}\".";

        public static string VersionCreatedFromFile = "Created from file \"{0}\".";

        public static string VersionCreatedFromItem = "Created from item \"{0}\".";

        public static string VersionLoadedFromFile = "Loaded from file \"{0}\".";

        public static string VersionNewItemCreation = "New item creation.";

        /// <summary>
        /// A question with no placeholder; any arguments on the notice leave it unchanged.
        /// </summary>
        public static string WindowClosePreventWhileUploading = "Some files are uploading now, if you close page they will lost. Are you sure you want to close page?";

        public static string YourTimeSessionHasExpired = "Your time session has expired!";
    }
}
