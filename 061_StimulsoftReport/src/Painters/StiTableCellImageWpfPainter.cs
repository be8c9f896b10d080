/*
 * Paints a table cell that shows a picture onto a WPF DrawingContext. Paint drives the whole pass.
 * It checks the border-pass flags, raises Painting, and fills the background and selection tint.
 * It then calls PaintImage and draws markers and the border. In the designer it adds a source
 * caption and a small cell icon, and it finishes by raising Painted. PaintImage builds a
 * destination rectangle from the cell, the zoom factor and the stretch, aspect and alignment
 * settings, clips to the cell, and hands the drawing to PaintMetafile or PaintGdiImage. GetImage
 * does no WPF drawing and passes export images to the GDI painter registered for StiView.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Security;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Events;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// PaintMarkers, PaintBorder, PaintEvents and PaintConditions are not declared here; Paint
	/// calls them as members inherited from StiComponentWpfPainter.
	/// </summary>
	public class StiTableCellImageWpfPainter : StiComponentWpfPainter
	{
        #region Methods
        /// <summary>
        /// Cell rectangle 300 wide, image 100 px, MultipleFactor 2: the image is drawn 200 wide and
        /// centred at X + 50. When the image is larger than the cell, destRect is moved so the
        /// aligned part of the image lies in the cell, and the clip pushed below trims the overflow.
        /// </summary>
        public void PaintImage(StiView view, DrawingContext dc, Rect rect)
        {
            #region Variables
            // The zoom factor converts between image pixels and cell units, but only in the
            // unstretched branch.
            double mulFactor = view.MultipleFactor;

            // clipRect keeps the original cell rectangle while destRect is moved and resized, so
            // the clip always matches the cell and not the image.
            Rect clipRect = rect;
            Rect destRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
            #endregion

            #region Draw image
            // With nothing to draw the method returns before any clip is pushed, so there is no
            // Pop to balance.
            if (!view.ExistImageToDraw()) return;

            // The GDI image is disposed when this block ends. It supplies the pixel size for every
            // calculation below and is the source drawn for metafiles.
            using (System.Drawing.Image imageForPaint = view.TakeGdiImageToDraw(1))
            {
                if (imageForPaint != null)
                {
                    #region Calculate draw rectangle
                    if (!view.Stretch)
                    {
                        // srcRect starts as the part of the image that fits the cell, in image
                        // pixels: a 300-wide cell at factor 2 covers 150 pixels. X and Y stay 0
                        // unless an alignment case below crops the image.
                        Rect srcRect = new Rect(0, 0,
                            rect.Width / view.MultipleFactor,
                            rect.Height / view.MultipleFactor);
                        
                        // Only Center and Right change anything here; any other horizontal
                        // alignment keeps the image at the cell's left edge, so an oversized image
                        // is cut on the right.
                        switch (view.HorAlignment)
                        {
                            case StiHorAlignment.Center:
                                if (destRect.Width > imageForPaint.Width * mulFactor)
                                {
                                    destRect.X = destRect.X + (destRect.Width - imageForPaint.Width * mulFactor) / 2;
                                }
                                else
                                {
                                    // Crop case: image 400 px, cell 300, factor 2. The cell shows
                                    // 150 pixels, so srcRect.X = (400 - 150) / 2 = 125. The later
                                    // shift moves destRect.X back by 250, so image pixels 125 to
                                    // 275 land inside the cell.
                                    srcRect.X = (imageForPaint.Width - destRect.Width / mulFactor) / 2;
                                    srcRect.Width = destRect.Width / mulFactor;
                                }
                                break;

                            case StiHorAlignment.Right:
                                if (destRect.Width > imageForPaint.Width * mulFactor)
                                {
                                    destRect.X = destRect.Right - imageForPaint.Width * mulFactor;
                                }
                                else
                                {
                                    // With the same numbers srcRect.X = 400 - 150 = 250, and the
                                    // later shift of 500 lines the image's right edge up with the
                                    // cell's right edge.
                                    srcRect.X = imageForPaint.Width - destRect.Width / mulFactor;
                                    srcRect.Width = destRect.Width / mulFactor;
                                }
                                break;
                        }
                        
                        // The vertical cases mirror the horizontal ones; alignments other than
                        // Center and Bottom keep the image's top at the cell's top and cut the
                        // bottom.
                        switch (view.VertAlignment)
                        {
                            case StiVertAlignment.Center:
                                if (destRect.Height > imageForPaint.Height * mulFactor)
                                {
                                    destRect.Y = destRect.Y + (destRect.Height - imageForPaint.Height * mulFactor) / 2;
                                }
                                else
                                {
                                    srcRect.Y = (imageForPaint.Height - destRect.Height / mulFactor) / 2;
                                    srcRect.Height = destRect.Height / mulFactor;
                                }
                                break;

                            case StiVertAlignment.Bottom:
                                if (destRect.Height > imageForPaint.Height * mulFactor)
                                {
                                    destRect.Y = destRect.Bottom - imageForPaint.Height * mulFactor;
                                }
                                else
                                {
                                    srcRect.Y = imageForPaint.Height - destRect.Height / mulFactor;
                                    srcRect.Height = destRect.Height / mulFactor;
                                }
                                break;
                        }

                        // In the unstretched branches the destination always gets the image's
                        // natural size times the zoom factor. Only the position depends on
                        // alignment: a crop moves the image back by the cropped part.
                        destRect.X -= srcRect.X * mulFactor;
                        destRect.Y -= srcRect.Y * mulFactor;
                        destRect.Width = imageForPaint.Width * mulFactor;
                        destRect.Height = imageForPaint.Height * mulFactor;
                    }
                    else
                    {
                        // Stretched without AspectRatio, destRect stays the cell rectangle, so the
                        // image is scaled to fill it and MultipleFactor is not applied.
                        var srcRect = new Rect(0, 0, imageForPaint.Width, imageForPaint.Height);
                        
                        if (view.AspectRatio)
                        {
                            var scaleX = destRect.Width / srcRect.Width;
                            var scaleY = destRect.Height / srcRect.Height;
                            
                            // The smaller scale wins so the image fits. For a cell 300 x 100 and
                            // an image 150 x 100, scaleX is 2 and scaleY is 1, so the width
                            // becomes 150 and the height stays 100.
                            if (scaleX > scaleY) destRect.Width = srcRect.Width * scaleY; else destRect.Height = srcRect.Height * scaleX;

                            // Alignment places the fitted rectangle in the space left over in
                            // rect. With the example above, Center moves X by (300 - 150) / 2 =
                            // 75, and Right puts X at rect.Right - 150.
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
                    #endregion

                    // Every draw below is clipped to the cell, which trims the overflow left by
                    // cropping and shifting; the Pop after the draw must stay paired with this
                    // push.
                    dc.PushClip(new RectangleGeometry(clipRect));
                    // Metafiles are drawn from the GDI image already taken; other images are read
                    // again as bytes through TakeImageToDraw.
                    if (view.ImageToDrawIsMetafile())
                    {
                        PaintMetafile(dc, imageForPaint, destRect);
                    }
                    else
                    {
                        PaintGdiImage(view, dc, destRect);
                    }
                    dc.Pop();
                }
            }
            #endregion
        }

        private static void PaintGdiImage(StiView view, DrawingContext dc, Rect destRect)
        {
            // A new WPF bitmap is built from the image bytes on every call.
            ImageSource imageSource = GetImageSource(view.TakeImageToDraw());
            dc.DrawImage(imageSource, destRect);
        }

        [SecuritySafeCritical]
        private static ImageSource GetImageSource(byte[] image)
        {
            // Null bytes give a null image source.
            if (image == null) return null;
            
            using (System.Drawing.Image imageForPaint = StiImageConverter.BytesToImage(image, 200, 200, true, false))
            {
                // The image is re-encoded as PNG in memory, and the stream is rewound to 0 so
                // BitmapImage reads it from the start.
                var ms = new MemoryStream();
                imageForPaint.ConvertAndSave(ms, ImageFormat.Png);
                ms.Position = 0;

                var ImSrc = new BitmapImage();
                // StreamSource and the decode sizes take effect only when they are set between
                // BeginInit and EndInit.
                ImSrc.BeginInit();
                ImSrc.StreamSource = ms;
                // The decode size is the image's pixel size times the UI scale, truncated by the
                // cast: 100 px at scale 1.5 decodes to 150.
                ImSrc.DecodePixelWidth = (int)(imageForPaint.Width * StiScaleUI.X);
                ImSrc.DecodePixelHeight = (int)(imageForPaint.Height * StiScaleUI.Y);
                ImSrc.EndInit();

                return ImSrc;
            }
        }

        private static void PaintMetafile(DrawingContext dc, System.Drawing.Image imageForPaint, Rect destRect)
        {
            BitmapSource imageSource = StiWpfControlsImageHelper.GetImageSource(imageForPaint);

            // A destination less than one unit wide or high is not drawn.
            if (destRect.Width >= 1 && destRect.Height >= 1)
                dc.DrawImage(imageSource, destRect);
        }

        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            // Export images come from the GDI painter registered for StiView, not from WPF
            // rendering.
            var painter = StiPainter.GetPainter(typeof(StiView), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }

        /// <summary>
        /// Draws a designer caption that names where the picture comes from. Only the first source
        /// that is set is shown, checked in the order DataColumn, ImageURL, File, ImageData.
        /// </summary>
        private void DrawText(DrawingContext dc, StiTableCellImage image)
        {
            RectangleD rect = image.GetPaintRectangle(true, false);
            // A cell with no area draws no caption.
            if (rect.Width <= 0 || rect.Height <= 0) return;
            string text = string.Empty;

            if (image.ExistImageToDraw())
            {
                // A cell that already has a picture, or any cell outside the designer, gets no
                // caption.
                return;
            }
            else if (!image.IsDesigning)
            {
                return;
            }
            else if (!string.IsNullOrEmpty(image.DataColumn))
            {
                // The caption is the localized property name, a colon, and the value.
                text = $"{StiLocalization.Get("PropertyMain", "DataColumn")}: {image.DataColumn}";
            }
            else if (image.ImageURL != null && image.ImageURL.Value != null && image.ImageURL.Value.Length > 0)
            {
                text = $"{StiLocalization.Get("PropertyMain", "ImageURL")}: {image.ImageURL.Value}";
            }
            else if (!string.IsNullOrEmpty(image.File))
            {
                text = $"{StiLocalization.Get("PropertyMain", "File")}: {image.File}";
            }
            else if (image.ImageData != null && image.ImageData.Value != null && image.ImageData.Value.Length > 0)
            {
                text = $"{StiLocalization.Get("PropertyMain", "ImageData")}: {image.ImageData.Value}";
            }

            if (text.Length > 0)
            {
                // The text is Arial 10 in black, wrapped and cut at the paint rectangle's size and
                // drawn from its top-left corner. StiScaleUI.Factor is passed as the
                // pixels-per-DIP value.
                var formattedText = new FormattedText(
                    text,
                    System.Globalization.CultureInfo.InvariantCulture,
                    FlowDirection.LeftToRight,
                    new Typeface("Arial"),
                    10,
                    System.Windows.Media.Brushes.Black,
                    StiScaleUI.Factor)
                { 
                    MaxTextWidth = rect.Width,
                    MaxTextHeight = rect.Height
                };

                var point = new System.Windows.Point(rect.X, rect.Y);
                dc.DrawText(formattedText, point);
            }
        }

        private void DrawCellImage(DrawingContext dc, RectangleD rect)
        {
            // The icon is drawn only when the cell is larger than 9 units in both directions, at
            // its own size, offset 2 right and 3 down.
            if (rect.Width > 9 && rect.Height > 9)
            {
                var image = StiReportWpfImages.ComponentsPainters.TableCellImage();

                dc.DrawImage(image.ToBitmapImage(), new Rect(rect.X + 2, rect.Y + 3, image.Width, image.Height));
            }
        }
        #endregion

        #region Methods.Paint
        public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
            #region Disable Paint
            // The same component is read as StiTableCellImage for the prepaint Enabled and
            // IsDesigning checks, and as StiView everywhere else.
            var imageCell = component as StiTableCellImage;
            var cellView = component as StiView;

            // In a pass that draws only topmost border sides, a cell whose border is not Topmost
            // is skipped entirely, with no events raised.
            if (e.DrawBorderFormatting == false && e.DrawTopmostBorderSides == true)
            {
                if (cellView.Border.Topmost == false) return;
            }
            #endregion

            // Only a WPF DrawingContext is accepted; any other context throws.
            if (e.Context as DrawingContext == null)
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            #region PrePaint
            if (e.DrawBorderFormatting)
            {
                // Outside the designer a disabled cell raises no Painting event, but it still gets
                // Painted, with Cancel cleared.
                if (!imageCell.Enabled && !imageCell.IsDesigning)
                {
                    e.Cancel = false;
                    cellView.InvokePainted(cellView, e);
                    return;
                }

                // A Painting handler can set e.Cancel to skip all drawing below; Painted is still
                // raised at the end.
                cellView.InvokePainting(cellView, e);
            }
            #endregion

            if (!e.Cancel)
            {
                // A disabled cell is still drawn in the designer.
                if (cellView.Enabled || cellView.IsDesigning)
                {
                    var dc = e.Context as DrawingContext;
                    var paintRect = cellView.GetPaintRectangle(true, false);
                    Rect rect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                    // A zero or negative cell size skips the drawing but not the Painted event.
                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        #region Paint Back color
                        if (e.DrawBorderFormatting)
                        {
                            // In the designer, an empty cell with a transparent solid brush gets a
                            // white fill at alpha 150 when the report's FillComponent option is
                            // on. In every other case the cell's own brush fills it.
                            if (cellView.Brush is StiSolidBrush && ((StiSolidBrush)cellView.Brush).Color == System.Drawing.Color.Transparent &&
                                cellView.Report.Info.FillComponent && cellView.IsDesigning && !cellView.ExistImageToDraw())
                            {
                                System.Windows.Media.Color color = System.Windows.Media.Colors.White;
                                color.A = 150;
                                StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(color), null, rect);
                            }
                            else StiWpfDrawing.DrawRectangle(dc, cellView.Brush.ToWpfBrush(), null, rect);

                            #region Selection
                            if (component.IsSelected)
                            {
                                // A selected component gets a light blue overlay at alpha 80 over
                                // its background.
                                System.Windows.Media.Color color = System.Windows.Media.Color.FromArgb(80, 168, 205, 241);
                                StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(color), null, rect);
                            }
                            #endregion
                        }
                        #endregion

                        #region Paint Image
                        if (e.DrawBorderFormatting)
                        {
                            // The picture is drawn both at run time and in the designer. In the
                            // designer the source caption is drawn only when there is no image.
                            PaintImage(cellView, dc, rect);
                        }
                        #endregion


                        #region Paint Markers
                        if (e.DrawBorderFormatting)
                            PaintMarkers(cellView, dc, rect);
                        #endregion

                        #region Paint border
                        // Borders are drawn only while the cell has no highlight state. The last
                        // argument is true in a topmost-sides pass or when the border is not
                        // Topmost.
                        if (cellView.HighlightState == Components.StiHighlightState.None)
                            PaintBorder(cellView, dc, rect, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !cellView.Border.Topmost);
                        #endregion

                        if (e.DrawBorderFormatting)
                        {
                            #region Text
                            // The caption is drawn before the icon, so the icon lands on top where
                            // the two overlap.
                            if (component.IsDesigning)
                            {
                                DrawText(dc, component as StiTableCellImage);
                            }
                            #endregion

                            #region Drawing image
                            if (component.IsDesigning)
                            {
                                DrawCellImage(dc, paintRect);
                            }
                            #endregion

                            #region Events
                            // Events and conditions are drawn last in the formatting pass, over
                            // the picture, the caption and the icon.
                            PaintEvents(cellView, dc, rect);
                            #endregion

                            #region Condition
                            PaintConditions(cellView, dc, rect);
                            #endregion
                        }
                    }
                }
            }

            #region PostPaint
            // Cancel is cleared whatever Painting set, so Painted handlers see false; Painted is
            // raised only in the formatting pass.
            e.Cancel = false;
            if (e.DrawBorderFormatting)
                cellView.InvokePainted(cellView, e);
            #endregion
        }
        #endregion
    }
}
