/*
 * Icons an account message can show; None is first, so it is the default value.
 */
namespace Stimulsoft.Base
{
    internal enum StiAccountMessageIcon
    {
        None,
        Expired,
        Locked,
        Message,
        NewProduct,
        Purchase,
        SubscriptionsOut10,
        SubscriptionsOut20
    }
}
