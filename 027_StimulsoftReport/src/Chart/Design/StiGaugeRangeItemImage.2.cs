/*
 * Lists the image choices for a gauge range item; None is the only value, so it is also the
 * default.
 */
namespace Stimulsoft.Report.Chart.Design
{
	public enum StiGaugeRangeItemImage
	{
		None
	}
}
