using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The chart of a chart element: Render makes the engine chart of the element and its data (the dashboards'
    /// chart builder), Paint draws it over the location.
    /// </summary>
    public class StiChartAtom : StiElementAtom
    {
        #region Properties
        public StiChart Chart { get; private set; }

        protected StiChartElement ChartElement => Element as StiChartElement;
        #endregion

        #region Methods
        public override void Render()
        {
            Chart = ChartElement != null
                ? StiChartElementBuilder.Create(ChartElement).Render(ChartElement, DataTable)
                : new StiChart(new RectangleD(0, 0, Location.Width, Location.Height)) { Page = (Element as StiComponent)?.Page };
        }

        public override void Paint(Graphics g)
        {
            if (Chart?.Page == null) return;

            new StiChartGdiPainter().PaintChart(Chart, g, Location.ToRectangleF(), false);
        }

        public override void Dispose()
        {
            Chart = null;
        }
        #endregion

        public StiChartAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
