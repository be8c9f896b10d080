/*
 * A plain holder with no logic, grouping tooltip text, hyperlink text and series interaction data.
 */
namespace Stimulsoft.Report.Viewer
{
	internal class StiChartInteractionResult
	{
		internal string ToolTipString { get; set; }
		internal string HyperlinkString { get; set; }
		internal Stimulsoft.Report.Chart.StiSeriesInteractionData InteractionData { get; set; }
	}
}
