using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.SignatureFonts;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the electronic signature: the background, the line at two thirds of the height with the
    /// description under it, the typed name and initials in the font of the signature style (Type) or the image, text and
    /// drawn strokes (Draw), the icon while it is not signed, then the border.
    /// </summary>
    public class StiElectronicSignatureGdiPainter : StiComponentGdiPainter
    {
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var signature = (StiElectronicSignature)component;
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
                    StiDrawing.FillRectangle(g, signature.Brush, rect);
                    DrawSignature(g, signature, rect.ToRectangleF(), zoom);
                    g.Restore(state);
                }
                PaintBorder(signature, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                signature.InvokePainted(signature, e);
        }

        private static void DrawSignature(Graphics g, StiElectronicSignature signature, RectangleF rect, float zoom)
        {
            var oneThird = rect.Height / 3;
            var lineY = rect.Y + oneThird * 2;
            var left = rect.X + 12 * zoom;
            var showIcon = signature.Icon.Visible && !signature.AlreadySigned;
            if (showIcon) left += 48 * zoom;

            var lineColor = Color.FromArgb(118, 118, 118);
            if (signature.Description.Visible && !string.IsNullOrEmpty(signature.Description.Text))
            {
                using (var font = new Font("Arial", Math.Max(1f, signature.Text.Font.Size * zoom)))
                using (var brush = new SolidBrush(lineColor))
                using (var sf = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                {
                    g.DrawString(signature.Description.Text, font, brush, new RectangleF(rect.X + 12 * zoom, lineY, rect.Width - 12 * zoom, oneThird), sf);
                }
            }

            using (var pen = new Pen(lineColor, Math.Max(1f, zoom)))
            {
                g.DrawLine(pen, rect.X, lineY, rect.Right, lineY);
            }

            if (signature.Mode == StiSignatureMode.Type)
            {
                using (var font = new Font(StiSignatureFontsHelper.GetFont(signature.Type.Style), Math.Max(1f, 24 * zoom), GraphicsUnit.Pixel))
                {
                    foreach (var text in new[] { signature.Type.FullName, signature.Type.Initials })
                    {
                        if (string.IsNullOrEmpty(text)) continue;

                        // The text stands on the line, its descent a little below it.
                        var size = g.MeasureString(text, font);
                        g.DrawString(text, font, Brushes.Black, left, lineY - size.Height + 10 * zoom);
                        left += size.Width + 12 * zoom;
                    }
                }
            }
            else
            {
                DrawImage(g, signature.Image, rect);
                DrawText(g, signature.Text, rect, zoom);
                DrawImage(g, signature.Draw, rect);
            }

            if (showIcon)
            {
                // A square of 40 standing on the line, with an arrow down to a bar.
                var icon = new RectangleF(rect.X + 12 * zoom, lineY - 40 * zoom, 40 * zoom, 40 * zoom);
                using (var background = new SolidBrush(signature.Icon.Background))
                using (var foreground = new SolidBrush(signature.Icon.Foreground))
                {
                    g.FillRectangle(background, icon);
                    g.FillRectangle(foreground, icon.X + 8 * zoom, icon.Bottom - 12 * zoom, 24 * zoom, 4 * zoom);
                    var arrow = new[] { 18f, 8f, 18f, 19f, 13.5f, 15f, 11.5f, 17.5f, 19.5f, 26f, 28f, 17.5f, 25.5f, 15f, 21.5f, 19f, 21.5f, 8f };
                    var points = new PointF[arrow.Length / 2];
                    for (var index = 0; index < points.Length; index++)
                        points[index] = new PointF(icon.X + arrow[index * 2] * zoom, icon.Y + arrow[index * 2 + 1] * zoom);
                    g.FillPolygon(foreground, points);
                }
            }
        }

        /// <summary>
        /// Draws an image of the signature: stretched over the field, fitted keeping its aspect ratio, or at its own
        /// size, placed by its alignment.
        /// </summary>
        private static void DrawImage(Graphics g, StiSignatureImage signatureImage, RectangleF rect)
        {
            if (signatureImage?.Image == null) return;

            using (var stream = new MemoryStream(signatureImage.Image))
            using (var image = Image.FromStream(stream))
            {
                if (signatureImage.Stretch && !signatureImage.AspectRatio)
                {
                    g.DrawImage(image, rect);
                    return;
                }

                var size = new SizeF(image.Width, image.Height);
                if (signatureImage.Stretch)
                {
                    var scale = Math.Min(rect.Width / image.Width, rect.Height / image.Height);
                    size = new SizeF(image.Width * scale, image.Height * scale);
                }

                var x = signatureImage.HorAlignment == StiHorAlignment.Center ? rect.X + (rect.Width - size.Width) / 2 :
                    signatureImage.HorAlignment == StiHorAlignment.Right ? rect.Right - size.Width : rect.X;
                var y = signatureImage.VertAlignment == StiVertAlignment.Center ? rect.Y + (rect.Height - size.Height) / 2 :
                    signatureImage.VertAlignment == StiVertAlignment.Bottom ? rect.Bottom - size.Height : rect.Y;
                g.DrawImage(image, x, y, size.Width, size.Height);
            }
        }

        private static void DrawText(Graphics g, StiSignatureText text, RectangleF rect, float zoom)
        {
            if (string.IsNullOrEmpty(text.Text)) return;

            using (var font = new Font(text.Font.FontFamily, Math.Max(1f, text.Font.Size * zoom), text.Font.Style))
            using (var brush = new SolidBrush(text.Color))
            using (var sf = new StringFormat())
            {
                sf.Alignment = text.HorAlignment == StiTextHorAlignment.Center ? StringAlignment.Center :
                    text.HorAlignment == StiTextHorAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
                sf.LineAlignment = text.VertAlignment == StiVertAlignment.Center ? StringAlignment.Center :
                    text.VertAlignment == StiVertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;
                g.DrawString(text.Text, font, brush, rect, sf);
            }
        }
    }
}
