/*
 * Kinds of element a style item applies to, either report components such as charts and tables or
 * dashboard elements; None is 0.
 */
namespace Stimulsoft.Report.Design.Ribbon.Styles
{
	public enum StiStyleItemType
	{
		None,
		Chart,
		Gauge,
		Map,
		CrossTab,
		Table,
		DashboardControl,
		DashboardIndicator,
		DashboardProgress,
		DashboardTable,
		DashboardPage,
		DashboardPivot,
		DashboardCards
	}
}
