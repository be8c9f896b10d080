/*
 * Measures and paints a table-cell rich-text component on a WPF DrawingContext. The RTF is loaded
 * into a WPF RichTextBox and that control is drawn, either live through a VisualBrush on screen or
 * as a rendered bitmap when printing. In the designer, a cell bound to a data column shows a
 * placeholder line instead of the content. Paint raises the painting and painted events around the
 * drawing, and GetImage hands raster image creation to the GDI painter for StiRichText.
 */
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
namespace Stimulsoft.Report.Painters
{
	using System;
	using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.Table;
    using Stimulsoft.Report.Events;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report.Units;
    using Stimulsoft.Base;

    public class StiTableCellRichTextWpfPainter : StiComponentWpfPainter
    {
        #region StiTextPainter
        /// <summary>
        /// Rounds a positive value up to the next whole number: 2.3 gives 3, and 2.0 stays 2.
        /// </summary>
        private int RoundValue(float value)
        {
            int val = (int)value;
            if (val < value) val++;
            return val;
        }
        #endregion

        #region StiComponentWpfPainter.override
        /// <summary>
        /// Measures by laying out a new RichTextBox at the given width with unbounded height. The
        /// returned width is the input width, and the height is the box's desired height.
        /// </summary>
        public override SizeD Measure(double width, StiComponent comp)
        {
            RichTextBox rc = new RichTextBox();
            rc.Width = width;
            StiRtfHelper.SetRtf(rc, (comp as StiRichText).RtfText);

            // Marks layout as stale so the following Measure recomputes DesiredSize for the RTF
            // just loaded.
            rc.InvalidateMeasure();
            rc.Measure(new Size(width, double.PositiveInfinity));

            return new SizeD(width, rc.DesiredSize.Height);
        }

        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(typeof(StiRichText), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }
        #endregion

        #region StiCellRender
        private void DrawCellImage(DrawingContext dc, RectangleD rect)
        {
            if (rect.Width > 9 && rect.Height > 9)
            {
                var bitmap = new System.Windows.Media.Imaging.BitmapImage(
                    new Uri("pack://application:,,,/Stimulsoft.Report.Xbap;component/Painters/ComponentsPainters/Images/TableCellRichText.png", UriKind.RelativeOrAbsolute));
                dc.DrawImage(bitmap, new Rect(rect.X + 2, rect.Y + 3, bitmap.Width, bitmap.Height));
            }
        }
        #endregion

        /// <summary>
        /// Draws StiRichText component on devices WPF.
        /// </summary>
        /// <param name="component">StiRichText for drawing.</param>
        /// <param name="e">The StiPaintEventArgs with context WPF device.</param>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
            {
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            }

            // The component is cast with as and used as StiTableCellRichText throughout.
            StiTableCellRichText richText = component as StiTableCellRichText;

            richText.InvokePainting(richText, e);

            if (!richText.Enabled && !richText.IsDesigning)
            {
                e.Cancel = false;
                richText.InvokePainted(richText, e);
                return;
            }

            if (!e.Cancel)
            {
                if (richText.Enabled || richText.IsDesigning)
                {
                    DrawingContext dc = e.Context as DrawingContext;
                    RectangleD paintRect = richText.GetPaintRectangle(true, false);
                    // The background, the borders and the designer icon use the whole cell;
                    // only the text uses the rectangle reduced by the text margins.
                    RectangleD textPaintRect = richText.ConvertTextMargins(paintRect, true);
                    Rect rect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);
                    Rect textRect = new Rect(textPaintRect.X, textPaintRect.Y, textPaintRect.Width, textPaintRect.Height);

                    if (rect.Width > 0 && rect.Height > 0)
					{
						// The background comes from BackColor rather than Brush; in the designer,
						// transparent becomes white at alpha 150.
						if (richText.BackColor == System.Drawing.Color.Transparent && richText.IsDesigning)
						{
							System.Windows.Media.Color c = System.Windows.Media.Color.FromArgb(150, 255, 255, 255);

							StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(c), null, rect);
						}
						else
						{
							System.Windows.Media.Color c = StiColorHelper.ColorToWpfColor(richText.BackColor);

							StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(c), null, rect);
						}

                        if (component.IsSelected)
                        {
                            System.Windows.Media.Color c = System.Windows.Media.Color.FromArgb(80, 168, 205, 241);
                            StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(c), null, rect);
                        }

                        // In the designer, a cell bound to a data column shows a placeholder
                        // naming that column instead of the RTF. It is drawn in 10-unit black
                        // Arial, limited to the text rectangle.
                        if (textRect.Width > 0 && textRect.Height > 0 && richText.DataColumn != null && richText.DataColumn.Length > 0 && richText.IsDesigning)
                        {
                            FormattedText text = new FormattedText(
                                "Rtf from {" + richText.DataColumn + "}",
                                System.Globalization.CultureInfo.InvariantCulture,
                                FlowDirection.LeftToRight,
                                new Typeface("Arial"),
                                10,
                                Brushes.Black
                            );

                            text.MaxTextWidth = textRect.Width;
                            text.MaxTextHeight = textRect.Height;
                            dc.DrawText(text, textRect.Location);
                        }
                        else if (textRect.Width > 0 && textRect.Height > 0)
                        {
                            // Paint events
                            PaintEvents(richText, dc, rect);

                            PaintConditions(component, dc, rect);

                            // In this branch, event and condition overlays are drawn before the
                            // text, so the RTF covers them. On screen, the box is painted through
                            // a VisualBrush with Stretch None, clipped to textRect, and the clip
                            // is popped right after.
                            if (!component.IsPrinting)
                            {
                                dc.PushClip(new RectangleGeometry(textRect));

                                var rtb = new RichTextBox();
                                rtb.Background = new SolidColorBrush(StiColorHelper.ColorToWpfColor(richText.BackColor));
                                rtb.BorderBrush = null;

                                // Without word wrap, a very wide page width keeps each paragraph
                                // on one line; the clip or the bitmap bounds cut off whatever runs
                                // past the cell.
                                if (!richText.WordWrap)
                                    rtb.Document.PageWidth = 1000000;

                                rtb.Width = textRect.Width;
                                rtb.Height = textRect.Height;
                                StiRtfHelper.SetRtf(rtb, richText.RtfText);
                                var brush = new VisualBrush(rtb);
                                brush.Stretch = Stretch.None;

                                StiWpfDrawing.DrawRectangle(dc, brush, null, textRect);
                                dc.Pop();
                            }
                            else
                            {
                                var rtb = new RichTextBox();
                                rtb.Background = new SolidColorBrush(StiColorHelper.ColorToWpfColor(richText.BackColor));
                                rtb.BorderBrush = null;

                                if (!richText.WordWrap)
                                    rtb.Document.PageWidth = 1000000;

                                StiRtfHelper.SetRtf(rtb, richText.RtfText);
                                rtb.Width = textRect.Width;
                                rtb.Height = textRect.Height;
                                // The box is not part of any visual tree, so it is measured and
                                // arranged here; RenderTargetBitmap only renders content that has
                                // been laid out.
                                rtb.Measure(new Size(textRect.Width, textRect.Height));
                                rtb.Arrange(new Rect(0, 0, textRect.Width, textRect.Height));

                                // Pixel sizes are rounded up: 40.3 rounds to 40 and then becomes
                                // 41, while 40.6 rounds to 41 and stays 41.
                                int rectWidth = (int)Math.Round(textRect.Width, 0);
                                int rectHeight = (int)Math.Round(textRect.Height, 0);
                                if (rectWidth < textRect.Width)
                                {
                                    rectWidth += 1;
                                }
                                if (rectHeight < textRect.Height)
                                {
                                    rectHeight += 1;
                                }

                                // Renders at four times the size and at 384 DPI, so the bitmap
                                // keeps detail when scaled back into textRect. A 41x20 rect yields
                                // a 164x80 pixel bitmap.
                                float factor = 4f;
                                var rtbBmp = new System.Windows.Media.Imaging.RenderTargetBitmap(
                                    (int)(rectWidth * factor),
                                    (int)(rectHeight * factor),
                                    96 * factor,
                                    96 * factor,
                                    PixelFormats.Pbgra32);

                                rtbBmp.Render(rtb);

                                dc.DrawImage(rtbBmp, textRect);
                            }
                        }

                        PaintMarkers(richText, dc, rect);

						// The border is drawn here only when the highlight state is Hidden.
						if (richText.HighlightState == StiHighlightState.Hidden)
							PaintBorder(richText, dc, rect);

                        if (richText.IsDesigning)
                        {
                            DrawCellImage(dc, paintRect);
                        }
                    }
                }
            }

            // Cancel is reset before Painted on every path that reaches this point.
            e.Cancel = false;
            richText.InvokePainted(richText, e);
        }
    }
}
