using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the cells that draw the sides of a 3D pie slice. The engine draws 3D pies flat, so it makes none; the
    /// dashboards viewer tells them apart when it keeps the selection of a clicked slice.
    /// </summary>
    public abstract class StiPie3dMainSideSeriesElementGeom : StiSeriesElementGeom
    {
        protected StiPie3dMainSideSeriesElementGeom(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, StiBrush seriesBrush)
            : base(areaGeom, value, index, series, clientRectangle, seriesBrush)
        {
        }
    }
}
