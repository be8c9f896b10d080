/*
 * Draws one ring-shaped progress gauge per progress iteration, each in its own block laid out by
 * the element location helper, with an optional series title above the ring and a value text
 * inside it. Sizes are computed once from the first block and shared by all rings: the title
 * height and ring radius come from the block's shorter side, and one title font size and one value
 * font size are chosen as the smallest that fits across all iterations. Drawing happens between
 * PushClip and PopClip, and blocks reaching past the main rectangle trigger a "more" arrow.
 */
using Stimulsoft.Dashboard.Components.Progress;
using System.Collections.Generic;
using Stimulsoft.Base.Context;
using Stimulsoft.Base;
using System.Drawing;
using Stimulsoft.Dashboard.Helpers;
using System;
using Stimulsoft.Report.Dashboard.Styles;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Font = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Visuals.Progress
{
    public class StiCircleProgressVisual : StiPieProgressVisual
    {
        public override void Draw(StiContext context, RectangleF rectMain)
        {
            // The early returns for no iterations or no blocks both come before PushClip, so the
            // clip stack stays balanced.
            if (Iterations.Count == 0) return;

            var blocks = StiElementLocationHelper.GetLocationRectangles(RectangleD.CreateFromRectangle(rectMain), Iterations.Count, Element);

            if (blocks.Count < 1) return;

            // get progress element mouse over point
            var mouseOverPoint = StiProgressElementMouseOverHelper.GetMouseOverPoint(Element, false);

            #region get element sizes

            float delta = 0.8f;
            var rectFMain = blocks[0].ToRectangleF();
            // Shorter side of the first block; later geometry for every ring derives from this one
            // value.
            float elementSize = rectFMain.Width < rectFMain.Height ? rectFMain.Width : rectFMain.Height;

            var font = StiDashboardStyleHelper.GetElementFontFromStyle(Element);
            float titleHeight = GetTitleHeight(elementSize, font.Size);
            float titleWidth = rectFMain.Width;

            // get max font size for data titles
            var targetValues = this.GetTargetValues();
            var textValues = this.GetTextValues();

            float? seriesMaxSize = null;

            using (var fontEx = new Font(font.FontFamily.Name, 1f, font.Style, font.Unit))
            {
                // Each non-empty series title is measured against the shared title box, and the
                // loop keeps the smallest result so all titles can share one size.
                foreach (var iteration in Iterations.Where(i => !string.IsNullOrEmpty(i.Series)))
                {
                    var fontSize = StiStringFormatHelper.GetFontSize(context, new RectangleF(0, 0, titleWidth, titleHeight), iteration.Series, fontEx);

                    if (seriesMaxSize == null)
                    {
                        seriesMaxSize = fontSize;
                    }

                    else if (seriesMaxSize > fontSize)
                    {
                        seriesMaxSize = fontSize;
                    }
                }
            }

            // if data titles are smaller, than main title - change title sizes
            if (seriesMaxSize != null && seriesMaxSize < font.Size)
            {
                // Titles needing a smaller font than the style font get a proportionally shorter
                // title band, leaving more room for the ring.
                titleHeight = GetTitleHeight(elementSize, seriesMaxSize.Value);
            }

            // Ring radius from the space below the title; e.g. side 150 with font size 13 gives
            // title 150 / 4 * 1 = 37.5 and radius (150 - 37.5) / 2 * 0.8 = 45.
            float radii = (elementSize - titleHeight) / 2 * delta;

            // get max font size for target text
            float? maxTextSize = null;
            float fontOffset = 0.79f;
            var rectForFont = new RectangleF(rectFMain.X - radii * delta, rectFMain.Y - radii * fontOffset, radii * 2 * delta, radii * 2 * delta);

            using (var fontToDraw = new Font(font.Name, 1f, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                // maxTextSize ends as the smallest fitted size among non-empty texts, because any
                // later size equal to or larger than the current one is skipped.
                for (int index = 0; index < Iterations.Count; index++)
                {
                    var target = targetValues[index];
                    // Fraction of the target reached, using the absolute value; a zero target
                    // gives 0 instead of a division by zero.
                    var percent = target != 0 ? Math.Abs(Iterations[index].Value) / target : 0;

                    string text = GetDisplayText(Iterations[index], percent);

                    if (!string.IsNullOrEmpty(text))
                    {
                        var fontSize = StiStringFormatHelper.GetFontSize(context, rectForFont, text, fontToDraw);

                        if (maxTextSize != null)
                        {
                            if (maxTextSize <= fontSize)
                            {
                                continue;
                            }
                        }

                        maxTextSize = fontSize;
                    }
                }
            }

            // if text till does not fit - change element meters size to largest
            if (seriesMaxSize.GetValueOrDefault() < MinFontSize)
            {
                titleHeight = 0;
                seriesMaxSize = 0;
                radii = elementSize / 2 * delta;
            }

            // Ring thickness is a fifth of the radius; with radius 45 the pen is 9 wide and the
            // inner edge of the done ring sits at 36.
            var widthPie = 2 * radii;
            var penWidth = radii / 5;
            var radiiBarDone = radii - penWidth;
            var widthBarDone = 2 * radiiBarDone;

            bool isSpace = false;

            // Clips drawing to the main rectangle so blocks laid out beyond it are cut off; the
            // PopClip at the end must stay paired with this call.
            context.PushClip(rectMain);

            for (int index = 0; index < Iterations.Count; index++)
            {
                var rectF = blocks[index].ToRectangleF();

                if (!isSpace)
                {
                    // isSpace latches once any block extends more than one unit past the main
                    // rectangle's right or bottom edge, and later triggers the arrow.
                    if (rectF.Right - rectMain.Right > 1 || rectF.Bottom - rectMain.Bottom > 1)
                    {
                        isSpace = true;
                    }
                }

                bool isHot = mouseOverPoint != null && rectF.Contains(mouseOverPoint.Value.ToPointF());

                if (isHot)
                {
                    var colorBack = StiDashboardStyleHelper.GetHotBackColor(Element);

                    context.FillRectangle(new StiSolidBrush(colorBack),
                        Rectangle.Ceiling(rectF), this.GetInteractionDataGeom(Iterations[index]));

                    var mouseOverData = new StiProgressElementMouseOverData
                    {
                        Value = Iterations[index].Value,
                        Series = Iterations[index].Series,
                        Target = Iterations[index].Target,
                    };

                    // Only a hovered block writes mouse-over data, so the element ends up holding
                    // the value, series and target of the last hovered block in the loop.
                    StiProgressElementMouseOverHelper.SetMouseOverData(Element, mouseOverData);
                }

                // draw hot background in Web
                if (StiOptions.Configuration.IsWeb && !Element.IsDesigning)
                {
                    // In web mode outside the designer, every block gets an interaction fill with
                    // a transparent and a hot-colour brush, independent of the hover point checked
                    // above.
                    var colorBack = StiDashboardStyleHelper.GetHotBackColor(Element);

                    context.FillRectangle(new StiSolidBrush(Color.Transparent), new StiSolidBrush(colorBack),
                        Rectangle.Ceiling(rectF), this.GetInteractionDataGeom(Iterations[index]));
                }

                float xPoint = rectF.X + rectF.Width / 2;
                // Vertical centre of the area below the title band; with a first-block height of
                // 150 and title 37.5 it sits 37.5 + 112.5 / 2 = 93.75 below the block top.
                float yPoint = rectF.Y + titleHeight + (rectFMain.Height - titleHeight) / 2;
                var centrePoint = new PointF(xPoint, yPoint);
                var bigGeom = new RectangleF(centrePoint.X - radii, centrePoint.Y - radii, widthPie, widthPie);

                var smallGeom = new RectangleF(centrePoint.X - radiiBarDone, centrePoint.Y - radiiBarDone,
                    widthBarDone, widthBarDone);

                #region Draw whole area

                var trackColor = ProcessTrackColor(Style.TrackColor, Iterations[index]);

                var whaleBorderPen = new StiPenGeom(trackColor, penWidth);

                // The track ellipse is inset by half the pen width, so the stroke lies between
                // radius minus pen width and radius, the same band the done ring fills.
                context.DrawEllipse(whaleBorderPen,
                    bigGeom.X + penWidth / 2, bigGeom.Y + penWidth / 2, bigGeom.Width - penWidth, bigGeom.Height - penWidth);

                #endregion

                #region Draw Done area


                decimal target1 = targetValues[index];
                // Sweep in degrees is 360 times value over target; e.g. value 50 of target 200
                // gives 90, and anything above 360 is clamped so a full ring is the maximum.
                var percent1 = target1 != 0 ? (float)((decimal)360 / target1 * Math.Abs(Iterations[index].Value)) : 0;

                int startAngle = -90;
                if (percent1 > 360)
                {
                    percent1 = 360;
                }

                // Closed ring sector: the outer arc forward, a line inward at the end angle, the
                // inner arc swept back to the start, and a line outward closing the shape.
                List<StiSegmentGeom> arcSegments = new List<StiSegmentGeom>
                {
                    new StiArcSegmentGeom(bigGeom, startAngle, percent1),
                    new StiLineSegmentGeom(GetPoint(centrePoint, radii, startAngle + percent1),GetPoint(centrePoint, radiiBarDone, startAngle + percent1)),
                    new StiArcSegmentGeom(smallGeom, startAngle + percent1, -percent1),
                    new StiLineSegmentGeom(GetPoint(centrePoint, radiiBarDone, startAngle),GetPoint(centrePoint, radii, startAngle)),
                };

                Color colorProgress = ProcessColor(GetColor(index), Iterations[index]);

                context.FillPath(new StiSolidBrush(colorProgress), arcSegments, bigGeom, this);
                #endregion

                // Value text appears only when the shared fitted size reaches MinFontSize;
                // otherwise every ring is drawn without it.
                if (maxTextSize.GetValueOrDefault() >= MinFontSize)
                {
                    var rectFrFont = new RectangleF(centrePoint.X - radii * delta, centrePoint.Y - radii * fontOffset, radii * 2 * delta, radii * 2 * delta);

                    decimal target2 = targetValues[index];
                    var percent2 = target2 != 0 ? Math.Abs(Iterations[index].Value) / target2 : 0;
                    string text = GetDisplayText(Iterations[index], percent2);

                    if (!string.IsNullOrEmpty(text))
                    {
                        using (Font fontArrow = new Font(font.Name, maxTextSize.GetValueOrDefault(),
                            FontStyle.Bold, GraphicsUnit.Pixel))
                        {
                            var fontStyle = ProcessFontStyle(fontArrow, Iterations[index]);
                            var fontGeom = new StiFontGeom(new Font(fontArrow, fontStyle));

                            var foreColor = ProcessForeColor(Iterations[index], null);

                            context.DrawRotatedString(text, fontGeom, new StiSolidBrush(foreColor), Rectangle.Round(rectFrFont), StiStringFormatHelper.GetStringFormatGeom(context), StiRotationMode.CenterCenter);
                        }
                    }
                }

                if (seriesMaxSize.GetValueOrDefault() >= MinFontSize)
                {
                    // Title band sits directly above the ring's outer edge, centred on the ring
                    // and as wide as the block.
                    var rectSeriesBlock = new RectangleF(centrePoint.X - titleWidth / 2, bigGeom.Top - titleHeight, titleWidth, titleHeight);

                    var font2 = new Font(font.FontFamily.Name, seriesMaxSize.GetValueOrDefault(), font.Style, font.Unit);
                    string fontName = ProcessFontName(font2.FontFamily.Name, Iterations[index]);
                    var fontStyle2 = ProcessFontStyle(font2, Iterations[index]);
                    var fontGeom = new StiFontGeom(new Font(fontName, font2.Size, fontStyle2));

                    StiRotationMode rotation = StiRotationMode.CenterCenter;
                    PointF offset = new PointF();
                    // Right alignment over the title band yields the rotation mode and drawing
                    // origin, both returned through ref and passed to DrawRotatedString below.
                    StiStringFormatHelper.MeasureAlignmentParameters(StiHorAlignment.Right, rectSeriesBlock, ref rotation, ref offset);

                    var foreColor = ProcessForeColor(Iterations[index], null);

                    context.DrawRotatedString(Iterations[index].Series, fontGeom, new StiSolidBrush(foreColor), offset, StiStringFormatHelper.GetStringFormatGeom(context), rotation);
                }
            }

            // The arrow is drawn once after all rings, scaled by the element and global scale
            // factors, and still inside the clip.
            if (isSpace)
            {
                float scale = (float)(StiElementScale.Factor(Element) * StiScale.Factor);
                this.DrawArrowMore(context, this.Element, rectMain, scale);
            }

            context.PopClip();
        }

        /// <summary>
        /// Title height is a quarter of the side for each 13 units of font size, capped at four
        /// quarters; e.g. side 200 with size 26 gives 200 / 4 * 2 = 100, and sizes of 52 or more
        /// give the full side.
        /// </summary>
        private float GetTitleHeight(float elementSide, float size)
        {
            float multiper = size / 13;
            if (multiper > 4) multiper = 4;
            return elementSide / 4 * multiper;
        }

        /// <summary>
        /// Point on a circle of the given radius at the angle in degrees, with 0 pointing right and
        /// positive angles turning toward larger Y, so -90 gives the centre's Y minus the radius.
        /// </summary>
        protected PointF GetPoint(PointF centerPie, float radius, float angle)
        {
            float radian = (float)(Math.PI * angle / 180); //360 гр -> 2 * PI рад
            return new PointF(centerPie.X + (float)Math.Cos(radian) * radius,
                centerPie.Y + (float)Math.Sin(radian) * radius);
        }
        #endregion

        #region ctor
        public StiCircleProgressVisual(StiProgressElement element, List<StiProgressIteration> iterations)
            : base(element, iterations)
        {
        }
        #endregion
    }
}
