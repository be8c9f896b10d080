/*
 * Draws a signature component onto a WPF DrawingContext, either as vector content or, while
 * printing, as a raster image produced by the GDI painter for the same component type. Paint sets
 * up a translate-and-clip frame at the component's paint rectangle and draws the body through
 * DrawSignature in local coordinates that start at 0,0. It then pops that frame and draws markers,
 * border, event and condition overlays in page coordinates. DrawSignature picks its content by
 * SignatureType: a centered watermark for an empty digital ID, typed name and initials, or a
 * custom image with text and a captured signature image layered on top. Pushes onto the drawing
 * context are paired with Pops inside the same method.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
	public class StiSignatureWpfPainter : StiComponentWpfPainter
	{
		#region Methods
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			var signature = component as StiSignature;

			// The context type is checked before Cancel, so a context that is not a DrawingContext
			// throws even when painting is cancelled.
			if (!(e.Context is System.Windows.Media.DrawingContext))
                throw new System.Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            if (e.Cancel) return;

            // Disabled components are skipped only outside the designer; while designing they are
            // still drawn.
            if (!component.Enabled && !component.IsDesigning)
                return;

            var dc = e.Context as DrawingContext;

            // rect is the component's paint rectangle; rect2 is its WPF Rect form, used for the
            // size check and for the page-coordinate overlays after the Pops.
            var rect = component.GetPaintRectangle(true, false);
            var rect2 = StiRectangleHelper.RectangleDToRect(rect);

            // Returning here, before anything is pushed, leaves the context stack untouched for
            // empty or inverted rectangles.
            if (rect2.Width <= 0 || rect2.Height <= 0)
                return;

            // After this translate and clip, content is drawn in local coordinates from 0,0 to the
            // component's width and height and is cut at its edges; the two Pops below undo them
            // in reverse order.
            dc.PushTransform(new TranslateTransform(rect.X, rect.Y));
            dc.PushClip(new RectangleGeometry(new Rect(0, 0, rect.Width, rect.Height)));

            // When printing, the body is rasterized by GetImage at zoom 1 and the bitmap is scaled
            // into the local rectangle; otherwise it is drawn as vector content.
            if (component.IsPrinting)
            {
                float zoom = 1;
                using (System.Drawing.Image image = GetImage(signature, ref zoom, StiExportFormat.None))
                {
                    dc.DrawImage(StiWpfImageHelper.GetImageSource(image), new Rect(0, 0, rect2.Width, rect2.Height));
                }
            }
            else
            {
                // DrawTopmostBorderSides and DrawBorderFormatting become DrawSignature's
                // drawBorder and drawFormatting flags.
                DrawSignature(signature, dc, new Rect(0, 0, rect2.Width, rect2.Height), e.DrawTopmostBorderSides, e.DrawBorderFormatting);
            }

            // These Pops remove the clip and then the translation, so everything below is drawn in
            // page coordinates and is no longer clipped to the component.
            dc.Pop();
            dc.Pop();

            if (e.DrawBorderFormatting)
            {
                PaintMarkers(signature, dc, rect2);
            }

            // The border is skipped while the component is highlighted; the last argument allows
            // non-topmost sides in every case and topmost sides only when the caller asks for
            // them.
            if (component.HighlightState == StiHighlightState.None)
            {
                PaintBorder(component, dc, rect2, component.Page.Zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !signature.Border.Topmost);
            }

            // Event and condition overlays are drawn only on the formatting pass.
            if (e.DrawBorderFormatting)
            {
                PaintEvents(signature, dc, rect2);
                PaintConditions(component, dc, rect2);
            }
        }

        /// <summary>
        /// Rendering is delegated to the GDI painter registered for StiSignature; zoom is passed by
        /// reference so that painter can change it for the caller.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var gdiPainter = StiPainter.GetPainter(typeof(StiSignature), StiGuiMode.Gdi) as StiGdiPainter;
            return gdiPainter.GetImage(component, ref zoom, format);
        }

        private void DrawSignature(StiSignature signature, DrawingContext dc, Rect rect, bool drawBorder, bool drawFormatting)
        {
            // This clip is removed by the final Pop at the end of the method, after whichever
            // content branch runs.
            dc.PushClip(new RectangleGeometry(rect));

            if (drawFormatting)
            {
                // A fully transparent solid fill in the designer is replaced by a light
                // translucent blue so the component's area stays visible; any other brush, and
                // every brush outside the designer, is converted as it is.
                var brush = signature.Brush is StiSolidBrush brushSolid && brushSolid.Color == System.Drawing.Color.Transparent && signature.IsDesigning
                    ? new SolidColorBrush(Color.FromArgb(50, 84, 175, 220))
                    : StiBrushHelper.BrushToWpfBrush(signature.Brush);

                dc.DrawRectangle(brush, null, rect);
            }

            // Topmost borders are drawn only when drawBorder is set and non-topmost ones only when
            // drawFormatting is set, so each kind belongs to one pass.
            if ((drawBorder && signature.Border.Topmost) || (drawFormatting && !signature.Border.Topmost))
            {
                // In the designer, a border with no sides gets a gray dashed outline in its place.
                if (signature.Border.Side == StiBorderSides.None && signature.IsDesigning)
                {
                    var graySME = new Pen(Brushes.Gray, 1) { DashStyle = StiPenHelper.GetPenStyle(StiPenStyle.Dash) };
                    dc.DrawRectangle(null, graySME, rect);
                }

                if (signature.HighlightState == StiHighlightState.None)
                {
                    PaintBorder(signature, dc, rect, true, true);
                }
            }

            var compSize = rect;

            switch (signature.SignatureType)
            {
                // The localized empty-ID watermark is red 17-unit Segoe UI, wrapped at the
                // component width and centered both ways; e.g. width 200 and a 150-wide text give
                // x = X + 25.
                case StiSignatureViewType.DigitalIdEmpty:
                    {
                        var formatedText = new FormattedText(StiLocalization.Get("Signature", "DigitalSignatureEmptyWatermark"),
                           System.Globalization.CultureInfo.CurrentCulture,
                           System.Windows.FlowDirection.LeftToRight,
                           new Typeface("Segoe UI"), 17, Brushes.Red)
                        { MaxTextWidth = compSize.Width };

                        dc.DrawText(formatedText, new System.Windows.Point(compSize.X + (compSize.Width - formatedText.Width) / 2, compSize.Y + (compSize.Height - formatedText.Height) / 2));
                    }
                    break;

                case StiSignatureViewType.BasicText:
                    {
                        // If no font is found for the style, nothing is drawn for this view type.
                        var fontFamily = StiWpfSignatureHelper.GetFont(signature.Type.Style);

                        if (fontFamily != null)
                        {
                            // Name and initials start 12 units in from the left edge, are drawn at
                            // size 24, and are each centered vertically.
                            var x = rect.X + 12;

                            if (!string.IsNullOrEmpty(signature.Type.FullName))
                            {
                                var formatedText = new FormattedText(signature.Type.FullName,
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    System.Windows.FlowDirection.LeftToRight,
                                    new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), 24, Brushes.Black);

                                dc.DrawText(formatedText, new System.Windows.Point(x, rect.Y + (rect.Height - formatedText.Height) / 2));
                                // The initials follow the name after a 12-unit gap; e.g. a
                                // 100-wide name drawn at X + 12 puts the initials at X + 124.
                                x += formatedText.Width + 12;
                            }

                            // Without a full name, the initials take the first position, X + 12.
                            if (!string.IsNullOrEmpty(signature.Type.Initials))
                            {
                                var formatedText = new FormattedText(signature.Type.Initials,
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    System.Windows.FlowDirection.LeftToRight,
                                    new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), 24, Brushes.Black);

                                dc.DrawText(formatedText, new System.Windows.Point(x, rect.Y + (rect.Height - formatedText.Height) / 2));
                            }
                        }
                    }
                    break;

                case StiSignatureViewType.CustomImageAndText:
                    {
                        if (signature.Image != null && signature.Image.Image != null)
                        {
                            // The stored image bytes are decoded into a bitmap through a memory
                            // stream.
                            var bitmap = new BitmapImage();

                            bitmap.BeginInit();
                            bitmap.StreamSource = new System.IO.MemoryStream(signature.Image.Image);
                            bitmap.EndInit();

                            // Stretch without aspect ratio fills the whole rectangle, whatever the
                            // image's proportions.
                            if (signature.Image.Stretch && !signature.Image.AspectRatio)
                            {
                                dc.DrawImage(bitmap, compSize);
                            }
                            else
                            {
                                double imageX = compSize.X;
                                double imageY = compSize.Y;

                                // Otherwise the bitmap's pixel width and height become its drawing
                                // size, unless it is stretched with aspect ratio.
                                var imageSize = new Size(bitmap.PixelWidth, bitmap.PixelHeight);

                                if (signature.Image.Stretch && signature.Image.AspectRatio)
                                {
                                    // Stretch with aspect ratio uses a square whose side is the
                                    // smaller of the component's width and height, regardless of
                                    // the image's shape; e.g. 200 by 80 gives 80 by 80, which
                                    // centered horizontally sits at X + 60.
                                    var imageSide = Math.Min(rect.Width, rect.Height);

                                    imageSize = new Size(imageSide, imageSide);
                                }

                                // An alignment value not listed here keeps the left or top
                                // position set above.
                                switch (signature.Image.HorAlignment)
                                {
                                    case StiHorAlignment.Left:
                                        imageX = compSize.X;
                                        break;

                                    case StiHorAlignment.Center:
                                        imageX = compSize.X + (compSize.Width - imageSize.Width) / 2;
                                        break;

                                    case StiHorAlignment.Right:
                                        imageX = compSize.Right - imageSize.Width;
                                        break;
                                }

                                switch (signature.Image.VertAlignment)
                                {
                                    case StiVertAlignment.Top:
                                        imageY = compSize.Y;
                                        break;

                                    case StiVertAlignment.Center:
                                        imageY = compSize.Y + (compSize.Height - imageSize.Height) / 2;
                                        break;

                                    case StiVertAlignment.Bottom:
                                        imageY = compSize.Bottom - imageSize.Height;
                                        break;
                                }

                                dc.DrawImage(bitmap, new Rect(imageX, imageY, imageSize.Width, imageSize.Height));
                            }
                        }

                        if (!string.IsNullOrEmpty(signature.Text.Text))
                        {
                            // Font size is scaled by 4/3 to turn points into WPF units of 1/96
                            // inch, e.g. 9 pt becomes 12; MaxTextWidth wraps the text at the
                            // component width.
                            var formatedText = new FormattedText(signature.Text.Text,
                                System.Globalization.CultureInfo.CurrentCulture,
                                System.Windows.FlowDirection.LeftToRight,
                                new Typeface(signature.Text.Font.Name),
                                signature.Text.Font.Size * 4f / 3f,
                                signature.Text.Color.ToWpfBrush())
                            { MaxTextWidth = compSize.Width };

                            // Bold is rendered as SemiBold weight.
                            if ((signature.Text.Font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                            {
                                formatedText.SetFontWeight(FontWeights.SemiBold);
                            }

                            if ((signature.Text.Font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                            {
                                formatedText.SetFontStyle(FontStyles.Italic);
                            }

                            // Width alignment is rendered as justified text, placed from the left
                            // edge like Left.
                            if (signature.Text.HorAlignment == StiTextHorAlignment.Width)
                            {
                                formatedText.TextAlignment = TextAlignment.Justify;
                            }

                            double x = 0;
                            double y = 0;

                            switch (signature.Text.HorAlignment)
                            {
                                case StiTextHorAlignment.Left:
                                case StiTextHorAlignment.Width:
                                    x = compSize.Left;
                                    break;

                                case StiTextHorAlignment.Center:
                                    x = compSize.Left + (compSize.Width - formatedText.Width) / 2;
                                    break;

                                case StiTextHorAlignment.Right:
                                    x = compSize.Right - formatedText.Width;
                                    break;
                            }

                            switch (signature.Text.VertAlignment)
                            {
                                case StiVertAlignment.Top:
                                    y = compSize.Top;
                                    break;

                                case StiVertAlignment.Center:
                                    y = compSize.Top + (compSize.Height - formatedText.Height) / 2;
                                    break;

                                case StiVertAlignment.Bottom:
                                    y = compSize.Bottom - formatedText.Height;
                                    break;
                            }

                            // The text is drawn after the custom image, so it lies over it.
                            dc.DrawText(formatedText, new System.Windows.Point(x, y));
                        }

                        // The signature image bytes are drawn last, stretched over the whole
                        // rectangle, on top of the image and text.
                        if (signature.SignatureImageBytes != null)
                        {
                            var bitmap = new BitmapImage();

                            bitmap.BeginInit();
                            bitmap.StreamSource = new System.IO.MemoryStream(signature.SignatureImageBytes);
                            bitmap.EndInit();

                            dc.DrawImage(bitmap, compSize);
                        }
                    }
                    break;
            }
            // Pops the clip pushed at the start of this method.
            dc.Pop();
        }
		#endregion
	}
}
