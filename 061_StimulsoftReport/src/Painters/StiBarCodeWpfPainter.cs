/*
 * Draws barcode components onto a WPF DrawingContext. Paint decides, for each pass, whether to
 * raise the component's Painting and Painted events, clip to the paint rectangle and draw the
 * symbol, then draws markers, border, event and condition indicators. The symbol itself is drawn
 * by the barcode type, which calls back into the IStiBarCodePainter primitives here with the same
 * DrawingContext passed as an object. Each primitive throws for any other context type.
 * BaseTransform and BaseRollbackTransform must be called as a pair, because one pushes three
 * transforms and the other pops three. Bitmap output, both for GetImage and for printing with the
 * bitmap option, comes from the GDI barcode painter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using Image = System.Drawing.Image;
using StringFormat = System.Drawing.StringFormat;
using Point = System.Windows.Point;
using Pen = System.Windows.Media.Pen;

#region StiBarCodeWpfPainter
namespace Stimulsoft.Report.Painters
{
	public class StiBarCodeWpfPainter : StiComponentWpfPainter, IStiBarCodePainter
    {
        #region IStiBarCodePainter
        /// <summary>
        /// Pushes three transforms, so a drawn point is first shifted by (dx, dy), then rotated by
        /// angle degrees about the origin, then shifted by (x, y). Example: with x=10, y=20,
        /// angle=90, dx=5 and dy=0, local point (0,0) becomes (5,0), the rotation turns it into
        /// (0,5), and the outer shift gives (10,25).
        /// </summary>
        public void BaseTransform(object context, float x, float y, float angle, float dx, float dy)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var dc = context as DrawingContext;
            
            dc.PushTransform(new TranslateTransform(x, y));
            dc.PushTransform(new RotateTransform(angle, 0, 0));
            dc.PushTransform(new TranslateTransform(dx, dy));
        }

        /// <summary>
        /// Undoes one BaseTransform call by popping the three transforms it pushed. Calling it
        /// without a matching BaseTransform would pop clips or transforms the caller pushed.
        /// </summary>
        public void BaseRollbackTransform(object context)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var dc = context as DrawingContext;

            dc.Pop();
            dc.Pop();
            dc.Pop();
        }

        public void BaseFillRectangle(object context, StiBrush brush, float x, float y, float width, float height)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            // Negative sizes draw nothing, while a zero width or height still reaches
            // DrawRectangle.
            if (width < 0 || height < 0)
                return;

            var dc = context as DrawingContext;

            // Unlike BaseFillRectangle2D, this draws on the DrawingContext directly rather than
            // through StiWpfDrawing.
            dc.DrawRectangle(brush.ToWpfBrush(), null, new Rect(x, y, width, height));
        }

        public void BaseFillRectangle2D(object context, StiBrush brush, float x, float y, float width, float height)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            if (width < 0 || height < 0)
                return;

            var dc = context as DrawingContext;

            StiWpfDrawing.DrawRectangle(dc, brush.ToWpfBrush(), null, new Rect(x, y, width, height));
        }

        public void BaseFillPolygon(object context, StiBrush brush, PointF[] points)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var dc = context as DrawingContext;

            // Converts the System.Drawing float points to WPF points one for one, keeping their
            // order, and fills them with no pen.
            var pts = new Point[points.Length];
            for (int index = 0; index < points.Length; index++)
            {
                pts[index] = new Point(points[index].X, points[index].Y);
            }

            StiWpfDrawing.DrawPolygon(dc, brush.ToWpfBrush(), null, pts, true);
        }

        public void BaseFillPolygons(object context, StiBrush brush, List<List<PointF>> points, RectangleF? rectf = null)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var dc = context as DrawingContext;

            // Each inner list is converted separately, so the grouping of points into polygons is
            // kept when they are handed to DrawPolygons.
            var newPoints = new List<List<Point>>();
            foreach (var polyPoints in points)
            {
                var newPolyPoints = new List<Point>();
                for (int index = 0; index < polyPoints.Count; index++)
                {
                    newPolyPoints.Add(new Point(polyPoints[index].X, polyPoints[index].Y));
                }

                newPoints.Add(newPolyPoints);
            }

            StiWpfDrawing.DrawPolygons(dc, brush.ToWpfBrush(), null, newPoints);
        }

        public void BaseFillEllipse(object context, StiBrush brush, float x, float y, float width, float height)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            if (width < 0 || height < 0)
                return;

            var dc = context as DrawingContext;

            StiWpfDrawing.DrawEllipse(dc, brush.ToWpfBrush(), null, new Rect(x, y, width, height));
        }

        public void BaseDrawRectangle(object context, Color penColor, float penSize, float x, float y, float width, float height)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            if (width < 0 || height < 0)
                return;

            var dc = context as DrawingContext;

            // Draws only the outline with no fill, using a pen whose width is penSize in the same
            // units as the rectangle.
            var pen = new Pen(penColor.ToWpfBrush(), penSize);

            StiWpfDrawing.DrawRectangle(dc, null, pen, new Rect(x, y, width, height));
        }

        public void BaseDrawImage(object context, Image image, StiReport report, float x, float y, float width, float height)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            if (width < 0 || height < 0)
                return;

            var dc = context as DrawingContext;

            ImageSource imageSource;

            // With a report, converted ImageSources are cached in that report's hashtable, keyed
            // by the System.Drawing image instance, so the same image is converted only once.
            // Without a report, the image is converted on every call.
            if (report != null)
            {
                Hashtable hashtable = GetHashtableForViewWpfPainter(report);
                if (hashtable.ContainsKey(image))
                {
                    imageSource = hashtable[image] as ImageSource;
                }
                else
                {
                    imageSource = image.GetImageSource();
                    hashtable[image] = imageSource;
                }
            }
            else
            {
                imageSource = image.GetImageSource();
            }

            StiWpfDrawing.DrawImage(dc, imageSource, new Rect(x, y, width, height));
        }
        
        public void BaseDrawString(object context, string st, Font font, StiBrush brush, RectangleF rect, StringFormat sf)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var dc = context as DrawingContext;

            // The GDI StringFormat is passed through to StiTextHelper, which lays the text out
            // inside the rectangle.
            StiTextHelper.DrawText(dc, st, new Rect(rect.X, rect.Y, rect.Width, rect.Height), font,
                brush.ToWpfBrush(), sf, 0.0);
        }

        public SizeF BaseMeasureString(object context, string st, Font font)
        {
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var dc = context as DrawingContext;

            var textInfo = new StiTextInfo { Font = font };
            // Measures one unwrapped line with invariant culture and left-to-right flow. It uses
            // the typeface and size that StiTextInfo derives from the GDI font, and the UI scale
            // factor as pixels per dip. No brush is needed for measuring.
            var formattedText = new FormattedText(st, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                StiTextHelper.GetTypeface(textInfo), textInfo.FontSize, null, StiScaleUI.Factor);
            return new SizeF((float)formattedText.Width, (float)formattedText.Height);
        }
        #endregion

        /// <summary>
        /// Bitmap rendering goes to the GDI barcode painter, and Paint also uses it for the
        /// print-as-bitmap path.
        /// </summary>
        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(typeof(StiBarCode), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            var barCode = component as StiBarCode;
            // Paint runs in two kinds of pass: the main one, with DrawBorderFormatting set, and
            // one that draws only topmost border sides. A barcode whose border is not topmost has
            // nothing to draw in the second kind, so it returns before any event is raised.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !barCode.Border.Topmost)
                return;

            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            // Painting and Painted are raised only in the main pass, so handlers run once per
            // component rather than once per pass.
            if (e.DrawBorderFormatting)
            {
                barCode.InvokePainting(barCode, e);
            }

            if (!e.Cancel)
            {
                // Disabled barcodes are skipped except in the designer.
                if (component.Enabled || component.IsDesigning)
                {
                    var dc = e.Context as DrawingContext;
                    var paintRectDb = barCode.GetPaintRectangle(true, false);
                    var rect = new Rect(paintRectDb.X, paintRectDb.Y, paintRectDb.Width, paintRectDb.Height);

                    // A rectangle with zero or negative width or height draws nothing, not even
                    // markers or the border.
                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        #region BarCode
                        if (e.DrawBorderFormatting)
                        {
                            // The clip keeps the symbol inside the component bounds. It is popped
                            // right after the barcode block, so markers and border are drawn
                            // unclipped.
                            dc.PushClip(new RectangleGeometry(rect));

                            if (barCode.Page != null)
                            {
                                // Nothing is drawn for a barcode with no Page. In the designer the
                                // symbol is drawn even with an empty CodeValue, but outside it an
                                // empty value leaves the area blank.
                                if (barCode.IsDesigning || !string.IsNullOrEmpty(barCode.CodeValue))
                                {
                                    // With the BarcodeAsBitmap print option, GetImage renders the
                                    // symbol at zoom 1 as a PNG-format image, which is then
                                    // stretched into the paint rectangle. Otherwise the barcode
                                    // type draws vectors straight onto the DrawingContext at scale
                                    // 1.
                                    if (barCode.IsPrinting && StiOptions.Print.BarcodeAsBitmap)
                                    {
                                        float zoom = 1f;
                                        using (var saveImage = GetImage(barCode, ref zoom, StiExportFormat.ImagePng))
                                        {
                                            var wpfImage = saveImage.GetImageSource();
                                            if (wpfImage != null) dc.DrawImage(wpfImage, paintRectDb.ToRect());
                                        }
                                    }
                                    else barCode.BarCodeType.Draw(dc, barCode, paintRectDb.ToRectangleF(), 1f);
                                }
                            }

                            dc.Pop();
                        }
                        #endregion

                        #region DrawMarkers
                        if (e.DrawBorderFormatting)
                        {
                            PaintMarkers(barCode, dc, rect);
                        }
                        #endregion

                        #region Border
                        // The border is drawn in both passes. The last argument is true when the
                        // args ask for topmost sides or the border is not topmost, so a topmost
                        // border in a pass without that request gets false.
                        PaintBorder(barCode, dc, rect, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !barCode.Border.Topmost);
                        #endregion

                        // Event and condition indicators are drawn only in the main pass, after
                        // the border.
                        if (e.DrawBorderFormatting)
                        {
                            #region Events
                            PaintEvents(barCode, dc, rect);
                            #endregion

                            #region Conditions
                            PaintConditions(barCode, dc, rect);
                            #endregion
                        }
                    }
                }
            }

            // Clears any cancel request from a Painting handler, so Painted is raised with an
            // uncancelled args object.
            e.Cancel = false;

            if (e.DrawBorderFormatting)
            {
                barCode.InvokePainted(barCode, e);
            }
        }
    }
}
#endregion
