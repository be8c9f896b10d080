using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visuals.Gauge;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using StiGaugeElement = Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The gauges of a gauge element: Render makes the engine gauge of each series from the data (its
    /// scale, needle or bar at the value, the target), Paint draws one gauge over the whole place, or
    /// several in the cells of the place, each built at the size of its cell.
    /// </summary>
    public class StiGaugeAtom : StiElementAtom
    {
        #region Properties
        public List<StiGaugeIteration> Iterations { get; private set; }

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

        public override void Paint(Graphics g)
        {
            if (Iterations == null || Iterations.Count == 0)
                return;

            var zoom = (float)((Element as StiComponent)?.Page?.Zoom ?? 1d);
            var painter = new StiGaugeGdiPainter();

            if (Iterations.Count == 1)
            {
                painter.DrawGauge(g, Iterations[0].Gauge, Location.ToRectangleF(), zoom > 0 ? zoom : 1f);
                return;
            }

            var rects = StiElementLocationHelper.GetLocationRectangles(Location, Iterations.Count, Element);
            for (var index = 0; index < Iterations.Count && index < rects.Count; index++)
                painter.DrawGauge(g, Iterations[index].Gauge, rects[index].ToRectangleF(), zoom > 0 ? zoom : 1f);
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

        public StiGaugeAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
