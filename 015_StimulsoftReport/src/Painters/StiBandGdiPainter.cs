using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the bands: the container's painting and, in the designer, a dashed outline of a
    /// band without border and the title strip with the band's name in the space above it (HeaderSpace).
    /// </summary>
    public class StiBandGdiPainter : StiContainerGdiPainter
    {
        #region Methods
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            base.Paint(component, e);

            var band = (StiBand)component;
            var rect = band.GetPaintRectangle().ToRectangleF();
            if (!band.IsDesigning || !e.DrawBorderFormatting || rect.Width <= 0)
                return;

            var g = e.Graphics;
            if (band.Border.Side == StiBorderSides.None)
            {
                using (var pen = new Pen(Color.DimGray) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
            }

            if (band.HeaderSpace == 0)
                return;

            var zoom = (float)band.Page.Zoom;
            var size = (float)band.Page.Unit.ConvertToHInches(band.HeaderSpace) * zoom;
            var header = new RectangleF(rect.X, rect.Y - size, rect.Width, size);
            using (var brush = new LinearGradientBrush(header, band.HeaderStartColor, band.HeaderEndColor, 90f))
                g.FillRectangle(brush, header);
            g.DrawRectangle(Pens.DimGray, header.X, header.Y, header.Width, header.Height);

            using (var font = new Font("Arial", 10 * zoom, GraphicsUnit.Pixel))
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                g.DrawString(band.GetHeaderText(), font, Brushes.Black, new RectangleF(header.X + 4 * zoom, header.Y, header.Width - 4 * zoom, header.Height), format);
        }
        #endregion
    }
}
