using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the PDF digital signature element: the background (a light tint while designing, if it is
    /// transparent), the drawn signature or the image of its appearance fitted into the field, then the border (a gray
    /// dashed frame while designing, if it has none). The texts of the Text appearance come from the certificate
    /// when the PDF is signed, so they are not drawn on the page.
    /// </summary>
    public class StiPdfDigitalSignatureElementGdiPainter : StiComponentGdiPainter
    {
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var signature = (StiPdfDigitalSignatureElement)component;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && (signature.Border == null || !signature.Border.Topmost))
                return;

            if (e.DrawBorderFormatting)
                signature.InvokePainting(signature, e);

            var rect = signature.GetPaintRectangle();
            if (!e.Cancel && rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
            {
                var g = e.Graphics;
                var zoom = signature.Page != null ? (float)signature.Page.Zoom : 1f;
                if (e.DrawBorderFormatting)
                {
                    var state = g.Save();
                    g.SetClip(rect.ToRectangleF(), CombineMode.Intersect);
                    FillBackground(g, signature, rect);

                    var bytes = signature.Appearance == StiPdfDigitalSignatureAppearanceType.Draw ? signature.SignatureDrawBytes :
                        signature.Appearance == StiPdfDigitalSignatureAppearanceType.Image ? signature.SignatureImageBytes : null;
                    if (bytes != null)
                    {
                        using (var stream = new MemoryStream(bytes))
                        using (var image = Image.FromStream(stream))
                        {
                            var area = rect.ToRectangleF();
                            var scale = Math.Min(area.Width / image.Width, area.Height / image.Height);
                            var size = new SizeF(image.Width * scale, image.Height * scale);
                            g.DrawImage(image, area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2, size.Width, size.Height);
                        }
                    }
                    g.Restore(state);
                }
                PaintSignatureBorder(this, g, signature, rect, zoom, e);
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                signature.InvokePainted(signature, e);
        }

        /// <summary>
        /// Fills the field with its brush; a transparent field is tinted while designing so that it stays visible.
        /// </summary>
        internal static void FillBackground(Graphics g, StiSignature signature, RectangleD rect)
        {
            if (signature.IsDesigning && signature.Brush is StiSolidBrush solid && solid.Color == Color.Transparent)
            {
                using (var brush = new SolidBrush(Color.FromArgb(50, 84, 175, 220)))
                    g.FillRectangle(brush, rect.ToRectangleF());
            }
            else
                StiDrawing.FillRectangle(g, signature.Brush, rect);
        }

        /// <summary>
        /// Paints the border of the field; one without sides gets a gray dashed frame while designing.
        /// </summary>
        internal static void PaintSignatureBorder(StiComponentGdiPainter painter, Graphics g, StiSignature signature, RectangleD rect, float zoom, StiPaintEventArgs e)
        {
            if (e.DrawBorderFormatting && signature.IsDesigning && (signature.Border == null || signature.Border.Side == StiBorderSides.None))
            {
                using (var pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                {
                    var frame = rect.ToRectangleF();
                    g.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
                }
            }
            painter.PaintBorder(signature, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
        }
    }
}
