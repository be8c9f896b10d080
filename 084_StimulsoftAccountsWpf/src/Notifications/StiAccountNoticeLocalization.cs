/*
 * Maps a notice's identifier to localized display text. One method picks a title and the other a
 * message body. Each switches on notice.Ident and mostly looks up a key in the Notices resources.
 * The two share no state. Identifiers without a case fall back to the notice's ToString text.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Accounts.Wpf.Notifications
{
    public static class StiAccountNoticeLocalization
    {
        /// <summary>
        /// Both subscription expiry states share the Warning title. Grace-period, new-product and
        /// other message-only identifiers get the ToString fallback here.
        /// </summary>
        internal static string GetNoticeTitle(StiNotice notice)
        {
            switch (notice.Ident)
            {
                case StiNoticeIdent.Activation_MaximumComputers:
                    return Loc.GetNotice("MaximumComputers");

                case StiNoticeIdent.Subscription_Expired:
                case StiNoticeIdent.Subscription_Expiring:
                    return Loc.GetNotice("Warning");

                case StiNoticeIdent.NewVersion:
                    return Loc.GetNotice("NewVersionsAvailable");

                case StiNoticeIdent.Subscription_Purchased:
                    return Loc.GetNotice("Congratulations");

                case StiNoticeIdent.Activation_Alert:
                    return Loc.GetNotice("Alert");

                case StiNoticeIdent.Activation_TrialExpired:
                    return Loc.GetNotice("YourTrialHasExpired");
            }

            return notice.ToString();
        }

        /// <summary>
        /// The version argument is read only for NewVersion, which inserts it with string.Format.
        /// Every other case ignores it.
        /// </summary>
        internal static string GetNoticeMessage(StiNotice notice, string version)
        {
            switch (notice.Ident)
            {
                case StiNoticeIdent.Activation_MaximumComputers:
                    return Loc.GetNotice("ActivationMaxComputersReached");

                case StiNoticeIdent.Subscription_Expired:
                    return Loc.GetNotice("SubscriptionExpiredExt");

                case StiNoticeIdent.NewVersion:
                    return string.Format(Loc.GetNotice("NewDesignerAvailable"), version);

                case StiNoticeIdent.Grace10:
                    return Loc.GetNotice("SubscriptionsOut10");

                case StiNoticeIdent.Grace20:
                    return Loc.GetNotice("SubscriptionsOut20");

                // Both grace cases fill the same GracePeriod format, with 10 here and 30 below.
                // They read it through StiLocalization directly rather than through Loc.
                case StiNoticeIdent.Subscription_Grace10:
                    return string.Format(StiLocalization.Get("Notices", "GracePeriod"), 10);

                case StiNoticeIdent.Subscription_Grace30:
                    return string.Format(StiLocalization.Get("Notices", "GracePeriod"), 30);

                case StiNoticeIdent.NewProduct:
                    return Loc.GetNotice("NewProduct");

                case StiNoticeIdent.TrialToLicense:
                    return Loc.GetNotice("TrialToLicense");

                case StiNoticeIdent.Subscription_Renewed:
                    return Loc.GetNotice("SuccessfullyRenewed");

                case StiNoticeIdent.Activation_Locked:
                    return Loc.GetNotice("ActivationLockedAccountExt");

                case StiNoticeIdent.Activation_TrialExpired:
                    // When Loc.IsEn is true, an inline English string with an embedded line break
                    // is returned instead of a resource lookup.
                    if (Loc.IsEn)
                        return "You can continue to use Stimulsoft Designer\n by purchasing the software.";
                    else
                        return Loc.GetNotice("ActivationTrialExpired");         
            }

            return notice.ToString();
        }
    }
}
