/*
 * Holds a chart interaction result for the WPF viewer: tooltip and hyperlink strings, series
 * interaction data and the related geometry.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Chart
{
    public class StiWpfChartInteractionResult
    {
        #region Properties
        internal string ToolTipString { get; set; }

        internal string HyperlinkString { get; set; }

        internal Report.Chart.StiSeriesInteractionData InteractionData { get; set; }

        internal Report.Chart.IStiGeomInteraction Geom { get; set; }
        #endregion
    }
}
