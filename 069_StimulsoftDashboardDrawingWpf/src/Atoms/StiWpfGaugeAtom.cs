using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Report.Painters;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visuals.Gauge;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using StiGaugeElement = Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms
{
    /// <summary>
    /// The gauges of a gauge element in WPF (the WPF side of 016's StiGaugeAtom): Render makes the engine gauge of each
    /// series from the data, Paint draws one gauge over the whole place, or several in the cells of the place.
    /// </summary>
    public class StiWpfGaugeAtom : StiWpfElementAtom
    {
        #region Properties
        public List<StiGaugeIteration> Iterations { get; private set; }

        /// <summary>The canvas of the gauge element's control (emptied on each paint).</summary>
        public System.Windows.Controls.Canvas Canvas { get; set; }

        protected StiGaugeElement GaugeElement => Element as StiGaugeElement;
        #endregion

        #region Methods
        public override void Render()
        {
            Iterations = new StiGaugeElementBuilder().Render(GaugeElement, Location.Size, DataTable).ToList();

            if (Iterations.Count > 1)
            {
                var firstRect = StiElementLocationHelper.GetLocationRectangles(Location, Iterations.Count, Element)[0];
                Iterations = new StiGaugeElementBuilder().Render(GaugeElement, firstRect.Size, DataTable).ToList();
            }
        }

        public override void Paint(DrawingContext dc)
        {
            if (Iterations == null || Iterations.Count == 0)
                return;

            var zoom = (float)((Element as StiComponent)?.Page?.Zoom ?? 1d);
            if (zoom <= 0) zoom = 1f;

            if (Iterations.Count == 1)
            {
                DrawGauge(dc, Iterations[0], Location.ToRectangleF(), zoom);
                return;
            }

            var rects = StiElementLocationHelper.GetLocationRectangles(Location, Iterations.Count, Element);
            for (var index = 0; index < Iterations.Count && index < rects.Count; index++)
                DrawGauge(dc, Iterations[index], rects[index].ToRectangleF(), zoom);
        }

        private static void DrawGauge(DrawingContext dc, StiGaugeIteration iteration, RectangleF rect, float zoom)
        {
            var painter = new StiWpfGaugeContextPainter(dc, iteration.Gauge, rect, zoom);
            iteration.Gauge.DrawGauge(painter);
            painter.Render();
        }

        /// <summary>
        /// The part of the rectangle that the gauges take (the sum of their cells).
        /// </summary>
        public RectangleF GetContentRectangle(RectangleD rect, IStiElement element)
        {
            if (Iterations == null || Iterations.Count == 0)
                return rect.ToRectangleF();

            var rects = StiElementLocationHelper.GetLocationRectangles(rect, Iterations.Count, element);
            return StiElementLocationHelper.GetSumRectangle(rects).ToRectangleF();
        }
        #endregion

        public StiWpfGaugeAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
