/*
 * Lists the image choices for a chart data filter item; None is the only value, so it is also the
 * default.
 */
namespace Stimulsoft.Report.Chart.Design
{
	public enum StiDataFilterItemImage
	{
		None
	}
}
