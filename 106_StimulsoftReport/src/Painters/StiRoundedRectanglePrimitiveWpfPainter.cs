/*
 * Draws a rounded-rectangle primitive on a WPF DrawingContext, stroking each of its four sides as
 * a separate open path and only the sides whose flags are set. When the primitive is focused or
 * hot and components are not being moved, PaintPrimitive first draws a translucent gold outline.
 * If the primitive is also selected, it adds eight handle dots at the corners and edge midpoints.
 * It then draws the primitive with its own colour, width and dash style, or as two one-unit
 * outlines for the double style. DrawRoundedRectangle derives the corner radius from the shorter
 * side and Round, and ends each side with a clockwise arc when the next side is also drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;
using System.Windows.Media;
using System.Windows;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
    public class StiRoundedRectanglePrimitiveWpfPainter : StiRectanglePrimitiveWpfPainter
    {
        #region override methods
        protected override void PaintPrimitive(Stimulsoft.Report.Components.StiRectanglePrimitive primitive, System.Windows.Media.DrawingContext dc,
            System.Windows.Rect rect)
        {
            // Round and the four side flags are read from this cast result below.
            StiRoundedRectanglePrimitive roundedPrimitive = primitive as StiRoundedRectanglePrimitive;

            if (primitive.HighlightState == StiHighlightState.Focused || primitive.HighlightState == StiHighlightState.Hot)
            {
                // The highlight is skipped while components are being moved.
                if (!primitive.Report.Info.IsComponentsMoving)
                {
                    System.Windows.Media.Color color = System.Windows.Media.Colors.Gold;
                    // Gold at alpha 150 with a pen 3 units wide (2 × 1.5) and round caps, so the
                    // highlight shows around the primitive's own line.
                    color.A = 150;

                    System.Windows.Media.Pen penSelect = new System.Windows.Media.Pen(
                        new System.Windows.Media.SolidColorBrush(color), 2 * 1.5f);

                    penSelect.StartLineCap = System.Windows.Media.PenLineCap.Round;
                    penSelect.EndLineCap = System.Windows.Media.PenLineCap.Round;

                    this.DrawRoundedRectangle(dc, roundedPrimitive, rect, penSelect);

                    if (primitive.IsSelected)
                    {
                        // The same size 3 is passed for all eight dots: four corners, then the
                        // four edge midpoints.
                        float xy = 3;
                        DrawSelectedDot(dc, rect.X, rect.Y, xy);
                        DrawSelectedDot(dc, rect.Right, rect.Y, xy);
                        DrawSelectedDot(dc, rect.X, rect.Bottom, xy);
                        DrawSelectedDot(dc, rect.Right, rect.Bottom, xy);

                        DrawSelectedDot(dc, rect.X + rect.Width / 2, rect.Y, xy);
                        DrawSelectedDot(dc, rect.Right, rect.Y + rect.Height / 2, xy);
                        DrawSelectedDot(dc, rect.X + rect.Width / 2, rect.Bottom, xy);
                        DrawSelectedDot(dc, rect.X, rect.Y + rect.Height / 2, xy);
                    }
                }
            }


            //draw roundedRectangle main             
            double r;


            // The radius comes from the shorter side, capped at 100, times Round: a 200×50
            // rectangle with Round 0.2 gives 50 × 0.2 = 10, and a 300×400 rectangle gives 100 ×
            // Round.
            if (rect.Height < rect.Width)
            {
                r = Math.Min(rect.Height, 100) * roundedPrimitive.Round;
            }
            else
            {
                r = Math.Min(rect.Width, 100) * roundedPrimitive.Round;
            }

            // Draws only when both sides can hold two radii. Round 0.6 on a 50×200 rectangle gives
            // r = 30, and 50 < 60, so nothing is drawn. While the shorter side is at most 100, any
            // Round above 0.5 fails this test.
            if (rect.Width >= r * 2d && rect.Height >= r * 2d)
            {
                // An exception while building the pen or drawing is caught and ignored, leaving
                // the primitive undrawn.
                try
                {
                    var pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(StiColorHelper.ColorToWpfColor(primitive.Color)),
                        primitive.Size) { DashStyle = Stimulsoft.Report.Wpf.StiPenHelper.GetPenStyle(roundedPrimitive.Style) };

                    // Double style draws two one-unit outlines, one inset and one outset by 1
                    // unit. DrawRoundedRectangle recomputes the radius for each of the two
                    // rectangles.
                    if (primitive.Style == Stimulsoft.Base.Drawing.StiPenStyle.Double)
                    {
                        var rectD = rect;
                        var rect2D = rect;
                        rectD.Inflate(-1, -1);
                        rect2D.Inflate(1, 1);

                        pen.Thickness = 1;

                        DrawRoundedRectangle(dc, roundedPrimitive, rectD, pen);
                        DrawRoundedRectangle(dc,roundedPrimitive, rect2D, pen);
                    }
                    else
                    {
                        DrawRoundedRectangle(dc, roundedPrimitive, rect, pen);
                    }
                }
                catch
                {
                }
            }
        }

        #endregion
        /// <summary>
        /// Strokes each flagged side as its own path with the given pen. Each side runs clockwise
        /// and ends in a quarter arc that meets the start of the next side when that side is
        /// flagged too, so with all four flags the pieces form a closed outline.
        /// </summary>
        private void DrawRoundedRectangle(System.Windows.Media.DrawingContext dc, StiRoundedRectanglePrimitive roundedPrimitive,
            System.Windows.Rect rect,
            System.Windows.Media.Pen pen)
        {
            double r;


            if (rect.Height < rect.Width)
            {
                r = Math.Min(rect.Height, 100) * roundedPrimitive.Round;
            }
            else
            {
                r = Math.Min(rect.Width, 100) * roundedPrimitive.Round;
            }

            // Same radius rule and size test as in PaintPrimitive, applied to the rectangle passed
            // in, which may be inflated.
            if (rect.Width >= r * 2d && rect.Height >= r * 2d)
            {
                try
                {
                    // The radius is rounded to two decimals and given a small positive floor, so a
                    // Round of zero still yields a tiny arc rather than a zero-sized one.
                    r = (float)Math.Round(r, 2);
                    if (r < 0.01) r = 0.009999999776482582;

                    // Insets at the start and end of the current side, equal to r where the
                    // neighbouring side is drawn and 0 otherwise; they are reset after each side.
                    double one = 0;
                    double two = 0;

                    // For rect (0,0,100,50) and r = 10 with all flags set, the top runs from
                    // (10,0) to (90,0), then arcs to (100,10). With the left side off it starts at
                    // (0,0), a square corner.
                    if (roundedPrimitive.TopSide)
                    {
                        if (roundedPrimitive.LeftSide)
                        {
                            one = r;
                        }

                        if (roundedPrimitive.RightSide)
                        {
                            two = r;
                        }


                        System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
                        figure.StartPoint = new System.Windows.Point(rect.X + one, rect.Y);

                        figure.Segments.Add(new System.Windows.Media.LineSegment(
                            new System.Windows.Point(rect.Right - two, rect.Y), true));

                        if (roundedPrimitive.RightSide)
                        {
                            // Quarter arc of radius r: not the large arc, clockwise, ending where
                            // the right side's line begins.
                            figure.Segments.Add(new System.Windows.Media.ArcSegment(
                                        new System.Windows.Point(rect.Right, rect.Y + r),
                                        new System.Windows.Size(r, r), 0, false, System.Windows.Media.SweepDirection.Clockwise, true));
                        }

                        // A null brush strokes the open path without filling it.
                        dc.DrawGeometry(null, pen, new System.Windows.Media.PathGeometry(
                            new List<System.Windows.Media.PathFigure>() { figure }));

                        one = 0;
                        two = 0;
                    }


                    // The right side runs downward and arcs into the bottom side's start at (Right
                    // - r, Bottom).
                    if (roundedPrimitive.RightSide)
                    {
                        if (roundedPrimitive.TopSide)
                        {
                            one = r;
                        }

                        if (roundedPrimitive.BottomSide)
                        {
                            two = r;
                        }

                        System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
                        figure.StartPoint = new System.Windows.Point(rect.Right, rect.Y + one);

                        figure.Segments.Add(new System.Windows.Media.LineSegment(
                            new System.Windows.Point(rect.Right, rect.Bottom - two), true));

                        if (roundedPrimitive.BottomSide)
                        {
                            figure.Segments.Add(new System.Windows.Media.ArcSegment(
                                        new System.Windows.Point(rect.Right - r, rect.Bottom),
                                        new System.Windows.Size(r, r), 0, false, System.Windows.Media.SweepDirection.Clockwise, true));
                        }

                        dc.DrawGeometry(null, pen, new System.Windows.Media.PathGeometry(
                            new List<System.Windows.Media.PathFigure>() { figure }));

                        one = 0;
                        two = 0;
                    }


                    // The bottom side runs right to left and arcs up into the left side's start.
                    if (roundedPrimitive.BottomSide)
                    {
                        if (roundedPrimitive.RightSide)
                        {
                            one = r;
                        }

                        if (roundedPrimitive.LeftSide)
                        {
                            two = r;
                        }

                        System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
                        figure.StartPoint = new System.Windows.Point(rect.Right - one, rect.Bottom);

                        figure.Segments.Add(new System.Windows.Media.LineSegment(
                            new System.Windows.Point(rect.Left + two, rect.Bottom), true));

                        if (roundedPrimitive.LeftSide)
                        {
                            figure.Segments.Add(new System.Windows.Media.ArcSegment(
                                        new System.Windows.Point(rect.Left, rect.Bottom - r),
                                        new System.Windows.Size(r, r), 0, false, System.Windows.Media.SweepDirection.Clockwise, true));
                        }

                        dc.DrawGeometry(null, pen, new System.Windows.Media.PathGeometry(
                            new List<System.Windows.Media.PathFigure>() { figure }));

                        one = 0;
                        two = 0;
                    }


                    // The left side runs upward and arcs into the top side's start at (Left + r,
                    // Top), which closes the outline when all four flags are set.
                    if (roundedPrimitive.LeftSide)
                    {
                        if (roundedPrimitive.BottomSide)
                        {
                            one = r;
                        }

                        if (roundedPrimitive.TopSide)
                        {
                            two = r;
                        }

                        System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
                        figure.StartPoint = new System.Windows.Point(rect.X, rect.Bottom - one);

                        figure.Segments.Add(new System.Windows.Media.LineSegment(
                            new System.Windows.Point(rect.Left, rect.Top + two), true));

                        if (roundedPrimitive.TopSide)
                        {
                            figure.Segments.Add(new System.Windows.Media.ArcSegment(
                                        new System.Windows.Point(rect.Left + r, rect.Top),
                                        new System.Windows.Size(r, r), 0, false, System.Windows.Media.SweepDirection.Clockwise, true));
                        }

                        dc.DrawGeometry(null, pen, new System.Windows.Media.PathGeometry(
                            new List<System.Windows.Media.PathFigure>() { figure }));

                        one = 0;
                        two = 0;
                    }
                }
                catch
                {
                }
            }
        }
    }
}
