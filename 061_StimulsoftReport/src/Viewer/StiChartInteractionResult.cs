/*
 * Groups what a chart interaction produced: tooltip and hyperlink strings, series interaction
 * data, the geometry and tooltip point options, all settable within the assembly.
 */
using Stimulsoft.Base.Context;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Viewer;

internal class StiChartInteractionResult
{
    #region Properties
    internal string ToolTipString { get; set; }

    internal string HyperlinkString { get; set; }

    internal StiSeriesInteractionData InteractionData { get; set; }

    internal IStiGeomInteraction Geom { get; set; }

    internal StiInteractionToolTipPointOptions InteractionTooltipPoint { get; set; }
    #endregion
}
