using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the report pages: background, watermark behind, the designer's grid and
    /// margins, the components, watermark in front and the page border.
    /// </summary>
    public class StiPageGdiPainter : StiContainerGdiPainter, IStiPagePainter
    {
        #region Methods.Paint
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var page = (StiPage)component;
            if (page.Report == null) return;

            var g = e.Graphics;
            var unit = page.Unit;
            double zoom = page.Zoom;

            double left = unit.ConvertToHInches(page.Margins.Left);
            double top = unit.ConvertToHInches(page.Margins.Top);
            double width = unit.ConvertToHInches(page.DisplayRectangle.Width);
            double height = unit.ConvertToHInches(page.DisplayRectangle.Height);
            double pageWidth = unit.ConvertToHInches(page.Width);
            double pageHeight = unit.ConvertToHInches(page.Height);

            page.InvokePainting(page, e);

            var state = g.Save();
            try
            {
                if (!e.Cancel)
                {
                    if (!e.ClipRectangle.IsEmpty)
                        g.SetClip(e.ClipRectangle.ToRectangleF(), CombineMode.Replace);

                    if (!page.IsPrinting)
                        PaintBackground(e, g, page, pageWidth, pageHeight);
                }

                // Everything after this is relative to the margins; whole pixels keep the lines sharp.
                g.TranslateTransform((int)(left * zoom), (int)(top * zoom));

                if (!e.Cancel)
                {
                    PaintWatermark(page, g, true);

                    if (page.IsDesigning && page.Report.Info != null && page.Report.Info.ShowGrid)
                    {
                        if (page.Report.Info.GridMode == StiGridMode.Lines)
                            PaintGridLines(g, page, width, height);
                        else
                            PaintGridDots(g, page, width, height);
                    }
                }

                PaintComponents(page, e);

                if (!e.Cancel)
                {
                    PaintWatermark(page, g, false);
                    PaintTopWatermark(page, g, RectangleF.Empty);

                    if (page.IsDesigning)
                    {
                        PaintContentBorder(g, page, width, height);
                        PaintColumns(g, page, pageHeight);
                    }

                    PaintBorder(page, g, new RectangleF(0, 0, (float)(width * zoom), (float)(height * zoom)), (float)zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
                }
            }
            finally
            {
                g.Restore(state);
            }

            e.Cancel = false;
            page.InvokePainted(page, e);
        }

        /// <summary>
        /// Fills the page with its brush, white when the brush is transparent. While designing only
        /// the clip area is filled.
        /// </summary>
        public virtual void PaintBackground(StiPaintEventArgs e, Graphics g, StiPage page, double width, double height)
        {
            var rect = page.IsDesigning && !e.ClipRectangle.IsEmpty
                ? e.ClipRectangle
                : new RectangleD(0, 0, width * page.Zoom, height * page.Zoom);

            if (StiBrush.IsTransparent(page.Brush))
                StiDrawing.FillRectangle(g, Color.White, rect);
            else
                StiDrawing.FillRectangle(g, page.Brush, rect);
        }

        /// <summary>
        /// Draws the bounds of the printable area (inside the margins) in the designer.
        /// </summary>
        public virtual void PaintContentBorder(Graphics g, StiPage page, double width, double height)
        {
            using (var pen = new Pen(Color.DimGray))
            {
                pen.DashStyle = DashStyle.Dash;
                g.DrawRectangle(pen, 0, 0, (float)(width * page.Zoom), (float)(height * page.Zoom));
            }
        }

        /// <summary>
        /// Draws the lines of the designer grid inside the margins.
        /// </summary>
        public virtual void PaintGridLines(Graphics g, StiPage page, double width, double height)
        {
            double step = page.Unit.ConvertToHInches(page.GridSize) * page.Zoom;
            if (step < 2) return;

            var color = GetTableLinesColor(page);
            for (double pos = step; pos < width * page.Zoom; pos += step)
                StiDrawing.DrawLine(g, color, pos, 0d, pos, height * page.Zoom);

            for (double pos = step; pos < height * page.Zoom; pos += step)
                StiDrawing.DrawLine(g, color, 0d, pos, width * page.Zoom, pos);
        }

        /// <summary>
        /// Draws the dots of the designer grid inside the margins.
        /// </summary>
        public virtual void PaintGridDots(Graphics g, StiPage page, double width, double height)
        {
            double step = page.Unit.ConvertToHInches(page.GridSize) * page.Zoom;
            if (step < 2) return;

            using (var brush = new SolidBrush(Color.DimGray))
            {
                for (double y = step; y < height * page.Zoom; y += step)
                    for (double x = step; x < width * page.Zoom; x += step)
                        g.FillRectangle(brush, (float)x, (float)y, 1, 1);
            }
        }

        /// <summary>
        /// Draws the columns of the page in the designer: a dashed line at the end of each column and one after its gap.
        /// </summary>
        public virtual void PaintColumns(Graphics g, StiPage page, double height)
        {
            if (page.Columns < 2) return;

            double columnWidth = page.Unit.ConvertToHInches(page.GetColumnWidth()) * page.Zoom;
            double columnGaps = page.Unit.ConvertToHInches(page.ColumnGaps) * page.Zoom;
            float bottom = (float)(height * page.Zoom);
            using (var pen = new Pen(Color.Red))
            {
                pen.DashStyle = DashStyle.Dash;
                double x = columnWidth;
                for (int index = 1; index < page.Columns; index++)
                {
                    g.DrawLine(pen, (float)x, 0, (float)x, bottom);
                    g.DrawLine(pen, (float)(x + columnGaps), 0, (float)(x + columnGaps), bottom);
                    x += columnWidth + columnGaps;
                }
                g.DrawLine(pen, (float)x, 0, (float)x, bottom);
            }
        }

        public virtual Color GetSelectionBackgroundColor(StiPage page)
        {
            return Color.FromArgb(75, Color.Blue);
        }

        public virtual Color GetSelectionBorderColor(StiPage page)
        {
            return Color.DimGray;
        }

        public virtual Color GetSelectionCornerColor(StiPage page)
        {
            return Color.Gray;
        }

        public virtual Color GetTableLinesColor(StiPage page)
        {
            return Color.Gainsboro;
        }
        #endregion

        #region Methods.Watermark
        /// <summary>
        /// Draws the watermark of the page: its image when ShowImageBehind matches, its text when
        /// ShowBehind matches.
        /// </summary>
        protected virtual void PaintWatermark(StiPage page, Graphics g, bool isBehind)
        {
            var watermark = page.Watermark;
            if (watermark == null || !watermark.Enabled) return;

            var unit = page.Unit;
            var rect = new RectangleF(0, 0,
                (float)(unit.ConvertToHInches(page.DisplayRectangle.Width) * page.Zoom),
                (float)(unit.ConvertToHInches(page.DisplayRectangle.Height) * page.Zoom));

            if (watermark.ShowImageBehind == isBehind)
                PaintWatermarkImage(watermark, g, rect, (float)page.Zoom);

            if (watermark.ShowBehind == isBehind)
                PaintWatermarkText(watermark, g, rect, (float)page.Zoom);
        }

        /// <summary>
        /// Draws the marks that stand over everything on the page. The report page has none; the
        /// painters of other page kinds may add theirs.
        /// </summary>
        protected virtual void PaintTopWatermark(StiPage page, Graphics g, RectangleF printerMargins)
        {
        }

        private static void PaintWatermarkText(StiWatermark watermark, Graphics g, RectangleF rect, float zoom)
        {
            if (string.IsNullOrEmpty(watermark.Text) || watermark.Font == null) return;

            var state = g.Save();
            using (var font = new Font(watermark.Font.FontFamily, Math.Max(1f, watermark.Font.Size * zoom), watermark.Font.Style, watermark.Font.Unit))
            using (var brush = StiBrush.GetBrush(watermark.TextBrush, rect))
            using (var sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                if (watermark.RightToLeft)
                    sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                g.TranslateTransform(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                g.RotateTransform(-watermark.Angle);
                g.DrawString(watermark.Text, font, brush, new PointF(0, 0), sf);
            }
            g.Restore(state);
        }

        private static void PaintWatermarkImage(StiWatermark watermark, Graphics g, RectangleF rect, float zoom)
        {
            if (!watermark.ExistImage()) return;

            var image = watermark.TakeGdiImage();
            if (image == null) return;

            using (var attributes = new ImageAttributes())
            {
                var matrix = new ColorMatrix { Matrix33 = (255 - Math.Max(0, Math.Min(255, watermark.ImageTransparency))) / 255f };
                attributes.SetColorMatrix(matrix);

                if (watermark.ImageStretch)
                {
                    var dest = rect;
                    if (watermark.AspectRatio)
                    {
                        float scale = Math.Min(rect.Width / image.Width, rect.Height / image.Height);
                        dest = new RectangleF(0, 0, image.Width * scale, image.Height * scale);
                        dest = Align(dest.Size, rect, watermark.ImageAlignment);
                    }
                    DrawImage(g, image, dest, attributes);
                    return;
                }

                float factor = (float)watermark.ImageMultipleFactor * zoom;
                var size = new SizeF(image.Width * factor, image.Height * factor);
                if (size.Width < 1 || size.Height < 1) return;

                if (watermark.ImageTiling)
                {
                    var state = g.Save();
                    g.SetClip(rect, CombineMode.Intersect);
                    for (float y = rect.Top; y < rect.Bottom; y += size.Height)
                        for (float x = rect.Left; x < rect.Right; x += size.Width)
                            DrawImage(g, image, new RectangleF(x, y, size.Width, size.Height), attributes);
                    g.Restore(state);
                    return;
                }

                DrawImage(g, image, Align(size, rect, watermark.ImageAlignment), attributes);
            }
        }

        private static void DrawImage(Graphics g, Image image, RectangleF dest, ImageAttributes attributes)
        {
            var points = new[]
            {
                new PointF(dest.Left, dest.Top),
                new PointF(dest.Right, dest.Top),
                new PointF(dest.Left, dest.Bottom)
            };
            g.DrawImage(image, points, new RectangleF(0, 0, image.Width, image.Height), GraphicsUnit.Pixel, attributes);
        }

        private static RectangleF Align(SizeF size, RectangleF rect, ContentAlignment alignment)
        {
            float x = rect.X;
            float y = rect.Y;

            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    x = rect.X + (rect.Width - size.Width) / 2;
                    break;

                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    x = rect.Right - size.Width;
                    break;
            }

            switch (alignment)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    y = rect.Y + (rect.Height - size.Height) / 2;
                    break;

                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = rect.Bottom - size.Height;
                    break;
            }

            return new RectangleF(x, y, size.Width, size.Height);
        }

        /// <summary>
        /// Returns the watermark of the page drawn on a transparent bitmap of the area inside the
        /// margins at the zoom.
        /// </summary>
        public Bitmap GetWatermarkImage(StiPage page, double zoom)
        {
            return GetWatermarkImage(page, zoom, false);
        }

        /// <summary>
        /// Returns the watermark of the page drawn on a transparent bitmap of the page size at the
        /// zoom; with useMargins the bitmap covers the whole page and the watermark the area inside
        /// the margins.
        /// </summary>
        public Bitmap GetWatermarkImage(StiPage page, double zoom, bool useMargins)
        {
            var unit = page.Unit;
            double width = unit.ConvertToHInches(useMargins ? page.Width : page.DisplayRectangle.Width);
            double height = unit.ConvertToHInches(useMargins ? page.Height : page.DisplayRectangle.Height);

            var bmp = new Bitmap(Math.Max(1, (int)Math.Round(width * zoom)), Math.Max(1, (int)Math.Round(height * zoom)));

            var watermark = page.Watermark;
            if (watermark == null || !watermark.Enabled) return bmp;

            using (var g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                var rect = new RectangleF(0, 0,
                    (float)(unit.ConvertToHInches(page.DisplayRectangle.Width) * zoom),
                    (float)(unit.ConvertToHInches(page.DisplayRectangle.Height) * zoom));

                if (useMargins)
                {
                    rect.X = (float)(unit.ConvertToHInches(page.Margins.Left) * zoom);
                    rect.Y = (float)(unit.ConvertToHInches(page.Margins.Top) * zoom);
                }

                PaintWatermarkImage(watermark, g, rect, (float)zoom);
                PaintWatermarkText(watermark, g, rect, (float)zoom);
            }
            return bmp;
        }
        #endregion
    }
}
