/*
 * Defines four named choices with explicit integer values zero through three.
 */
namespace Stimulsoft.Accounts.Wpf.Account
{
    public enum StiAccountMenu
    {
        Profile = 0,
        Subscription = 1,
        Users = 2,
        Update = 3,
    }
}
