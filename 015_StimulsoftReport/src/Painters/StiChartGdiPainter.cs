using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the chart: the chart core renders its geoms into a StiContext, which the
    /// StiGdiContextPainter draws, turned or flipped by the chart's rotation.
    /// </summary>
    public class StiChartGdiPainter : StiComponentGdiPainter
    {
        #region Methods
        /// <summary>
        /// Draws the chart into the rectangle at report zoom 1 (the rectangle already holds the zoom).
        /// </summary>
        public void DrawChart(StiChart chart, Graphics g, RectangleF rect, bool useMargins)
        {
            double saveZoom = chart.Report.Info.Zoom;
            chart.Report.Info.Zoom = 1;

            var state = g.Save();
            try
            {
                g.SetClip(rect, CombineMode.Intersect);
                g.TranslateTransform(rect.X, rect.Y);

                switch (chart.Rotation)
                {
                    case StiImageRotation.Rotate90CCW:
                        g.TranslateTransform(0, rect.Height);
                        g.RotateTransform(-90);
                        break;

                    case StiImageRotation.Rotate90CW:
                        g.TranslateTransform(rect.Width, 0);
                        g.RotateTransform(90);
                        break;

                    case StiImageRotation.Rotate180:
                        g.TranslateTransform(rect.Width, rect.Height);
                        g.RotateTransform(180);
                        break;

                    case StiImageRotation.FlipVertical:
                        g.TranslateTransform(0, rect.Height);
                        g.ScaleTransform(1, -1);
                        break;

                    case StiImageRotation.FlipHorizontal:
                        g.TranslateTransform(rect.Width, 0);
                        g.ScaleTransform(-1, 1);
                        break;
                }

                if (chart.Rotation == StiImageRotation.Rotate90CW || chart.Rotation == StiImageRotation.Rotate90CCW)
                    rect = new RectangleF(0, 0, rect.Height, rect.Width);
                else
                    rect = new RectangleF(0, 0, rect.Width, rect.Height);

                if (!useMargins)
                {
                    rect.Width--;
                    rect.Height--;
                }

                var context = new StiContext(new StiGdiContextPainter(g), true, false, chart.IsPrinting, (float)saveZoom);
                var cellGeom = chart.Core.Render(context, new RectangleF(0, 0, rect.Width, rect.Height), useMargins);
                cellGeom.DrawGeom(context);
                context.Render(rect);
            }
            finally
            {
                g.Restore(state);
                chart.Report.Info.Zoom = saveZoom;
            }
        }

        /// <summary>
        /// Draws the chart with its brush at the zoom given (the report's where none), and its border when asked.
        /// </summary>
        public void DrawChart(StiChart chart, Graphics g, RectangleF rect, bool drawBorder, bool useMargins, double? zoom)
        {
            var saveZoom = chart.Report.Info.Zoom;
            if (zoom != null)
                chart.Report.Info.Zoom = zoom.Value;

            try
            {
                StiDrawing.FillRectangle(g, chart.Brush, rect);
                DrawChart(chart, g, rect, useMargins);
                if (drawBorder)
                    PaintBorder(chart, g, rect, (float)chart.Report.Info.Zoom, true, true);
            }
            finally
            {
                chart.Report.Info.Zoom = saveZoom;
            }
        }

        /// <summary>
        /// Paints the chart with its brush and, when asked, its border; a chart without border sides
        /// gets a dashed frame in the designer.
        /// </summary>
        public void PaintChart(StiChart chart, Graphics g, RectangleF rect, bool drawBorder)
        {
            if (chart.Brush is StiSolidBrush && ((StiSolidBrush)chart.Brush).Color == Color.Transparent &&
                chart.Report.Info.FillComponent && chart.IsDesigning)
                StiDrawing.FillRectangle(g, Color.FromArgb(150, Color.White), rect);

            StiDrawing.FillRectangle(g, chart.Brush, rect);
            DrawChart(chart, g, rect, true);

            if (!drawBorder)
                return;

            if (chart.Border.Side == StiBorderSides.None && chart.IsDesigning)
            {
                using (var pen = new Pen(Color.Gray))
                {
                    pen.DashStyle = DashStyle.Dash;
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }

            if (chart.HighlightState == StiHighlightState.Hide)
                PaintBorder(chart, g, rect, (float)chart.Page.Zoom, true, true);
        }

        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var chart = (StiChart)component;
            var rect = chart.GetPaintRectangle(true, false);

            int width = Math.Max(1, (int)Math.Round(rect.Width * zoom));
            int height = Math.Max(1, (int)Math.Round(rect.Height * zoom));

            var bmp = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bmp))
            {
                if (format != StiExportFormat.ImagePng && format != StiExportFormat.None)
                    g.Clear(Color.White);

                g.SmoothingMode = SmoothingMode.AntiAlias;
                var imageRect = new RectangleF(0, 0, width, height);
                StiDrawing.FillRectangle(g, chart.Brush, imageRect);
                DrawChart(chart, g, imageRect, true);
            }
            return bmp;
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            var chart = (StiChart)component;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !chart.Border.Topmost)
                return;

            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            chart.InvokePainting(chart, e);

            if (!e.Cancel && (chart.Enabled || chart.IsDesigning))
            {
                var g = e.Graphics;
                var rect = chart.GetPaintRectangle();

                if (rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    PaintChart(chart, g, rect.ToRectangleF(), true);

                    if (chart.HighlightState == StiHighlightState.Hide && chart.Border.Side != StiBorderSides.All)
                        PaintMarkers(chart, g, rect);
                }
                PaintEvents(chart, g, rect);
            }

            e.Cancel = false;
            chart.InvokePainted(chart, e);
        }
        #endregion
    }
}
