/*
 * Subscription data: an identifier, start and expiration dates, and flags for notifications and
 * recurring payment.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiSubscription
    {
        public string SubscriptionId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        public bool ReceiveNotifications { get; set; }

        public bool RecurringEnabled { get; set; }
    }
}
