using System.Collections.Generic;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Dashboard.Viewer.Elements.Chart
{
    /// <summary>
    /// What the chart element offers at the mouse: the tooltips of the points there, the hyperlink, the series
    /// interaction data, where the tooltip goes and the geom under the mouse.
    /// </summary>
    internal class StiChartInteractionResult
    {
        public string ToolTipText { get; set; }

        public List<StiChartToolTipData> ToolTipDatas { get; set; }

        public string HyperlinkString { get; set; }

        public StiSeriesInteractionData InteractionData { get; set; }

        public StiInteractionToolTipPointOptions InteractionTooltipPoint { get; set; }

        public IStiGeomInteraction Geom { get; set; }
    }
}
