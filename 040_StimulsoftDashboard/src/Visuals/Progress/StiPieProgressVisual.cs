/*
 * Draws a progress element as a grid of pies, one per iteration, in cells laid out by
 * StiElementLocationHelper. Draw takes its sizes from the first cell and fits one title font size
 * across all series names. It then sizes the pie to leave room for the title and value text,
 * handles hover and web interaction for each cell, and calls DrawPieProgress. DrawPieProgress
 * fills a track circle and a segment for the value's share of the target, then draws the series
 * name above and the value text below. When any cell runs past the main rectangle, an arrow is
 * drawn after the loop.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Context.Animation;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using System;
using System.Collections.Generic;
using System.Drawing;
using DColor = System.Drawing.Color;
using SDrawing = System.Drawing;

namespace Stimulsoft.Dashboard.Visuals.Progress
{
    public class StiPieProgressVisual : StiProgressVisual
    {
        public override void Draw(StiContext context, RectangleF rectMain)
        {
            if (Iterations.Count == 0)
                return;

            // One rectangle per iteration cell; an empty result ends drawing.
            var rects = StiElementLocationHelper.GetLocationRectangles(RectangleD.CreateFromRectangle(rectMain), Iterations.Count, Element);
            if (rects.Count < 1)
                return;

            var mouseOverPoint = StiProgressElementMouseOverHelper.GetMouseOverPoint(Element);

            // The first cell's size is used for every pie and title.
            var rect = rects[0].ToRectangleF();

            var pieSide = rect.Width < rect.Height ? rect.Width : rect.Height;

            var font = StiDashboardStyleHelper.GetElementFontFromStyle(Element);
            var titleHeight = GetTitleHeight(pieSide, font.Size);
            var pieRectWidth = rect.Width;

            float? minTitleSize = null;

            using (var newFont = new SDrawing.Font(font.FontFamily.Name, 1f, font.Style, font.Unit))
            {
                // Fits each non-empty series name to a title box as wide as a cell and keeps the
                // smallest size; if all names are empty minTitleSize stays null and counts as 0
                // below, so no text is drawn.
                foreach (var iteration in Iterations)
                {
                    if (!string.IsNullOrEmpty(iteration.Series))
                    {
                        var nameFontSize = StiStringFormatHelper.GetFontSize(context, new RectangleF(0f, 0f, pieRectWidth, titleHeight), iteration.Series, newFont);
                        if (minTitleSize == null || minTitleSize > nameFontSize)
                            minTitleSize = nameFontSize;
                    }
                }
            }

            // The title height is recomputed only when the fitted size is below the style font
            // size.
            if (minTitleSize.HasValue && minTitleSize.Value < font.Size)
                titleHeight = GetTitleHeight(pieSide, minTitleSize.Value);

            // SingleValue reserves one title height; other value types reserve two.
            var dataTextTitleCount = Element.ValueType == StiProgressValueType.SingleValue ? 1 : 2;
            // Radius is 80% of half the side left after titles: side 200, title 20 and two titles
            // give (200-40)/2*0.8 = 64.
            var arcSide = (pieSide - titleHeight * dataTextTitleCount) / 2 * 0.8f;

            // When the fitted size is below MinFontSize all text is dropped and the pie uses the
            // whole side: 200/2*0.8 = 80.
            if (minTitleSize.GetValueOrDefault() < MinFontSize)
            {
                minTitleSize = 0;
                titleHeight = 0;
                arcSide = pieSide / 2 * 0.8f;
            }

            var arcRectangleSide = 2 * arcSide;
            var targetValues = GetTargetValues();
            var drawFrame = false;
            context.PushClip(rectMain);
            for (var index = 0; index < Iterations.Count; index++)
            {
                var target = targetValues[index];
                var iteration = Iterations[index];
                var arcRect = rects[index].ToRectangleF();
                // Once a cell reaches more than 1 past the right or bottom of the main rect, the
                // check stops and the arrow is drawn after the loop.
                if (!drawFrame)
                {
                    if (((arcRect.Right - rectMain.Right) > 1f) || ((arcRect.Bottom - rectMain.Bottom) > 1f))
                        drawFrame = true;
                }

                var isMouseOver = mouseOverPoint != null && arcRect.Contains(mouseOverPoint.Value.ToPointF());
                if (isMouseOver)
                {
                    var hot = StiDashboardStyleHelper.GetHotBackColor(Element);
                    context.FillRectangle(new StiSolidBrush(hot), Rectangle.Ceiling(arcRect), GetInteractionDataGeom(Iterations[index]));
                    StiProgressElementMouseOverHelper.SetMouseOverData(Element, new StiProgressElementMouseOverData
                    {
                        Value = Iterations[index].Value,
                        Series = Iterations[index].Series,
                        Target = Iterations[index].Target
                    });
                }

                // In the web viewer, outside the designer, every cell gets a transparent fill with
                // the hot colour as second brush plus its interaction data.
                if (StiOptions.Configuration.IsWeb && !Element.IsDesigning)
                {
                    var hot = StiDashboardStyleHelper.GetHotBackColor(Element);
                    context.FillRectangle(new StiSolidBrush(DColor.Transparent), new StiSolidBrush(hot), Rectangle.Ceiling(arcRect), GetInteractionDataGeom(Iterations[index]));
                }

                var pieOriginX = arcRect.X + arcRect.Width / 2f;
                // The pie centre is halfway across the cell and, below the title, halfway down the
                // remaining first-cell height; the title box is centred above the pie and as wide
                // as a cell.
                var pieOriginY = arcRect.Y + titleHeight + (rect.Height - titleHeight) / 2f;
                var pieOrigin = new PointF(pieOriginX, pieOriginY);
                var pieRect = new RectangleF(pieOrigin.X - arcSide, pieOrigin.Y - arcSide, arcRectangleSide, arcRectangleSide);
                var titleRect = new RectangleF(pieRect.X + pieRect.Width / 2f - pieRectWidth / 2f, pieRect.Top - titleHeight, pieRectWidth, titleHeight);

                var color = ProcessColor(GetColor(index), Iterations[index]);

                DrawPieProgress(context, pieRect, titleRect, target, iteration, minTitleSize, color);
            }

            if (drawFrame)
            {
                // The arrow is scaled by the element scale times the global scale factor.
                var scaleFactor = (float)(StiElementScale.Factor(Element) * StiScale.Factor);
                DrawArrowMore(context, Element, rectMain, scaleFactor);
            }
            context.PopClip();
        }

        private void DrawPieProgress(StiContext context, RectangleF pieRect, RectangleF elementRectText, decimal taget, StiProgressIteration iteration, float? fontSize, DColor color)
        {
            var backColor = ProcessTrackColor(Style.TrackColor, iteration);
            context.FillEllipse(new StiSolidBrush(backColor), pieRect, (StiInteractionDataGeom)null);

            // Sweep is the value's share of 360: value 30 of target 120 gives 90; a zero target
            // yields 0; over the target it is held to a full circle.
            var degrees = taget != 0
                ? 360m / taget * Math.Abs(iteration.Value)
                : taget;

            if (degrees > 360)
                degrees = 360;

            var segments = new List<StiSegmentGeom>
            {
                new StiPieSegmentGeom(pieRect, -90f, (float)degrees)
            };

            context.FillPath(new StiSolidBrush(color), segments, pieRect, this);

            // A null fontSize compares false, so no text is drawn without a fitted size.
            if (fontSize >= MinFontSize)
            {
                var font = StiDashboardStyleHelper.GetElementFontFromStyle(Element);
                var fontName = ProcessFontName(font.FontFamily.Name, iteration);
                var fontStyle = ProcessFontStyle(font, iteration);

                var fontGeom = new StiFontGeom(new SDrawing.Font(fontName, fontSize.Value, fontStyle, font.Unit));

                var mode = StiRotationMode.CenterCenter;
                var textLocation = new PointF();
                // Computes the anchor point and rotation mode for right alignment within the title
                // box.
                StiStringFormatHelper.MeasureAlignmentParameters(StiHorAlignment.Right, elementRectText, ref mode, ref textLocation);
                var foreColor = ProcessForeColor(iteration);

                context.DrawRotatedString(iteration.Series, fontGeom, new StiSolidBrush(foreColor), textLocation, StiStringFormatHelper.GetStringFormatGeom(context), mode, 0f, true);

                var textPercentageValue = taget != 0
                    ? Math.Abs(iteration.Value) / taget
                    : 0m;

                var progressText = GetDisplayText(iteration, textPercentageValue);

                if (!string.IsNullOrEmpty(progressText))
                {
                    // Value text sits below the pie with a gap of 20% of the font size and is
                    // drawn at 90% of the title size.
                    var progressTextRect = new RectangleF(pieRect.X, pieRect.Bottom + fontSize.Value * 0.2f, pieRect.Width, fontSize.Value);

                    var progressTextMode = StiRotationMode.CenterCenter;
                    var progressTextLocation = new PointF();
                    StiStringFormatHelper.MeasureAlignmentParameters(StiHorAlignment.Right, progressTextRect, ref progressTextMode, ref progressTextLocation);

                    var calcProgressTextSize = fontSize.Value * 0.9f;
                    var progressFontGeom = new StiFontGeom(new SDrawing.Font(fontName, calcProgressTextSize, fontStyle, font.Unit));
                    context.DrawRotatedString(progressText, progressFontGeom, new StiSolidBrush(foreColor), progressTextLocation, StiStringFormatHelper.GetStringFormatGeom(context), progressTextMode, 0f, true);
                }
            }
        }

        /// <summary>
        /// Scales a quarter of the side by size/13, capped at 4: side 200 and size 13 give 50, and
        /// any size of 52 or more gives 200, the whole side.
        /// </summary>
        private float GetTitleHeight(float elementSide, float size)
        {
            var widthPadding = size / 13f;
            if (widthPadding > 4f)
                widthPadding = 4f;

            return (elementSide / 4f) * widthPadding;
        }

        public StiPieProgressVisual(StiProgressElement element, List<StiProgressIteration> iterations)
            : base(element, iterations)
        {
        }
    }
}
