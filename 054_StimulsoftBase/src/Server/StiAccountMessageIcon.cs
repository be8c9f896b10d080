/*
 * An internal set of icons for account messages. None comes first, so it has the value 0, which is
 * what a field of this type holds when nothing assigns it.
 */
namespace Stimulsoft.Base.Server
{
    internal enum StiAccountMessageIcon
    {
        None,
        MaxActivations,
        SubscriptionExpired,
        Email,
        Expired,
        TrialExpired,
        Locked,
        Message,
        NewProduct,
        Purchase,
        SubscriptionsOut10,
        SubscriptionsOut20,
        GracePeriod10,
        GracePeriod30,
        Error,
        Warning,
        Warning1,
        Warning2,
        Download,
        Renew,
        Information
    }
}
