/*
 * Actions on an element's meters; None is 0, so it is the default.
 */
namespace Stimulsoft.Report.Dashboard
{
	public enum StiElementMeterAction
	{
		None,
		Rename,
		Delete,
		ClearAll
	}
}
