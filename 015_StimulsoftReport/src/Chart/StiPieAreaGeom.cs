using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the plot area of a pie chart: its shadow, its background and its border. The slices
    /// are drawn by the series cells.
    /// </summary>
    public class StiPieAreaGeom : StiAreaGeom
    {
        public override void Draw(StiContext context)
        {
            var rect = this.ClientRectangle;
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            if (this.Area.ShowShadow)
                context.DrawCachedShadow(rect, StiShadowSides.All, context.Options.IsPrinting);

            context.FillRectangle(this.Area.Brush, rect.X, rect.Y, rect.Width, rect.Height);

            if (!this.Area.BorderColor.Equals(Color.Transparent))
                context.DrawRectangle(new StiPenGeom(this.Area.BorderColor, this.Area.BorderThickness), rect);
        }

        public StiPieAreaGeom(IStiArea area, RectangleF clientRectangle)
            : base(area, clientRectangle)
        {
        }
    }
}
