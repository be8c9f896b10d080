using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the components that show an image: the brush, the image placed by its
    /// stretch, aspect ratio, alignment and multiple factor, and the border.
    /// </summary>
    public class StiViewGdiPainter : StiComponentGdiPainter
    {
        #region Methods
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var view = (StiView)component;
            var border = (view as IStiBorder)?.Border;

            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && (border == null || !border.Topmost))
                return;

            if (e.DrawBorderFormatting)
                view.InvokePainting(view, e);

            if (!e.Cancel && (view.Enabled || view.IsDesigning))
            {
                var g = e.Graphics;
                var rect = view.GetPaintRectangle();

                if (rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    float zoom = view.Page != null ? (float)view.Page.Zoom : 1f;

                    if (e.DrawBorderFormatting)
                    {
                        StiDrawing.FillRectangle(g, view.Brush, rect);

                        var image = view.TakeGdiImageToDraw();
                        if (image != null)
                        {
                            var state = g.Save();
                            g.SetClip(rect.ToRectangleF(), System.Drawing.Drawing2D.CombineMode.Intersect);
                            PaintImage(view, image, g, rect.ToRectangleF(), zoom);
                            g.Restore(state);
                        }

                        if (view.HighlightState == StiHighlightState.Hide && border?.Side != StiBorderSides.All)
                            PaintMarkers(view, g, rect);
                    }

                    PaintBorder(view, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
                }
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                view.InvokePainted(view, e);
        }

        /// <summary>
        /// Draws the image in the rectangle: stretched (keeping its proportions when AspectRatio is
        /// set) or at its size times the multiple factor and zoom, placed by the alignment.
        /// </summary>
        protected virtual void PaintImage(StiView view, Image image, Graphics g, RectangleF rect, float zoom)
        {
            SizeF size;
            if (view.Stretch)
            {
                if (view.AspectRatio)
                {
                    float scale = Math.Min(rect.Width / image.Width, rect.Height / image.Height);
                    size = new SizeF(image.Width * scale, image.Height * scale);
                }
                else
                {
                    size = rect.Size;
                }
            }
            else
            {
                // Image pixels are taken at 96 dpi: a pixel is 100/96 hundredths of an inch.
                float factor = (float)view.MultipleFactor * zoom * 100f / 96f;
                size = new SizeF(image.Width * factor, image.Height * factor);
            }

            float x = rect.X;
            float y = rect.Y;

            if (view.HorAlignment == StiHorAlignment.Center)
                x += (rect.Width - size.Width) / 2;
            else if (view.HorAlignment == StiHorAlignment.Right)
                x += rect.Width - size.Width;

            if (view.VertAlignment == StiVertAlignment.Center)
                y += (rect.Height - size.Height) / 2;
            else if (view.VertAlignment == StiVertAlignment.Bottom)
                y += rect.Height - size.Height;

            g.DrawImage(image, x, y, size.Width, size.Height);
        }
        #endregion
    }
}
