/*
 * Trigger kinds: Once through Monthly, then Boot, Idle, Logon and TaskRegistration; Once is 0.
 */
namespace Stimulsoft.Base.TaskScheduler
{
    public enum StiQuickTriggerType
    {
        Once,
        Hourly,
        Daily,
        Weekly,
        Monthly,
        Boot,
        Idle,
        Logon,
        TaskRegistration
    }
}
