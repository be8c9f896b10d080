using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the cells that draw one value of a 3D series. The engine draws 3D charts flat, so it makes none; the
    /// dashboards viewer tells them apart when it keeps the selection of a clicked part.
    /// </summary>
    public abstract class StiSeriesElementGeom3D : StiSeriesElementGeom
    {
        protected StiSeriesElementGeom3D(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, StiBrush seriesBrush)
            : base(areaGeom, value, index, series, clientRectangle, seriesBrush)
        {
        }
    }
}
