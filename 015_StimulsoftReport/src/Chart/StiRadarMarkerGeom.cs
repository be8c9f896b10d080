using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the marker of one point of a radar series.
    /// </summary>
    public class StiRadarMarkerGeom : StiSeriesElementGeom
    {
        public override void Draw(StiContext context)
        {
            var marker = ((StiRadarSeries)Series).Marker;
            var path = StiMarkerGeom.GetPath(marker.Type, ClientRectangle);
            context.PushSmoothingModeToAntiAlias();
            context.FillPath(SeriesBrush, path, ClientRectangle, this, GetInteractionData(), Index);
            context.DrawPath(new StiPenGeom(marker.BorderColor), path, ClientRectangle);
            context.PopSmoothingMode();
        }

        public StiRadarMarkerGeom(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, StiBrush brush)
            : base(areaGeom, value, index, series, clientRectangle, brush)
        {
        }
    }
}
