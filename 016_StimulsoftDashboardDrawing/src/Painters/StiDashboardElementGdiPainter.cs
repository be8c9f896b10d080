/*
 * Paints a dashboard page with GDI+ and supplies the colors the designer uses for it.
 * PaintBackground fills the page with the dashboard style's back color and then draws the
 * dashboard watermark. PaintGridLines and PaintGridDots draw the layout grid. All drawing is
 * scaled by the page zoom times StiScale.Factor. The border, content-border and inherited
 * watermark overrides are empty, so the base page painter adds nothing for those parts. The color
 * getters cast the page to StiDashboard with `as` and choose a darker or lighter palette from its
 * style.
 */
using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// Represents a class for drawing a dashboard.
    /// </summary>
    public class StiDashboardElementGdiPainter : StiPageGdiPainter
    {
        /// <summary>
        /// The zoom is the dashboard zoom times the global scale factor, and rect spans the whole
        /// scaled page. While designing, only the clip rectangle is refilled. The watermark is
        /// still laid out against the full rect, so its position does not move with the clip
        /// region.
        /// </summary>
        public override void PaintBackground(Stimulsoft.Report.Events.StiPaintEventArgs e, System.Drawing.Graphics g, Stimulsoft.Report.Components.StiPage page, double width, double height)
        {
            var sd = page as Stimulsoft.Dashboard.Components.StiDashboard;
            var zoom = sd.Zoom * StiScale.Factor;
            var rect = new Stimulsoft.Base.Drawing.RectangleD(0, 0, width * zoom, height * zoom);
            var pr = sd.IsDesigning ? e.ClipRectangle : rect;

            // RemoveAlpha makes the fill opaque, so the fill fully hides whatever was drawn on
            // this area before.
            var bkColor = Stimulsoft.Base.Drawing.ColorExt.RemoveAlpha(Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.GetDashboardBackColor(sd, false));           
            Stimulsoft.Base.Drawing.StiDrawing.FillRectangle(g, bkColor, pr.ToRectangleF());

            var watermark = sd.DashboardWatermark;
            if (watermark != null)
            {
                // When watermark expressions are allowed, the text is parsed against the page.
                // Otherwise the raw text is used as is.
                var text = Stimulsoft.Report.StiOptions.Engine.Watermark.AllowExpression ? Stimulsoft.Data.Helpers.StiExpressionHelper.ParseText(page, watermark.Text, false) : watermark.Text;
                Stimulsoft.Base.Drawing.StiAdvancedWatermarkGdiPainter.PaintWatermark(g, watermark, null, rect, zoom, text);
            }
        }

        public override void PaintBorder(Stimulsoft.Report.Components.StiComponent component, System.Drawing.Graphics g, global::System.Drawing.RectangleF rect, float zoom, bool drawBorderFormatting, bool drawBorderSides)
        {
        }

        public override void PaintContentBorder(System.Drawing.Graphics g, Stimulsoft.Report.Components.StiPage page, double width, double height)
        {
        }

        /// <summary>
        /// Left empty because this painter draws the dashboard watermark only in PaintBackground.
        /// </summary>
        protected override void PaintWatermark(Stimulsoft.Report.Components.StiPage page, System.Drawing.Graphics g, bool isBehind)
        {
        }

        protected override void PaintTopWatermark(Stimulsoft.Report.Components.StiPage page, System.Drawing.Graphics g, global::System.Drawing.RectangleF printerMargins)
        {
        }
        /// <summary>
        /// The grid step is GridSize in hundredths of an inch times the zoom. Positions add up in
        /// decimal, so repeated steps do not drift. A line is drawn only at even step indices other
        /// than the first, which gives a line every second step. For example, with a step of 10 and
        /// a width of 50, the positions are 0, 10, 20, 30 and 40, and lines appear only at 20 and
        /// 40.
        /// </summary>
        public override void PaintGridLines(System.Drawing.Graphics g, Stimulsoft.Report.Components.StiPage page, double width, double height)
        {
            decimal downSize = ((decimal)page.Unit.ConvertToHInches(page.GridSize));

            double zoom = page.Zoom * StiScale.Factor;
            decimal dzoom = (decimal)zoom;

            var color = GetDashboardGridLinesColor(page);

            decimal gridSize;
            decimal framingWidth = (decimal)width * dzoom;
            {
                decimal movedPix = downSize * dzoom;
                int kind = 0;

                bool isFirst = true;
                gridSize = 0;
                while (gridSize < framingWidth)
                {
                    if (((kind % 2) == 0) && !isFirst)
                    {
                        Stimulsoft.Base.Drawing.StiDrawing.DrawLine(g, color, (double)gridSize, 0.0, (double)gridSize, height * zoom);
                    }
                    isFirst = false;

                    kind++;
                    gridSize += movedPix;
                }
            }

            // The horizontal pass repeats the vertical one, using the height as its bound.
            decimal Fheight = (decimal)height * dzoom;
            {
                decimal movedPiy = downSize * dzoom;
                int kind = 0;

                bool isFirst = true;
                gridSize = 0;
                while (gridSize < Fheight)
                {
                    if (((kind % 2) == 0) && !isFirst)
                    {
                        Stimulsoft.Base.Drawing.StiDrawing.DrawLine(g, color, 0, (double)gridSize, width * zoom, (double)gridSize);
                    }
                    isFirst = false;

                    kind++;
                    gridSize += movedPiy;
                }
            }
        }
        /// <summary>
        /// Unlike the lines, dots go on every step. One pixel row is built with a dot at each
        /// rounded x step. That row is then stamped at each y step.
        /// </summary>
        public override void PaintGridDots(System.Drawing.Graphics g, Stimulsoft.Report.Components.StiPage page, double width, double height)
        {
            double downSize = page.Unit.ConvertToHInches(page.GridSize);

            double zoom = page.Zoom * StiScale.Factor;

            var color = GetDashboardGridDotsColor(page);

            // The bitmap is one pixel wider than the scaled width, so a position that rounds up to
            // the right edge still fits. The check below drops anything past it.
            using (var bitmap = new System.Drawing.Bitmap((int)(width * zoom) + 1, 1))
            {
                #region X
                double framingWidth = width * zoom;
                double movedPix = downSize * zoom;
                for (double gridSize = 0; gridSize < framingWidth; gridSize += movedPix)
                {
                    // Math.Round rounds halves to even. With a step of 7.5, the dots land at 0, 8,
                    // 15 and 22.
                    int pointPosition = (int)Math.Round(gridSize);
                    if (pointPosition < bitmap.Width)
                    {
                        bitmap.SetPixel(pointPosition, (int)0, color);
                    }
                }
                #endregion

                #region Y
                double Fheight = height * zoom;
                movedPix = downSize * zoom;
                for (double gridSize = 0; gridSize < Fheight; gridSize += movedPix)
                {
                    // The y offset is truncated by the int cast, while the x positions above are
                    // rounded.
                    g.DrawImage(bitmap, 0, (int)gridSize);
                }
                #endregion
            }
        }
        /// <summary>
        /// The selection fill is translucent, with alpha 75, over sky blue for dark styles or blue
        /// otherwise.
        /// </summary>
        public override Color GetSelectionBackgroundColor(Stimulsoft.Report.Components.StiPage page)
        {
            var sd = page as Stimulsoft.Dashboard.Components.StiDashboard;
            var color = Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.IsDarkStyle(sd.Style) ? Color.SkyBlue : Color.Blue;
            return Color.FromArgb(75, color);
        }

        public override Color GetSelectionBorderColor(Stimulsoft.Report.Components.StiPage page)
        {
            var sd = page as Stimulsoft.Dashboard.Components.StiDashboard;
            return Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.IsDarkStyle(sd.Style) ? Color.SteelBlue : Color.DimGray;
        }        

        /// <summary>
        /// Used by PaintGridLines. Dark styles get a fixed color, and other styles get Gainsboro.
        /// </summary>
        public Color GetDashboardGridLinesColor(Stimulsoft.Report.Components.StiPage page)
        {
            var sd = page as Stimulsoft.Dashboard.Components.StiDashboard;
            return Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.IsDarkStyle(sd.Style) ? Stimulsoft.Base.Drawing.StiColor.Get("#3b4d5f") : Color.Gainsboro;
        }

        /// <summary>
        /// Dark styles share the grid-line color. Otherwise Gainsboro is darkened by 30, so the
        /// single-pixel dots stand out more than the lines would.
        /// </summary>
        public Color GetDashboardGridDotsColor(Stimulsoft.Report.Components.StiPage page)
        {
            var sd = page as Stimulsoft.Dashboard.Components.StiDashboard;
            return Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.IsDarkStyle(sd.Style) ? Stimulsoft.Base.Drawing.StiColor.Get("#3b4d5f") : Stimulsoft.Base.Drawing.StiColorUtils.Dark(Color.Gainsboro, 30);
        }

        public override Color GetTableLinesColor(Stimulsoft.Report.Components.StiPage page)
        {
            var sd = page as Stimulsoft.Dashboard.Components.StiDashboard;
            return Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.IsDarkStyle(sd.Style) ? Color.SteelBlue : Color.Blue;
        }

        public override Color GetSelectionCornerColor(Stimulsoft.Report.Components.StiPage page)
        {
            var sd = page as Stimulsoft.Dashboard.Components.StiDashboard;
            return Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.IsDarkStyle(sd.Style) ? Color.LightGray : Color.Gray;
        }
    }
}
