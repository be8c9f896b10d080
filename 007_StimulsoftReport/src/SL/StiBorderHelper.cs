/*
 * Draws a component border onto a rectangle through StiSLDrawing. It draws an optional drop shadow
 * first. It then draws either per-side lines for an StiAdvancedBorder, where each side has its own
 * color, size and style, or one style for a plain border. Double style becomes three parallel
 * lines: a gap-colored line on the rect edge, plus two border-colored lines one unit inside and
 * one unit outside it. StiPenHelper turns the style into a dash pattern, and StiRectHelper.Inflate
 * builds the inner and outer rectangles. Sides are drawn top, left, bottom, right, so later sides
 * paint over earlier ones where they meet.
 */
#region Using
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using static Stimulsoft.Controls.Wpf.Extensions;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Report.SL.Helpers;
#endregion

namespace Stimulsoft.Report.SL
{
    /// <summary>
    /// Holds no state; each call derives its pens and rectangles only from the border, rect and
    /// color passed in.
    /// </summary>
    public class StiBorderHelper
    {
        #region Methods
        /// <summary>
        /// Uses white as the gap color between the two lines of a Double border.
        /// </summary>
        public static void Paint(StiBorder border, Rect rect)
        {
            Paint(border, rect, Colors.White);
        }

        /// <summary>
        /// emptyColor only colors the middle line of Double borders, which visually separates the
        /// two outer lines; other styles ignore it. An StiAdvancedBorder returns at the end of its
        /// own branch and never reaches the simple-border code.
        /// </summary>
        public static void Paint(StiBorder border, Rect rect, Color emptyColor)
        {
            #region DropShadow
            // The shadow is drawn before any border line, so border lines drawn afterwards sit on
            // top where they overlap it.
            if (border.DropShadow)
            {
                // The shadow is an L of two strips outside rect, offset down and right by
                // ShadowSize: one strip along the right edge and one under the bottom edge. For
                // rect (10,10,100,50) and ShadowSize 4, the right strip is (110,14,4,46) and the
                // bottom strip is (14,60,100,4).
                double shadowSize = border.ShadowSize;
                Rect shadowRect = new Rect(rect.Left + shadowSize, rect.Top + shadowSize, rect.Width, rect.Height);
                Brush brush = StiBrushHelper.BrushToSLBrush(border.ShadowBrush);
                // Skips the right strip when rect is no taller than the shadow, because its height
                // rect.Height - shadowSize would be zero or negative.
                if (rect.Height > shadowSize)
                {
                    StiSLDrawing.DrawRectangle(brush, null, new Rect(rect.Right, rect.Top + shadowSize, shadowSize, rect.Height - shadowSize));
                }
                // The bottom strip is always drawn and ends ShadowSize past rect.Right, so it also
                // fills the corner below the right strip.
                StiSLDrawing.DrawRectangle(brush, null, new Rect(rect.Left + shadowSize, rect.Bottom, rect.Width, shadowSize));
            }

            #endregion

            // dashPen stays null unless a Double style is involved; only the Double drawing paths
            // use it.
            Pen dashPen = null;
            // Starts at thickness 1. The simple branch later sets the thickness to border.Size,
            // while each advanced side replaces this pen with one built from that side.
            Pen borderPen = new Pen(new SolidColorBrush(border.Color.ToWpfColor()), 1);
            if (border.Style == StiPenStyle.Double)
            {                
                dashPen = new Pen(new SolidColorBrush(emptyColor), 1);
            }
            // Double maps to a solid dash style, so each line of the pair is continuous.
            borderPen.DashStyle = StiPenHelper.GetPenStyle(border.Style);

            #region Advanced border
            // Each side whose style is not None is drawn on its own; sides set to None are skipped
            // entirely.
            if (border is StiAdvancedBorder)
            {
                // rectIn and rectOut are recomputed only for Double sides. Non-double sides draw
                // from rect alone, so these values do not matter for them.
                Rect rectIn = rect;
                Rect rectOut = rect;
                double startX = 0;
                double endX = 0;
                double startY = 0;
                double endY = 0;                

                StiAdvancedBorder adborder = border as StiAdvancedBorder;
                #region TopSide
                if (adborder.TopSide.Style != StiPenStyle.None)
                {                   
                    if (adborder.TopSide.Style == StiPenStyle.Double)
                    {
                        dashPen = new Pen(new SolidColorBrush(emptyColor), 1);
                        rectIn = rect;
                        rectOut = rect;
                        
                        // Inflate moves every edge, putting rectIn one unit inside rect and
                        // rectOut one unit outside it. For rect (10,10,100,50) these are
                        // (11,11,98,48) and (9,9,102,52).
                        StiRectHelper.Inflate(ref rectIn, -1, -1);
                        StiRectHelper.Inflate(ref rectOut, 1, 1);

                        borderPen.Thickness = 1d;
                    }
                    // When the neighbouring side is present, the inner line stops at the inner
                    // corners to meet that side's inner line. With no neighbour it runs out to the
                    // outer corner and closes the end of the double line. For rect (10,10,100,50)
                    // with left present and right absent, the inner top line runs from x 11 to x
                    // 111.
                    startX = rectIn.Left;
                    endX = rectIn.Right;
                    // A fresh pen is built per side, so this side's color, Size and dash style
                    // apply to every line drawn for it.
                    borderPen = new Pen(new SolidColorBrush(adborder.TopSide.Color.ToWpfColor()), adborder.TopSide.Size);
                    borderPen.DashStyle = StiPenHelper.GetPenStyle(adborder.TopSide.Style);
                    if (!border.IsLeftBorderSidePresent)
                    {
                        startX = rectOut.Left;
                    }
                    if (!border.IsRightBorderSidePresent)
                    {
                        endX = rectOut.Right;
                    }

                    if (adborder.TopSide.Style == StiPenStyle.Double)
                    {
                        // The gap-colored line is drawn first on the rect edge. The inner and
                        // outer lines follow at rectIn.Top and rectOut.Top. The outer line always
                        // spans rectOut's full width.
                        StiSLDrawing.DrawLine(dashPen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
                        StiSLDrawing.DrawLine(borderPen, new Point(startX, rectIn.Top), new Point(endX, rectIn.Top));                        
                        StiSLDrawing.DrawLine(borderPen, new Point(rectOut.Left, rectOut.Top), new Point(rectOut.Right, rectOut.Top));
                    }
                    else
                    {
                        // A non-double side is a single line on the rect edge that spans the full
                        // width whatever the neighbours are.
                        StiSLDrawing.DrawLine(borderPen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
                    }                    
                }
                #endregion
                #region LeftSide
                // Follows the same steps as the top side on the vertical left edge. Here the top
                // and bottom presence flags decide how far the inner line reaches.
                if (adborder.LeftSide.Style != StiPenStyle.None)
                {                    
                    if (adborder.LeftSide.Style == StiPenStyle.Double)
                    {
                        dashPen = new Pen(new SolidColorBrush(emptyColor), 1);
                        rectIn = rect;
                        rectOut = rect;

                        StiRectHelper.Inflate(ref rectIn, -1, -1);
                        StiRectHelper.Inflate(ref rectOut, 1, 1);

                        borderPen.Thickness = 1d;
                    }
                    startY = rectIn.Top;
                    endY = rectIn.Bottom;
                    borderPen = new Pen(new SolidColorBrush(adborder.LeftSide.Color.ToWpfColor()), adborder.LeftSide.Size);
                    borderPen.DashStyle = StiPenHelper.GetPenStyle(adborder.LeftSide.Style);
                    if (!border.IsTopBorderSidePresent)
                    {
                        startY = rectOut.Top;
                    }
                    if (!border.IsBottomBorderSidePresent)
                    {
                        endY = rectOut.Bottom;
                    }

                    if (adborder.LeftSide.Style == StiPenStyle.Double)
                    {
                        StiSLDrawing.DrawLine(dashPen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
                        StiSLDrawing.DrawLine(borderPen, new Point(rectIn.Left, startY), new Point(rectIn.Left, endY));
                        StiSLDrawing.DrawLine(borderPen, new Point(rectOut.Left, rectOut.Top), new Point(rectOut.Left, rectOut.Bottom));                        
                    }
                    else
                    {
                        StiSLDrawing.DrawLine(borderPen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));                    
                    }
                }
                #endregion
                #region BottomSide
                // Mirrors the top side on rect.Bottom, with the left and right flags setting the
                // inner line's ends.
                if (adborder.BottomSide.Style != StiPenStyle.None)
                {
                    if (adborder.BottomSide.Style == StiPenStyle.Double)
                    {
                        dashPen = new Pen(new SolidColorBrush(emptyColor), 1);
                        rectIn = rect;
                        rectOut = rect;

                        StiRectHelper.Inflate(ref rectIn, -1, -1);
                        StiRectHelper.Inflate(ref rectOut, 1, 1);

                        borderPen.Thickness = 1d;
                    }
                    startX = rectIn.Left;
                    endX = rectIn.Right;
                    borderPen = new Pen(new SolidColorBrush(adborder.BottomSide.Color.ToWpfColor()), adborder.BottomSide.Size);
                    borderPen.DashStyle = StiPenHelper.GetPenStyle(adborder.BottomSide.Style);
                    if (!border.IsLeftBorderSidePresent)
                    {
                        startX = rectOut.Left;
                    }
                    if (!border.IsRightBorderSidePresent)
                    {
                        endX = rectOut.Right;
                    }

                    if (adborder.BottomSide.Style == StiPenStyle.Double)
                    {
                        StiSLDrawing.DrawLine(dashPen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
                        StiSLDrawing.DrawLine(borderPen, new Point(startX, rectIn.Bottom), new Point(endX, rectIn.Bottom));
                        StiSLDrawing.DrawLine(borderPen, new Point(rectOut.Left, rectOut.Bottom), new Point(rectOut.Right, rectOut.Bottom));
                    }
                    else
                    {
                        StiSLDrawing.DrawLine(borderPen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
                    }                    
                }
                #endregion
                #region RightSide
                // Mirrors the left side on rect.Right. Because it is drawn last, it overlays the
                // corner ends of the top and bottom lines.
                if (adborder.RightSide.Style != StiPenStyle.None)
                {
                    if (adborder.RightSide.Style == StiPenStyle.Double)
                    {
                        dashPen = new Pen(new SolidColorBrush(emptyColor), 1);
                        rectIn = rect;
                        rectOut = rect;

                        StiRectHelper.Inflate(ref rectIn, -1, -1);
                        StiRectHelper.Inflate(ref rectOut, 1, 1);

                        borderPen.Thickness = 1;
                    }
                    startY = rectIn.Top;
                    endY = rectIn.Bottom;
                    borderPen = new Pen(new SolidColorBrush(adborder.RightSide.Color.ToWpfColor()), adborder.RightSide.Size);
                    borderPen.DashStyle = StiPenHelper.GetPenStyle(adborder.RightSide.Style);
                    if (!border.IsTopBorderSidePresent)
                    {
                        startY = rectOut.Top;
                    }
                    if (!border.IsBottomBorderSidePresent)
                    {
                        endY = rectOut.Bottom;
                    }

                    if (adborder.RightSide.Style == StiPenStyle.Double)
                    {
                        StiSLDrawing.DrawLine(dashPen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
                        StiSLDrawing.DrawLine(borderPen, new Point(rectIn.Right, startY), new Point(rectIn.Right, endY));
                        StiSLDrawing.DrawLine(borderPen, new Point(rectOut.Right, rectOut.Top), new Point(rectOut.Right, rectOut.Bottom));
                        return;
                    }
                    StiSLDrawing.DrawLine(borderPen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
                }
                #endregion
                #region Advanced border completed
                // The advanced branch ends here, so the code below handles only plain borders.
                return;
                #endregion
            }
            #endregion

            #region Simple border
            // A plain border whose style is None draws nothing beyond the shadow.
            if (border.Style != StiPenStyle.None) 
            {
                borderPen.Thickness = border.Size;
                // Square caps extend each line by half its thickness past both endpoints, so
                // separately drawn sides fill the corners where they meet.
                borderPen.StartLineCap = PenLineCap.Square;
                borderPen.EndLineCap = PenLineCap.Square;

                Rect rectIn = rect;
                Rect rectOut = rect;
                // For Double, the thickness is reset to 1 after the caps are set, so both lines of
                // the pair are one unit wide whatever border.Size is.
                if (border.Style == StiPenStyle.Double)
                {
                    StiRectHelper.Inflate(ref rectIn, -1, -1);
                    StiRectHelper.Inflate(ref rectOut, 1, 1);
                    borderPen.Thickness = 1d;
                }
                double startX = 0;
                double endX = 0;
                double startY = 0;
                double endY = 0;
                // When all four sides are present, whole rectangles are drawn instead of lines.
                // For Double these are the gap-colored rect first, then the inner and outer rects;
                // for any other style it is one rectangle with the border pen.
                if (border.IsAllBorderSidesPresent)
                {
                    if (border.Style == StiPenStyle.Double)
                    {
                        StiSLDrawing.DrawRectangle(null, dashPen, rect);
                        StiSLDrawing.DrawRectangle(null, borderPen, rectIn);
                        StiSLDrawing.DrawRectangle(null, borderPen, rectOut);
                    }
                    else
                        StiSLDrawing.DrawRectangle(null, borderPen, rect);
                }
                else
                {
                    //side top
                    if (border.IsTopBorderSidePresent)
                    {
                        // The top side's inner line gets its ends from the left and right presence
                        // flags, as in the advanced branch. The outer line always covers rectOut's
                        // full width.
                        if (border.Style == StiPenStyle.Double)
                        {
                            startX = rectIn.Left;
                            endX = rectIn.Right;
                            if (!border.IsLeftBorderSidePresent)
                            {
                                startX = rectOut.Left;
                            }
                            if (!border.IsRightBorderSidePresent)
                            {
                                endX = rectOut.Right;
                            }
                            StiSLDrawing.DrawLine(dashPen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
                            StiSLDrawing.DrawLine(borderPen, new Point(startX, rectIn.Top), new Point(endX, rectIn.Top));
                            StiSLDrawing.DrawLine(borderPen, new Point(rectOut.Left, rectOut.Top), new Point(rectOut.Right, rectOut.Top));
                        }
                        else
                        {
                            StiSLDrawing.DrawLine(borderPen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
                        }
                    }
                    //left side
                    if (border.IsLeftBorderSidePresent)
                    {
                        // The vertical end points are computed for every style but only the Double
                        // branch uses them; a single line runs the full height of rect.
                        startY = rectIn.Top;
                        endY = rectIn.Bottom;
                        if (!border.IsTopBorderSidePresent)
                        {
                            startY = rectOut.Top;
                        }
                        if (!border.IsBottomBorderSidePresent)
                        {
                            endY = rectOut.Bottom;
                        }
                        if (border.Style == StiPenStyle.Double)
                        {
                            StiSLDrawing.DrawLine(dashPen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
                            StiSLDrawing.DrawLine(borderPen, new Point(rectIn.Left, startY), new Point(rectIn.Left, endY));
                            StiSLDrawing.DrawLine(borderPen, new Point(rectOut.Left, rectOut.Top), new Point(rectOut.Left, rectOut.Bottom));
                        }
                        else
                        {
                            StiSLDrawing.DrawLine(borderPen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
                            
                        }
                    }
                    //side bottom
                    if (border.IsBottomBorderSidePresent)
                    {
                        // Uses the same end-point rule as the top side, applied on the bottom
                        // edge.
                        startX = rectIn.Left;
                        endX = rectIn.Right;
                        if (!border.IsLeftBorderSidePresent)
                        {
                            startX = rectOut.Left;
                        }
                        if (!border.IsRightBorderSidePresent)
                        {
                            endX = rectOut.Right;
                        }
                        if (border.Style == StiPenStyle.Double)
                        {
                            StiSLDrawing.DrawLine(dashPen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
                            StiSLDrawing.DrawLine(borderPen, new Point(startX, rectIn.Bottom), new Point(endX, rectIn.Bottom));
                            StiSLDrawing.DrawLine(borderPen, new Point(rectOut.Left, rectOut.Bottom), new Point(rectOut.Right, rectOut.Bottom));
                        }
                        else
                        {
                            StiSLDrawing.DrawLine(borderPen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
                            
                        }
                    }
                    //right side
                    if (border.IsRightBorderSidePresent)
                    {
                        // The right side is drawn last, so at its corners it paints over the top
                        // and bottom lines.
                        startY = rectIn.Top;
                        endY = rectIn.Bottom;
                        if (!border.IsTopBorderSidePresent)
                        {
                            startY = rectOut.Top;
                        }
                        if (!border.IsBottomBorderSidePresent)
                        {
                            endY = rectOut.Bottom;
                        }
                        if (border.Style == StiPenStyle.Double)
                        {
                            StiSLDrawing.DrawLine(dashPen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
                            StiSLDrawing.DrawLine(borderPen, new Point(rectIn.Right, startY), new Point(rectIn.Right, endY));
                            StiSLDrawing.DrawLine(borderPen, new Point(rectOut.Right, rectOut.Top), new Point(rectOut.Right, rectOut.Bottom));
                            return;
                        }
                        StiSLDrawing.DrawLine(borderPen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
