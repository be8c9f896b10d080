/*
 * Renders a dashboard number-box element into report components on a destination panel, so the
 * export shows a static picture of the control. Render picks one of two layouts from the element's
 * view mode. The number-box layout draws formatted value text, plus a separator for a range or a
 * button shape for a single value. The slider layout builds a track from thin rectangles and
 * circles, with value labels above it. Every component is named from the element's name with a
 * fixed suffix and is appended to the destination's component list in drawing order.
 */
using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Export.Tools
{
	public class StiNumberBoxElementExportTool : StiElementExportTool
    {
        /// <summary>
        /// Draws nothing when the element has no value meter. Any view mode other than NumberBox is
        /// drawn as a slider, and only the number-box path receives the export settings, which it
        /// uses for opacity.
        /// </summary>
        public override void Render(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            var numberBoxElement = element as StiNumberBoxElement;

            var valueMeter = numberBoxElement.GetValueMeter();
            if (valueMeter == null)
                return;

            if (numberBoxElement.ViewMode == StiNumberViewMode.NumberBox)
                CreateContentForNumberBoxViewMode(numberBoxElement, destination, rect, settings);
            else
                CreateContentForSliderViewMode(numberBoxElement, destination, rect);
        }

        private void CreateContentForNumberBoxViewMode(StiNumberBoxElement numberBoxElement, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            // Sizes the separator and buttons from the rect's height plus its Y offset counted
            // twice, so they span the full item. For example, Y 5 and Height 30 give 40.
            double itemHeight = rect.Height + rect.Y * 2;
            var allowOpacity = IsAllowOpacity(settings);

            var value = StiNumberBoxHelper.GetInitialValue(numberBoxElement);

            // A range is split into two equal halves, showing From on the left and To on the
            // right, with a one-unit vertical separator on the shared edge. With itemHeight 40,
            // the separator starts at Y 10 and is 20 high. A value that is neither a DecimalRange
            // nor a decimal adds no components.
            if (value is DecimalRange doubleRange)
            {
                var areaRect = new RectangleD(rect.X, rect.Y, rect.Width / 2, rect.Height);
                var separatorRect = new RectangleD(areaRect.Right, itemHeight / 4, 1, itemHeight / 2);
                var areaRect2 = new RectangleD(areaRect.Right, rect.Y, rect.Width / 2, rect.Height);

                PaintItem(destination, numberBoxElement, areaRect, doubleRange.From, allowOpacity);

                PaintSeparator(destination, numberBoxElement, separatorRect);

                PaintItem(destination, numberBoxElement, areaRect2, doubleRange.To, allowOpacity);
            }
            else if (value is decimal decimalValue)
            {
                // The button shape is 10 wide and sits 3 units in from the rect's right edge,
                // across the middle third of itemHeight. It is added after the value text, so it
                // is drawn over it.
                int buttonWidth = 10;
                var buttonsRect = new RectangleD(rect.Right - buttonWidth - 3, itemHeight / 3, buttonWidth, itemHeight / 3);

                PaintItem(destination, numberBoxElement, rect, decimalValue, allowOpacity);

                PaintNavButtons(destination, numberBoxElement, buttonsRect);
            }
        }

        private void CreateContentForSliderViewMode(StiNumberBoxElement numberBoxElement, StiPanel destination, RectangleD rect)
        {
            var style = StiDashboardStyleHelper.GetControlStyle(numberBoxElement);
            var textColor = StiDashboardStyleHelper.GetForeColor(numberBoxElement, style.ForeColor);
            var activeColor = style.SelectedBackColor;
            var separatorColor = style.GlyphColor;
            var middleSeparatorColor = style.SeparatorColor;
            var font = StiDashboardStyleHelper.GetFont(numberBoxElement);
            // Sizes the label height at 1.4 times the element's font size. That font size is read
            // from the element directly, not from the styled font used for the text.
            var fontHeight = numberBoxElement.Font.Size * 1.4;

            const int lineWidth = 2;
            const int separatorWidth = 2;
            // Track geometry, taking rect.Height 40 as an example: heightMargin is 40/2 - 4 = 16,
            // which is the circle diameter. sideWidth is 16 + 4 = 20. lineTopY is 40 - 16 - 4 =
            // 20. lineY is 20 + 8 + 2 - 2 - 1 = 27, which puts the 2-high lines close to the
            // circles' vertical centre.
            var heightMargin = rect.Height / 2 - lineWidth * 2;
            var sideWidth = heightMargin + separatorWidth * 2;
            var lineTopY = rect.Height - heightMargin - separatorWidth * 2;
            const int minMargin = 8;
            var lineY = lineTopY + heightMargin / 2 + separatorWidth - lineWidth - 1;
            const int textMargin = 4;

            var value = StiNumberBoxHelper.GetInitialValue(numberBoxElement);
            if (value is DecimalRange doubleRange)
            {
                // The two circles and the gaps around them are taken out of the width first. The
                // rest is shared 20% / 60% / 20% between the left, middle and right lines. With
                // Width 200 and sideWidth 20, mainWidth is 140, curStart 38, middleStart 58,
                // middleEnd 144 and curEnd 166. The right line therefore ends at 194, leaving the
                // 8-unit margin on each side.
                var mainWidth = rect.Width - minMargin * 2 - sideWidth * 2 - lineWidth * 2;

                double curStart = minMargin + mainWidth * 0.2 + lineWidth;
                double middleStart = curStart + sideWidth;
                double middleEnd = middleStart + mainWidth * 0.6 + lineWidth;
                double curEnd = middleEnd + sideWidth + lineWidth;

                var leftLine = new StiShape(new RectangleD(rect.X + minMargin, lineY, mainWidth * 0.2, lineWidth))
                {
                    Name = numberBoxElement.Name + "_LeftLine",
                    ShapeType = new StiRectangleShapeType(),
                    Brush = new StiSolidBrush(middleSeparatorColor),
                    BorderColor = Color.Transparent,
                    Style = Stimulsoft.Base.Drawing.StiPenStyle.None,
                    Size = 0
                };
                destination.Components.Add(leftLine);

                // Each circle is shifted 2 units right of its slot start. For example, the left
                // circle is drawn from 40 to 56 inside the 38–58 gap.
                var leftCircle = new StiShape(new RectangleD(rect.X + curStart + 2, lineTopY, heightMargin, heightMargin))
                {
                    Name = numberBoxElement.Name + "_LeftCircle",
                    ShapeType = new StiOvalShapeType(),
                    Brush = new StiSolidBrush(middleSeparatorColor),
                    BorderColor = separatorColor,
                    Size = separatorWidth
                };
                destination.Components.Add(leftCircle);

                // Only the middle line, between the two handles, gets the style's selected back
                // colour. The outer lines and the circles use the separator colour.
                var middleLine = new StiShape(new RectangleD(rect.X + middleStart, lineY, mainWidth * 0.6, lineWidth))
                {
                    Name = numberBoxElement.Name + "_MiddleLine",
                    ShapeType = new StiRectangleShapeType(),
                    Brush = new StiSolidBrush(activeColor),
                    BorderColor = Color.Transparent,
                    Style = Stimulsoft.Base.Drawing.StiPenStyle.None,
                    Size = 0
                };
                destination.Components.Add(middleLine);

                var rightCircle = new StiShape(new RectangleD(rect.X + middleEnd + 2, lineTopY, heightMargin, heightMargin))
                {
                    Name = numberBoxElement.Name + "_RightCircle",
                    ShapeType = new StiOvalShapeType(),
                    Brush = new StiSolidBrush(middleSeparatorColor),
                    BorderColor = separatorColor,
                    Size = separatorWidth
                };
                destination.Components.Add(rightCircle);

                var rightLine = new StiShape(new RectangleD(rect.X + curEnd, lineY, mainWidth * 0.2, lineWidth))
                {
                    Name = numberBoxElement.Name + "_RightLine",
                    ShapeType = new StiRectangleShapeType(),
                    Brush = new StiSolidBrush(middleSeparatorColor),
                    BorderColor = Color.Transparent,
                    Style = Stimulsoft.Base.Drawing.StiPenStyle.None,
                    Size = 0
                };
                destination.Components.Add(rightLine);

                // If From equals To, the labels show the fixed texts "20" and "80" instead of
                // formatted values. The left label fills the left half, and the right label fills
                // the right half, aligned right.
                var leftText = new StiText(new RectangleD(rect.X + textMargin, rect.Y + textMargin, rect.Width / 2 - textMargin, fontHeight))
                {
                    Name = numberBoxElement.Name + "_LeftText",
                    Text = (doubleRange.From != doubleRange.To) ? FormatValue(numberBoxElement, doubleRange.From).ToString() : "20",
                    Font = font,
                    TextBrush = new StiSolidBrush(textColor),
                    Brush = new StiSolidBrush(Color.Transparent)
                };
                destination.Components.Add(leftText);

                var rightText = new StiText(new RectangleD(rect.X + rect.Width / 2, rect.Y + textMargin, rect.Width / 2 - textMargin, fontHeight))
                {
                    Name = numberBoxElement.Name + "_RightText",
                    Text = (doubleRange.From != doubleRange.To) ? FormatValue(numberBoxElement, doubleRange.To).ToString() : "80",
                    Font = font,
                    TextBrush = new StiSolidBrush(textColor),
                    Brush = new StiSolidBrush(Color.Transparent),
                    HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right
                };
                destination.Components.Add(rightText);
            }
            else if (value is decimal decimalValue)
            {
                // A single value has one circle, so only one sideWidth is subtracted. The 20% /
                // 80% split places the handle at the one-fifth mark. With Width 200 and sideWidth
                // 20, mainWidth is 160, curStart 42, the circle starts at 44, and the right line
                // runs from 64 to 192.
                var mainWidth = rect.Width - minMargin * 2 - sideWidth - lineWidth * 2;

                double curStart = minMargin + mainWidth * 0.2 + lineWidth;

                var leftLine = new StiShape(new RectangleD(rect.X + minMargin, lineY, mainWidth * 0.2, lineWidth))
                {
                    Name = numberBoxElement.Name + "_LeftLine",
                    ShapeType = new StiRectangleShapeType(),
                    Brush = new StiSolidBrush(middleSeparatorColor),
                    BorderColor = Color.Transparent,
                    Style = Stimulsoft.Base.Drawing.StiPenStyle.None,
                    Size = 0
                };
                destination.Components.Add(leftLine);

                var leftCircle = new StiShape(new RectangleD(rect.X + curStart + 2, lineTopY, heightMargin, heightMargin))
                {
                    Name = numberBoxElement.Name + "_MiddleCircle",
                    ShapeType = new StiOvalShapeType(),
                    Brush = new StiSolidBrush(middleSeparatorColor),
                    BorderColor = separatorColor,
                    Size = separatorWidth
                };
                destination.Components.Add(leftCircle);

                var rightLine = new StiShape(new RectangleD(rect.X + curStart + sideWidth + lineWidth, lineY, mainWidth * 0.8, lineWidth))
                {
                    Name = numberBoxElement.Name + "_RightLine",
                    ShapeType = new StiRectangleShapeType(),
                    Brush = new StiSolidBrush(middleSeparatorColor),
                    BorderColor = Color.Transparent,
                    Style = Stimulsoft.Base.Drawing.StiPenStyle.None,
                    Size = 0
                };
                destination.Components.Add(rightLine);

                // The formatted value is centred across the whole rect width, above the track.
                var middleText = new StiText(new RectangleD(rect.X, rect.Y + textMargin, rect.Width, fontHeight))
                {
                    Name = numberBoxElement.Name + "_MiddleText",
                    Text = FormatValue(numberBoxElement, decimalValue).ToString(),
                    Font = font,
                    TextBrush = new StiSolidBrush(textColor),
                    Brush = new StiSolidBrush(Color.Transparent),
                    HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center,
                };
                destination.Components.Add(middleText);
            }
        }

        /// <summary>
        /// Draws one value as a styled text box with HTML tags enabled, vertically centred. The
        /// element's alignment is mapped to the report alignment by enum member name, so Enum.Parse
        /// throws if a name has no match.
        /// </summary>
        private void PaintItem(StiPanel destination, StiNumberBoxElement element, RectangleD rect, decimal value, bool allowOpacity)
        {
            var foreColor = StiDashboardStyleHelper.GetForeColor(element, null);
            var backColor = StiDashboardStyleHelper.GetBackColor(element, null, allowOpacity);

            var text = new StiText(rect)
            {
                Name = element.Name + "_NumberBox",
                AllowHtmlTags = true,
                VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center,
                HorAlignment = (Stimulsoft.Base.Drawing.StiTextHorAlignment)Enum.Parse(typeof(Stimulsoft.Base.Drawing.StiTextHorAlignment), element.HorAlignment.ToString()),
                TextBrush = new StiSolidBrush(foreColor),
                Brush = new StiSolidBrush(backColor),
                Text = FormatValue(element, value),
                Font = StiDashboardStyleHelper.GetFont(element)
            };
            destination.Components.Add(text);
        }

        private void PaintSeparator(StiPanel destination, StiNumberBoxElement element, RectangleD rect)
        {
            // The vertical line takes its colour from the style helper's dialog separator colour.
            var componentLine = new StiVerticalLinePrimitive(rect)
            {
                Name = element.Name + "_NumberBoxSep",
                Color = GetSeparatorColor(element),
            };
            destination.Components.Add(componentLine);
        }

        private void PaintNavButtons(StiPanel destination, StiNumberBoxElement element, RectangleD rect)
        {
            // The navigation buttons are a single flowchart sort shape. Only its border colour,
            // the element's fore colour, is set here.
            var componentShape = new StiShape(rect)
            {
                Name = element.Name + "_NumberBoxButtons",
                ShapeType = new StiFlowchartSortShapeType(),
                BorderColor = StiDashboardStyleHelper.GetForeColor(element, null),
            };
            destination.Components.Add(componentShape);
        }

        /// <summary>
        /// Returns the element's own text format applied to the decimal. The number-box text and
        /// the slider labels both use this.
        /// </summary>
        private static string FormatValue(StiNumberBoxElement element, decimal value)
        {
            return element.TextFormat.Format(value);
        }

        private static Color GetSeparatorColor(StiNumberBoxElement element)
        {
            return StiDashboardStyleHelper.GetDialogSeparatorColor(element);
        }
    }
}
