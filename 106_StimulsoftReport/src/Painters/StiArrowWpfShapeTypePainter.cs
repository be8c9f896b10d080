/*
 * Draws an arrow shape into a WPF DrawingContext as one closed seven-point outline, built from the
 * paint rectangle, the arrow's direction and its width and head proportions, then filled and
 * stroked with the shape's brush, border colour, size and dash style. Up and Down measure the
 * shaft inset across the width and the head length down the height, while Left and Right swap
 * those axes. Every direction traces the same pattern: the two shaft corners at the tail, the
 * shaft's meeting with the head base, one head corner, the tip, the other head corner and back
 * along the head base.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Point = System.Windows.Point;
using Brush = System.Windows.Media.Brush;
using Pen = System.Windows.Media.Pen;

#endregion

namespace Stimulsoft.Report.Painters
{
    public class StiArrowWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
        {
            // The context is checked before the cast so a non-WPF context fails here with a clear
            // message and never reaches the drawing calls.
            if (!(context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            DrawingContext gr = context as DrawingContext;

            StiArrowShapeType shapeArrow = shapeType as StiArrowShapeType;
            PathFigure pathFigure = null;
            float arrowWidth;
            float arrowHeight;

            // Up and Down share the size calculation; any other direction falls to the horizontal
            // branch.
            if (shapeArrow.Direction == StiShapeDirection.Up || shapeArrow.Direction == StiShapeDirection.Down)
            {
                // arrowWidth is the inset of the shaft from each side, so the shaft is rect.Width
                // minus twice this value; ArrowWidth 0.25 on a width of 100 gives 25 per side and
                // a 50-wide shaft.
                arrowWidth = rect.Width * shapeArrow.ArrowWidth;
                // An ArrowHeight of zero means an automatic head length of half the smaller side;
                // a 100x200 rectangle gets Math.Min(50, 100) = 50.
                if (shapeArrow.ArrowHeight == 0)
                    arrowHeight = Math.Min(rect.Width / 2, rect.Height / 2);
                else
                    arrowHeight = rect.Height * shapeArrow.ArrowHeight;

                if (shapeArrow.Direction == StiShapeDirection.Up)
                {
                    // Traced for a 100x200 rectangle at the origin with inset 25 and head 50:
                    // (25,200), (75,200), (75,50), (100,50), (50,0) as the tip, (0,50), (25,50),
                    // then closed back to the start.
                    pathFigure = new PathFigure(new Point(rect.X + arrowWidth, rect.Y + rect.Height),
                        new List<PathSegment>() {							
    					new LineSegment(new Point(rect.X + rect.Width - arrowWidth, rect.Y + rect.Height),true),
    					new LineSegment(new Point(rect.X + rect.Width - arrowWidth, rect.Y + arrowHeight),true),
    					new LineSegment(new Point(rect.X + rect.Width, rect.Y + arrowHeight),true),
    					new LineSegment(new Point(rect.X + rect.Width / 2, rect.Y),true),
    					new LineSegment(new Point(rect.X, rect.Y + arrowHeight),true),
                        new LineSegment(new Point(rect.X + arrowWidth, rect.Y + arrowHeight),true)},
                        true);
                }
                else
                {
                    // Down mirrors Up vertically: the shaft starts on the top edge, the head base
                    // sits at rect.Bottom minus arrowHeight and the tip is at the bottom centre.
                    pathFigure = new PathFigure(new Point(rect.X + arrowWidth, rect.Y),
                        new List<PathSegment>() {							
    					new LineSegment(new Point(rect.X + rect.Width - arrowWidth, rect.Y),true),
    					new LineSegment(new Point(rect.X + rect.Width - arrowWidth, rect.Y + rect.Height - arrowHeight),true),
    					new LineSegment(new Point(rect.X + rect.Width, rect.Y + rect.Height - arrowHeight),true),
    					new LineSegment(new Point(rect.X + rect.Width / 2, rect.Y + rect.Height),true),
    					new LineSegment(new Point(rect.X, rect.Y + rect.Height - arrowHeight),true),
                        new LineSegment(new Point(rect.X + arrowWidth, rect.Y + rect.Height - arrowHeight),true)},
                        true);                    
                }
            }
            else
            {
                // In the horizontal case the inset is taken from the height and an explicit head
                // length from the width, while the automatic head length uses the same
                // half-smaller-side rule as the vertical case.
                arrowWidth = rect.Height * shapeArrow.ArrowWidth;
                if (shapeArrow.ArrowHeight == 0)
                    arrowHeight = Math.Min(rect.Width / 2, rect.Height / 2);
                else
                    arrowHeight = rect.Width * shapeArrow.ArrowHeight;

                if (shapeArrow.Direction == StiShapeDirection.Left)
                {
                    // Left starts the shaft on the right edge, places the head base at X plus
                    // arrowHeight and puts the tip at the left edge's vertical middle.
                    pathFigure = new PathFigure(new Point(rect.X + rect.Width, rect.Y + arrowWidth),
                        new List<PathSegment>() {							
    					new LineSegment(new Point(rect.X + rect.Width, rect.Y + rect.Height - arrowWidth),true),
    					new LineSegment(new Point(rect.X + arrowHeight, rect.Y + rect.Height - arrowWidth),true),
    					new LineSegment(new Point(rect.X + arrowHeight, rect.Y + rect.Height),true),
    					new LineSegment(new Point(rect.X, rect.Y + rect.Height / 2),true),
    					new LineSegment(new Point(rect.X + arrowHeight, rect.Y),true),
                        new LineSegment(new Point(rect.X + arrowHeight, rect.Y + arrowWidth),true)},
                        true);
                }
                else
                {
                    // Right mirrors Left: the shaft starts on the left edge and the tip lies at
                    // the right edge's vertical middle.
                    pathFigure = new PathFigure(new Point(rect.X, rect.Y + arrowWidth),
                        new List<PathSegment>() {							
    					new LineSegment(new Point(rect.X, rect.Y + rect.Height - arrowWidth),true),
    					new LineSegment(new Point(rect.X + rect.Width - arrowHeight, rect.Y + rect.Height - arrowWidth),true),
    					new LineSegment(new Point(rect.X + rect.Width - arrowHeight, rect.Y + rect.Height),true),
    					new LineSegment(new Point(rect.X + rect.Width, rect.Y + rect.Height / 2),true),
    					new LineSegment(new Point(rect.X + rect.Width - arrowHeight, rect.Y),true),
                        new LineSegment(new Point(rect.X + rect.Width - arrowHeight, rect.Y + arrowWidth),true)},
                        true);
                }
            }

            Brush brush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
            // The pen thickness is shape.Size, and its dash pattern comes from the shape's style.
            Pen pen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
            pen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);
            // The figure was built with isClosed true, so the stroke also runs from the last
            // head-base point back to the start, sealing the tail.
            gr.DrawGeometry(brush, pen, new PathGeometry(new List<PathFigure>() { pathFigure }));
        }
        #endregion


    }
}
