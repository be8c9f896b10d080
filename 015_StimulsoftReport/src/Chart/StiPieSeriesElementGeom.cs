using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws one slice of a pie or doughnut series (or one slice of a funnel): its brush and border.
    /// </summary>
    public class StiPieSeriesElementGeom : StiSeriesElementGeom
    {
        public List<StiSegmentGeom> Path { get; }

        public override void Draw(StiContext context)
        {
            if (Invisible) return;

            context.PushSmoothingModeToAntiAlias();
            context.FillPath(SeriesBrush, Path, ClientRectangle, this, GetInteractionData(), Index);

            var borderColor = (Series as StiPieSeries)?.BorderColor ?? (Series as StiFunnelSeries)?.BorderColor ?? Color.Transparent;
            if (borderColor.A != 0)
                context.DrawPath(new StiPenGeom(borderColor), Path, ClientRectangle);
            context.PopSmoothingMode();
        }

        public StiPieSeriesElementGeom(StiAreaGeom areaGeom, double value, int index, IStiSeries series, List<StiSegmentGeom> path, StiBrush brush, RectangleF clientRectangle)
            : base(areaGeom, value, index, series, clientRectangle, brush)
        {
            this.Path = path;
        }
    }
}
