/*
 * Paints a table cell's text component onto a WPF DrawingContext. Paint raises the Painting event,
 * then fills the background and adds markers. It then narrows the cell rectangle by margins and
 * border widths, and draws the text and any ruled underlines inside it. Last come the border, the
 * highlight, the marker square, events, conditions and interaction, and then the Painted event.
 * GetTextInfoFromText supplies the text layout to both PaintText and Measure. GetImage renders the
 * cell by itself through Paint into a DrawingVisual and turns that into an image.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
    public class StiTableCellTextWpfPainter : StiComponentWpfPainter
    {
        #region Methods
        /// <summary>
        /// Builds the text layout used for both painting and measuring. In the designer, when quick
        /// info is on (type not None) and is not drawn as an overlay, the quick-info string
        /// replaces the cell's own text.
        /// </summary>
        internal static StiTextInfo GetTextInfoFromText(StiTableCell textComp, System.Windows.Rect rect)
        {
            string text = textComp.GetTextForPaint();

            if (textComp.IsDesigning && !textComp.Report.Info.QuickInfoOverlay && textComp.Report.Info.QuickInfoType != StiQuickInfoType.None)
                text = textComp.GetQuickInfo();

            return GetTextInfoFromText(textComp, rect, text);
        }

        /// <summary>
        /// Copies font, text brush, alignments, trimming, wrapping, angle and direction from the
        /// cell into a new StiTextInfo for the given text and rectangle. It never returns null, so
        /// the callers' null checks do not change their path.
        /// </summary>
        internal static StiTextInfo GetTextInfoFromText(StiTableCell textComp, System.Windows.Rect rect, string text)
        {
            StiTextInfo textInfo = new StiTextInfo();
            textInfo.Text = text;
            textInfo.Brush = StiBrushHelper.BrushToWpfBrush(textComp.TextBrush);
            textInfo.Rect = rect;
            textInfo.Font = textComp.Font;
            // With a null font, Font is still set to null and FontSizeInPoints keeps its default.
            if (textComp.Font != null) textInfo.FontSizeInPoints = textComp.Font.Size;
            textInfo.Angle = textComp.TextOptions.Angle;
            textInfo.HorizontalAlignment = StiTextHelper.GetHorAlignment(textComp.HorAlignment);
            textInfo.VerticalAlignment = StiTextHelper.GetVertAlignment(textComp.VertAlignment);
            textInfo.TextTrimming = StiTextHelper.GetTextTrimming(textComp.TextOptions.Trimming);
            textInfo.TextWrapping = textComp.WordWrap ? TextWrapping.Wrap : TextWrapping.NoWrap;
            textInfo.FlowDirection = textComp.TextOptions.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

            return textInfo;
        }

        public virtual void PaintText(StiTableCell textComp, DrawingContext dc, System.Windows.Rect rect)
        {
            var textInfo = GetTextInfoFromText(textComp, rect);
            if (textInfo != null)
                StiTextHelper.DrawText(dc, textInfo);
        }

        /// <summary>
        /// Fills the cell rectangle. A transparent solid brush in the designer with FillComponent
        /// on is replaced by white at alpha 150 of 255, so the empty cell stays visible. Any other
        /// brush is converted and drawn as is, including a transparent one outside the designer.
        /// </summary>
        public virtual void PaintBackground(StiTableCell text, DrawingContext dc, System.Windows.Rect rect)
        {
            if (text.Brush is StiSolidBrush && ((StiSolidBrush)text.Brush).Color == System.Drawing.Color.Transparent && text.Report.Info.FillComponent && text.IsDesigning)
            {
                System.Windows.Media.Color color = Colors.White;
                color.A = 150;
                System.Windows.Media.Brush brush = new SolidColorBrush(color);

                StiWpfDrawing.DrawRectangle(dc, brush, null, rect);
            }
            else
            {
                StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(text.Brush), null, rect);
            }
            // The selection tint is light blue at alpha 80. It is drawn after the fill so it
            // blends over whatever background was painted.
            if (text.IsSelected)
            {
                System.Windows.Media.Brush brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(80, 168, 205, 241));
                StiWpfDrawing.DrawRectangle(dc, brush, null, rect);
            }
        }

        public virtual void PaintBorder(StiTableCell text, DrawingContext dc, System.Windows.Rect rect)
        {
            //Not draw default border if component highlighted
            if (text.HighlightState == StiHighlightState.None)
                base.PaintBorder(text, dc, rect);
        }

        /// <summary>
        /// Draws one underline from x1 to x2 at height y. The Double style draws two strokes at y−1
        /// and y+1, centred on y. Any other style draws a single stroke, with the dash pattern
        /// already set on the pen.
        /// </summary>
        public virtual void PaintOneLineOfUnderline(StiTableCell text, DrawingContext dc, System.Windows.Media.Pen pen, double x1, double x2, double y)
        {
            if (text.LinesOfUnderline == StiPenStyle.Double)
            {
                StiWpfDrawing.DrawLine(dc, pen, new System.Windows.Point(x1, y - 1), new System.Windows.Point(x2, y - 1));
                StiWpfDrawing.DrawLine(dc, pen, new System.Windows.Point(x1, y + 1), new System.Windows.Point(x2, y + 1));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, pen, new System.Windows.Point(x1, y), new System.Windows.Point(x2, y));
            }
        }


        /// <summary>
        /// Marks a cell whose marker-field result is true with a 6×6 red square set 2 units in from
        /// the bottom-right corner. For a rectangle ending at (100, 40), the square covers x 92–98
        /// and y 32–38.
        /// </summary>
        private void PaintMarkerFields(StiTableCell text, DrawingContext dc, System.Windows.Rect rect)
        {
            if (text.GetMarkerFieldResult())
            {
                var markRect = new System.Windows.Rect(rect.Right - 8, rect.Bottom - 8, 6, 6);
                StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.Red, null, markRect);
            }
        }

        /// <summary>
        /// Lays the text out at the given width with unlimited height (Double.MaxValue), so the
        /// returned height is what the wrapped text needs. The base measure is used only if no text
        /// info comes back.
        /// </summary>
        public override SizeD Measure(double width, StiComponent comp)
        {
            var measuredTextInfo = GetTextInfoFromText(comp as StiTableCell, new System.Windows.Rect(0, 0, width, Double.MaxValue));
            if (measuredTextInfo != null)
            {
                var size = StiTextHelper.MeasureText(measuredTextInfo);
                return new SizeD(size.Width, size.Height);
            }
            return base.Measure(width, comp);
        }

        /// <summary>
        /// Renders the cell by itself into an image sized to its unzoomed paint rectangle. Width
        /// and height are rounded up: 120.4 truncates to 120, which is less than 120.4, so it
        /// becomes 121 and the last partial pixel is kept. Zoom is left unchanged.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var text = component as StiTableCell;
            RectangleD rectD = component.GetPaintRectangle(true, false);
            var rect = new System.Windows.Rect(rectD.X, rectD.Y, rectD.Width, rectD.Height);

            int width = (int)rect.Width;
            int height = (int)rect.Height;

            if (width < rect.Width) width++;
            if (height < rect.Height) height++;

            DrawingVisual dv = new DrawingVisual();
            DrawingContext dc = dv.RenderOpen();

            // For any format but PDF, the image starts opaque white. For PDF it starts unfilled,
            // unless the cell brush is a transparent solid one; then a white fill with alpha 1 of
            // 255 is laid underneath.
            if (format != StiExportFormat.Pdf)
            {
                StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.White, null, new System.Windows.Rect(0, 0, width, height));
            }
            else
            {
                if (text.Brush != null && text.Brush is StiSolidBrush && (text.Brush as StiSolidBrush).Color == System.Drawing.Color.Transparent)
                {
                    var color = System.Windows.Media.Color.FromArgb(1, 255, 255, 255);
                    StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(color), null, new System.Windows.Rect(0, 0, width, height));
                }
            }

            // The fill and the component paint at its report position. Shifting by minus its
            // top-left moves them to the image origin, and Pop must come before Close.
            dc.PushTransform(new TranslateTransform(-rect.Left, -rect.Top));
            // The cell brush is drawn here at its report position, and Paint then draws
            // background, text and border over it. The args carry an empty rectangle, so Paint
            // takes its position from the component.
            StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(text.Brush), null, rect);
            StiPaintEventArgs e = new StiPaintEventArgs(dc, RectangleD.Empty);
            this.Paint(component, e);
            dc.Pop();
            dc.Close();

            return StiImageHelper.GetImage(dv, width, height);
        }

        /// <summary>
        /// Draws the whole cell in report coordinates onto the DrawingContext carried by the args.
        /// A handler that sets Cancel during Painting skips all drawing, but Painted is still
        /// raised, with Cancel reset to false.
        /// </summary>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            component.InvokePainting(component, e);
            // Outside the designer a disabled cell still raises Painted, with Cancel cleared, so
            // handlers always see a Painting/Painted pair.
            if (!component.Enabled && !component.IsDesigning)
            {
                e.Cancel = false;
                component.InvokePainted(component, e);
                return;
            }

            if (!e.Cancel)
            {
                if (component.Enabled || component.IsDesigning)
                {
                    DrawingContext dc = e.Context as DrawingContext;
                    var rect = StiRectangleHelper.RectangleDToRect(component.GetPaintRectangle(true, false));

                    // A zero or negative width or height skips the cell's own drawing, but events,
                    // conditions and interaction below still run.
                    if ((rect.Width > 0) && (rect.Height > 0))
                    {
                        var text = component as StiTableCell;

                        //Paint Background
                        PaintBackground(text, dc, rect);

                        //Paint Markers
                        if (text.HighlightState == StiHighlightState.None && text.Border.Side != StiBorderSides.All)
                        {
                            PaintMarkers(text, dc, rect);
                        }
                        // borderRect keeps the full cell rectangle for the border, while rect is
                        // narrowed next for the text.
                        var borderRect = rect;

                        //Calculate text binds
                        rect = StiRectangleHelper.RectangleDToRect(text.ConvertTextMargins(StiRectangleHelper.RectToRectangleD(rect), false));
                        // Margins are removed first and border widths second, so the text sits
                        // inside both. This narrowed rect is also what the marker square, events
                        // and conditions receive below.
                        rect = StiRectangleHelper.RectangleDToRect(text.ConvertTextBorders(StiRectangleHelper.RectToRectangleD(rect), false));

                        PaintText(text, dc, rect);

                        // Paint Underline
                        var fontHeight = text.Font.GetHeight();

                        // Underlines are ruled lines repeated every font line height across the
                        // narrowed text rectangle, in the border colour and thickness. They do not
                        // depend on how many text lines are actually present.
                        if (text.LinesOfUnderline != StiPenStyle.None)
                        {
                            System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(text.Border.Color)), 1);
                            pen.DashStyle = StiPenHelper.GetPenStyle(text.LinesOfUnderline);
                            pen.Thickness = text.Border.Size;
                            // Top: the first line is one font height below the top, then repeats
                            // while still above the bottom. With top 0, bottom 50 and fontHeight
                            // 15, lines fall at 15, 30 and 45.
                            if (text.VertAlignment == StiVertAlignment.Top)
                            {
                                double lineY = fontHeight + rect.Top;
                                while (lineY < rect.Bottom)
                                {
                                    PaintOneLineOfUnderline(text, dc, pen, rect.X, rect.Right, lineY);
                                    lineY = lineY + fontHeight;
                                }
                            }
                            else if (text.VertAlignment == StiVertAlignment.Center)
                            {
                                // Center: starts 0.4 font heights below the middle, walks upward,
                                // then restarts at the same point and walks downward, so both
                                // loops draw the starting line. With top 0, height 60 and
                                // fontHeight 10 it starts at 34: upward 34, 24, 14, 4; downward
                                // 34, 44, 54.
                                double lineY = rect.Top + rect.Height / 2 + fontHeight * 0.5 - fontHeight * 0.1;
                                while (lineY > rect.Top && lineY < rect.Bottom)
                                {
                                    PaintOneLineOfUnderline(text, dc, pen, rect.X, rect.Right, lineY);
                                    lineY = lineY - fontHeight;
                                }
                                lineY = rect.Top + rect.Height / 2 + fontHeight * 0.5 - fontHeight * 0.1;
                                while (lineY > rect.Top && lineY < rect.Bottom)
                                {
                                    PaintOneLineOfUnderline(text, dc, pen, rect.X, rect.Right, lineY);
                                    lineY = lineY + fontHeight;
                                }
                            }
                            else if (text.VertAlignment == StiVertAlignment.Bottom)
                            {
                                // Bottom: the first line is 1.1 font heights above the bottom,
                                // then repeats upward while below the top. With top 0, bottom 50
                                // and fontHeight 10, lines fall at 39, 29, 19 and 9.
                                double lineY = rect.Bottom - fontHeight - fontHeight * 0.1;
                                while (lineY > rect.Top)
                                {
                                    PaintOneLineOfUnderline(text, dc, pen, rect.X, rect.Right, lineY);
                                    lineY = lineY - fontHeight;
                                }
                            }
                        }

                        // Border and highlight come after text and underline, so they sit on top.
                        // The highlight is drawn even when PaintBorder skipped the default border.
                        PaintBorder(text, dc, borderRect);
                        this.PaintHighlight(component, e);

                        PaintMarkerFields(text, dc, rect);
                    }

                    // These run whenever the cell is enabled or in the designer, even for an empty
                    // rectangle. When the cell was drawn, they get the narrowed text rectangle.
                    PaintEvents(component, dc, rect);
                    PaintConditions(component, dc, rect);

                    PaintInteraction(component, dc);
                }
            }

            // Cancel is cleared before Painted, so a cancel set during Painting does not carry
            // into the Painted handlers.
            e.Cancel = false;
            component.InvokePainted(component, e);
        }

        /// <summary>
        /// Works on the full paint rectangle. Assigned gets a gold fill at alpha 50 with a 2-unit
        /// red outline, Changed gets only the red outline, and any other state draws nothing.
        /// </summary>
        public override void PaintHighlight(StiComponent component, StiPaintEventArgs e)
        {
            if (component.HighlightState == StiHighlightState.Assigned || component.HighlightState == StiHighlightState.Changed)
            {
                DrawingContext dc = e.Context as DrawingContext;
                RectangleD componentRect = component.GetPaintRectangle(true, false);
                var rect = new System.Windows.Rect(componentRect.X, componentRect.Y, componentRect.Width, componentRect.Height);

                if (component.HighlightState == StiHighlightState.Assigned)
                {
                    System.Windows.Media.Pen pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2);
                    System.Windows.Media.Color color = Colors.Gold;
                    color.A = 50;
                    var brush = new SolidColorBrush(color);
                    StiWpfDrawing.DrawRectangle(dc, brush, pen, rect);
                }
                else if (component.HighlightState == StiHighlightState.Changed)
                {
                    System.Windows.Media.Pen pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2);
                    StiWpfDrawing.DrawRectangle(dc, null, pen, rect);
                }
            }
        }
        #endregion
    }
}
