using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base
{
    /// <summary>
    /// A message passed between the server and its clients: an identifier, the arguments that fill its
    /// placeholders, or a custom text when no identifier fits.
    /// </summary>
    public class StiNotice : StiObject
    {
        #region Properties
        public StiNoticeIdent Ident { get; set; }

        public List<string> Arguments { get; set; }

        public string CustomMessage { get; set; }
        #endregion

        #region Methods.override
        /// <summary>
        /// The text is read from the "Notices" localization category under the identifier's name; a
        /// custom notice answers with its own text.
        /// </summary>
        public override string ToString()
        {
            if (Ident == StiNoticeIdent.StiCustomMessage)
                return CustomMessage ?? string.Empty;

            var text = StiLocalization.Get("Notices", Ident.ToString());

            if (CustomMessage != null)
                return $"{text}: {CustomMessage}";

            if (Arguments == null || Arguments.Count == 0)
                return text;

            // Without a loaded language the key comes back, which holds no placeholders.
            if (!text.Contains("{0}"))
                return $"{text}: {string.Join(", ", Arguments)}";

            return string.Format(text, Arguments.Cast<object>().ToArray());
        }

        public override bool Equals(object obj)
        {
            return Compare(this, obj as StiNotice);
        }

        public override int GetHashCode()
        {
            return Ident.GetHashCode() ^ (CustomMessage != null ? CustomMessage.GetHashCode() : 0);
        }
        #endregion

        #region Methods.Static
        public static bool Compare(StiNotice notice1, StiNotice notice2)
        {
            if (notice1 == null || notice2 == null)
                return notice1 == null && notice2 == null;

            if (notice1.Ident != notice2.Ident || notice1.CustomMessage != notice2.CustomMessage)
                return false;

            var arguments1 = notice1.Arguments ?? new List<string>();
            var arguments2 = notice2.Arguments ?? new List<string>();
            return arguments1.SequenceEqual(arguments2);
        }

        public static StiNotice Create(string message)
        {
            return new StiNotice
            {
                Ident = StiNoticeIdent.StiCustomMessage,
                CustomMessage = message
            };
        }

        public static StiNotice Create(StiNoticeIdent ident, params string[] arguments)
        {
            return new StiNotice
            {
                Ident = ident,
                Arguments = arguments != null && arguments.Length > 0 ? arguments.ToList() : null
            };
        }

        /// <summary>
        /// A server exception keeps the notice it carries; any other exception gives its message.
        /// </summary>
        public static StiNotice Create(Exception exception)
        {
            var serverException = exception as StiServerException;
            if (serverException?.Notice != null)
                return serverException.Notice;

            return Create(exception?.Message);
        }
        #endregion

        #region Methods.Static.Notices
        public static StiNotice AccessDenied(params string[] arguments) => Create(StiNoticeIdent.AccessDenied, arguments);

        public static StiNotice ActivationLockedAccount() => Create(StiNoticeIdent.ActivationLockedAccount);

        public static StiNotice ActivationMaxActivationsReached() => Create(StiNoticeIdent.ActivationMaxActivationsReached);

        public static StiNotice ActivationTrialExpired() => Create(StiNoticeIdent.ActivationTrialExpired);

        public static StiNotice Alert() => Create(StiNoticeIdent.Alert);

        public static StiNotice AuthAccountCantBeUsedNow() => Create(StiNoticeIdent.AuthAccountCantBeUsedNow);

        public static StiNotice AuthAccountIsNotActivated() => Create(StiNoticeIdent.AuthAccountIsNotActivated);

        public static StiNotice AuthCantChangeSystemRole() => Create(StiNoticeIdent.AuthCantChangeSystemRole);

        public static StiNotice AuthCantDeleteHimselfUser() => Create(StiNoticeIdent.AuthCantDeleteHimselfUser);

        public static StiNotice AuthCantDeleteLastAdministratorUser() => Create(StiNoticeIdent.AuthCantDeleteLastAdministratorUser);

        public static StiNotice AuthCantDeleteLastSupervisorUser() => Create(StiNoticeIdent.AuthCantDeleteLastSupervisorUser);

        public static StiNotice AuthCantDeleteSystemRole() => Create(StiNoticeIdent.AuthCantDeleteSystemRole);

        public static StiNotice AuthOAuthIdNotSpecified() => Create(StiNoticeIdent.AuthOAuthIdNotSpecified);

        public static StiNotice AuthPasswordIsTooShort() => Create(StiNoticeIdent.AuthPasswordIsTooShort);

        public static StiNotice AuthPasswordNotSpecified() => Create(StiNoticeIdent.AuthPasswordNotSpecified);

        public static StiNotice AuthRequestsLimitIsExceeded() => Create(StiNoticeIdent.AuthRequestsLimitIsExceeded);

        public static StiNotice AuthRoleCantBeDeletedBecauseUsedByUsers() => Create(StiNoticeIdent.AuthRoleCantBeDeletedBecauseUsedByUsers);

        public static StiNotice AuthRoleNameAlreadyExists(string roleName) => Create(StiNoticeIdent.AuthRoleNameAlreadyExists, roleName);

        public static StiNotice AuthRoleNameIsSystemRole(string roleName) => Create(StiNoticeIdent.AuthRoleNameIsSystemRole, roleName);

        public static StiNotice AuthTokenIsNotCorrect() => Create(StiNoticeIdent.AuthTokenIsNotCorrect);

        public static StiNotice AuthUserNameAlreadyExists() => Create(StiNoticeIdent.AuthUserNameAlreadyExists);

        public static StiNotice AuthUserNameEmailIsBlocked() => Create(StiNoticeIdent.AuthUserNameEmailIsBlocked);

        public static StiNotice AuthUserNameNotAssociatedWithYourAccount(string userName, string authType) =>
            Create(StiNoticeIdent.AuthUserNameNotAssociatedWithYourAccount, userName, authType);

        public static StiNotice AuthUserNameNotSpecified() => Create(StiNoticeIdent.AuthUserNameNotSpecified);

        public static StiNotice AuthUserNameOrPasswordIsNotCorrect() => Create(StiNoticeIdent.AuthUserNameOrPasswordIsNotCorrect);

        public static StiNotice AuthUserNameShouldLookLikeAnEmailAddress() => Create(StiNoticeIdent.AuthUserNameShouldLookLikeAnEmailAddress);

        public static StiNotice AuthWorkspaceNameAlreadyInUse() => Create(StiNoticeIdent.AuthWorkspaceNameAlreadyInUse);

        public static StiNotice Congratulations() => Create(StiNoticeIdent.Congratulations);

        public static StiNotice IsNotAuthorized(string name) => Create(StiNoticeIdent.IsNotAuthorized, name);

        public static StiNotice IsNotCorrect(string name) => Create(StiNoticeIdent.IsNotCorrect, name);

        public static StiNotice IsNotDeleted(string name) => Create(StiNoticeIdent.IsNotDeleted, name);

        public static StiNotice IsNotEqual(string name) => Create(StiNoticeIdent.IsNotEqual, name);

        public static StiNotice IsNotFound(string name) => Create(StiNoticeIdent.IsNotFound, name);

        public static StiNotice IsNotRecognized(string name) => Create(StiNoticeIdent.IsNotRecognized, name);

        public static StiNotice IsNotSpecified(string name) => Create(StiNoticeIdent.IsNotSpecified, name);

        public static StiNotice ItemCantBeDeletedBecauseAttachedToOtherItems(string itemNames) =>
            Create(StiNoticeIdent.ItemCantBeDeletedBecauseAttachedToOtherItems, itemNames);

        public static StiNotice ItemDoesNotSupport(string name) => Create(StiNoticeIdent.ItemDoesNotSupport, name);

        public static StiNotice NewProduct() => Create(StiNoticeIdent.NewProduct);

        public static StiNotice NewVersionsAvailable() => Create(StiNoticeIdent.NewVersionsAvailable);

        public static StiNotice NoAccessToShareItem() => Create(StiNoticeIdent.NoAccessToShareItem);

        public static StiNotice NotificationItemWaitingProcessing(string name) => Create(StiNoticeIdent.NotificationItemWaitingProcessing, name);

        public static StiNotice NotificationMailing() => Create(StiNoticeIdent.NotificationMailing);

        public static StiNotice NotificationMailingComplete(string name) => Create(StiNoticeIdent.NotificationMailingComplete, name);

        public static StiNotice NotificationMailingWaitingProcessing(string name) => Create(StiNoticeIdent.NotificationMailingWaitingProcessing, name);

        public static StiNotice NotificationReportExporting(string name) => Create(StiNoticeIdent.NotificationReportExporting, name);

        public static StiNotice NotificationReportExportingComplete(string name) => Create(StiNoticeIdent.NotificationReportExportingComplete, name);

        public static StiNotice NotificationReportRendering(string name) => Create(StiNoticeIdent.NotificationReportRendering, name);

        public static StiNotice NotificationReportRenderingComplete(string name) => Create(StiNoticeIdent.NotificationReportRenderingComplete, name);

        public static StiNotice NotificationReportWaitingProcessing(string name) => Create(StiNoticeIdent.NotificationReportWaitingProcessing, name);

        public static StiNotice NotificationSchedulerRunning(string name) => Create(StiNoticeIdent.NotificationSchedulerRunning, name);

        public static StiNotice NotificationSchedulerRunningComplete(string name) => Create(StiNoticeIdent.NotificationSchedulerRunningComplete, name);

        public static StiNotice NotificationSchedulerWaitingProcessing(string name) => Create(StiNoticeIdent.NotificationSchedulerWaitingProcessing, name);

        public static StiNotice NotificationTitleItemRefreshing(string name) => Create(StiNoticeIdent.NotificationTitleItemRefreshing, name);

        public static StiNotice NotificationTitleItemTransferring(string name) => Create(StiNoticeIdent.NotificationTitleItemTransferring, name);

        public static StiNotice NotificationTitleMailing(string name) => Create(StiNoticeIdent.NotificationTitleMailing, name);

        public static StiNotice NotificationTitleReportExporting(string name) => Create(StiNoticeIdent.NotificationTitleReportExporting, name);

        public static StiNotice NotificationTitleReportRendering(string name) => Create(StiNoticeIdent.NotificationTitleReportRendering, name);

        public static StiNotice NotificationTitleSchedulerRunning(string name) => Create(StiNoticeIdent.NotificationTitleSchedulerRunning, name);

        public static StiNotice NotificationTransferring(string fromName, string toName) =>
            Create(StiNoticeIdent.NotificationTransferring, fromName, toName);

        public static StiNotice OutOfRange(string name) => Create(StiNoticeIdent.OutOfRange, name);

        public static StiNotice SpecifiedItemIsNot(string name) => Create(StiNoticeIdent.SpecifiedItemIsNot, name);

        public static StiNotice SubscriptionExpired() => Create(StiNoticeIdent.SubscriptionExpired);

        public static StiNotice SubscriptionExpiredDate() => Create(StiNoticeIdent.SubscriptionExpiredDate);

        public static StiNotice SubscriptionsOut10() => Create(StiNoticeIdent.SubscriptionsOut10);

        public static StiNotice SubscriptionsOut20() => Create(StiNoticeIdent.SubscriptionsOut20);

        public static StiNotice SuccessfullyRenewed() => Create(StiNoticeIdent.SuccessfullyRenewed);

        public static StiNotice TinyKeyIsNotCorrect() => Create(StiNoticeIdent.TinyKeyIsNotCorrect);

        public static StiNotice VersionCopyFromItem(string name) => Create(StiNoticeIdent.VersionCopyFromItem, name);

        public static StiNotice VersionCreatedFromItem(string name) => Create(StiNoticeIdent.VersionCreatedFromItem, name);

        public static StiNotice VersionNewItemCreation() => Create(StiNoticeIdent.VersionNewItemCreation);

        public static StiNotice Warning() => Create(StiNoticeIdent.Warning);

        public static StiNotice WithSpecifiedKeyIsNotFound(string name) => Create(StiNoticeIdent.WithSpecifiedKeyIsNotFound, name);
        #endregion
    }
}
