using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The element geom of a series of a 3D chart: the viewer compares such geoms by their hash key.
    /// </summary>
    public abstract class StiSeriesElementGeom3D : StiSeriesElementGeom
    {
        protected StiSeriesElementGeom3D(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, StiBrush seriesBrush)
            : base(areaGeom, value, index, series, clientRectangle, seriesBrush)
        {
        }
    }
}
