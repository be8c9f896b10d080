/*
 * Holds the tooltip text, hyperlink text and series data from one chart interaction.
 */
using System.Windows;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Viewer
{
	internal  sealed class StiChartInteractionResult
	{
		internal string ToolTipString;

		internal string HyperlinkString;

		internal StiSeriesInteractionData InteractionData;
	}
}
