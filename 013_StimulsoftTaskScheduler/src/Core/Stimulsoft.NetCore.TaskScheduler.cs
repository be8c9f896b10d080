/*
 * Defines the quick trigger kinds that scheduled task items and their UI switch on.
 */
namespace Stimulsoft.TaskScheduler.Core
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
