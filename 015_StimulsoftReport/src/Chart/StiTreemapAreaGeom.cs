/*
 * Draws a treemap chart area as a plain rectangle over the client bounds: an optional shadow
 * first, then the area brush fill, then the border outline on top.
 */
using System.Drawing;

using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    public class StiTreemapAreaGeom : StiAreaGeom
    {
        public override void Draw(StiContext context)
        {
            var clientRectangle = this.ClientRectangle;

            // A zero or negative width or height skips all drawing, shadow included.
            if (clientRectangle.Width > 0 && clientRectangle.Height > 0)
            {
                if (this.Area.ShowShadow)
                {
                    // The shadow is drawn before the fill, so the fill paints over the part
                    // beneath it.
                    context.DrawCachedShadow(clientRectangle, StiShadowSides.All, context.Options.IsPrinting);
                }

                context.FillRectangle(this.Area.Brush, clientRectangle.X, clientRectangle.Y, clientRectangle.Width, clientRectangle.Height, null, -1);

                var penGeom = new StiPenGeom(this.Area.BorderColor, this.Area.BorderThickness);
                // The border is drawn last, so it stays visible on top of the fill.
                context.DrawRectangle(penGeom, clientRectangle.X, clientRectangle.Y, clientRectangle.Width, clientRectangle.Height);
            }
        }

        public StiTreemapAreaGeom(IStiArea area, RectangleF clientRectangle) : base(area, clientRectangle)
        {
        }
    }
}
