using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The geom of a side of a 3D pie's slice: the viewer compares such geoms by their hash key.
    /// </summary>
    public abstract class StiPie3dMainSideSeriesElementGeom : StiSeriesElementGeom
    {
        protected StiPie3dMainSideSeriesElementGeom(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, StiBrush seriesBrush)
            : base(areaGeom, value, index, series, clientRectangle, seriesBrush)
        {
        }
    }
}
