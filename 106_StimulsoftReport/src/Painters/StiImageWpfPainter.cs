/*
 * Paints image components in WPF and builds their drag-and-drop preview bitmap; both methods
 * expect the component to be an StiImage. Paint first refreshes the designer image, lets the base
 * view painter draw background, picture, markers, border, events and conditions, then adds a
 * design-time caption. GetImageForDragDrop draws a translucent green box, the border and the same
 * caption into an offscreen DrawingVisual placed at the origin and turns it into a bitmap. The
 * caption appears only while designing and when there is no image to draw; it names the first
 * non-empty image source.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Windows.Media;
using System.Windows;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;


#endregion

namespace Stimulsoft.Report.Painters
{
	public class StiImageWpfPainter : StiViewWpfPainter
    {
        #region Methods
        /// <summary>
        /// Only the size of the paint rectangle is used here, so the preview is always drawn from
        /// (0,0) whatever the component's position on the page.
        /// </summary>
        public Image GetImageForDragDrop(StiComponent component, ref float zoom)
        {
            StiImage image = component as StiImage;

            RectangleD paintRectD = component.GetPaintRectangle(true, true);

            Rect paintRect = new Rect(0, 0, paintRectD.Width, paintRectD.Height);

            int width = (int)paintRect.Width;
            int height = (int)paintRect.Height;

            // Pixel sizes are rounded up so the bitmap covers a fractional edge: a width of 10.4
            // truncates to 10 and becomes 11, while an exact 10 stays 10.
            if (width < paintRect.Width) width++;
            if (height < paintRect.Height) height++;

            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext dc = drawingVisual.RenderOpen();

            System.Windows.Media.Color fillColor = System.Windows.Media.Colors.Green;
            // Alpha 100 out of 255 makes the green fill translucent.
            fillColor.A = 100;
            StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(fillColor), null, paintRect);
            
            // The border is drawn only when the component is not in a highlight state.
            if (image.HighlightState == StiHighlightState.None)
                this.PaintBorder(image, dc, paintRect);

            if (paintRect.Width > 0 && paintRect.Height > 0)
            {
                #region PaintDesignRectangle
                string text = string.Empty;
                // The caption stands in for the picture, so it is written only in the designer and
                // only while ImageToDraw is null.
                if (image.ImageToDraw == null &&
                    image.IsDesigning)
                {
                    // The sources are tried in a fixed order (data column, URL, file, embedded
                    // data) and the first non-empty one supplies the caption; if all are empty,
                    // text stays empty and nothing is drawn.
                    if (image.DataColumn != null && image.DataColumn.Length > 0)
                        text = StiLocalization.Get("PropertyMain", "DataColumn") + ": " + image.DataColumn;

                    else if (image.ImageURL != null && image.ImageURL.Value != null && image.ImageURL.Value.Length > 0)
                        text = StiLocalization.Get("PropertyMain", "ImageURL") + ": " + image.ImageURL.Value;

                    else if (image.File != null && image.File.Length > 0)
                        text = StiLocalization.Get("PropertyMain", "File") + ": " + image.File;

                    else if (image.ImageData != null && image.ImageData.Value != null && image.ImageData.Value.Length > 0)
                       text = StiLocalization.Get("PropertyMain", "ImageData") + ": " + image.ImageData.Value;

                    if (text.Length > 0)
                    {
                        FormattedText ft = null;
                        ft = new FormattedText(
                            text,
                            System.Globalization.CultureInfo.InvariantCulture,
                            FlowDirection.LeftToRight,
                            new Typeface("Arial"),
                            10,
                            System.Windows.Media.Brushes.Black);
                        // Limiting width and height makes the caption wrap and get cut off at the
                        // preview bounds instead of spilling outside.
                        ft.MaxTextWidth = paintRect.Width;
                        ft.MaxTextHeight = paintRect.Height;

                        System.Windows.Point pt = new System.Windows.Point(paintRect.X, paintRect.Y);
                        dc.DrawText(ft, pt);
                    }
                }
                #endregion
            }

            dc.PushTransform(new TranslateTransform(-paintRect.Left, -paintRect.Top));
            dc.Pop();

            // The context has to be closed before the visual is rendered into a bitmap, or the
            // drawing commands are not committed.
            dc.Close();

            return StiImageHelper.GetImage(drawingVisual, width, height);
        }
        #endregion

        #region IStiPainter
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            // Any other kind of context is rejected with an exception before anything is drawn.
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var image = component as StiImage;
            // This runs before base.Paint and before the ImageToDraw check below, so both of them
            // see the refreshed designer image.
            image.UpdateImageToDrawInDesigner();

            // The view painter (StiViewWpfPainter) draws the image rotated as ImageRotation says.
            base.Paint(component, e);

            #region Paint DesignRectangle
            var dc = e.Context as DrawingContext;
            // Unlike the drag preview, the caption here is placed at the component's position on
            // the page.
            RectangleD paintRectD = image.GetPaintRectangle(true, false);

            if (paintRectD.Width > 0 && paintRectD.Height > 0)
            {
                string text = string.Empty;
                // The caption is drawn last, on top of everything base.Paint has already drawn.
                if (image.ImageToDraw == null &&
                    image.IsDesigning)
                {
                    if (image.DataColumn != null && image.DataColumn.Length > 0)
                        text = StiLocalization.Get("PropertyMain", "DataColumn") + ": " + image.DataColumn;

                    else if (image.ImageURL != null && image.ImageURL.Value != null && image.ImageURL.Value.Length > 0)
                        text = StiLocalization.Get("PropertyMain", "ImageURL") + ": " + image.ImageURL.Value;

                    else if (image.File != null && image.File.Length > 0)
                        text = StiLocalization.Get("PropertyMain", "File") + ": " + image.File;

                    else if (image.ImageData != null && image.ImageData.Value != null && image.ImageData.Value.Length > 0)
                        text = StiLocalization.Get("PropertyMain", "ImageData") + ": " + image.ImageData.Value;

                    if (text.Length > 0)
                    {
                        FormattedText ft = null;
                        ft = new FormattedText(
                            text,
                            System.Globalization.CultureInfo.InvariantCulture,
                            FlowDirection.LeftToRight,
                            new Typeface("Arial"),
                            10,
                            System.Windows.Media.Brushes.Black);
                        ft.MaxTextWidth = paintRectD.Width;
                        ft.MaxTextHeight = paintRectD.Height;

                        System.Windows.Point pt = new System.Windows.Point(paintRectD.X, paintRectD.Y);
                        dc.DrawText(ft, pt);
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
