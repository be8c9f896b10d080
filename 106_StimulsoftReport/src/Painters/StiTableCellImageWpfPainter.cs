/*
 * Paints a table-cell image onto a WPF DrawingContext. Paint raises the painting event, fills the
 * background and overlays a selection tint. When the view has an image, it calls PaintImage, which
 * works out a destination rectangle from the stretch, aspect-ratio and alignment settings and
 * draws the image clipped to the cell. After markers and border, the designer adds a caption
 * naming the image source and a cell icon, then event and condition overlays are drawn before the
 * painted event. GetImage hands raster image creation to the GDI painter for StiView.
 */
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
namespace Stimulsoft.Report.Painters
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.Table;
    using Stimulsoft.Report.Events;
    using Stimulsoft.Report.Wpf;
    using System.Globalization;

    public class StiTableCellImageWpfPainter : StiComponentWpfPainter
    {
        #region StiImage
        /// <summary>
        /// Computes destRect in cell units and draws the whole image into it under a clip to rect,
        /// so any part outside the cell is cut off. Without Stretch, the image keeps its own size
        /// scaled by MultipleFactor and is placed by alignment. With Stretch it fills the cell;
        /// with AspectRatio as well, it is fitted by the smaller scale factor and then aligned.
        /// </summary>
        public void PaintImage(StiView view, DrawingContext dc, Rect rect)
        {
            System.Drawing.Image image = view.ImageToDraw;

            Rect destRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
            // srcRect tracks, in image pixels, which part of the image lines up with the cell's
            // top-left corner. It is never passed to DrawImage; it only feeds the offset applied
            // to destRect after alignment.
            Rect srcRect = Rect.Empty;

            Rect clipRect = rect;

            if (!view.Stretch)
            {
                // The starting window is the cell size divided by the factor: a 100-wide cell with
                // factor 2 covers 50 image pixels.
                srcRect = new Rect(0, 0, rect.Width / view.MultipleFactor, rect.Height / view.MultipleFactor);
                double multipleFactor = view.MultipleFactor;

                switch (view.HorAlignment)
                {
                    case StiHorAlignment.Center:
                        // If the scaled image is narrower than the cell, destRect moves right to
                        // center it; otherwise the window moves into the image instead. Cell 100,
                        // image 30, factor 2: scaled width 60, so X moves by 20. Cell 100, image
                        // 80, factor 2: the window is 50 wide and starts at pixel 15.
                        if (destRect.Width > image.Width * multipleFactor)
                        {
                            destRect.X += (destRect.Width - image.Width * multipleFactor) / 2;
                        }
                        else
                        {
                            srcRect.X = (image.Width - destRect.Width / multipleFactor) / 2;
                            srcRect.Width = destRect.Width / multipleFactor;
                        }
                        break;

                    case StiHorAlignment.Right:
                        // Right alignment puts the scaled image's right edge on the cell's right
                        // edge, or chooses the rightmost window of image pixels when the image is
                        // wider than the cell.
                        if (destRect.Width > image.Width * multipleFactor)
                        {
                            destRect.X = destRect.Right - image.Width * multipleFactor;
                        }
                        else
                        {
                            srcRect.X = image.Width - destRect.Width / multipleFactor;
                            srcRect.Width = destRect.Width / multipleFactor;
                        }
                        break;

                    default:
                        break;
                }

                // Vertical alignment repeats the two horizontal cases using heights. Top, and any
                // value not listed, leaves both rectangles unchanged.
                switch (view.VertAlignment)
                {
                    case StiVertAlignment.Center:
                        if (destRect.Height > image.Height * multipleFactor)
                        {
                            destRect.Y += (destRect.Height - image.Height * multipleFactor) / 2;
                        }
                        else
                        {
                            srcRect.Y = (image.Height - destRect.Height / multipleFactor) / 2;
                            srcRect.Height = destRect.Height / multipleFactor;
                        }
                        break;

                    case StiVertAlignment.Bottom:
                        if (destRect.Height > image.Height * multipleFactor)
                        {
                            destRect.Y = destRect.Bottom - image.Height * multipleFactor;
                        }
                        else
                        {
                            srcRect.Y = image.Height - destRect.Height / multipleFactor;
                            srcRect.Height = destRect.Height / multipleFactor;
                        }
                        break;

                    default:
                        break;
                }

                // The window offset becomes a shift of destRect, and destRect takes the full
                // scaled image size, so the clip trims it back to the cell. In the 80-pixel
                // example, X moves left by 30 and the width becomes 160, which leaves pixels 15 to
                // 65 inside the cell.
                destRect.X -= srcRect.X * multipleFactor;
                destRect.Y -= srcRect.Y * multipleFactor;
                destRect.Width = image.Width * multipleFactor;
                destRect.Height = image.Height * multipleFactor;
            }
            else
            {
                // Stretch without AspectRatio leaves destRect equal to the cell, so the image is
                // scaled to fill it and its proportions can change.
                srcRect = new Rect(0, 0, image.Width, image.Height);

                if (view.AspectRatio)
                {
                    // The smaller factor is used so the image fits on both sides. A 200x100 image
                    // in a 100x100 cell gives factors 0.5 and 1, so the height becomes 50 and the
                    // width stays 100.
                    double wFactor = destRect.Width / srcRect.Width;
                    double hFactor = destRect.Height / srcRect.Height;

                    if (wFactor > hFactor)
                    {
                        destRect.Width = srcRect.Width * hFactor;
                    }
                    else
                    {
                        destRect.Height = srcRect.Height * wFactor;
                    }

                    // Alignment measures against the original cell rect, because destRect has
                    // already shrunk on one axis; Top and Left keep the cell's corner.
                    switch (view.VertAlignment)
                    {
                        case StiVertAlignment.Center:
                            destRect.Y = destRect.Y + (rect.Height - destRect.Height) / 2;
                            break;

                        case StiVertAlignment.Bottom:
                            destRect.Y = rect.Bottom - destRect.Height;
                            break;
                    }

                    switch (view.HorAlignment)
                    {
                        case StiHorAlignment.Center:
                            destRect.X = destRect.X + (rect.Width - destRect.Width) / 2;
                            break;

                        case StiHorAlignment.Right:
                            destRect.X = rect.Right - destRect.Width;
                            break;
                    }
                }
            }
            
            dc.PushClip(new RectangleGeometry(clipRect));

            // A metafile is drawn only when the target is at least one unit on each side; any
            // other image is drawn at whatever size destRect has.
            if (view.ImageToDraw is System.Drawing.Imaging.Metafile)
            {
                ImageSource imageSource = StiImageHelper.GetImageSource(view.ImageToDraw);
                if (destRect.Width >= 1 && destRect.Height >= 1)
                    dc.DrawImage(imageSource, destRect);
            }
            else
            {
                ImageSource imageSource = StiImageHelper.GetImageSource(view.ImageToDraw);
                dc.DrawImage(imageSource, destRect);
            }

            dc.Pop();

            // A cached image is disposed after drawing, so the image taken from ImageToDraw at the
            // start must not be used after this point.
            if (view.IsCachedImage)
            {
                image.Dispose();
            }
        }
        #endregion

        #region StiComponentWpfPainter.override
        /// <summary>
        /// Delegates image creation to the GDI painter registered for StiView, passing zoom through
        /// by reference.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(typeof(StiView), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }
        #endregion

        #region StiCellRender
        /// <summary>
        /// In the designer, when there is no image to draw, writes a caption for the first
        /// non-empty source. The order is DataColumn, ImageURL, File, then ImageData, shown as the
        /// localized property name and its value. The caption is 10-unit black Arial at the cell's
        /// top-left corner, wrapped and cut to the cell size; nothing is written when every source
        /// is empty.
        /// </summary>
        private void DrawText(DrawingContext dc, StiTableCellImage image)
        {
            RectangleD rect = image.GetPaintRectangle(true, false);

            if (rect.Width > 0 && rect.Height > 0)
            {
                string text = string.Empty;
                if (image.ImageToDraw == null && image.IsDesigning)
                {
                    if (image.DataColumn != null && image.DataColumn.Length > 0)
                    {
                        text = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "DataColumn"), image.DataColumn);
                    }
                    else if (image.ImageURL != null && image.ImageURL.Value != null && image.ImageURL.Value.Length > 0)
                    {
                        text = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "ImageURL"), image.ImageURL.Value);
                    }
                    else if (image.File != null && image.File.Length > 0)
                    {
                        text = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "File"), image.File);
                    }
                    else if (image.ImageData != null && image.ImageData.Value != null && image.ImageData.Value.Length > 0)
                    {
                        text = string.Format("{0}: {1}", StiLocalization.Get("PropertyMain", "ImageData"), image.ImageData.Value);
                    }

                    if (text.Length > 0)
                    {
                        FormattedText ft = new FormattedText(
                            text,
                            CultureInfo.InvariantCulture,
                            FlowDirection.LeftToRight,
                            new Typeface("Arial"),
                            10,
                            Brushes.Black);

                        ft.MaxTextWidth = rect.Width;
                        ft.MaxTextHeight = rect.Height;
                        Point point = new Point(rect.X, rect.Y);
                        dc.DrawText(ft, point);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the designer icon at a 2,3 offset, only when both sides exceed 9 units; the bitmap
        /// is loaded from a pack URI on every call.
        /// </summary>
        private void DrawCellImage(DrawingContext dc, RectangleD rect)
        {
            if (rect.Width > 9 && rect.Height > 9)
            {
                var bitmap = new System.Windows.Media.Imaging.BitmapImage(
                    new Uri("pack://application:,,,/Stimulsoft.Report.Xbap;component/Painters/ComponentsPainters/Images/TableCellImage.png", UriKind.RelativeOrAbsolute));
                dc.DrawImage(bitmap, new Rect(rect.X + 2, rect.Y + 3, bitmap.Width, bitmap.Height));
            }
        }        
        #endregion

        /// <summary>
        /// Draws StiView component on devices WPF.
        /// </summary>
        /// <param name="component">StiView for drawing.</param>
        /// <param name="e">The StiPaintEventArgs with context WPF device.</param>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            // Only a WPF DrawingContext is accepted; any other context throws before any event is
            // raised.
            if (!(e.Context is DrawingContext))
            {
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            }

            // The component is treated as StiView here, while DrawText receives it as
            // StiTableCellImage.
            StiView view = component as StiView;

            view.InvokePainting(view, e);

            // A disabled component outside the designer draws nothing but still raises Painted,
            // with Cancel reset first.
            if (!component.Enabled && !component.IsDesigning)
            {
                e.Cancel = false;
                view.InvokePainted(view, e);
                return;
            }

            if (e.Cancel == false)
            {
                if (view.Enabled || view.IsDesigning)
                {
                    DrawingContext dc = e.Context as DrawingContext;
                    RectangleD paintRect = view.GetPaintRectangle(true, false);
                    Rect rect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        // The white designer fill also requires that no image is loaded; when an
                        // image exists, the component's own brush is used behind it.
                        if (view.Brush is StiSolidBrush && ((StiSolidBrush)view.Brush).Color == System.Drawing.Color.Transparent && view.Report.Info.FillComponent && view.IsDesigning && view.ImageToDraw == null)
                        {
                            System.Windows.Media.Color c = System.Windows.Media.Colors.White;
                            c.A = 150;

                            StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(c), null, rect);
                        }
                        else
                        {
                            StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(view.Brush), null, rect);
                        }

                        if (component.IsSelected)
                        {
                            System.Windows.Media.Color c = System.Windows.Media.Color.FromArgb(80, 168, 205, 241);
                            StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(c), null, rect);
                        }

                        // The real image is drawn at run time and in the designer; in the designer
                        // the text stands in for it only when there is no image.
                        if (view.ImageToDraw != null)
                        {
                            PaintImage(view, dc, rect);
                        }

                        PaintMarkers(view, dc, rect);

                        if (view.HighlightState == StiHighlightState.Hidden)
                            PaintBorder(view, dc, rect);

                        // Both designer overlays are drawn after the border; DrawText itself
                        // writes nothing when an image exists.
                        if (component.IsDesigning)
                        {
                            DrawText(dc, component as StiTableCellImage);
                            DrawCellImage(dc, paintRect);
                        }

                        PaintEvents(view, dc, rect);

                        PaintConditions(view, dc, rect);
                    }
                }
            }
            
            // Cancel is reset before Painted on every path that reaches this point.
            e.Cancel = false;
            view.InvokePainted(view, e);
        }
    }
}
