/*
 * Paints a dashboard button's icon glyph and caption text with System.Drawing. PaintIcon turns the
 * icon's font glyph into a vector path, sizes that path against the target rectangle and centres
 * it. It fills the path with the visual state's icon brush, or light gray when the button is
 * disabled. PaintText parses the button's text expression and maps the button's alignment and wrap
 * settings onto a StringFormat. It then draws the text with justified width layout or a plain
 * DrawString, and skips drawing when the text does not fit. The two methods share no state, and
 * the caller supplies the visual state and zoom scale to each.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using System;
using System.Drawing;
using Rectangle = Stimulsoft.Base.Drawing.RectangleD;
using Graphics = System.Drawing.Graphics;
using Font = System.Drawing.Font;
using StringFormat = System.Drawing.StringFormat;
using Brush = System.Drawing.Brush;
using GraphicsPath = System.Drawing.Drawing2D.GraphicsPath;
using Color = System.Drawing.Color;
using RectangleF = System.Drawing.RectangleF;
using StringAlignment = System.Drawing.StringAlignment;
using StringFormatFlags = System.Drawing.StringFormatFlags;
using StringTrimming = System.Drawing.StringTrimming;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    public static class StiButtonDrawing
    {
        #region Methods
        public static void PaintIcon(Graphics g, RectangleF rect, StiButtonVisualState state, StiFontIcons icon, bool isEnabled, float scale)
        {
            var foreBrush = isEnabled 
                ? state.IconBrush
                : new StiSolidBrush(Color.LightGray);

            var fontFamily = StiFontIconsHelper.GetFontFamilyIcons();
            
            if (!isEnabled)
                foreBrush = new StiSolidBrush(Color.LightGray);

            // This font is only used to measure the glyph; the path below is built at a size
            // derived from this measurement.
            using (var font = new Font(
                fontFamily,
                (float)(8f * scale * StiScale.Factor)))
            {
                using (var format = new StringFormat())
                {
                    using (var gp = new GraphicsPath())
                    {
                        string content = StiFontIconsHelper.GetContent(icon);
                        var size = g.MeasureString(content, font);
                        var minSize = Math.Min(size.Width, size.Height);
                        var maxRectSize = Math.Min(rect.Width, rect.Height);
                        // The glyph's smaller side is compared with the rectangle's smaller side;
                        // for example, a 20x24 glyph in a 10x30 rectangle gives minSize 20 and
                        // maxRectSize 10, so calcRSize is 0.5 and calcScale 1.5, while a glyph
                        // that fits gets a fixed calcScale of 3.
                        var calcRSize = maxRectSize / minSize;
                        var calcScale = (minSize > maxRectSize ? calcRSize : 1) * 3;

                        // The path is built at the origin inside a box the size of the button, so
                        // its position is set entirely by the translation below.
                        gp.AddString(content, fontFamily, (int)font.Style, (float)(8f * scale * StiScale.Factor * calcScale), new RectangleF(0, 0, rect.Width, rect.Height), format);

                        // Smoothing and translation are changed on the caller's Graphics, so its
                        // state is saved and restored in finally even if the fill throws.
                        var state2 = g.Save();
                        try
                        {
                            g.SmoothingMode = global::System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            var rectF = gp.GetBounds();
                            // Subtracting the path's own bounds offset and adding half the
                            // leftover space centres the glyph; with rect.X 100, width 40, bounds
                            // X 3 and width 20, the X shift is 100 - 3 + 10 = 107, putting the
                            // glyph's left edge at 110.
                            g.TranslateTransform(rect.X - rectF.X + (rect.Width - rectF.Width) / 2, rect.Y - rectF.Y + (rect.Height - rectF.Height) / 2);

                            // The brush is laid out over the glyph's bounds rather than the whole
                            // button, so a gradient spans only the icon.
                            using (var brush = StiBrush.GetBrush(foreBrush, rectF))
                            {
                                g.FillPath(brush, gp);
                            }
                        }
                        finally
                        {
                            g.Restore(state2);
                        }
                    }
                }
            }
        }

        public static void PaintText(Graphics g, RectangleF rect, StiButtonVisualState state, StiButtonElement button, float scale, bool allowHideText = true)
        {
            // The button text is an expression and is evaluated against the button itself before
            // measuring or drawing.
            string text = StiReportParser.Parse(button.Text, button, false, null, true, false);
            float fontSize = state.Font.Size * scale;
            // Width alignment means justified text, which forces wrapping and turns off ellipsis
            // trimming.
            bool isMultiLine = button.HorAlignment == Base.Drawing.StiTextHorAlignment.Width;
            bool multiLine = isMultiLine || button.WordWrap;

            using (var font = StiFontUtils.ChangeFontSize(state.Font, fontSize))
            {
                using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
                {
                    using (Brush brush = StiBrush.GetBrush(state.TextBrush, rect))
                    {
                        format.Alignment = GetHorAlignment(button.HorAlignment);
                        format.LineAlignment = GetVertAlignment(button.VertAlignment);
                        // Wrapping is allowed for justified text or when WordWrap is set;
                        // otherwise text stays on one line.
                        format.FormatFlags = multiLine
                            ? 0
                            : StringFormatFlags.NoWrap;
                        // WordWrap text that is not justified still gets an ellipsis when it
                        // overflows.
                        format.Trimming = isMultiLine
                            ? StringTrimming.None
                            : StringTrimming.EllipsisCharacter;

                        var textSize = g.MeasureString(text, font);

                        // Text is drawn only if half its measured width fits the rectangle and its
                        // full height fits; a 120-wide string fits a 60-wide rectangle, a 121-wide
                        // one does not. Passing allowHideText as false draws regardless.
                        if ((textSize.Width / 2f <= rect.Width && textSize.Height <= rect.Height) || !allowHideText)
                        {
                            if (isMultiLine)
                            {
                                // Justified text goes through the report text drawer, which needs
                                // the rectangle as a RectangleD.
                                StiTextDrawing.DrawStringWidth(g, text, font, brush, 
                                    Rectangle.CreateFromRectangle(rect), format, 1);
                            }
                            else
                            {
                                g.DrawString(text, font, brush, rect, format);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Left maps to Near and Right to Far; Center, Width and any other value fall to Center.
        /// </summary>
        private static StringAlignment GetHorAlignment(Base.Drawing.StiTextHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case Base.Drawing.StiTextHorAlignment.Left:
                    return StringAlignment.Near;
                case Base.Drawing.StiTextHorAlignment.Right:
                    return StringAlignment.Far;
                default:
                    return StringAlignment.Center;
            }
        }

        /// <summary>
        /// Top maps to Near and Bottom to Far; every other value centres the text vertically.
        /// </summary>
        private static StringAlignment GetVertAlignment(StiVertAlignment vertAlignment)
        {
            switch (vertAlignment)
            {
                case StiVertAlignment.Top:
                    return StringAlignment.Near;
                case StiVertAlignment.Bottom:
                    return StringAlignment.Far;
                default:
                    return StringAlignment.Center;
            }
        }
        #endregion
    }
}
