using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws a strip of the chart: its band and its title in the middle of it.
    /// </summary>
    public class StiStripsGeom : StiCellGeom
    {
        public StiStrips Strip { get; }

        public override void Draw(StiContext context)
        {
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0) return;

            context.FillRectangle(Strip.StripBrush, ClientRectangle);
            if (!Strip.TitleVisible || string.IsNullOrEmpty(Strip.Text)) return;

            var sf = context.GetGenericStringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            context.DrawString(Strip.Text, new StiFontGeom(Strip.Font), Strip.TitleColor, ClientRectangle, sf);
        }

        public StiStripsGeom(StiStrips strip, RectangleF clientRectangle) : base(clientRectangle)
        {
            this.Strip = strip;
        }
    }
}
