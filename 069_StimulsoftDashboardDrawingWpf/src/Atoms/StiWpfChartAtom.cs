using System.Windows.Media;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms
{
    /// <summary>
    /// The chart of a chart element in WPF: Render makes the engine chart of the element and its data (the dashboards'
    /// chart builder), Paint draws it over the location and keeps the geoms it drew (LastChartGeom) for the selection.
    /// </summary>
    public class StiWpfChartAtom : StiWpfElementAtom
    {
        #region Properties
        public StiChart Chart { get; private set; }

        public StiCellGeom LastChartGeom { get; private set; }

        /// <summary>The canvas of the chart element's control (cleared when it shows no chart).</summary>
        public System.Windows.Controls.Canvas Canvas { get; set; }

        public IStiWpfInfographicsChartControl InfographicsViewerControl { get; set; }

        /// <summary>Whether the chart answers clicks and hovers (it has arguments, series or heatmap values).</summary>
        public bool IsAllowInteractive { get; set; }

        protected StiChartElement ChartElement => Element as StiChartElement;
        #endregion

        #region Methods
        public override void Render()
        {
            Chart = ChartElement != null ? StiChartElementBuilder.Create(ChartElement).Render(ChartElement, DataTable) : null;
        }

        public override void Paint(DrawingContext dc)
        {
            if (Chart?.Page == null) return;

            var rect = Location.ToRectangleF();
            dc.PushTransform(new TranslateTransform(rect.X, rect.Y));
            try
            {
                var context = new StiContext(new StiWpfContextPainter(dc), false, true, false, 1);
                var area = new System.Drawing.RectangleF(0, 0, rect.Width, rect.Height);
                LastChartGeom = Chart.Core.Render(context, area, true);
                LastChartGeom.DrawGeom(context);
                context.Render(area);
            }
            finally
            {
                dc.Pop();
            }
        }
        #endregion

        public StiWpfChartAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
