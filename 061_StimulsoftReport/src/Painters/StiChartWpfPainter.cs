/*
 * Paints chart components onto a WPF DrawingContext. Paint raises the Painting and Painted events
 * and then picks one of three paths: a GDI bitmap when printing with ChartAsBitmap, vector drawing
 * through PaintChart, or no chart drawing at all for animated charts outside print, design,
 * thumbnail and export. PaintChart fills the background, calls DrawChart, and adds the designer
 * outline and the border. DrawChart sets the report zoom to 1 for the duration, applies the
 * chart's rotation or flip as a transform, and renders the chart core through a StiContext that
 * wraps the DrawingContext.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using SizeF = System.Drawing.SizeF;
using Pen = System.Windows.Media.Pen;

namespace Stimulsoft.Report.Painters
{
	public class StiChartWpfPainter : StiComponentWpfPainter
    {
        /// <summary>
        /// useMargins is passed on to the chart core's Render. When it is false, the render area is
        /// also made one unit smaller in each direction.
        /// </summary>
        public void DrawChart(StiChart chart, DrawingContext dc, RectangleF rect, bool useMargins)
        {
            // The report zoom is forced to 1 while the chart renders and is restored in the
            // finally block, even if rendering throws.
            double saveZoom = chart.Report.Info.Zoom;
            chart.Report.Info.Zoom = 1;
            try
            {
                double rotAngle = 0;
                double widthShift = 0;
                double heightShift = 0;
                double da = 1;
                double db = 1;

                // Each case pairs a rotation or mirror with a shift that brings the turned content
                // back into the rectangle. Example for Rotate90CW on a 100 by 50 rect at (10,20):
                // the swapped local area is 50 wide and 100 high. Local (0,100) rotates to
                // (-100,0), the widthShift of 100 makes it (0,0), and the origin shift gives
                // (10,20). Local (50,0) ends at (110,70), so the local area exactly covers the
                // rect.
                switch (chart.Rotation)
                {
                    case StiImageRotation.Rotate90CCW:
                        rotAngle = -90;
                        heightShift = rect.Height;
                        break;

                    case StiImageRotation.Rotate90CW:
                        rotAngle = 90;
                        widthShift = rect.Width;
                        break;

                    case StiImageRotation.Rotate180:
                        rotAngle = 180;
                        widthShift = rect.Width;
                        heightShift = rect.Height;
                        break;

                    case StiImageRotation.FlipVertical:
                        db = -1;
                        heightShift = rect.Height;
                        break;

                    case StiImageRotation.FlipHorizontal:
                        da = -1;
                        widthShift = rect.Width;
                        break;
                }

                dc.PushClip(new RectangleGeometry(new Rect(rect.X, rect.Y, rect.Width, rect.Height)));

                // TransformGroup applies its children in order: mirror, rotate, shift back into
                // view, then move to the rect origin.
                var tg = new TransformGroup();
                tg.Children.Add(new ScaleTransform(da, db));
                tg.Children.Add(new RotateTransform(rotAngle));
                tg.Children.Add(new TranslateTransform(widthShift, heightShift));
                tg.Children.Add(new TranslateTransform(rect.X, rect.Y));

                dc.PushTransform(tg);

                // For quarter turns the chart is laid out in unrotated space, so width and height
                // swap before rendering.
                if (chart.Rotation == StiImageRotation.Rotate90CW ||
                    chart.Rotation == StiImageRotation.Rotate90CCW)
                {
                    var rs = rect;
                    rect.Width = rs.Height;
                    rect.Height = rs.Width;
                }

                // The origin is zeroed because the last TranslateTransform already moves the
                // drawing to rect.X, rect.Y.
                rect.X = 0;
                rect.Y = 0;

                var painter = new StiWpfContextPainter(dc);
                var zoom = chart != null && chart.Report != null && chart.Report.Info != null ? (float)chart.Report.Info.Zoom : 1;
                var context = new StiContext(painter, false, true, chart.IsPrinting, zoom);

                if (!useMargins)
                {
                    rect.Width--;
                    rect.Height--;
                }

                var cellGeom = chart.Core.Render(context, new RectangleF(0, 0, rect.Width, rect.Height), useMargins);

                cellGeom.DrawGeom(context);
                context.Render(rect);

                // Pops the transform and then the clip, in reverse order of the pushes.
                dc.Pop();
                dc.Pop();
            }
            finally
            {
                chart.Report.Info.Zoom = saveZoom;
            }
        }

        /// <summary>
        /// When drawBorder is set, this adds the designer outline and, when HighlightState is Hide,
        /// the component border.
        /// </summary>
        internal void PaintChart(StiChart chart, DrawingContext dc, RectangleF rectF, bool drawBorder)
        {
            var rect = StiRectangleHelper.RectangleFToRect(rectF);

            // In the designer, with FillComponent on and a transparent solid brush, a translucent
            // white layer is drawn first. The chart brush is still painted over it.
            if ((chart.Brush is StiSolidBrush) && ((StiSolidBrush) chart.Brush).Color == System.Drawing.Color.Transparent && 
                chart.Report.Info.FillComponent && chart.IsDesigning)
            {
                var mediaColor = Colors.White;
                mediaColor.A = 150;
                StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(mediaColor), null, rect);
            }

            StiWpfDrawing.DrawRectangle(dc, chart.Brush.ToWpfBrush(), null, rect);
            DrawChart(chart, dc, rectF, true);

            if (drawBorder)
            {
                // A chart with no border sides gets a gray dashed outline, and only in the
                // designer.
                if (chart.Border.Side == StiBorderSides.None && chart.IsDesigning)
                {
                    var pen = new Pen(new SolidColorBrush(Color.FromRgb(128, 128, 128)), 1) { DashStyle = DashStyles.Dash };
                    StiWpfDrawing.DrawRectangle(dc, null, pen, rect);
                }

                if (chart.HighlightState == StiHighlightState.Hide)
                {
                    PaintBorder(chart, dc, rect, true, true);
                }
            }
        }

        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(typeof(StiChart), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            var chart = component as StiChart;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !chart.Border.Topmost)
                return;

            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            chart.InvokePainting(chart, e);

            if (!e.Cancel)
            {
                if (chart.Enabled || chart.IsDesigning)
                {
                    var dc = e.Context as DrawingContext;
                    var paintRectDb = chart.GetPaintRectangle(true, false);
                    var rect = new Rect(paintRectDb.X, paintRectDb.Y, paintRectDb.Width, paintRectDb.Height);

                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        // Printing with ChartAsBitmap stretches the GDI painter's image into the
                        // paint rectangle instead of drawing vectors.
                        if (StiOptions.Print.ChartAsBitmap && chart.IsPrinting)
                        {
                            float zoom = 1f;
                            using (var saveImage = GetImage(chart, ref zoom, StiExportFormat.None))
                            {
                                var wpfImage = saveImage.GetImageSource();
                                dc.DrawImage(wpfImage, rect);
                            }
                        }
                        else if (!StiChartHelper.IsAnimatedChart(chart) || chart.IsPrinting || chart.IsDesigning || e.IsPaintThumbnail || chart.IsExporting)
                        {
                            PaintChart(chart, dc, paintRectDb.ToRectangleF(), true);
                        }

                        // Markers are skipped unless HighlightState is Hide, and also when all
                        // four border sides are set.
                        if (chart.HighlightState == StiHighlightState.Hide && chart.Border.Side != StiBorderSides.All)
                        {
                            PaintMarkers(chart, dc, rect);
                        }
                    }
                    // Event indicators are drawn even when the paint rectangle has no area.
                    PaintEvents(chart, dc, rect);
                }
            }

            // Clears a cancel set by a Painting handler before Painted is raised.
            e.Cancel = false;
            chart.InvokePainted(chart, e);
        }
    }
}
