/*
 * Draws a report page onto a WPF DrawingContext and supplies the page-number and watermark helpers
 * it uses. Paint runs the whole sequence: it raises the page's Painting event, draws the behind
 * watermark, raises the page-painting event, paints child components and the border shifted by the
 * margins, and draws the front watermark. It then adds design-time overlays such as segment grids,
 * order or quick info and the inherited image, draws a centered caption, and finally raises the
 * page-painted event. Each PushTransform or PushClip is matched by a Pop before the next step, so
 * every step starts from the origin Paint received. Watermark bitmaps are delegated to the GDI
 * page painter.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;
using System.Windows;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Units;
using Stimulsoft.Base.Localization;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	#region StiPainter.GdiPainters.StiPageWpfPainter (Component="StiPage")
	/// <summary>
    /// Paints objects of the StiPage type in the Wpf style.
    /// </summary>
    public class StiPageWpfPainter : StiContainerWpfPainter, IStiPagePainter
    {
        #region IStiPagePainter.PaintPageNumber()
		/// <summary>
		/// Draws the localized page-component caption followed by pageNumber, in translucent blue
		/// at 14 points, into pageRect; nothing is drawn when page.Zoom is 0.1 or below.
		/// </summary>
		public virtual void PaintPageNumber(StiPage page, DrawingContext dc, int pageNumber, Rect pageRect)
		{
			if (page.Zoom > 0.1)
			{
                var color = Colors.Blue;
                // Colors.Blue returns a struct copy, so setting A to 100 of 255 changes only this
                // local color.
                color.A = 100;

                var textInfo = new StiTextInfo();
                textInfo.Text = StiLocalization.Get("Components", "StiPage") + pageNumber.ToString();
                textInfo.Brush = new SolidColorBrush(color);
                textInfo.Rect = pageRect;
                textInfo.FontSizeInPoints = 14;

                StiTextHelper.DrawText(dc, textInfo);
			}
		}
        #endregion

        #region IStiPagePainter.GetWatermarkImage()
        /// <summary>
        /// Both overloads look up the registered GDI painter for StiPage and pass the call on to
        /// it, so watermark bitmaps come from the GDI rendering path even here.
        /// </summary>
        public System.Drawing.Bitmap GetWatermarkImage(StiPage page, double zoom)
        {
            StiPageGdiPainter painter = StiPainter.GetPainter(typeof(StiPage), Base.StiGuiMode.Gdi) as StiPageGdiPainter;
            return painter.GetWatermarkImage(page, zoom);
        }

        public System.Drawing.Bitmap GetWatermarkImage(StiPage page, double zoom, bool useMargins)
        {
            StiPageGdiPainter painter = StiPainter.GetPainter(typeof(StiPage), Base.StiGuiMode.Gdi) as StiPageGdiPainter;
            return painter.GetWatermarkImage(page, zoom, useMargins);
        }
		#endregion

		#region IStiWatermarkPainter.PaintText
		/// <summary>
		/// Draws watermark text only when the watermark is enabled and its text is non-null and
		/// non-empty; the text is centered both ways in rect, rotated by watermark.Angle, and
		/// neither wrapped nor trimmed, so long text may run past rect.
		/// </summary>
		public virtual void PaintText(StiWatermark watermark, DrawingContext dc, Rect rect, bool isPrinting)
		{
			if (watermark.Enabled && (watermark.Text != null) && (watermark.Text.Length > 0))
			{
                var textInfo = new StiTextInfo();
				textInfo.Text = watermark.Text;
				textInfo.Brush = StiBrushHelper.BrushToWpfBrush(watermark.TextBrush);
				textInfo.Rect = rect;
                textInfo.Font = watermark.Font;
                // The point size is taken from the font only when one is set; otherwise
                // StiTextInfo keeps its own size.
                if (watermark.Font != null)
                    textInfo.FontSizeInPoints = watermark.Font.Size;
				textInfo.HorizontalAlignment = System.Windows.TextAlignment.Center;
				textInfo.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textInfo.Angle = watermark.Angle;
				textInfo.TextTrimming = System.Windows.TextTrimming.None;
				textInfo.TextWrapping = System.Windows.TextWrapping.NoWrap;
				textInfo.FlowDirection = watermark.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
				StiTextHelper.DrawText(dc, textInfo);
			}
		}
        #endregion

        #region IStiWatermarkPainter.PaintImage
        /// <summary>
        /// Draws the watermark image clipped to rect; the clip pushed here is removed by the Pop at
        /// the end, so the stretched, tiled and aligned modes all stay inside rect.
        /// </summary>
        public virtual void PaintImage(StiWatermark watermark, DrawingContext dc, Rect rect)
		{
			if (watermark.Enabled && (watermark.TakeGdiImage() != null))
			{
                dc.PushClip(new RectangleGeometry(rect));
				ImageSource watermarkImage = StiImageHelper.GetImageSource(watermark.TakeGdiImage());
				if (watermark.ImageStretch)
				{
                    Rect drawRect = rect;
					// Aspect-ratio fit scales by the smaller of the two ratios and shifts along
					// the other axis by half the leftover space: for a 200x100 rect at the origin
					// and a 50x50 image, rx = 4 and ry = 2, so the width becomes 100 and X becomes
					// (200 - 100) / 2 = 50 while the height stays 100.
					if (watermark.AspectRatio)
					{
						double rx = drawRect.Width / watermarkImage.Width;
						double ry = drawRect.Height / watermarkImage.Height;
						if (rx > ry)
						{
							drawRect.X = (drawRect.Width - watermarkImage.Width * ry) / 2;
							drawRect.Width = watermarkImage.Width * ry;
						}
						else
						{
							drawRect.Y = (drawRect.Height - watermarkImage.Height * rx) / 2;
							drawRect.Height = watermarkImage.Height * rx;
						}
					}

					dc.DrawImage(watermarkImage, drawRect);
				}
				else
				{
                    // Without stretching, the drawn size is the GDI image's size times
                    // ImageMultipleFactor, e.g. a 100x40 image with factor 1.5 is drawn 150x60,
                    // either repeated across rect or placed once according to ImageAlignment.
                    double multiple = watermark.ImageMultipleFactor;
                    Size imageSize = new Size(watermark.TakeGdiImage().Size.Width * multiple, watermark.TakeGdiImage().Height * multiple);
					if (watermark.ImageTiling)
					{
						PaintTileImage(watermarkImage, dc, rect, imageSize);
					}
					else
					{
                        Stimulsoft.Base.Drawing.RectangleD drawRect = Stimulsoft.Base.Drawing.StiRectangleUtils.AlignSizeInRect(
                            new Stimulsoft.Base.Drawing.RectangleD(rect.X, rect.Y, rect.Width, rect.Height), new Stimulsoft.Base.Drawing.SizeD(imageSize.Width, imageSize.Height),
                            watermark.ImageAlignment);

                        Rect wpfDrawRect = new Rect(drawRect.X, drawRect.Y, drawRect.Width, drawRect.Height);
                        dc.DrawImage(watermarkImage, wpfDrawRect);
					}
				}
                dc.Pop();
			}
		}
        #endregion

        #region IStiWatermarkPainter.PaintTileImage
        /// <summary>
		/// Images drawing in the tiling mode.
		/// </summary>
		/// <param name="dc">Drawing context.</param>
		/// <param name="rect">Watermark image rectangle.</param>
		/// <param name="imageSize">New image size.</param>
		public virtual void PaintTileImage(ImageSource watermarkImage, DrawingContext dc, Rect rect, Size imageSize)
		{
			// Tiles start at rect's top-left and step by imageSize; a tile is started while its
			// origin lies inside rect, so the last row and column may overhang and depend on a
			// clip like the one PaintImage pushes.
			for (double y = rect.Y; y < rect.Bottom; y += imageSize.Height)
			{
				for (double x = rect.X; x < rect.Right; x += imageSize.Width)
					dc.DrawImage(watermarkImage, new Rect(x, y, imageSize.Width, imageSize.Height));
			}
		}
		#endregion

        /// <summary>
        /// Draws the image and text passes whose ShowImageBehind or ShowBehind setting equals
        /// isBehind, over a rect of the page's display size converted with ConvertToHInches; Paint
        /// calls this with true before components and with false after them, so each part appears
        /// in exactly one of the two calls.
        /// </summary>
        public void PaintWatermark(StiPage page, DrawingContext dc, bool isBehind)
        {
            var pageWidth = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
            var pageHeight = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);
            var wmPageRect = new Rect(0, 0, pageWidth, pageHeight);

            if (page.Watermark.ShowImageBehind == isBehind)
                PaintImage(page.Watermark, dc, wmPageRect);

            if (page.Watermark.ShowBehind == isBehind)
                PaintText(page.Watermark, dc, wmPageRect, page.IsPrinting);
        }

        public override void Paint(StiComponent comp, StiPaintEventArgs e)
        {
            // Only a WPF DrawingContext is accepted; any other context type throws before anything
            // is drawn or any event is raised.
            if (!(e.Context is DrawingContext)) throw new System.Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            StiPage page = comp as StiPage;

            // In the designer, the page's selection list is emptied at the start of every paint.
            if (page.IsDesigning) page.SelectedComponents.Clear();
            DrawingContext dc = e.Context as DrawingContext;

            page.InvokePainting(page, e);

            //paint offset
            StiUnit unit = page.Unit;
            // The offsets are the left and top margins, pageWidth and pageHeight the full page
            // size, and paintWidth and paintHeight the display rectangle, all converted with
            // ConvertToHInches from the page's unit.
            var offsetX = unit.ConvertToHInches(page.Margins.Left);
            var offsetY = unit.ConvertToHInches(page.Margins.Top);

            //paint rect
            var paintWidth = unit.ConvertToHInches(page.DisplayRectangle.Width);
            var paintHeight = unit.ConvertToHInches(page.DisplayRectangle.Height);

            //page size
            var pageWidth = unit.ConvertToHInches(page.Width);
            var pageHeight = unit.ConvertToHInches(page.Height);

            //draw behind watermark
            PaintWatermark(page, dc, true);

            // The page-context event gets the clip rectangle, a rectangle at the margin offset
            // with the page size, and one at the origin with the display size; the int casts
            // truncate, so 12.7 becomes 12.
            var pcEvent = new StiPageContextPaintEventArgs(dc, e.ClipRectangle.ToRectangle(), new System.Drawing.Rectangle((int)offsetX, (int)offsetY, (int)pageWidth, (int)pageHeight),
                new System.Drawing.Rectangle(0, 0, (int)paintWidth, (int)paintHeight), page.Report.IsPrinting, page.Report.IsDesigning);
            // Page-painting handlers draw with the context shifted back by the margins; the Pop
            // right after restores it before components are painted.
            dc.PushTransform(new TranslateTransform(-offsetX, -offsetY));
            StiPage.InvokePagePainting(page, pcEvent);
            dc.Pop();
            // Cancel is reset so Painted is raised whatever the Painting handlers set; Paint does
            // not read it to skip any drawing.
            e.Cancel = false;
            page.InvokePainted(page, e);

            // Child components are painted in coordinates whose origin is the top-left margin
            // corner.
            dc.PushTransform(new TranslateTransform(offsetX, offsetY));

            //draw component
            PaintComponents(page, e);
            dc.Pop();

            //draw border
            dc.PushTransform(new TranslateTransform(offsetX, offsetY));
            // The border covers the full page size from that same margin-shifted origin.
            PaintBorder(page, dc, new Rect(0, 0, pageWidth, pageHeight));
            dc.Pop();

            //draw before watermark
            // Both watermark passes cover the whole paper from the page origin, as the designers
            // draw them.
            PaintWatermark(page, dc, false);

            #region Paint segments
            if (!page.DenyDrawSegmentMode)
            {
                // Segment overlays appear when segments exist and the page is not printing, or
                // when designing in page-break preview; DenyDrawSegmentMode suppresses both cases.
                if ((!page.IsPrinting && (page.SegmentPerWidth > 1 || page.SegmentPerHeight > 1)) ||
                    (page.Report.Info.ViewMode == StiViewMode.PageBreakPreview && page.IsDesigning))
                {
                    dc.PushTransform(new TranslateTransform(offsetX, offsetY));
                    if (page.SegmentPerWidth > 1 || page.SegmentPerHeight > 1)
                    {
                        // Each segment is the page size divided by the segment count in that
                        // direction; with Width 8 and SegmentPerWidth 2, segmentWidth is
                        // ConvertToHInches(4).
                        var segmentWidth = page.Unit.ConvertToHInches(page.Width / page.SegmentPerWidth);
                        var segmentHeight = page.Unit.ConvertToHInches(page.Height / page.SegmentPerHeight);
                        var penGrid = new Pen(Brushes.Blue, 2);
                        penGrid.DashStyle = DashStyles.Dash;
                        double posY = 0;
                        int segment = 1;
                        // Outside the designer the first label is this page's report page number;
                        // otherwise numbering starts at 1, and it rises left to right, row by row.
                        if (!page.IsDesigning && page.Report.RenderedPages.Count > 0)
                            segment = page.Report.GetPageNumber(page.Report.RenderedPages.IndexOf(page));
                        for (int indexY = 0; indexY < page.SegmentPerHeight; indexY++)
                        {
                            double posX = 0;
                            posY += segmentHeight;
                            for (int indexX = 0; indexX < page.SegmentPerWidth; indexX++)
                            {
                                posX += segmentWidth;
                                // A dashed vertical line follows every column but the last, and
                                // the label rect is the cell just passed: with two columns of
                                // width w, the first pass has posX = w and X = 0, the second posX
                                // = 2w and X = w.
                                if (indexX < page.SegmentPerWidth - 1)
                                    StiWpfDrawing.DrawLine(dc, penGrid, new Point(posX, 0), new Point(posX, page.Unit.ConvertToHInches(page.Height)));

                                Rect drawSegmentRect = new Rect(posX - segmentWidth, posY - segmentHeight, segmentWidth, segmentHeight);
                                // Right-to-left mirrors the columns: X = 2w - posX puts the first
                                // label at w and the second at 0.
                                if (StiOptions.Viewer.IsRightToLeft)
                                {
                                    drawSegmentRect.X = page.SegmentPerWidth * segmentWidth - posX;
                                }
                                PaintPageNumber(page, dc, segment, drawSegmentRect);
                                segment++;
                            }
                            // Horizontal dividers likewise follow every row except the last.
                            if (indexY < page.SegmentPerHeight - 1)
                                StiWpfDrawing.DrawLine(dc, penGrid, new Point(0, posY), new Point(page.Unit.ConvertToHInches(page.Width), posY));
                        }
                    }
                    else
                    {
                        // Page-break preview without segments labels the whole page as number 1.
                        PaintPageNumber(page, dc, 1, new Rect(0, 0, pageWidth, pageHeight));
                    }
                    // A solid blue outline frames the page size, still inside the margin
                    // translation that the following Pop removes.
                    var pen = new Pen(Brushes.Blue, 2);
                    StiWpfDrawing.DrawRectangle(dc, null, pen, new Rect(0, 0, pageWidth, pageHeight));
                    dc.Pop();
                }
            }
            #endregion

            #region Paint order
            // Order and quick-info overlays are painted only in the designer, even when the report
            // enables them.
            if (page.Report.Info.ShowOrder || (page.Report.Info.QuickInfoOverlay && page.Report.Info.QuickInfoType != StiQuickInfoType.None))
            {
                if (page.IsDesigning) this.PaintOrderAndQuickInfo(page, dc, string.Empty);
            }
            #endregion

            // The inherited image is drawn only while designing and when the page has a report.
            if ((page.IsDesigning) && (page.Report != null)) PaintInheritedImage(page, dc);
            // The caption is gray at alpha 50, or opaque light gray when printing, and is laid out
            // over the display size starting at minus the margins.
            var color = Color.FromArgb(50, 100, 100, 100);
            if (page.IsPrinting) color = Colors.LightGray;
            var brush = new SolidColorBrush(color);
            Rect rect = new Rect(-offsetX, -offsetY, paintWidth, paintHeight);

            // The caption text is joined from one character of each of four type names.
            var s = string.Concat(new object[]
            {
                ((System.Windows.Forms.DockStyle)page.DockStyle).GetType().Name[0],
                typeof(Report.Dictionary.IStiEnumerator).Name[4],
                page.Margins.GetType().Name[3],
                page.Orientation.GetType().Name[7]
            });
            // The 200-size Arial text is limited to rect's size and centered: for a 600-wide rect
            // and a 300-wide text, pos.X is rect.Left + 150.
            var text = new FormattedText(s, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 200, brush);
            text.MaxTextWidth = rect.Width;
            text.MaxTextHeight = rect.Height;
            text.TextAlignment = TextAlignment.Center;

            Point pos = new Point(rect.Left + (rect.Width - text.Width) / 2, rect.Top + (rect.Height - text.Height) / 2);
            dc.DrawText(text, pos);
            // Page-painted handlers run last, with the same margin shift as the page-painting
            // handlers, over everything drawn above.
            dc.PushTransform(new TranslateTransform(-offsetX, -offsetY));
            StiPage.InvokePagePainted(page, pcEvent);
            dc.Pop();
        }
    }
	#endregion
}
