/*
 * Paints a simple border onto a GDI+ Graphics surface, either as one rectangle when all four sides
 * are present or as separate side lines. The two convenience overloads forward to the main method:
 * the integer-rectangle one passes StiScale.Factor as zoom, and the float one passes a zoom of 1.
 * A double border is drawn as three one-pixel strokes per edge. The outer and inner strokes use
 * the border color, and the middle stroke uses a color taken from the background. The main pen is
 * disposed by its using block, and the extra pen for the middle stroke is disposed at the end.
 */
namespace Stimulsoft.Base.Drawing;

using System.Drawing.Drawing2D;

public static class StiBorderGdiPainter
{
    #region Methods.InteractionsAPI
    /// <summary>
    /// The optional adaptation flag is passed through, unlike the float overload below.
    /// </summary>
    public static void PaintBorder(System.Drawing.Graphics g, System.Drawing.Rectangle rect, StiSimpleBorder border, System.Drawing.Color backColor, bool isTooLightBorderAdoptation = false)
    {
        PaintBorder(g, rect, border, backColor, (float)StiScale.Factor, isTooLightBorderAdoptation);
    }

    public static void PaintBorder(System.Drawing.Graphics g, System.Drawing.RectangleF rect, StiSimpleBorder border, System.Drawing.Color backColor)
    {
        PaintBorder(g, rect, border, backColor, 1f, false);
    }

    public static void PaintBorder(System.Drawing.Graphics g, System.Drawing.RectangleF rect, StiSimpleBorder border, System.Drawing.Color backColor, float zoom, bool isTooLightBorderAdoptation = false)
    {
        // A null or default border draws nothing.
        if (border == null || border.IsDefault)
            return;

        // This is the middle-stroke color of a double border and matters only for the Double
        // style.
        var doubleBackColor = System.Drawing.Color.White;

        if (border.Style == StiPenStyle.Double)
        {
            doubleBackColor = backColor;
            // A transparent background falls back to white. When adaptation is requested and the
            // original backColor is judged too light, the middle stroke becomes transparent
            // instead.
            if (doubleBackColor == System.Drawing.Color.Transparent)
                doubleBackColor = System.Drawing.Color.White;

            if (isTooLightBorderAdoptation && StiColorUtils.IsItTooLight(backColor))
                doubleBackColor = System.Drawing.Color.Transparent;
        }

        System.Drawing.Pen penDouble = null;

        using (var pen = new System.Drawing.Pen(border.Color))
        {
            // Inset keeps strokes inside the rectangle for the side and double paths. The
            // all-sides solid and dashed branches switch to Center.
            pen.Alignment = PenAlignment.Inset;

            if (border.Style == StiPenStyle.Double)
                penDouble = new System.Drawing.Pen(doubleBackColor);

            pen.DashStyle = StiPenUtils.GetPenStyle(border.Style);
            if ((border.Style != StiPenStyle.None))
            {
                // The scaled width is truncated to whole pixels. For example, Size 1.5 at zoom 2
                // gives 3, and Size 1 at zoom 1.5 gives 1.
                pen.Width = (int)(border.Size * zoom);
                pen.StartCap = LineCap.Square;
                pen.EndCap = LineCap.Square;

                // Both copies are taken before any inflation. rect2 keeps the outer bounds, rect1
                // ends 2 pixels in, and rect ends 1 pixel in.
                var rect1 = rect;
                var rect2 = rect;

                if (border.Style == StiPenStyle.Double)
                {
                    // For a rect of (0,0,100,50), the outer stroke is at (0,0,100,50), the middle
                    // stroke at (1,1,98,48) and the inner stroke at (2,2,96,46). Each double
                    // stroke is forced to width 1.
                    rect.Inflate(-1, -1);
                    rect1.Inflate(-2, -2);
                    pen.Width = 1;
                }

                if (border.IsAllBorderSidesPresent)
                {
                    #region All
                    if (border.Style == StiPenStyle.Double)
                    {
                        g.DrawRectangle(penDouble, rect.X, rect.Y, rect.Width, rect.Height);
                        g.DrawRectangle(pen, rect1.X, rect1.Y, rect1.Width, rect1.Height);
                        g.DrawRectangle(pen, rect2.X, rect2.Y, rect2.Width, rect2.Height);
                    }
                    else if (border.Style == StiPenStyle.Solid)
                    {
                        // A solid border is built from one-pixel rectangles, each shrinking by 1
                        // on every side, one per pixel of width. A width of 3 draws at insets 0, 1
                        // and 2.
                        pen.Alignment = PenAlignment.Center;
                        var pWidth = pen.Width;
                        pen.Width = 1;
                        for (; pWidth >= 1; pWidth--)
                        {
                            g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                            rect.Inflate(-1, -1);
                        }
                    }
                    else
                    {
                        pen.Alignment = PenAlignment.Center;

                        // Other dash styles use one centered stroke, pulled in by half the width
                        // so it stays inside the rectangle. A width of 4 shrinks the rectangle by
                        // 2 on each side.
                        if (pen.Width > 1)
                            rect.Inflate(-pen.Width / 2f, -pen.Width / 2f);

                        g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                    #endregion
                }
                else
                {
                    #region Sides
                    // Single-style side lines are shifted inward by half the pen width. Widths
                    // under 2 give a shift under 1, which is dropped to 0, so thin lines sit on
                    // the edge.
                    var correctForLeftSideOfPen = pen.Width / 2f;
                    if (correctForLeftSideOfPen < 1)
                        correctForLeftSideOfPen = 0;

                    float left;
                    float right;
                    float top;
                    float bottom;

                    if (border.IsTopBorderSidePresent)
                    {
                        // On the inner double stroke, an adjacent side that is present stops the
                        // line at rect1's corner to meet that side's inner stroke. A missing
                        // adjacent side lets the line run to rect2's edge.
                        left = rect1.Left;
                        right = rect1.Right;

                        if (!border.IsLeftBorderSidePresent)
                            left = rect2.Left;
                        if (!border.IsRightBorderSidePresent)
                            right = rect2.Right;

                        if (border.Style == StiPenStyle.Double)
                        {
                            // The middle and outer strokes always span the full width of their own
                            // rectangles, whatever the neighbouring sides are.
                            g.DrawLine(penDouble, rect.Left, rect.Top, rect.Right, rect.Top);
                            g.DrawLine(pen, left, rect1.Top, right, rect1.Top);
                            g.DrawLine(pen, rect2.Left, rect2.Top, rect2.Right, rect2.Top);
                        }
                        else
                        {
                            g.DrawLine(pen, rect.Left + correctForLeftSideOfPen, rect.Top + correctForLeftSideOfPen, rect.Right - correctForLeftSideOfPen, rect.Top + correctForLeftSideOfPen);
                        }
                    }

                    if (border.IsLeftBorderSidePresent)
                    {
                        top = rect1.Top;
                        bottom = rect1.Bottom;

                        // The left side uses the same corner rule vertically, with the top and
                        // bottom sides as neighbours.
                        if (!border.IsTopBorderSidePresent)
                            top = rect2.Top;
                        if (!border.IsBottomBorderSidePresent)
                            bottom = rect2.Bottom;

                        if (border.Style == StiPenStyle.Double)
                        {
                            g.DrawLine(penDouble, rect.Left, rect.Top, rect.Left, rect.Bottom);
                            g.DrawLine(pen, rect1.Left, top, rect1.Left, bottom);
                            g.DrawLine(pen, rect2.Left, rect2.Top, rect2.Left, rect2.Bottom);
                        }
                        else
                        {
                            g.DrawLine(pen, rect.Left + correctForLeftSideOfPen, rect.Top + correctForLeftSideOfPen, rect.Left + correctForLeftSideOfPen, rect.Bottom - correctForLeftSideOfPen);
                        }
                    }

                    if (border.IsBottomBorderSidePresent)
                    {
                        left = rect1.Left;
                        right = rect1.Right;

                        if (!border.IsLeftBorderSidePresent)
                            left = rect2.Left;
                        if (!border.IsRightBorderSidePresent)
                            right = rect2.Right;

                        if (border.Style == StiPenStyle.Double)
                        {
                            // The bottom edge mirrors the top edge at each rectangle's Bottom.
                            g.DrawLine(penDouble, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                            g.DrawLine(pen, left, rect1.Bottom, right, rect1.Bottom);
                            g.DrawLine(pen, rect2.Left, rect2.Bottom, rect2.Right, rect2.Bottom);
                        }
                        else
                        {
                            // The bottom line is shifted up by the correction so the stroke stays
                            // inside the rectangle.
                            g.DrawLine(pen, rect.Left + correctForLeftSideOfPen, rect.Bottom - correctForLeftSideOfPen, rect.Right - correctForLeftSideOfPen, rect.Bottom - correctForLeftSideOfPen);
                        }
                    }

                    if (border.IsRightBorderSidePresent)
                    {
                        top = rect1.Top;
                        bottom = rect1.Bottom;

                        if (!border.IsTopBorderSidePresent)
                            top = rect2.Top;
                        if (!border.IsBottomBorderSidePresent)
                            bottom = rect2.Bottom;

                        if (border.Style == StiPenStyle.Double)
                        {
                            // The right edge mirrors the left edge at each rectangle's Right.
                            g.DrawLine(penDouble, rect.Right, rect.Top, rect.Right, rect.Bottom);
                            g.DrawLine(pen, rect1.Right, top, rect1.Right, bottom);
                            g.DrawLine(pen, rect2.Right, rect2.Top, rect2.Right, rect2.Bottom);
                        }
                        else
                        {
                            g.DrawLine(pen, rect.Right - correctForLeftSideOfPen, rect.Top + correctForLeftSideOfPen, rect.Right - correctForLeftSideOfPen, rect.Bottom - correctForLeftSideOfPen);
                        }
                    }
                    #endregion
                }

                // penDouble exists only for the Double style, and Double is never None, so every
                // pen created is disposed inside this branch.
                if (penDouble != null)
                    penDouble.Dispose();
            }
        }
    }
    #endregion
}
