/*
 * Paints a text component onto a WPF DrawingContext. Paint raises Painting, fills the background
 * and adds markers. It then lets an indicator, if present, draw itself and return the area left
 * for text. It narrows that area by margins and border widths and draws the text, as plain layout
 * or through the HTML tag renderer, plus any ruled underlines. Border, highlight, marker square,
 * events, conditions and interaction follow before Painted is raised. GetImage renders the
 * component by itself through Paint into a DrawingVisual, and Measure reuses the same text layout.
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
    public class StiTextWpfPainter : StiComponentWpfPainter
    {
        #region Methods
        /// <summary>
        /// In the designer, with quick info on and not drawn as an overlay, the quick-info string
        /// is shown instead of the component's text. Both Paint and Measure get their layout
        /// through here.
        /// </summary>
        internal static StiTextInfo GetTextInfoFromText(StiText textComp, System.Windows.Rect rect)
        {
            string text = textComp.GetTextForPaint();
            
            if (textComp.IsDesigning && !textComp.Report.Info.QuickInfoOverlay && textComp.Report.Info.QuickInfoType != StiQuickInfoType.None)
                text = textComp.GetQuickInfo();

            return GetTextInfoFromText(textComp, rect, text);
        }

        /// <summary>
        /// Fills a new StiTextInfo from the component's font, text brush, alignments, trimming,
        /// wrapping, angle and direction. It never returns null.
        /// </summary>
        internal static StiTextInfo GetTextInfoFromText(StiText textComp, System.Windows.Rect rect, string text)
        {
            StiTextInfo textInfo = new StiTextInfo();
            textInfo.Text = text;
            textInfo.Brush = StiBrushHelper.BrushToWpfBrush(textComp.TextBrush);
            textInfo.Rect = rect;
            textInfo.Font = textComp.Font;
            if (textComp.Font != null) textInfo.FontSizeInPoints = textComp.Font.Size;
            textInfo.Angle = textComp.TextOptions.Angle;
            textInfo.HorizontalAlignment = StiTextHelper.GetHorAlignment(textComp.HorAlignment);
            textInfo.VerticalAlignment = StiTextHelper.GetVertAlignment(textComp.VertAlignment);
            textInfo.TextTrimming = StiTextHelper.GetTextTrimming(textComp.TextOptions.Trimming);
            textInfo.TextWrapping = textComp.WordWrap ? TextWrapping.Wrap : TextWrapping.NoWrap;
            textInfo.FlowDirection = textComp.TextOptions.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

            return textInfo;
        }

        /// <summary>
        /// Returns the rectangle unchanged when there is no indicator. Otherwise it looks up a WPF
        /// painter by the indicator's runtime type, which draws the indicator. The rectangle that
        /// painter returns becomes the area Paint uses for the text.
        /// </summary>
        public virtual RectangleD PaintIndicator(StiText textComp, DrawingContext dc, RectangleD rect)
        {
            if (textComp.Indicator == null) return rect;
            var painter = StiIndicatorTypePainter.GetPainter(textComp.Indicator.GetType(), StiGuiMode.Wpf);
            return painter.Paint(dc, textComp, rect);
        }

        /// <summary>
        /// With AllowHtmlTags, the HTML tag renderer draws the text, receiving the component, text,
        /// rectangle and text brush rather than the whole text info. Otherwise the text layout is
        /// drawn directly.
        /// </summary>
        public virtual void PaintText(StiText textComp, DrawingContext dc, System.Windows.Rect rect)
        {
            var textInfo = GetTextInfoFromText(textComp, rect);
            if (textComp.AllowHtmlTags)
                StiHtmlTagsRender.Draw(dc, textComp, textInfo.Text, rect, textInfo.Brush);
            else
            {
                if (textInfo != null)
                    StiTextHelper.DrawText(dc, textInfo);
            }
        }

        /// <summary>
        /// A transparent solid brush in the designer with FillComponent on becomes white at alpha
        /// 150. Any other brush is converted and drawn as it is.
        /// </summary>
        public virtual void PaintBackground(StiText text, DrawingContext dc, System.Windows.Rect rect)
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
        }

        public virtual void PaintBorder(StiText text, DrawingContext dc, System.Windows.Rect rect)
        {
            //Not draw default border if component highlighted
            if (text.HighlightState == StiHighlightState.None)
                base.PaintBorder(text, dc, rect);
        }

        /// <summary>
        /// Double draws two strokes one unit above and below y. Every other style draws one stroke
        /// at y, dashed by the pen.
        /// </summary>
        public virtual void PaintOneLineOfUnderline(StiText text, DrawingContext dc, System.Windows.Media.Pen pen, double x1, double x2, double y)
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
        /// Draws a 6×6 red square 2 units in from the bottom-right corner when the marker-field
        /// result is true. A rectangle ending at (100, 40) gives x 92–98, y 32–38.
        /// </summary>
        private void PaintMarkerFields(StiText text, DrawingContext dc, System.Windows.Rect rect)
        {
            if (text.GetMarkerFieldResult())
            {
                var markRect = new System.Windows.Rect(rect.Right - 8, rect.Bottom - 8, 6, 6);
                StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.Red, null, markRect);
            }
        }

        /// <summary>
        /// Width is fixed and height is unlimited, so the result is the size the wrapped text
        /// takes. The base measure is used only when no text info is returned.
        /// </summary>
        public override SizeD Measure(double width, StiComponent comp)
        {
            var measuredTextInfo = GetTextInfoFromText(comp as StiText, new System.Windows.Rect(0, 0, width, Double.MaxValue));
            if (measuredTextInfo != null)
            {
                var size = StiTextHelper.MeasureText(measuredTextInfo);
                return new SizeD(size.Width, size.Height);
            }
            return base.Measure(width, comp);
        }

        /// <summary>
        /// The zoom is doubled through the ref parameter when an indicator is present, so the
        /// caller sees the new value. The static UseCurrentZoomForDrawDrop decides whether the
        /// paint rectangle follows the current zoom. Size is rounded up, so 80.2 becomes 81.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var text = component as StiText;
            if (text.Indicator != null) zoom *= 2f;

            bool useZoom = StiComponentWpfPainter.UseCurrentZoomForDrawDrop;
            RectangleD rectD = component.GetPaintRectangle(true, useZoom);
            var rect = new System.Windows.Rect(rectD.X, rectD.Y, rectD.Width, rectD.Height);

            int width = (int)rect.Width;
            int height = (int)rect.Height;

            if (width < rect.Width) width++;
            if (height < rect.Height) height++;

            DrawingVisual dv = new DrawingVisual();
            DrawingContext dc = dv.RenderOpen();

            // Non-PDF images start opaque white. PDF images start unfilled, or with white at alpha
            // 1 of 255 when the brush is transparent solid.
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

            // Moves the report position to the image origin for the fill, the indicator and Paint,
            // which draw in report coordinates. Pop must come before Close. The image origin comes
            // from the full paint rectangle rather than the one narrowed by the indicator.
            dc.PushTransform(new TranslateTransform(-rectD.Left, -rectD.Top));
            // The brush and the indicator are drawn here first, and Paint then draws the whole
            // component, indicator included, over them.
            StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(text.Brush), null, rect);
            rect = StiRectangleHelper.RectangleDToRect(this.PaintIndicator(text, dc, rectD));

            StiPaintEventArgs e = new StiPaintEventArgs(dc, RectangleD.Empty);
            this.Paint(component, e);
            dc.Pop();
            dc.Close();

            return StiImageHelper.GetImage(dv, width, height);
        }

        /// <summary>
        /// Draws in report coordinates. Unlike the table cell painter, a disabled component outside
        /// the designer takes no early exit: nothing is drawn, but Painted is still raised at the
        /// end with Cancel cleared.
        /// </summary>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            component.InvokePainting(component, e);
            if (!e.Cancel)
            {
                if (component.Enabled || component.IsDesigning)
                {
                    DrawingContext dc = e.Context as DrawingContext;
                    var rectangleD = component.GetPaintRectangle(true, false);
                    var rect = StiRectangleHelper.RectangleDToRect(rectangleD);

                    // An empty or negative rectangle skips the component's own drawing, while
                    // events, conditions and interaction still run.
                    if ((rect.Width > 0) && (rect.Height > 0))
                    {
                        var text = component as StiText;

                        //Paint Background
                        PaintBackground(text, dc, rect);

                        //Paint Markers
                        if (text.HighlightState == StiHighlightState.None && text.Border.Side != StiBorderSides.All)
                        {
                            PaintMarkers(text, dc, rect);
                        }
                        // borderRect keeps the full rectangle for the border, since rect is
                        // narrowed next.
                        var borderRect = rect;

                        //Paint Indicator
                        rect = StiRectangleHelper.RectangleDToRect(this.PaintIndicator(text, dc, rectangleD));

                        //Calculate text binds
                        rect = StiRectangleHelper.RectangleDToRect(text.ConvertTextMargins(StiRectangleHelper.RectToRectangleD(rect), false));
                        // The indicator received the full paint rectangle and returned the text
                        // area. Margins and then border widths are removed from it, and the result
                        // also goes to the marker square, events and conditions.
                        rect = StiRectangleHelper.RectangleDToRect(text.ConvertTextBorders(StiRectangleHelper.RectToRectangleD(rect), false));

                        PaintText(text, dc, rect);

                        // Paint Underline
                        var fontHeight = text.Font.GetHeight();

                        // Underlines repeat every font line height across the text area, using the
                        // border colour and thickness, whatever the number of text lines.
                        if (text.LinesOfUnderline != StiPenStyle.None)
                        {
                            System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(text.Border.Color)), 1);
                            pen.DashStyle = StiPenHelper.GetPenStyle(text.LinesOfUnderline);
                            pen.Thickness = text.Border.Size;
                            // Top: lines start one font height below the top while above the
                            // bottom. With top 10, bottom 40 and fontHeight 12, lines fall at 22
                            // and 34.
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
                                // Center: both loops start 0.4 font heights below the middle and
                                // share that first line, one going up and one going down. With top
                                // 0, height 40 and fontHeight 10, the start is 24: upward 24, 14,
                                // 4; downward 24, 34.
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
                                // Bottom: lines start 1.1 font heights above the bottom and go
                                // upward while below the top. With top 0, bottom 30 and fontHeight
                                // 10, lines fall at 19 and 9.
                                double lineY = rect.Bottom - fontHeight - fontHeight * 0.1;
                                while (lineY > rect.Top)
                                {
                                    PaintOneLineOfUnderline(text, dc, pen, rect.X, rect.Right, lineY);
                                    lineY = lineY - fontHeight;
                                }
                            }
                        }

                        // Drawn after the text and underline so they sit on top. The highlight
                        // does not depend on whether the default border was skipped.
                        PaintBorder(text, dc, borderRect);
                        this.PaintHighlight(component, e);

                        PaintMarkerFields(text, dc, rect);
                    }

                    // They receive the narrowed text area when the component was drawn, or the
                    // full paint rectangle otherwise.
                    PaintEvents(component, dc, rect);
                    PaintConditions(component, dc, rect);

                    PaintInteraction(component, dc);
                }
            }

            // Resetting Cancel keeps a cancel from Painting from reaching the Painted handlers.
            e.Cancel = false;
            component.InvokePainted(component, e);
        }

        /// <summary>
        /// Uses the full paint rectangle. Assigned draws a gold fill at alpha 50 inside a 2-unit
        /// red outline, Changed draws the outline only, and other states draw nothing.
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
