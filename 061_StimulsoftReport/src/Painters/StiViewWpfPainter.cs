/*
 * Paints a report view component into a WPF DrawingContext and turns it into a GDI+ Image for
 * export. Paint raises the painting events, fills the background, then draws the image, markers,
 * border, events and conditions, in that order. PaintImage gets a GDI bitmap from GetGdiImage,
 * rotates it, and works out a destination rectangle from the stretch, aspect ratio and alignment
 * settings. It then draws through one of four routines, chosen by what the view holds, inside a
 * clip of the component rectangle. GetImage picks a background colour, renders ImageSource and
 * DrawingVisual content itself, and hands all other content to the GDI painter.
 */
using System;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using System.Windows.Media;
using System.Windows;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf.Helpers;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// WPF painter for StiView components; image-specific settings (margins, rotation) apply only
    /// when the view is an StiImage.
    /// </summary>
    public class StiViewWpfPainter : StiComponentWpfPainter
    {		
		public virtual void PaintImage(StiView view, DrawingContext dc, Rect rect)
		{
			// Returns early when the view has neither an image nor a WPF object to draw.
			if (!view.ExistImageToDraw() && view.ObjectToDraw == null) return;

            float scaleFactor;
            // GetGdiImage reports through scaleFactor how much larger than its natural size the
            // bitmap was produced, and the size step in the non-stretch branch divides by it
            // again.
            var gdiImage = RotateImage(GetGdiImage(view, rect, out scaleFactor), view);

		    try
            {
                // The null check sits inside try, so the finally block runs on every exit path.
                if (gdiImage == null) return;

                var imageComp = view as StiImage;
                if (imageComp != null && !imageComp.Margins.IsEmpty)
                {
                    // Margins shrink the target rectangle, and everything below (alignment,
                    // clipping) works inside this inner rectangle.
                    var innerRect = imageComp.ConvertImageMargins(new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), true);
                    rect = new Rect(innerRect.X, innerRect.Y, innerRect.Width, innerRect.Height);
                }

                var destRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
                #region view.Stretch
                Rect srcRect;
                // clipRect keeps the margin-adjusted bounds, so an image that alignment moves or
                // enlarges past them is cut off at the component edge.
                var clipRect = rect;

                if (view.Stretch)
                {
                    srcRect = new Rect(0, 0, gdiImage.Width, gdiImage.Height);

                    if (view.AspectRatio)
                    {
                        // Fit ratios per axis; the smaller one is applied to the other axis.
                        // Example: dest 200x100, image 400x100 gives kw 0.5 and kh 1, so the
                        // height becomes 100*0.5 = 50 and the width stays 200.
                        var kw = destRect.Width / srcRect.Width;
                        var kh = destRect.Height / srcRect.Height;

                        if (kw > kh)
                            destRect.Width = srcRect.Width * kh;
                        else
                            destRect.Height = srcRect.Height * kw;

                        // Top alignment leaves Y unchanged. Continuing the example, Center moves Y
                        // down by (100-50)/2 = 25.
                        switch (view.VertAlignment)
                        {
                            case StiVertAlignment.Center:
                                destRect.Y = destRect.Y + (rect.Height - destRect.Height) / 2;
                                break;

                            case StiVertAlignment.Bottom:
                                destRect.Y = rect.Bottom - destRect.Height;
                                break;
                        }

                        // Left alignment leaves X unchanged; Center and Right place the fitted
                        // width inside rect.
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
                else
                #endregion
                {
                    srcRect = new Rect(0, 0, rect.Width / view.MultipleFactor, rect.Height / view.MultipleFactor);

                    // MultipleFactor scales the natural image size in the non-stretch branch.
                    var multi = view.MultipleFactor;
                    #region view.HorAlignment
                    switch (view.HorAlignment)
                    {
                        case StiHorAlignment.Center:
                            // If the scaled image is narrower than the rectangle, it is centred
                            // inside it. Otherwise it is shifted left so its centre meets the
                            // rectangle's centre. Example with multi 1: X 0, width 100, image 300
                            // gives X = -(300-100)/2 = -100.
                            if (destRect.Width > gdiImage.Width * multi)
                            {
                                destRect.X = destRect.X + (destRect.Width - gdiImage.Width * multi) / 2;
                            }
                            else
                            {
                                destRect.X = destRect.X - ((gdiImage.Width - destRect.Width / multi) / 2);

                                srcRect.Width = destRect.Width / multi;
                            }
                            break;

                        case StiHorAlignment.Right:
                            // Right alignment puts the image's right edge on the rectangle's right
                            // edge; a wider image hangs off to the left and is clipped.
                            if (destRect.Width > gdiImage.Width * multi)
                            {
                                destRect.X = destRect.Right - gdiImage.Width * multi;
                            }
                            else
                            {
                                destRect.X = destRect.X - ((gdiImage.Width - destRect.Width / multi));

                                srcRect.Width = destRect.Width / multi;
                            }
                            break;
                    }
                    #endregion

                    #region view.VertAlignment
                    switch (view.VertAlignment)
                    {
                        case StiVertAlignment.Center:
                            // The vertical cases mirror the horizontal ones, using heights and
                            // Bottom in place of widths and Right.
                            if (destRect.Height > gdiImage.Height * multi)
                            {
                                destRect.Y = destRect.Y + (destRect.Height - gdiImage.Height * multi) / 2;
                            }
                            else
                            {
                                destRect.Y = destRect.Y - ((gdiImage.Height - destRect.Height / multi) / 2);

                                srcRect.Height = destRect.Height / multi;
                            }
                            break;

                        case StiVertAlignment.Bottom:
                            if (destRect.Height > gdiImage.Height * multi)
                            {
                                destRect.Y = destRect.Bottom - gdiImage.Height * multi;
                            }
                            else
                            {
                                destRect.Y = destRect.Y - ((gdiImage.Height - destRect.Height / multi));

                                srcRect.Height = destRect.Height / multi;
                            }
                            break;
                    }
                    #endregion

                    // The drawn size is the natural size times MultipleFactor, divided by
                    // scaleFactor. Example: a 300-pixel bitmap rasterized at scale 3 with multi 1
                    // is drawn 100 units wide.
                    destRect.Width = gdiImage.Width * multi / scaleFactor;
                    destRect.Height = gdiImage.Height * multi / scaleFactor;
                }

                // This clip is popped at the end of the try block. Metafiles are checked first,
                // then ImageSource, then DrawingVisual, and any other content falls back to a GDI
                // bitmap.
                dc.PushClip(new RectangleGeometry(clipRect));

                if (view.ImageToDrawIsMetafile())
                {
                    PaintMetafile(dc, destRect, gdiImage);
                }
                else if (view.ObjectToDraw is ImageSource) PaintImageSource(dc, destRect, view);
                else if (view.ObjectToDraw is DrawingVisual) PaintDrawingVisual(dc, destRect, view);
                else
                {
                    PaintGdiImage(dc, destRect, view, gdiImage);
                }

                dc.Pop();
            }
            finally
            {
                // Disposes the bitmap produced by GetGdiImage and RotateImage on every path out of
                // the try block.
                gdiImage?.Dispose();
            }
        }

        /// <summary>
        /// Returns the input unchanged unless the view is an StiImage with a rotation other than
        /// None. A null input gives null.
        /// </summary>
        protected Image RotateImage(Image gdiImage, StiView viewComp)
        {
            if (gdiImage == null)
                return null;

            var imageComp = viewComp as StiImage;
            if (imageComp != null && imageComp.ImageRotation != StiImageRotation.None)
                return StiImageHelper.RotateImage(gdiImage, imageComp.ImageRotation, true);

            return gdiImage;
        }

        /// <summary>
        /// Converts the GDI image to a WPF ImageSource and draws it only when the conversion yields
        /// one.
        /// </summary>
        private void PaintGdiImage(DrawingContext dc, Rect destRect, StiView view, Image gdiImage)
        {
            if (gdiImage == null) return;

            var bmpSrc = StiWpfControlsImageHelper.GetImageSource(gdiImage);
            if (bmpSrc != null)
                dc.DrawImage(bmpSrc, destRect);
        }

        private static void PaintMetafile(DrawingContext dc, Rect destRect, Image imageForPaint)
        {
            var bmpSrc = StiWpfControlsImageHelper.GetImageSource(imageForPaint);
            // Skips drawing when the destination is smaller than one unit on either side.
            if (destRect.Width >= 1 && destRect.Height >= 1)
                dc.DrawImage(bmpSrc, destRect);
        }

        /// <summary>
        /// The transforms apply innermost first: the content is shifted so its bounds start at the
        /// origin, scaled to fill the rectangle, then moved to it. Example: bounds (10,10,50,25)
        /// into a 100x50 rectangle at (5,5) scales by 2 and maps (10,10) to (5,5). The four pops
        /// match the clip and three transforms.
        /// </summary>
        private static void PaintDrawingVisual(DrawingContext dc, Rect destRect, StiView view)
        {
            var drawing = view.ObjectToDraw as DrawingVisual;

            var rect = new Rect(destRect.X, destRect.Y, destRect.Width, destRect.Height);
            if (!view.Stretch)
            {
                rect.Width = destRect.Width;
                rect.Height = destRect.Height;
            }

            dc.PushClip(new RectangleGeometry(destRect));
            dc.PushTransform(new TranslateTransform(rect.Left, rect.Top));
            dc.PushTransform(new ScaleTransform(rect.Width / drawing.ContentBounds.Width, rect.Height / drawing.ContentBounds.Height));
            dc.PushTransform(new TranslateTransform(-drawing.ContentBounds.Left, -drawing.ContentBounds.Top));
            dc.DrawDrawing(drawing.Drawing);
            dc.Pop();
            dc.Pop();
            dc.Pop();
            dc.Pop();
        }

        private static void PaintImageSource(DrawingContext dc, Rect destRect, StiView view)
        {
            // Draws the view's ImageSource straight into the destination rectangle.
            dc.DrawImage(view.ObjectToDraw as ImageSource, new Rect(destRect.X, destRect.Y, destRect.Width, destRect.Height));
        }

        /// <summary>
        /// Produces the bitmap that PaintImage draws and sets scaleFactor to match.
        /// </summary>
        private static Image GetGdiImage(StiView view, Rect rect, out float scaleFactor)
        {
            scaleFactor = 1;

            if (view.ImageToDrawIsMetafile())
            {
                // When printing, the metafile is requested at scale 3. The helper takes
                // scaleFactor by ref and may change it.
                if (view.IsPrinting) scaleFactor = 3f;

                // The metafile image is disposed once the bitmap has been made from it. If none is
                // returned, the method continues to the ordinary path.
                using (var image = view.TakeGdiImageToDraw(1f))
                {
                    if (image != null)
                        return StiWpfComponentImageHelper.GetBitmapFromMetafile(image, rect, ref scaleFactor);
                }
            }

            var gdiImageZoom = 1f;

            if (view.ImageToDrawIsSvg())
            {
                var zoom = view.Report?.Info?.Zoom;
                // SVG content is rendered at the report zoom clamped to 1..3. Example: 0.5 gives
                // 1, 2 gives 2, 5 gives 3, and a missing report or info gives 1.
                gdiImageZoom = (float)Math.Min(Math.Max(zoom ?? 1, 1), 3);
                scaleFactor = gdiImageZoom;
            }

            var gdiImage = view.TakeGdiImageToDraw(gdiImageZoom);
            if (gdiImage != null) return gdiImage;

            // Falls back to requesting a 200x200 image when the zoomed request returns null.
            gdiImage = view.TryTakeGdiImageToDraw(200, 200, true, false);
            return gdiImage;
        }

		/// <summary>
		/// Assumes the component is an StiView.
		/// </summary>
		public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
		{
			var view = component as StiView;

            var backColor = StiBrush.ToColor(view.Brush);

            // A transparent view brush becomes white with alpha 1 for PDF, XPS and PNG. For other
            // formats it takes the page brush colour, or white if that is also transparent or
            // empty. The colour is only used on the DrawingVisual path.
            if (backColor.A == 0)
            {
                if (format == StiExportFormat.Pdf || format == StiExportFormat.Xps || format == StiExportFormat.ImagePng)
                    backColor = System.Drawing.Color.FromArgb(1, 255, 255, 255);
                else
                {
                    if (view.Page != null)
                    {
                        backColor = StiBrush.ToColor(view.Page.Brush);
                    }

                    if (backColor.A == 0 || backColor.Equals(System.Drawing.Color.Empty))
                        backColor = System.Drawing.Color.White;
                }
            }


            if (view.ObjectToDraw is ImageSource) return GetImageSource(view);

            if (view.ObjectToDraw is DrawingVisual)
            {
                return GetDrawingVisual(view, zoom, backColor.ToWpfColor());
            }

            // Any other content goes to the GDI painter registered for StiView, which receives
            // zoom by ref.
            var painter = StiPainter.GetPainter(typeof(StiView), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
		}

        private static Image GetImageSource(StiView view)
        {
            var paintRect = view.GetPaintRectangle(true, false);
            // The WPF image is rendered at the paint rectangle's size, truncated to whole pixels.
            return StiWpfControlsImageHelper.GetImage(view.ObjectToDraw as ImageSource, (int)paintRect.Width, (int)paintRect.Height);
        }

        private static Image GetDrawingVisual(StiView view, float zoom, System.Windows.Media.Color? fillColor = null)
        {
            // The inherited UseCurrentZoomForDrawDrop flag is passed as the second argument when
            // the paint rectangle is taken.
            var useCurrentZoom = UseCurrentZoomForDrawDrop;
            var rect = view.GetPaintRectangle(true, useCurrentZoom);

            var drawing = view.ObjectToDraw as DrawingVisual;
            // A DrawingVisual may only be used on its owning dispatcher's thread. From any other
            // thread the rendering runs through the synchronous Dispatcher.Invoke, so image is set
            // before it is returned.
            if (!drawing.Dispatcher.CheckAccess())
            {
                Image image = null;
                var zoom2 = zoom;
                drawing.Dispatcher.Invoke(() =>
                {
                    var drawingVisual = new DrawingVisual();
                    var drawingContext = drawingVisual.RenderOpen();
                    var brush = new VisualBrush();
                    brush.Visual = drawing;
                    drawingContext.DrawRectangle(brush, null, new Rect(0, 0, rect.Width, rect.Height));
                    drawingContext.Close();
                    // Adding 0.5 before rounding rounds fractional sizes up. Example: 100.2
                    // becomes 100.7 and rounds to 101.
                    image = StiWpfControlsImageHelper.GetImage(drawingVisual, (int)Math.Round(rect.Width + 0.5), (int)Math.Round(rect.Height + 0.5), zoom2, fillColor);
                });
                return image;
            }

            var visualBrush = new VisualBrush();
            visualBrush.Visual = drawing;

            var drawingVisual2 = new DrawingVisual();
            var drawingContext2 = drawingVisual2.RenderOpen();
            // The visual is painted through a VisualBrush into a fresh DrawingVisual sized to the
            // paint rectangle, and that DrawingVisual is converted to an image.
            drawingContext2.DrawRectangle(visualBrush, null, new Rect(0, 0, rect.Width, rect.Height));
            drawingContext2.Close();

            return StiWpfControlsImageHelper.GetImage(drawingVisual2, (int)Math.Round(rect.Width + 0.5), (int)Math.Round(rect.Height + 0.5), zoom, fillColor);
		}

		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
            var view = component as StiView;

            // In a pass that draws only the topmost border sides, a view whose border is not
            // topmost has nothing to draw.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !view.Border.Topmost)
                return;

            // Only a WPF DrawingContext is accepted; any other context throws.
            if (!(e.Context is DrawingContext)) 
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			// Painting handlers run only in the formatting pass and may set e.Cancel to skip the
			// drawing below.
			if (e.DrawBorderFormatting)
				view.InvokePainting(view, e);

			if (!e.Cancel)
			{
				// Disabled views are still drawn in the designer.
				if (view.Enabled || view.IsDesigning)
				{
					var dc = e.Context as DrawingContext;
					var rect = view.GetPaintRectangle(true, false);
					var paintRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

                    if (paintRect.Width > 0 && paintRect.Height > 0)
					{
						if (e.DrawBorderFormatting)
						{
						    var backSolidBrush = view.Brush as StiSolidBrush;
                            // In the designer, with FillComponent on, a transparent view with no
                            // image gets a translucent green fill (alpha 50) so its area stays
                            // visible.
                            if (backSolidBrush != null &&
                                backSolidBrush.Color == System.Drawing.Color.Transparent &&
                                view.Report.Info.FillComponent &&
                                view.IsDesigning &&
                                !view.ExistImageToDraw())
                            {
                                var fillColor = Colors.Green;
                                fillColor.A = 50;
                                var brush = new SolidColorBrush(fillColor);
                                StiWpfDrawing.DrawRectangle(dc, brush, null, paintRect);
                            }
						    else
                                StiWpfDrawing.DrawRectangle(dc, view.Brush.ToWpfBrush(false), null, paintRect);
						}

						// Drawing order fixes layering: background, then image, markers and
						// border, with event and condition indicators on top.
						if (e.DrawBorderFormatting)
							PaintImage(view, dc, paintRect);

						if (e.DrawBorderFormatting)
							PaintMarkers(view, dc, paintRect);
                        
                        // The border is drawn only when the view has no highlight state.
                        if (view.HighlightState == StiHighlightState.None)
					    {
							PaintBorder(view, dc, paintRect, view.Page.Zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !view.Border.Topmost);
						}

						if (e.DrawBorderFormatting)
						{
							PaintEvents(view, dc, paintRect);
							PaintConditions(view, dc, paintRect);
						}
					}
				}
			}
			// Cancel is reset after the pass, so a handler's cancel is no longer set in e when
			// Painted is raised or after the method returns.
			e.Cancel = false;

			if (e.DrawBorderFormatting)
				view.InvokePainted(view, e);
		}
    }
}
