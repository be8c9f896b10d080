/*
 * Paints a table cell holding RTF text onto a WPF DrawingContext and measures the height that text
 * needs at a given width. Measure and both drawing paths load the RTF into a new StiRichTextBox
 * through StiRtfHelper.SetRtf. Paint checks the border-pass flags and raises Painting, then fills
 * the background and selection. Next it draws the content, the markers, the border and, in the
 * designer, a small icon, and it finishes by raising Painted. The content is one of three things:
 * a designer caption naming the data column, a VisualBrush over the rich text box on screen, or a
 * bitmap rendered at four times the resolution while the component is printing.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Painters
{
	public class StiTableCellRichTextWpfPainter : StiComponentWpfPainter
	{
        #region Methods.Measure
        /// <summary>
        /// Rounds up to the next whole number: 2.3 gives 3 and 2.0 stays 2. For -2.3 the cast
        /// truncates toward zero, giving -2.
        /// </summary>
        private int RoundValue(float value)
        {
            int intValue = (int)value;
            if (intValue < value) intValue++;

            return intValue;
        }

        /// <summary>
        /// The height comes from laying out the RTF in a box of the given width with unlimited
        /// height, and the width returned is the input unchanged. comp is cast directly to
        /// StiRichText.
        /// </summary>
        public override SizeD Measure(double width, StiComponent comp)
        {
            var richTextBox = new StiRichTextBox
            {
                Width = width
            };

            StiRtfHelper.SetRtf(richTextBox, ((StiRichText)comp).RtfText);
            richTextBox.InvalidateMeasure();
            // With infinite available height, DesiredSize.Height after Measure is the height the
            // text needs at that width.
            richTextBox.Measure(new System.Windows.Size(width, double.PositiveInfinity));

            return new SizeD(
                width,
                richTextBox.DesiredSize.Height);
        }
        #endregion

        #region Methods
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            // Export images come from the GDI painter registered for StiRichText.
            var painter = StiPainter.GetPainter(typeof(StiRichText), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }

        private void DrawCellImage(DrawingContext dc, RectangleD rect)
        {
            // The icon is drawn only when the cell is larger than 9 units in both directions, at
            // its own size, offset 2 right and 3 down.
            if (rect.Width > 9 && rect.Height > 9)
            {
                var image = StiReportWpfImages.ComponentsPainters.TableCellRichText();

                dc.DrawImage(image.ToBitmapImage(), new Rect(rect.X + 2, rect.Y + 3, image.Width, image.Height));
            }
        }
        #endregion

        #region Methods.Paint
        #region Methods.Print
        public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
            #region Disable Paint
            var cellRichText = component as StiTableCellRichText;

            // In a pass that draws only topmost border sides, a cell whose border is not Topmost
            // is skipped with no events.
            if (e.DrawBorderFormatting == false && e.DrawTopmostBorderSides == true)
            {
                if (cellRichText.Border.Topmost == false) return;
            }
            #endregion

            if (e.Context as DrawingContext == null)
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            #region PrePaint
            // Painting is raised before the Enabled check. Outside the designer a disabled cell
            // then raises Painted with Cancel cleared, in any pass, and draws nothing.
            if (e.DrawBorderFormatting)
            {
                cellRichText.InvokePainting(cellRichText, e);
            }

            if (!cellRichText.Enabled && !cellRichText.IsDesigning)
            {
                e.Cancel = false;
                cellRichText.InvokePainted(cellRichText, e);
                return;
            }
            #endregion

            // A Painting handler can set e.Cancel to skip all drawing; Painted is still raised at
            // the end.
            if (!e.Cancel)
            {
                if (cellRichText.Enabled || cellRichText.IsDesigning)
                {
                    var dc = e.Context as DrawingContext;

                    #region Rectangle
                    var paintRect = cellRichText.GetPaintRectangle(true, false);
                    // The background, the borders and the designer icon use the whole cell;
                    // only the text uses the rectangle reduced by the text margins.
                    var textPaintRect = cellRichText.ConvertTextMargins(paintRect, true);
                    Rect rect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);
                    Rect textRect = new Rect(textPaintRect.X, textPaintRect.Y, textPaintRect.Width, textPaintRect.Height);
                    #endregion

                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        #region Paint Back color
                        if (e.DrawBorderFormatting)
                        {
                            // In the designer a transparent back colour is shown as white at alpha
                            // 150; otherwise the back colour itself fills the whole cell.
                            if (cellRichText.BackColor == System.Drawing.Color.Transparent &&
                                cellRichText.IsDesigning)
                            {
                                System.Windows.Media.Color color = System.Windows.Media.Color.FromArgb(150, 255, 255, 255);
                                StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(color), null, rect);
                            }
                            else
                            {
                                System.Windows.Media.Color backColor = cellRichText.BackColor.ColorToWpfColor();
                                StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(backColor), null, rect);
                            }

                            #region Selection
                            if (cellRichText.IsSelected)
                            {
                                System.Windows.Media.Color color = System.Windows.Media.Color.FromArgb(80, 168, 205, 241);
                                StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(color), null, rect);
                            }
                            #endregion
                        }
                        #endregion

                        #region Paint Image
                        // Content needs the formatting pass and a text rectangle that still has
                        // area after the margins are removed.
                        if (e.DrawBorderFormatting && textRect.Width > 0 && textRect.Height > 0)
                        {
                            // A cell bound to a data column shows the caption "Rtf from {column}"
                            // in the designer instead of the RTF.
                            if (!string.IsNullOrEmpty(cellRichText.DataColumn) && cellRichText.IsDesigning)
                            {
                                var formattedText = new FormattedText(
                                    "Rtf from {" + cellRichText.DataColumn + "}",
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    FlowDirection.LeftToRight,
                                    new Typeface("Arial"),
                                    10,
                                    System.Windows.Media.Brushes.Black,
                                    StiScaleUI.Factor);

                                formattedText.MaxTextWidth = textRect.Width;
                                formattedText.MaxTextHeight = textRect.Height;

                                dc.DrawText(formattedText, textRect.Location);
                            }
                            else
                            {
                                // Events and conditions are drawn before the text, so the text
                                // box, with its back-colour background, is painted over them.
                                PaintEvents(cellRichText, dc, rect);
                                PaintConditions(cellRichText, dc, rect);

                                // On screen the text is drawn through a VisualBrush; while
                                // printing it is rasterized into a bitmap.
                                if (!component.IsPrinting)
                                {
                                    // Clips to the text rectangle; the Pop after the fill must
                                    // stay paired with this push.
                                    dc.PushClip(new RectangleGeometry(textRect));

                                    #region RichTextBox
                                    var richTextBox = new StiRichTextBox
                                    {
                                        Background = new SolidColorBrush(cellRichText.BackColor.ColorToWpfColor()),
                                        BorderBrush = null
                                    };

                                    // Without word wrap, the page width is set to 1000000 so lines
                                    // are not broken at the cell width.
                                    if (!cellRichText.WordWrap) richTextBox.Document.PageWidth = 1000000;
                                    richTextBox.Width = textRect.Width;
                                    richTextBox.Height = textRect.Height;

                                    StiRtfHelper.SetRtf(richTextBox, cellRichText.RtfText);
                                    #endregion

                                    #region ImageBrush
                                    var visualBrush = new VisualBrush(richTextBox);
                                    // Stretch None keeps the box at its own size instead of
                                    // scaling it to textRect, and the clip cuts off anything
                                    // larger.
                                    visualBrush.Stretch = System.Windows.Media.Stretch.None;
                                    #endregion

                                    StiWpfDrawing.DrawRectangle(dc, visualBrush, null, textRect);

                                    dc.Pop();
                                }
                                else
                                {
                                    #region RichTextBox
                                    var richTextBox = new StiRichTextBox
                                    {
                                        Background = cellRichText.BackColor.ToWpfBrush(),
                                        BorderBrush = null
                                    };

                                    if (!cellRichText.WordWrap) richTextBox.Document.PageWidth = 1000000;

                                    StiRtfHelper.SetRtf(richTextBox, cellRichText.RtfText);
                                    richTextBox.Width = textRect.Width;
                                    richTextBox.Height = textRect.Height;

                                    // The box is measured and arranged at the text size by hand
                                    // because RenderTargetBitmap draws an element as it is
                                    // currently laid out.
                                    richTextBox.Measure(new System.Windows.Size(textRect.Width, textRect.Height));
                                    richTextBox.Arrange(new Rect(0, 0, textRect.Width, textRect.Height));
                                    #endregion

                                    #region RenderTargetBitmap
                                    // The pixel size is rounded up. 10.4 rounds to 10, which is
                                    // below 10.4, so it becomes 11; 10.6 rounds to 11 and stays
                                    // 11.
                                    int width = (int)Math.Round(textRect.Width, 0);
                                    int height = (int)Math.Round(textRect.Height, 0);
                                    if (width < textRect.Width) width++;
                                    if (height < textRect.Height) height++;

                                    // The bitmap has 4 times the pixels at 4 times 96 DPI: an 11 x
                                    // 5 area becomes 44 x 20 pixels at 384 DPI, keeping its size
                                    // in units with more detail.
                                    float renderFactor = 4;

                                    var renderTargetBitmap = new RenderTargetBitmap((int)(width * renderFactor), (int)(height * renderFactor),
                                        96 * renderFactor, 96* renderFactor, PixelFormats.Pbgra32);

                                    renderTargetBitmap.Render(richTextBox);
                                    #endregion

                                    // The bitmap is drawn into textRect; because of the rounding
                                    // up it can be up to one unit larger than textRect and is
                                    // scaled down to fit.
                                    dc.DrawImage(renderTargetBitmap, textRect);
                                }
                            }
                        }
                        #endregion

                        #region Paint Markers
                        if (e.DrawBorderFormatting)
                            PaintMarkers(cellRichText, dc, rect);
                        #endregion

                        #region Paint border
                        // Borders are drawn only while the cell has no highlight state. The last
                        // argument is true in a topmost-sides pass or when the border is not
                        // Topmost.
                        if (cellRichText.HighlightState == Components.StiHighlightState.None)
                            PaintBorder(cellRichText, dc, rect, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !cellRichText.Border.Topmost);
                        #endregion

                        #region Drawing image
                        if (e.DrawBorderFormatting)
                        {
                            if (cellRichText.IsDesigning)
                            {
                                DrawCellImage(dc, paintRect);
                            }
                        }
                        #endregion
                    }
                }
            }

            #region PostPaint
            // Cancel is cleared whatever Painting set, so Painted handlers see false; Painted is
            // raised only in the formatting pass.
            e.Cancel = false;
            if (e.DrawBorderFormatting)
                cellRichText.InvokePainted(cellRichText, e);
            #endregion
        }
        #endregion
        #endregion
    }
}
