/*
 * Adds WPF elements to a panel that draw a report component's StiBorder, and picks the element
 * type by pen style. Double lines become two nested Border controls, solid lines one Border, and
 * the remaining styles a stroked Path with one line figure per present side. A separate viewer
 * method draws a single Border whose thickness is clamped and then scaled by zoom. Small DimGray
 * corner ticks stand in for a border when none is drawn; they are laid out either by Grid
 * alignment or by Canvas coordinates taken from the component rectangle. GetBorderStyle maps pen
 * styles to dash arrays.
 */
using System;
using System.Windows.Media;
using static Stimulsoft.Controls.Wpf.Extensions;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.SL;
using Stimulsoft.Report.SL.Helpers;
using Border = System.Windows.Controls.Border;
using Canvas = System.Windows.Controls.Canvas;
using Panel = System.Windows.Controls.Panel;
using Point = System.Windows.Point;
using Thickness = System.Windows.Thickness;

namespace Stimulsoft.Report.SL
{
    /// <summary>
    /// Holds only static methods and no fields; each call builds new elements and keeps no state
    /// between calls.
    /// </summary>
    public sealed class StiVisualComponentBorderHelper
    {
        #region Methods.Static

        /// <summary>
        /// Returns without adding anything for StiPenStyle.None; otherwise appends one or two
        /// children to panel. isCanvas tells whether panel positions children absolutely, in which
        /// case children get explicit sizes and Canvas offsets instead of the sizing a layout panel
        /// would give them.
        /// </summary>
        public static void SetBorder(StiBorder border, Panel panel, double zoom, RectangleD rect, bool isCanvas)
        {
            if (border.Style == StiPenStyle.None)
            {
                return;
            }

            // Double lines are two 1-unit Borders on the same sides, with the second inset by 2 so
            // a gap shows between them; border.Size plays no part in this style.
            if (border.Style == StiPenStyle.Double)
            {
                var border1 = new Border();
                var border2 = new Border();
                border1.BorderBrush = new SolidColorBrush(border.Color.ToWpfColor());
                border2.BorderBrush = border1.BorderBrush;
                border1.BorderThickness = new Thickness(
                    border.IsLeftBorderSidePresent ? 1 : 0,
                    border.IsTopBorderSidePresent ? 1 : 0,
                    border.IsRightBorderSidePresent ? 1 : 0,
                    border.IsBottomBorderSidePresent ? 1 : 0);
                border2.BorderThickness = border1.BorderThickness;
                // The margin insets the inner border when the panel lays children out with
                // margins, as a Grid does.
                border2.Margin = new Thickness(2);

                // A Canvas does not stretch its children, so both borders get explicit sizes. The
                // inner border's margin is cleared so that its offset comes only from Canvas.Left
                // and Canvas.Top.
                if (isCanvas)
                {
                    border1.Width = rect.Width;
                    border1.Height = rect.Height;
                    // Example: a rect of 100x40 gives an outer border of 100x40 and an inner one
                    // of 96x36 at (2,2). A width or height under 4 clamps to 0, because a negative
                    // Width or Height is not a valid value.
                    double num1 = rect.Width - 4;
                    double x = num1 >= 0 ? num1 : 0;
                    double num2 = rect.Height - 4;
                    border2.Width = x;
                    border2.Height = num2 >= 0 ? num2 : 0;
                    border2.Margin = new Thickness(0);
                    // The literal is 2.0 because Canvas.Left and Canvas.Top are double properties,
                    // and SetValue with a boxed int of the wrong type throws.
                    border2.SetValue(Canvas.LeftProperty, 2.0);
                    border2.SetValue(Canvas.TopProperty, 2.0);
                }

                panel.Children.Add(border1);
                panel.Children.Add(border2);
            }
            else if (border.Style == StiPenStyle.Solid)
            {
                // Solid lines use one Border whose thickness is border.Size on each present side
                // and 0 on the absent ones.
                var solidBorder = new Border();
                solidBorder.BorderBrush = new SolidColorBrush(border.Color.ToWpfColor());
                solidBorder.BorderThickness = new Thickness(
                    border.IsLeftBorderSidePresent ? border.Size : 0,
                    border.IsTopBorderSidePresent ? border.Size : 0,
                    border.IsRightBorderSidePresent ? border.Size : 0,
                    border.IsBottomBorderSidePresent ? border.Size : 0);

                // On a Canvas the Border is given the component size; in other panels its size
                // comes from layout.
                if (isCanvas)
                {
                    solidBorder.Width = rect.Width;
                    solidBorder.Height = rect.Height;
                }

                panel.Children.Add(solidBorder);
            }
            else
            {
                // Dashed, dotted and any other styles draw each present side as a separate open
                // line figure in rect coordinates, so any mix of sides fits in one Path.
                var path = new Path();
                PathGeometry geometry = new PathGeometry();
                
                // Sides are added in the order top, right, bottom, left. WPF centers a stroke on
                // its geometry, so half of border.Size falls outside the rectangle on each edge.
                if (border.IsTopBorderSidePresent)
                {
                    PathFigure figure = new PathFigure();
                    figure.StartPoint = new Point(0, 0);
                    figure.Segments.Add(new LineSegment().Get(new Point(rect.Width, 0)));
                    geometry.Figures.Add(figure);
                }
                if (border.IsRightBorderSidePresent)
                {
                    PathFigure figure = new PathFigure();
                    figure.StartPoint = new Point(rect.Width, 0);
                    figure.Segments.Add(new LineSegment().Get(new Point(rect.Width, rect.Height)));
                    geometry.Figures.Add(figure);
                }
                if (border.IsBottomBorderSidePresent)
                {
                    PathFigure figure = new PathFigure();
                    figure.StartPoint = new Point(0, rect.Height);
                    figure.Segments.Add(new LineSegment().Get(new Point(rect.Width, rect.Height)));
                    geometry.Figures.Add(figure);
                }
                if (border.IsLeftBorderSidePresent)
                {
                    PathFigure figure = new PathFigure();
                    figure.StartPoint = new Point(0, 0);
                    figure.Segments.Add(new LineSegment().Get(new Point(0, rect.Height)));
                    geometry.Figures.Add(figure);
                }

                path.Data = geometry;
                path.Stroke = new SolidColorBrush(border.Color.ToWpfColor());
                // The stroke thickness is the raw border.Size here, unlike the viewer method,
                // which clamps it.
                path.StrokeThickness = border.Size;

                StiShapeVisualHelper.SetBorderStyle(border.Style, path);

                panel.Children.Add(path);
            }
        }

        /// <summary>
        /// Draws the viewer border as one Border sized to rect for every style except None, which
        /// adds nothing. Returns 0 on both paths.
        /// </summary>
        public static int SetBorderForViewer(StiBorder border, Panel panel, double zoom, RectangleD rect)
        {            
            if (border.Style == StiPenStyle.None)
            {
                return 0;
            }

            var visBorder = new Border();

            visBorder.Width = rect.Width;
            visBorder.Height = rect.Height;

            visBorder.BorderBrush = new SolidColorBrush(border.Color.ToWpfColor());

            // Thickness is found by truncating Size to an int, raising anything below 1 to 1,
            // capping at 5, and then scaling by zoom only when zooming in. Examples: Size 0.5
            // gives 1, Size 3.7 gives 3, Size 8 gives 5, and Size 3 at zoom 2 gives 6.
            int thickness = (int)border.Size;
            if (border.Size < 1)
            {
                thickness = 1;
            }
            else if (thickness > 5)
            {
                thickness = 5;
            }

            // The cap is applied before zoom, so Size 8 at zoom 2 gives 10. A zoom of 1 or less
            // keeps the unscaled value, so the line stays at least 1 unit thick when zoomed out.
            if (zoom > 1)
            {
                thickness = (int)(zoom * thickness);
            }

            // Double style is shown as a 1-unit line on all four sides, whichever sides are
            // present and whatever the zoom.
            if ((border.Style == StiPenStyle.Double))
            {
                visBorder.BorderThickness = new Thickness(1);
            }
            else
            {
                visBorder.BorderThickness = new Thickness(
                    border.IsLeftBorderSidePresent ? thickness : 0,
                    border.IsTopBorderSidePresent ? thickness : 0,
                    border.IsRightBorderSidePresent ? thickness : 0,
                    border.IsBottomBorderSidePresent ? thickness : 0);
            }

            panel.Children.Add(visBorder);

            return 0;
        }

        /// <summary>
        /// Builds lines one unit outside rect on each present side, spanning from (-1,-1) to
        /// (width+1, height+1). It returns the geometry without adding anything to the panel, so
        /// the caller has to place it in a Path.
        /// </summary>
        private static PathGeometry SetDoubleBorder(StiBorder border, Panel canvas, RectangleD rect)
        {
            PathGeometry geometry = new PathGeometry();
            if (border.IsLeftBorderSidePresent)
            {
                PathFigure figure = new PathFigure();
                figure.StartPoint = new Point(-1, -1);
                figure.Segments.Add(new LineSegment().Get(new Point(-1, rect.Height + 1)));
                geometry.Figures.Add(figure);
            }
            if (border.IsTopBorderSidePresent)
            {
                PathFigure figure = new PathFigure();
                figure.StartPoint = new Point(-1, -1);
                figure.Segments.Add(new LineSegment().Get(new Point(rect.Width + 1, -1)));
                geometry.Figures.Add(figure);
            }
            if (border.IsRightBorderSidePresent)
            {
                PathFigure figure = new PathFigure();
                figure.StartPoint = new Point(rect.Width + 1, -1);
                figure.Segments.Add(new LineSegment().Get(new Point(rect.Width + 1, rect.Height + 1)));
                geometry.Figures.Add(figure);
            }
            if (border.IsBottomBorderSidePresent)
            {
                PathFigure figure = new PathFigure();
                figure.StartPoint = new Point(-1, rect.Height + 1);
                figure.Segments.Add(new LineSegment().Get(new Point(rect.Width + 1, rect.Height + 1)));
                geometry.Figures.Add(figure);
            }
            return geometry;
        }

        /// <summary>
        /// Marks a borderless component with four 3x3 DimGray corner ticks, each drawing the two
        /// sides that meet at its corner. In a Grid the ticks are placed only by alignment, so they
        /// follow the cell size without needing a rectangle.
        /// </summary>
        public static void SetNoBorder(System.Windows.Controls.Grid panel)
        {
            #region Top - Left
            Border topLeftPart = new Border();
            topLeftPart.Width = topLeftPart.Height = 3;
            topLeftPart.BorderBrush = System.Windows.Media.Brushes.DimGray;
            topLeftPart.BorderThickness = new Thickness(1, 1, 0, 0);
            topLeftPart.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            topLeftPart.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            #endregion
            #region Top - Right
            Border topRightPart = new Border();
            topRightPart.Width = topRightPart.Height = 3;
            topRightPart.BorderBrush = System.Windows.Media.Brushes.DimGray;
            topRightPart.BorderThickness = new Thickness(0, 1, 1, 0);
            topRightPart.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            topRightPart.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            #endregion
            #region Bottom - Right
            Border bottomRightPart = new Border();
            bottomRightPart.Width = bottomRightPart.Height = 3;
            bottomRightPart.BorderBrush = System.Windows.Media.Brushes.DimGray;
            bottomRightPart.BorderThickness = new Thickness(0, 0, 1, 1);
            bottomRightPart.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            bottomRightPart.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            #endregion
            #region Bottom - Left
            Border bottomLeftPart = new Border();
            bottomLeftPart.Width = bottomLeftPart.Height = 3;
            bottomLeftPart.BorderBrush = System.Windows.Media.Brushes.DimGray;
            bottomLeftPart.BorderThickness = new Thickness(1, 0, 0, 1);
            bottomLeftPart.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            bottomLeftPart.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            #endregion
            panel.Children.Add(topLeftPart);
            panel.Children.Add(topRightPart);
            panel.Children.Add(bottomRightPart);
            panel.Children.Add(bottomLeftPart);
        }

        /// <summary>
        /// The Canvas variant places the ticks from rect. Example: a rect of 100x40 puts them at
        /// (0,0), (97,0), (97,37) and (0,37). The top-left tick gets no Canvas offsets, so it sits
        /// at the canvas origin.
        /// </summary>
        public static void SetNoBorder(Canvas panel, RectangleD rect)
        {
            #region Top - Left
            Border topLeftPart = new Border();
            topLeftPart.Width = topLeftPart.Height = 3;
            topLeftPart.BorderBrush = System.Windows.Media.Brushes.DimGray;
            topLeftPart.BorderThickness = new Thickness(1, 1, 0, 0);
            #endregion
            #region Top - Right
            Border topRightPart = new Border();
            topRightPart.Width = topRightPart.Height = 3;
            topRightPart.BorderBrush = System.Windows.Media.Brushes.DimGray;
            topRightPart.BorderThickness = new Thickness(0, 1, 1, 0);
            topRightPart.SetValue(Canvas.LeftProperty, rect.Width - 3);
            #endregion
            #region Bottom - Right
            Border bottomRightPart = new Border();
            bottomRightPart.Width = bottomRightPart.Height = 3;
            bottomRightPart.BorderBrush = System.Windows.Media.Brushes.DimGray;
            bottomRightPart.BorderThickness = new Thickness(0, 0, 1, 1);
            bottomRightPart.SetValue(Canvas.LeftProperty, rect.Width - 3);
            bottomRightPart.SetValue(Canvas.TopProperty, rect.Height - 3);
            #endregion
            #region Bottom - Left
            Border bottomLeftPart = new Border();
            bottomLeftPart.Width = bottomLeftPart.Height = 3;
            bottomLeftPart.BorderBrush = System.Windows.Media.Brushes.DimGray;
            bottomLeftPart.BorderThickness = new Thickness(1, 0, 0, 1);
            bottomLeftPart.SetValue(Canvas.TopProperty, rect.Height - 3);
            #endregion
            panel.Children.Add(topLeftPart);
            panel.Children.Add(topRightPart);
            panel.Children.Add(bottomRightPart);
            panel.Children.Add(bottomLeftPart);
        }

        /// <summary>
        /// Returns a dash array for the dashed and dotted styles. In WPF the entries alternate dash
        /// and gap lengths measured in multiples of the stroke thickness. Solid, Double, None and
        /// any other style return null, which means a continuous line.
        /// </summary>
        public static DoubleCollection GetBorderStyle(StiPenStyle style)
        {
            switch (style)
            {
                case StiPenStyle.Dash:
                    DoubleCollection dash = new DoubleCollection();
                    dash.Add(3);
                    dash.Add(3);
                    return dash;

                // The pattern is a 3-unit dash, a 1-unit gap, a 1-unit dot and a 1-unit gap.
                case StiPenStyle.DashDot:
                    DoubleCollection dashDot = new DoubleCollection();
                    dashDot.Add(3);
                    dashDot.Add(1);
                    dashDot.Add(1);
                    dashDot.Add(1);
                    return dashDot;

                // The pattern is a 3-unit dash followed by two 1-unit dots, with a 1-unit gap
                // after each part.
                case StiPenStyle.DashDotDot:
                    DoubleCollection dashDotDot = new DoubleCollection();
                    dashDotDot.Add(3);
                    dashDotDot.Add(1);
                    dashDotDot.Add(1);
                    dashDotDot.Add(1);
                    dashDotDot.Add(1);
                    dashDotDot.Add(1);
                    return dashDotDot;
                
                case StiPenStyle.Dot:
                    DoubleCollection dot = new DoubleCollection();
                    dot.Add(1);
                    dot.Add(1);
                    return dot;
                default:
                    return null;
            }
        }

        #endregion
    }
}
