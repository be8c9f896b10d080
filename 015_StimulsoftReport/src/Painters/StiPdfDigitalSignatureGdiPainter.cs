using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the PDF digital signature: the background (a light tint while designing, if it is transparent),
    /// the placeholder text in red in the middle, then the border (a gray dashed frame while designing, if it has none).
    /// </summary>
    public class StiPdfDigitalSignatureGdiPainter : StiComponentGdiPainter
    {
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var signature = (StiPdfDigitalSignature)component;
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
                    StiPdfDigitalSignatureElementGdiPainter.FillBackground(g, signature, rect);
                    if (!string.IsNullOrEmpty(signature.Placeholder))
                    {
                        using (var font = new Font("Segoe UI", Math.Max(1f, 17 * zoom), GraphicsUnit.Pixel))
                        using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        {
                            g.DrawString(signature.Placeholder, font, Brushes.Red, rect.ToRectangleF(), sf);
                        }
                    }
                    g.Restore(state);
                }
                StiPdfDigitalSignatureElementGdiPainter.PaintSignatureBorder(this, g, signature, rect, zoom, e);
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                signature.InvokePainted(signature, e);
        }
    }
}
