/*
 * Groups the subscription commands, each keyed by a ProductKey and derived from StiAccountCommand.
 * Billing and notification changes, history, payment info and the next renewal price require
 * AdministratorOnly, while Get and GetInvoice are open to UserOrHigher. The Post and Delete pairs
 * for recurring billing and renewal notifications carry only the product key and declare no Result
 * property. The read commands each add one typed result slot.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiSubscriptionCommands
    {
        #region Commands

        /// <summary>
        /// Counterpart of PostRecurringBilling, with the same input and permission and a different
        /// ident.
        /// </summary>
        public class DeleteRecurringBilling : StiAccountCommand
        {
            #region Properties.Static
            public override StiCommandIdent Ident => StiCommandIdent.SubscriptionDeleteRecurringBilling;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties

            public string ProductKey { get; set; }

            #endregion
        }

        /// <summary>
        /// Counterpart of PostRenewalNotifications, with the same single ProductKey input and the
        /// same administrator restriction.
        /// </summary>
        public class DeleteRenewalNotifications : StiAccountCommand
        {
            #region Properties.Static
            public override StiCommandIdent Ident => StiCommandIdent.SubscriptionDeleteRenewalNotifications;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties

            public string ProductKey { get; set; }

            #endregion
        }

        /// <summary>
        /// Any user role can read this, unlike GetHistory and GetPaymentInfo, which need an
        /// administrator.
        /// </summary>
        public class Get : StiAccountCommand
        {
            #region Properties.Static
            public override StiCommandIdent Ident => StiCommandIdent.SubscriptionGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;
            #endregion

            #region Properties

            public string ProductKey { get; set; }

            public StiSubscription ResultSubscription { get; set; }

            #endregion
        }

        /// <summary>
        /// Returns a list of history entries in ResultSubscriptionHistory, which stays null until
        /// assigned.
        /// </summary>
        public class GetHistory : StiAccountCommand
        {
            #region Properties.Static
            public override StiCommandIdent Ident => StiCommandIdent.SubscriptionGetHistory;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties

            public string ProductKey { get; set; }

            public List<StiSubscriptionHistoryEntity> ResultSubscriptionHistory { get; set; }
            #endregion
        }

        /// <summary>
        /// ResultInvoice is a plain string rather than a typed object, and this command is open to
        /// UserOrHigher.
        /// </summary>
        public class GetInvoice : StiAccountCommand
        {
            #region Properties.Static
            public override StiCommandIdent Ident => StiCommandIdent.SubscriptionGetInvoice;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;
            #endregion

            #region Properties

            public string ProductKey { get; set; }

            public string ResultInvoice { get; set; }

            #endregion
        }

        /// <summary>
        /// An administrator-only read of the payment details for one product, returned in
        /// ResultPaymentInfo.
        /// </summary>
        public class GetPaymentInfo : StiAccountCommand
        {
            #region Properties.Static
            public override StiCommandIdent Ident => StiCommandIdent.SubscriptionGetPaymentInfo;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties

            public string ProductKey { get; set; }

            public StiPaymentInfo ResultPaymentInfo { get; set; }
            #endregion
        }

        /// <summary>
        /// The class name differs from its ident, SubscriptionGetNextRenewalPrice. Code that
        /// matches on the ident sees that value, not the class name.
        /// </summary>
        public class GetSubscriptionNextRenewalPrice : StiAccountCommand
        {
            #region Properties.Static
            public override StiCommandIdent Ident => StiCommandIdent.SubscriptionGetNextRenewalPrice;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties

            public string ProductKey { get; set; }

            public StiNextRenewalPrice ResultNextRenewalPrice { get; set; }

            #endregion
        }

        /// <summary>
        /// Carries only ProductKey and has no Result property, so callers get nothing typed back
        /// beyond what the base command provides.
        /// </summary>
        public class PostRecurringBilling : StiAccountCommand
        {
            #region Properties.Static
            public override StiCommandIdent Ident => StiCommandIdent.SubscriptionPostRecurringBilling;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties

            public string ProductKey { get; set; }

            #endregion
        }

        /// <summary>
        /// Same input and permission as PostRecurringBilling, but for renewal notifications.
        /// </summary>
        public class PostRenewalNotifications : StiAccountCommand
        {
            #region Properties.Static
            public override StiCommandIdent Ident => StiCommandIdent.SubscriptionPostRenewalNotifications;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties

            public string ProductKey { get; set; }

            #endregion
        }

        #endregion
    }
}
