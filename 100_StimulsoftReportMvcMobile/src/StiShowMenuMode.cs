/*
 * Two ways a menu can be opened: on click or on hover.
 */
namespace Stimulsoft.Report.MvcMobile
{
	#region StiShowMenuMode
	public enum StiShowMenuMode
	{
		Click = 0,
		Hover = 1
	}
	#endregion
}
