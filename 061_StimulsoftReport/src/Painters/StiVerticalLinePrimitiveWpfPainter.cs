/*
 * Draws a report's vertical line primitive with WPF, both onto a caller's drawing context and into
 * an offscreen image. GetImage sizes a bitmap to the component's paint rectangle and shifts
 * drawing so the rectangle's corner sits at the origin. It draws the line itself, then calls Paint
 * on the same context. Paint raises the painting event, then draws the highlight stroke and dots,
 * the line, the caps through DrawCap, and the event and condition markers, and finally raises the
 * painted event. PaintSelection adds design-time end handles. When the page's OffsetRectangle has
 * negative width, the line's x moves from the left edge of the rectangle to the right edge.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using System;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Events;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
	public class StiVerticalLinePrimitiveWpfPainter : StiLinePrimitiveWpfPainter
	{
		#region Methods.Draw
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            // The static UseCurrentZoomForDrawDrop flag decides whether the paint rectangle used
            // for the image is taken at the current zoom. Paint computes its own rectangle without
            // this flag.
            var primitive = component as StiVerticalLinePrimitive;

            bool useCurrentZoom = StiComponentWpfPainter.UseCurrentZoomForDrawDrop;
            var componentRect = primitive.GetPaintRectangle(true, useCurrentZoom);
            var components = new Rect(componentRect.X, componentRect.Y, componentRect.Width, componentRect.Height);

            // The bitmap size is the truncated size, rounded up by one when a fraction was cut
            // off, so the image covers the whole rectangle. For example, a width of 10.3 gives 10
            // and then 11, while 10.0 stays 10.
            int width = (int)components.Width;
            int height = (int)components.Height;

            if (width < components.Width)
                width++;

            if (height < components.Height)
                height++;

            var drawingVisual = new DrawingVisual();
            var dc = drawingVisual.RenderOpen();

            // The line and Paint draw in page coordinates, so this shift maps the component's
            // top-left corner to the bitmap origin. The Pop after Paint must stay paired with this
            // push.
            dc.PushTransform(new TranslateTransform(-components.Left, -components.Top));
                        
            // A rectangle with zero or negative width or height skips this line drawing. Paint is
            // still called below and applies its own height check.
            if (components.Width > 0 && components.Height > 0)
            {
                double offsetX = components.X;
                // With a negative page offset width, the line sits on the rectangle's right edge.
                // Paint makes the same choice, so both drawings land at the same x.
                if (component.Page.OffsetRectangle.Width < 0)
                    offsetX = components.Right;

                var pen = new Pen(primitive.Color.ToWpfBrush(), primitive.Size)
                {
                    DashStyle = StiPenHelper.GetPenStyle(primitive.Style)
                };

                // Double style draws two parallel strokes one unit either side of x. For example,
                // x = 50 gives strokes at 49 and 51.
                if (primitive.Style == StiPenStyle.Double)
                {
                    StiWpfDrawing.DrawLine(dc, pen, new Point(offsetX - 1, components.Y), new Point(offsetX - 1, components.Bottom));
                    StiWpfDrawing.DrawLine(dc, pen, new Point(offsetX + 1, components.Y), new Point(offsetX + 1, components.Bottom));
                }
                else
                    StiWpfDrawing.DrawLine(dc, pen, new Point(offsetX, components.Y), new Point(offsetX, components.Bottom));
            }

            // The rectangle in the event args is empty. Paint reads only the context from the args
            // and works out its own rectangle from the primitive.
            var e = new StiPaintEventArgs(dc, RectangleD.Empty);
            Paint(component, e);

            // The Pop undoes the translate pushed above. Close must come before the visual is
            // rendered, because the drawing commands are only committed to the DrawingVisual on
            // close.
            dc.Pop();
            dc.Close();

            // The rendered visual becomes an image of the rounded-up width and height computed at
            // the start.
            return StiWpfControlsImageHelper.GetImage(drawingVisual, width, height);
        }
		#endregion

        #region Paint
        /// <summary>
        /// The order is fixed: painting event first, then drawing only if not cancelled, then the
        /// painted event. Any context other than a WPF DrawingContext is rejected with an exception
        /// before anything is drawn or raised.
        /// </summary>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

           
            var primitive = component as StiVerticalLinePrimitive;
            // Handlers of the painting event may set e.Cancel to suppress all drawing below. The
            // painted event is still raised at the end.
            primitive.InvokePainting(primitive, e);

            // A disabled primitive is still drawn while the report is being designed, so it
            // remains visible and selectable in the designer.
            if (!e.Cancel && (primitive.Enabled || primitive.IsDesigning))
            {
                DrawingContext dc = e.Context as DrawingContext;

                var primitiveRect = primitive.GetPaintRectangle(true);
                var rect = new Rect(primitiveRect.X, primitiveRect.Y, primitiveRect.Width, primitiveRect.Height);
                // Only the height is checked, because a vertical line can have zero width. A
                // zero-height line draws nothing, not even selection or caps.
                if (rect.Height > 0)
                {
                    double offsetX = rect.X;
                    // The same right-edge rule as in GetImage keeps the highlight, dots and line
                    // aligned with the image rendering.
                    if (primitive.Page.OffsetRectangle.Width < 0)
                        offsetX = rect.Right;

                    #region Paint selection
                    // Both the Show and Hide highlight states draw the highlight. Any other state
                    // skips it.
                    if (primitive.HighlightState == StiHighlightState.Show || primitive.HighlightState == StiHighlightState.Hide)
                    {
                        // No highlight is drawn while components are being dragged, or when
                        // restrictions forbid selecting this component.
                        if (!primitive.Report.Info.IsComponentsMoving && StiRestrictionsHelper.IsAllowSelect(primitive))
                        {
                            Color selectionColor = Colors.Gold;
                            // An alpha of 150 out of 255 makes the gold stroke about 59 percent
                            // opaque, so the line drawn afterwards over it shows through.
                            selectionColor.A = 150;
                            // The 3-unit pen with round caps is drawn before the line itself. This
                            // leaves a translucent halo around the line, extending slightly past
                            // both ends.
                            var penSelection = new Pen(new SolidColorBrush(selectionColor), 3)
                            {
                                StartLineCap = PenLineCap.Round,
                                EndLineCap = PenLineCap.Round
                            };
                            StiWpfDrawing.DrawLine(dc, penSelection, new Point(offsetX, rect.Y), new Point(offsetX, rect.Bottom));

                            // Selected primitives get a 3-unit dot at each end, on the same x as
                            // the line.
                            if (primitive.IsSelected)
                            {
                                float dotSize = 3;
                                DrawSelectedDot(dc, offsetX, rect.Y, dotSize);
                                DrawSelectedDot(dc, offsetX, rect.Bottom, dotSize);
                            }
                        }
                    }
                    #endregion
            
                    #region Paint border

                    // The pen's thickness is the primitive's Size, taken as is, while the caps
                    // scale Size by the page zoom in DrawCap.
                    var pen = new Pen(primitive.Color.ToWpfBrush(), primitive.Size)
                    {
                        DashStyle = StiPenHelper.GetPenStyle(primitive.Style)
                    };

                    if (primitive.Style == StiPenStyle.Double)
                    {
                        StiWpfDrawing.DrawLine(dc, pen, new Point(offsetX - 1, rect.Y), new Point(offsetX - 1, rect.Bottom));
                        StiWpfDrawing.DrawLine(dc, pen, new Point(offsetX + 1, rect.Y), new Point(offsetX + 1, rect.Bottom));
                    }
                    else
                        StiWpfDrawing.DrawLine(dc, pen, new Point(offsetX, rect.Y), new Point(offsetX, rect.Bottom));
            
                    #endregion

                    // Caps are drawn after the line so they cover its ends. DrawCap receives the
                    // original RectangleD and computes its positions from that rectangle's X.
                    DrawCap(dc, primitive, primitiveRect);

                    PaintEvents(primitive, dc, rect);
                    PaintConditions(primitive, dc, rect);
                }
            }

            // Cancel is cleared so that a cancel set during the painting event is not seen by
            // painted handlers. Painted runs whether or not anything was drawn.
            e.Cancel = false;
            primitive.InvokePainted(primitive, e);
        }

        /// <summary>
        /// Selection handles are drawn only in the designer, for a selected component, and not
        /// while components are being moved. Nothing is drawn otherwise.
        /// </summary>
        public override void PaintSelection(StiComponent component, StiPaintEventArgs e)
        {
            DrawingContext dc = e.Context as DrawingContext;
            
            if (component.IsDesigning && component.IsSelected && !component.Report.Info.IsComponentsMoving)
            {
                var primitiveRect = component.GetPaintRectangle(true);
                var rect = new Rect(primitiveRect.X, primitiveRect.Y, primitiveRect.Width, primitiveRect.Height);
                // Handles are 2.5 units, or 3.5 units for a linked component, placed at the top
                // and bottom of the rectangle's left edge.
                float dotSize = 2.5f;
                if (component.Linked) dotSize = 3.5f;

                // A locked component gets red handles, and an unlocked one gets dim gray handles.
                if (component.Locked)
                {
                    DrawDot(dc, Stimulsoft.Report.Wpf.Pens.Red, rect.X, rect.Y, dotSize);
                    DrawDot(dc, Stimulsoft.Report.Wpf.Pens.Red, rect.X, rect.Bottom, dotSize);
                }
                else
                {
                    DrawDot(dc, Stimulsoft.Report.Wpf.Pens.DimGray, rect.X, rect.Y, dotSize);
                    DrawDot(dc, Stimulsoft.Report.Wpf.Pens.DimGray, rect.X, rect.Bottom, dotSize);
                }
            }
        }

        /// <summary>
        /// Draws the start cap at the top end and the end cap at the bottom end, each by its own
        /// StiCapStyle. A style with no matching case, including None, draws nothing. The cap width
        /// and height are halved and multiplied by the page zoom, while the outline pen thickness
        /// and the tip overshoot both use Size times zoom.
        /// </summary>
        private void DrawCap(DrawingContext dc, StiVerticalLinePrimitive primitive, RectangleD paintRect)
        {
            double zoom = primitive.Page.Zoom;             
            double x, y, height, width;
            // For example, Size 1 at zoom 2 gives 2. This value is both the outline pen thickness
            // and how far the arrow and stealth tips extend past the line end.
            double lineHalfSize = primitive.Size * zoom;

            #region StartCap
            StiCap startCap = primitive.StartCap;
            if (startCap.Style != StiCapStyle.None)
            {
                // The rectangle is centred on the line, so x works out to paintRect.X. For
                // example, X 40 with cap width 10 gives rect X 35 and x = 35 + 5 = 40.
                var rect = new RectangleD(paintRect.X - (startCap.Width / 2), paintRect.Y, startCap.Width, startCap.Height);
                x = rect.X + rect.Width / 2;
                y = rect.Y;
                // Half-size in zoomed units. For example, a cap of 10 by 10 at zoom 2 gives width
                // 10 and height 10, so shapes span x - 10 to x + 10.
                height = (rect.Height / 2) * zoom;
                width = (rect.Width / 2) * zoom;
                Brush brush = null;
                Pen pen = null;

                switch (startCap.Style)
                {
                    case StiCapStyle.Arrow:
                        #region Arrow
                        // The triangle's tip is just above the line's top end, and its base lies 2
                        // * height below. Continuing the example, the base is at y + 20, from x -
                        // 10 to x + 10.
                        var arrow = new PathFigure()
                        {
                            StartPoint = new Point(x, y - lineHalfSize)
                        };
                        arrow.Segments.Add(new LineSegment(new Point(x - width, y + height * 2), true));
                        arrow.Segments.Add(new LineSegment(new Point(x + width, y + height * 2), true));
                        var arrowFigure = new PathGeometry();
                        arrowFigure.Figures.Add(arrow);

                        // A filled cap is drawn with a brush and no outline. An unfilled cap
                        // closes the figure so the pen strokes all three sides.
                        if (startCap.Fill)
                        {
                            brush = startCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(startCap.Color.ToWpfBrush(), lineHalfSize);
                            arrow.IsClosed = true;
                        }
                        dc.DrawGeometry(brush, pen, arrowFigure);
                        #endregion
                        break;

                    case StiCapStyle.Diamond:
                        #region Diamond
                        // The diamond is centred on the line end: height above and below, width to
                        // each side.
                        var diamond = new PathFigure()
                        {
                            StartPoint = new Point(x, y - height)
                        };
                        diamond.Segments.Add(new LineSegment(new Point(x - width, y), true));
                        diamond.Segments.Add(new LineSegment(new Point(x, y + height), true));
                        diamond.Segments.Add(new LineSegment(new Point(x + width, y), true));
                        var diamondFigure = new PathGeometry();
                        diamondFigure.Figures.Add(diamond);

                        if (startCap.Fill)
                        {
                            brush = startCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(startCap.Color.ToWpfBrush(), lineHalfSize);
                            diamond.IsClosed = true;
                        }
                        dc.DrawGeometry(brush, pen, diamondFigure);
                        #endregion
                        break;

                    case StiCapStyle.Open:
                        #region OpenArrow
                        // The open arrow is two strokes meeting at the line end. It ignores Fill
                        // and is always drawn with the pen.
                        var line1 = new LineGeometry(new Point(x - width, y + 2 * height), new Point(x, y));
                        var line2 = new LineGeometry(new Point(x + width, y + 2 * height), new Point(x, y));

                        var openArrowGeom = new GeometryGroup();
                        openArrowGeom.Children.Add(line1);
                        openArrowGeom.Children.Add(line2);

                        pen = new Pen(startCap.Color.ToWpfBrush(), lineHalfSize);
                        dc.DrawGeometry(null, pen, openArrowGeom);
                        #endregion
                        break;

                    case StiCapStyle.Oval:
                        #region Round
                        // The oval is centred on the line end, with radii equal to the half-sizes.
                        // It is already a closed shape, so unfilled ovals need no IsClosed.
                        var ellipseGeom = new EllipseGeometry
                        {
                            Center = new Point(x, y),
                            RadiusX = width,
                            RadiusY = height
                        };
                        if (startCap.Fill)
                        {
                            brush = startCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(startCap.Color.ToWpfBrush(), lineHalfSize);
                        }
                        dc.DrawGeometry(brush, pen, ellipseGeom);
                        #endregion
                        break;

                    case StiCapStyle.Square:
                        #region Square
                        // The square is centred on the line end, measuring 2 * width by 2 *
                        // height.
                        var rectGeom = new RectangleGeometry(new Rect(x - width, y - height, width * 2, height * 2));
                        if (startCap.Fill)
                        {
                            brush = startCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(startCap.Color.ToWpfBrush(), lineHalfSize);
                        }
                        dc.DrawGeometry(brush, pen, rectGeom);
                        #endregion
                        break;

                    case StiCapStyle.Stealth:
                        #region Tail
                        // Stealth is an arrow with a notched base. The notch point is at 1.3 *
                        // height, short of the 2 * height corners; with height 10 the corners are
                        // at y + 20 and the notch at y + 13.
                        var tail = new PathFigure()
                        {
                            StartPoint = new Point(x, y - lineHalfSize)
                        };
                        tail.Segments.Add(new LineSegment(new Point(x - width, y + 2 * height), true));
                        tail.Segments.Add(new LineSegment(new Point(x, y + height * 1.3), true));
                        tail.Segments.Add(new LineSegment(new Point(x + width, y + 2 * height), true));

                        var tailFigure = new PathGeometry();
                        tailFigure.Figures.Add(tail);

                        if (startCap.Fill)
                        {
                            brush = startCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(startCap.Color.ToWpfBrush(), lineHalfSize);
                            tail.IsClosed = true;
                        }
                        dc.DrawGeometry(brush, pen, tailFigure);
                        #endregion
                        break;
                }                
            }
            #endregion

            #region EndCap
            StiCap endCap = primitive.EndCap;
            if (endCap.Style != StiCapStyle.None)
            {
                // Mirrors the start cap at the bottom end. The rectangle's Bottom equals
                // paintRect.Bottom, so y is the line's lower end and x is again paintRect.X.
                var rect = new RectangleD(paintRect.X - (endCap.Width / 2), paintRect.Bottom - endCap.Height, endCap.Width, endCap.Height);
                x = rect.X + rect.Width / 2;
                y = rect.Bottom;
                // The half-sizes pass through float here, unlike the start cap, so they are
                // rounded to single precision before use.
                height = (float)((rect.Height / 2) * zoom);
                width = (float)((rect.Width / 2) * zoom);
                Brush brush = null;
                Pen pen = null;

                switch (endCap.Style)
                {
                    case StiCapStyle.Arrow:
                        #region Arrow
                        // The tip sits just below the line's bottom end, and the base lies 2 *
                        // height above, pointing the arrow downward.
                        var arrow = new PathFigure
                        {
                            StartPoint = new Point(x, y + lineHalfSize)
                        };
                        arrow.Segments.Add(new LineSegment(new Point(x - width, y - 2 * height), true));
                        arrow.Segments.Add(new LineSegment(new Point(x + width, y - 2 * height), true));
                        var arrowFigure = new PathGeometry();
                        arrowFigure.Figures.Add(arrow);

                        if (endCap.Fill)
                        {
                            brush = endCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(endCap.Color.ToWpfBrush(), lineHalfSize);
                            arrow.IsClosed = true;
                        }
                        dc.DrawGeometry(brush, pen, arrowFigure);
                        #endregion
                        break;

                    case StiCapStyle.Diamond:
                        #region Diamond
                        // The same diamond as the start cap, with its points listed in mirrored
                        // order around the bottom end.
                        var diamond = new PathFigure
                        {
                            StartPoint = new Point(x, y + height)
                        };
                        diamond.Segments.Add(new LineSegment(new Point(x - width, y), true));
                        diamond.Segments.Add(new LineSegment(new Point(x, y - height), true));
                        diamond.Segments.Add(new LineSegment(new Point(x + width, y), true));

                        var diamondFigure = new PathGeometry();
                        diamondFigure.Figures.Add(diamond);

                        if (endCap.Fill)
                        {
                            brush = endCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(endCap.Color.ToWpfBrush(), lineHalfSize);
                            diamond.IsClosed = true;
                        }
                        dc.DrawGeometry(brush, pen, diamondFigure);
                        #endregion
                        break;

                    case StiCapStyle.Open:
                        #region OpenArrow
                        // Both strokes run from 2 * height above the end down to the end point,
                        // forming a downward open arrow.
                        var line1 = new LineGeometry(new Point(x - width, y - 2 * height), new Point(x, y));
                        var line2 = new LineGeometry(new Point(x + width, y - 2 * height), new Point(x, y));

                        var openArrowGeom = new GeometryGroup();
                        openArrowGeom.Children.Add(line1);
                        openArrowGeom.Children.Add(line2);

                        pen = new Pen(endCap.Color.ToWpfBrush(), lineHalfSize);
                        dc.DrawGeometry(null, pen, openArrowGeom);
                        #endregion
                        break;

                    case StiCapStyle.Oval:
                        #region Round
                        // As with the start cap, the oval is centred on the end point and closed
                        // by its geometry.
                        var ellipseGeom = new EllipseGeometry
                        {
                            Center = new Point(x, y),
                            RadiusX = width,
                            RadiusY = height
                        };

                        if (endCap.Fill)
                        {
                            brush = endCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(endCap.Color.ToWpfBrush(), lineHalfSize);
                        }
                        dc.DrawGeometry(brush, pen, ellipseGeom);
                        #endregion
                        break;

                    case StiCapStyle.Square:
                        #region Square
                        // Centred on the bottom end, the square overlaps the line by height and
                        // extends the same amount past it.
                        var rectGeom = new RectangleGeometry(new Rect(x - width, y - height, width * 2, height * 2));

                        if (endCap.Fill)
                        {
                            brush = endCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(endCap.Color.ToWpfBrush(), lineHalfSize);
                        }
                        dc.DrawGeometry(brush, pen, rectGeom);
                        #endregion
                        break;

                    case StiCapStyle.Stealth:
                        #region Tail
                        // The downward stealth puts its notch at y - 1.3 * height, between the tip
                        // and the corners at y - 2 * height.
                        var tail = new PathFigure
                        {
                            StartPoint = new Point(x, y + lineHalfSize)
                        };
                        tail.Segments.Add(new LineSegment(new Point(x - width, y - 2 * height), true));
                        tail.Segments.Add(new LineSegment(new Point(x, y - height * 1.3f), true));
                        tail.Segments.Add(new LineSegment(new Point(x + width, y - 2 * height), true));
                        var tailFigure = new PathGeometry();
                        tailFigure.Figures.Add(tail);

                        if (endCap.Fill)
                        {
                            brush = endCap.Color.ToWpfBrush();
                        }
                        else
                        {
                            pen = new Pen(endCap.Color.ToWpfBrush(), lineHalfSize);
                            tail.IsClosed = true;
                        }
                        dc.DrawGeometry(brush, pen, tailFigure);
                        #endregion
                        break;
                }                
            }
            #endregion
        }
        #endregion
	}
}
