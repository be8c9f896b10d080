/*
 * Groups the tooltip text, hyperlink text, series interaction data and geometry interaction of one
 * chart interaction, with no logic of its own.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using System.Windows;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Chart
{
    class StiWpfChartInteractionResult
    {
        internal string ToolTipString { get; set; }

        internal string HyperlinkString { get; set; }

        internal StiSeriesInteractionData InteractionData { get; set; }

        /// <summary>
        /// No constructor sets these properties, so each stays null until assigned.
        /// </summary>
        internal IStiGeomInteraction Geom { get; set; }
    }
}
