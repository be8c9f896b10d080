/*
 * Draws a progress element as horizontal bars stacked top to bottom, one per iteration, inside a
 * client area inset from the given rectangle. Draw first finds one font size that fits every row's
 * series-plus-value text. For each row it then fills the full-width track and draws the labels,
 * then fills the value bar under a clip of the bar's width and draws the labels again inside that
 * clip in another colour. Target and text values come from base-class lists read with the same
 * index as Iterations. Mouse-over state is read once at the start and written back for the row
 * under the pointer.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Context.Animation;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using DColor = System.Drawing.Color;
using SDrawing = System.Drawing;

namespace Stimulsoft.Dashboard.Visuals.Progress
{
    public class StiDataBarsProgressVisual : StiProgressVisual
    {
        public override void Draw(StiContext context, RectangleF rect)
        {
            if (Iterations.Count == 0)
                return;

            // Padding is 6% of the width but never below 4, split evenly on both sides: a 200-wide
            // rect gets 12 (6 per side), a 50-wide rect gets 4 instead of 3.
            var padding = rect.Width * 0.06f;
            if (padding < 4f) padding = 4f;

            var mouseOverPoint = StiProgressElementMouseOverHelper.GetMouseOverPoint(Element);

            var clientRectangle = new RectangleF(
                rect.X + padding / 2f,
                rect.Y + padding / 2f,
                rect.Width - padding,
                rect.Height - padding);
            // Each row gets an equal share of the client height, raised to MinElementSide; when
            // raised, later rows can run past the client area and are cut by the clip pushed
            // below.
            var elementSide = clientRectangle.Height / Iterations.Count;
            if (elementSide < MinElementSide)
                elementSide = MinElementSide;

            // With several rows 5% of each row is left as a gap; a single row uses its whole
            // height.
            var elementSideWithoutPadding = Iterations.Count > 1
                ? elementSide * 0.95f
                : elementSide;

            var elementWidth = clientRectangle.Width;
            var textValues = GetTextValues();
            var targetValues = GetTargetValues();

            var font = StiDashboardStyleHelper.GetElementFontFromStyle(Element);

            // Fits each row's text to its row starting from a 1-unit font and keeps the smallest
            // result, so all rows share one size; Iterations is non-empty here, so this always
            // ends with a value.
            float? minNameFontSize = null;
            using (var newFont = new SDrawing.Font(font.FontFamily.Name, 1f, font.Style, font.Unit))
            {
                for (var index = 0; index < Iterations.Count; index++)
                {
                    var seriesText = $"{Iterations[index].Series} {textValues[index]}";
                    // The text box starts 7% below the bar top and spans 86% of the bar height,
                    // leaving 7% below it.
                    var rectIterationText = new RectangleF(
                        clientRectangle.X,
                        clientRectangle.Y + elementSide * index + elementSideWithoutPadding * 0.07f,
                        elementWidth,
                        elementSideWithoutPadding * 0.86f);
                    var nameFontSize = StiStringFormatHelper.GetFontSize(context, rectIterationText, seriesText, newFont);
                    if (minNameFontSize == null || minNameFontSize > nameFontSize)
                        minNameFontSize = nameFontSize;
                }
            }

            // The value font scales the fitted size by the style font size over 18, capped at the
            // fitted size: a 9-point style font with a fitted size of 12 gives 9/18*12 = 6, a
            // 27-point font gives 18, capped to 12.
            var minValueFontSize = font.Size / 18f * minNameFontSize.GetValueOrDefault();
            if (minValueFontSize > minNameFontSize.GetValueOrDefault())
                minValueFontSize = minNameFontSize.GetValueOrDefault();

            using (var minValueFont = new SDrawing.Font(font.FontFamily.Name, minValueFontSize, font.Style, font.Unit))
            {
                // All rows are clipped to the client area, so rows pushed past it by
                // MinElementSide are cut off.
                context.PushClip(clientRectangle);
                // Spreads one row's 5% gap over the other rows: 4 rows of side 40 get an extra
                // step of 40*0.05/3 ≈ 0.67, so row 3 starts at 122, is 38 high and ends at 160,
                // which is 4*40.
                var addPosOnIteration = Iterations.Count > 1
                    ? elementSide * 0.05f / (Iterations.Count - 1)
                    : 0f;
                for (var index = 0; index < Iterations.Count; index++)
                {
                    var fontName = ProcessFontName(minValueFont.FontFamily.Name, Iterations[index]);
                    var fontStyle = ProcessFontStyle(minValueFont, Iterations[index]);
                    // The row font takes its name and style from ProcessFontName and
                    // ProcessFontStyle for this iteration but keeps the shared size.
                    var currentFont = new SDrawing.Font(fontName, minValueFont.Size, fontStyle);
                    var target = targetValues[index];
                    var targetYPos = clientRectangle.Y + (elementSide + addPosOnIteration) * index;
                    var targetRect = new RectangleF(clientRectangle.X, targetYPos, elementWidth, elementSideWithoutPadding);
                    var elementColor = ProcessTrackColor(Style.TrackColor, Iterations[index]);
                    // The whole row is filled with the track colour first, so the value bar drawn
                    // later covers it only up to the value's share.
                    context.FillRectangle(new StiSolidBrush(elementColor), Rectangle.Round(targetRect), GetInteractionDataGeom(Iterations[index]));

                    // A zero target gives 0 rather than dividing; the absolute value is used, so
                    // value -30 with target 120 gives 0.25.
                    var textPercentageValue = target != 0
                        ? Math.Abs(Iterations[index].Value) / target
                        : 0m;
                    var progressText = GetDisplayText(Iterations[index], textPercentageValue);
                    var textColor = ProcessForeColor(Iterations[index]);
                    // This first pass draws the texts in the plain fore colour over the track; the
                    // same texts are drawn again below while the bar clip is active.
                    if (minNameFontSize >= MinFontSize && !string.IsNullOrEmpty(progressText))
                    {
                        var progressGeom = new StiFontGeom(currentFont);
                        var progressTextSize = context.MeasureString(progressText, progressGeom);
                        // The value text box ends at the row's right edge and spans the row
                        // height, so the text sits at the right, centred vertically.
                        var progressTextRect = new RectangleF(
                            targetRect.Right - progressTextSize.Width,
                            targetRect.Top,
                            progressTextSize.Width,
                            targetRect.Height);

                        context.DrawRotatedString(progressText, progressGeom, new StiSolidBrush(textColor), progressTextRect, StiStringFormatHelper.GetStringFormatGeom(context), Stimulsoft.Base.Drawing.StiRotationMode.CenterCenter, 0f, true);
                    }

                    var nameText = Iterations[index].Series;
                    if (minNameFontSize >= MinFontSize)
                    {
                        var nameGeom = new StiFontGeom(currentFont);
                        var nameTextSize = context.MeasureString(nameText, nameGeom);
                        // The name box starts StiScale.I10 in from the row's left edge and is as
                        // wide as the measured name.
                        var nameTextRect = new RectangleF(
                            targetRect.Left + StiScale.I10,
                            targetRect.Top,
                            nameTextSize.Width,
                            targetRect.Height);
                        // On web a plain DrawString is used; elsewhere DrawRotatedString with a
                        // zero angle.
                        if (StiOptions.Configuration.IsWeb)
                            context.DrawString(nameText, nameGeom, new StiSolidBrush(textColor), nameTextRect, StiStringFormatHelper.GetStringFormatGeom(context));
                        else
                            context.DrawRotatedString(nameText, nameGeom, new StiSolidBrush(textColor), nameTextRect, StiStringFormatHelper.GetStringFormatGeom(context), Stimulsoft.Base.Drawing.StiRotationMode.CenterCenter, 0f, true);
                    }

                    // Bar width is the value's share of the full width, e.g. width 300, target
                    // 120, value 30 gives 75; here the signed value is used, unlike the absolute
                    // value in the text ratio.
                    var valueWidth = target != decimal.Zero
                        ? (float)((decimal)elementWidth / target * Iterations[index].Value)
                        : 0f;

                    // Values above the target are held to a full-width bar.
                    if (valueWidth > targetRect.Width)
                        valueWidth = targetRect.Width;

                    var dataRect = new RectangleF(clientRectangle.X, targetYPos, valueWidth, elementSideWithoutPadding);
                    // Clips to the bar so the second pass of texts shows only over the filled
                    // part; this clip is popped at the end of the row.
                    context.PushClip(dataRect);
                    var color = ProcessColor(GetColor(index), Iterations[index]);
                    context.FillRectangle(new StiSolidBrush(color), Rectangle.Round(dataRect), GetInteractionDataGeom(Iterations[index]));

                    // The hit test uses the whole row rectangle, not just the filled bar.
                    var isMouseOver = mouseOverPoint != null && targetRect.Contains(mouseOverPoint.Value.ToPointF());

                    if (isMouseOver)
                    {
                        // This overlay is drawn while the bar clip is active.
                        context.FillRectangle(StiMouseOverHelper.GetMouseOverBrush(), Rectangle.Round(targetRect));

                        // Records the hovered row's value, series and raw Target on the element.
                        StiProgressElementMouseOverHelper.SetMouseOverData(Element, new StiProgressElementMouseOverData
                        {
                            Value = Iterations[index].Value,
                            Series = Iterations[index].Series,
                            Target = Iterations[index].Target
                        });
                    }

                    if (minNameFontSize >= MinFontSize && !string.IsNullOrEmpty(progressText))
                    {
                        var progressGeom = new StiFontGeom(currentFont);
                        var progressTextSize = context.MeasureString(progressText, progressGeom);
                        var progressTextRect = new RectangleF(
                            targetRect.Right - progressTextSize.Width,
                            targetRect.Top,
                            progressTextSize.Width,
                            targetRect.Height);
                        // White is chosen when the bar colour's RGB sum is under 600 (see
                        // IsColorLight), otherwise the plain text colour; ProcessForeColor then
                        // receives that choice for this iteration.
                        var progressTextColor = IsColorLight(color) ? DColor.White : textColor;
                        progressTextColor = ProcessForeColor(Iterations[index], progressTextColor);
                        context.DrawRotatedString(progressText, progressGeom, new StiSolidBrush(progressTextColor), progressTextRect, StiStringFormatHelper.GetStringFormatGeom(context), Stimulsoft.Base.Drawing.StiRotationMode.CenterCenter, 0f, true);
                    }

                    if (minNameFontSize >= MinFontSize)
                    {
                        var nameGeom = new StiFontGeom(currentFont);
                        var nameTextSize = context.MeasureString(nameText, nameGeom);
                        var nameTextRect = new RectangleF(
                            targetRect.Left + StiScale.I10,
                            targetRect.Top,
                            nameTextSize.Width,
                            targetRect.Height);

                        var nameTextColor = IsColorLight(color) ? DColor.White : textColor;
                        nameTextColor = ProcessForeColor(Iterations[index], nameTextColor);
                        if (StiOptions.Configuration.IsWeb)
                            context.DrawString(nameText, nameGeom, new StiSolidBrush(nameTextColor), nameTextRect, StiStringFormatHelper.GetStringFormatGeom(context));
                        else
                            context.DrawRotatedString(nameText, nameGeom, new StiSolidBrush(nameTextColor), nameTextRect, StiStringFormatHelper.GetStringFormatGeom(context), Stimulsoft.Base.Drawing.StiRotationMode.CenterCenter, 0f, true);
                    }

                    // Pops the bar clip; the client-area clip is popped once after the loop.
                    context.PopClip();
                }
                context.PopClip();
            }
        }

        /// <summary>
        /// Returns true when R+G+B is below 600: (200,200,199) sums to 599 and gives true,
        /// (200,200,200) sums to 600 and gives false.
        /// </summary>
        private bool IsColorLight(DColor color)
        {
            var (r, g, b) = (color.R, color.G, color.B);
            return 600 - r - g - b > 0;
        }

        public StiDataBarsProgressVisual(StiProgressElement element, List<StiProgressIteration> iterations)
            : base(element, iterations)
        {
        }
    }
}
