/*
 * Carries a tooltip string, a hyperlink string and series interaction data together as one chart
 * interaction result.
 */
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer;

    internal class StiChartInteractionResult
    {
        internal string ToolTipString;
        internal string HyperlinkString;
        internal StiSeriesInteractionData InteractionData;
    }
