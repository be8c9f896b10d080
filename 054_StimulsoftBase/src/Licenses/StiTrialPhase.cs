/*
 * Three phases numbered 0 to 2; Silent, as 0, is the default.
 */
namespace Stimulsoft.Base.Licenses
{
    public enum StiTrialPhase
    {
        Silent = 0,
        Reminder = 1,
        Expired = 2
    }
}
