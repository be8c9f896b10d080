/*
 * Draws a vertical line report component with WPF, either onto a caller's DrawingContext or into a
 * standalone image. GetImage records the line into a DrawingVisual shifted so the component's
 * top-left lands at the origin, then runs Paint on that same context and turns the visual into an
 * image of rounded-up pixel size. Paint raises the component's painting events around its work and
 * draws, in order, an optional designer highlight, the line itself (single or doubled), the end
 * caps through DrawCap, and the event and condition markers from the base painter. PaintSelection
 * adds designer handle dots at both ends, and DrawCap builds each cap's geometry from its style,
 * scaled by the page zoom.
 */
using System;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;

using Pen = System.Windows.Media.Pen;
using Brush = System.Windows.Media.Brush;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using DrawingContext = System.Windows.Media.DrawingContext;
using DrawingVisual = System.Windows.Media.DrawingVisual;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using FormattedText = System.Windows.Media.FormattedText;
using FontStyles = System.Windows.FontStyles;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;
using TranslateTransform = System.Windows.Media.TranslateTransform;
using TextAlignment = System.Windows.TextAlignment;
using Brushes = System.Windows.Media.Brushes;
using Image = System.Drawing.Image;

using PenLineCap = System.Windows.Media.PenLineCap;
using System.Windows.Media;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Vertical variant of the line-primitive painter; every method here reads its geometry from
    /// the component's zoomed paint rectangle and draws at a single X.
    /// </summary>
    public class StiVerticalLinePrimitiveWpfPainter : StiLinePrimitiveWpfPainter
    {
		#region override methods
		/// <summary>
		/// Renders the component into an image sized to its zoomed paint rectangle; expects a
		/// StiVerticalLinePrimitive, because the as-cast gives null for any other component and the
		/// later member accesses then throw.
		/// </summary>
		public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
		{
			// Cast once here and reused for all geometry and pen settings below.
			var linePrimitive = component as StiVerticalLinePrimitive;

			// Static flag shared by the WPF painters that decides whether GetPaintRectangle
			// applies the current zoom for drag-and-drop images.
			bool useCurrentZoom = StiComponentWpfPainter.UseCurrentZoomForDrawDrop;

            // Zoomed bounds in page coordinates; these drive both the bitmap size and the drawing
            // coordinates.
            RectangleD zoomedPaintRectangle = linePrimitive.GetPaintRectangle(true, useCurrentZoom);
            Rect paintRect = new Rect(zoomedPaintRectangle.X, zoomedPaintRectangle.Y, zoomedPaintRectangle.Width, zoomedPaintRectangle.Height);

            // Truncation plus the increments below round each size up, so a width of 10.3 becomes
            // 11 while an exact 10.0 stays 10, and no fractional edge is clipped off the bitmap.
            int width = (int)paintRect.Width;
            int height = (int)paintRect.Height;

            if (width < paintRect.Width) width++;
            if (height < paintRect.Height) height++;

            // The visual collects the drawing commands; nothing is rasterized until the context is
            // closed and the helper is called.
            DrawingVisual visual = new DrawingVisual();
            DrawingContext dc = visual.RenderOpen();

            // The line and Paint work in page coordinates. Translating by the negative top-left
            // maps the paint rectangle onto the bitmap origin. The push must be popped before the
            // context is closed.
            dc.PushTransform(new TranslateTransform(-paintRect.Left, -paintRect.Top));

            // Unlike Paint, this pre-draw needs a positive width as well as height, so a
            // zero-width rectangle skips straight to the Paint call.
            if ((paintRect.Width > 0) && (paintRect.Height > 0))
            {
                double x = paintRect.X;
                // When the page's offset rectangle has a negative width the line is placed on the
                // rectangle's right edge instead of its left.
                if (linePrimitive.Page.OffsetRectangle.Width < 0) x = paintRect.Right;

                // Stroke colour and thickness come straight from the component; Size is used
                // unscaled as the pen width.
                var pen = new Pen(
                        new SolidColorBrush(StiColorHelper.ColorToWpfColor(linePrimitive.Color)),
                         linePrimitive.Size);

                // The component's pen style is mapped to a WPF dash pattern by the helper.
                pen.DashStyle = StiPenHelper.GetPenStyle(linePrimitive.Style);

                // Double style is drawn as two parallel strokes 2 units apart, at x - 1 and x + 1,
                // each with the full pen width, instead of one stroke at x.
                if (linePrimitive.Style == StiPenStyle.Double)
                {

                    StiWpfDrawing.DrawLine(dc,
                        pen,
                        new System.Windows.Point(x - 1, paintRect.Y),
                        new System.Windows.Point(x - 1, paintRect.Bottom));

                    StiWpfDrawing.DrawLine(dc,
                        pen,
                        new System.Windows.Point(x + 1, paintRect.Y),
                        new System.Windows.Point(x + 1, paintRect.Bottom));
                }
                else
                {
                    // Any style other than Double gives one stroke at x spanning the full
                    // rectangle height.
                    StiWpfDrawing.DrawLine(dc,
                        pen,
                        new System.Windows.Point(x, paintRect.Y),
                        new System.Windows.Point(x, paintRect.Bottom));
                }
            }

            // Paint is reused on the still-translated context with an empty rectangle, so it draws
            // the line, highlight, caps and markers again in page coordinates on top of what was
            // drawn above.
            StiPaintEventArgs paintEventArgs = new StiPaintEventArgs(dc, RectangleD.Empty);
            Paint(component, paintEventArgs);
            dc.Pop();

            // Closing the context commits the recorded commands to the visual; it must follow the
            // Pop and precede rasterization.
            dc.Close();
            // The visual and the rounded-up integer size go to the image helper, whose result is
            // returned as the component image.
            return StiImageHelper.GetImage(visual, width, height);
        }

        /// <summary>
        /// Main drawing entry used by both the designer surface and GetImage; requires a WPF
        /// DrawingContext and raises the component's painting and painted events around the
        /// drawing.
        /// </summary>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            // Any other kind of context is rejected with an exception before the painting event is
            // raised.
            if (!(e.Context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var primitive = component as StiVerticalLinePrimitive;
            // Handlers of the painting event can set e.Cancel, which ends the method here without
            // drawing and without raising the painted event.
            primitive.InvokePainting(primitive, e);
            if (e.Cancel) return;

            // A disabled component is still drawn in the designer, but outside it nothing is drawn
            // and the painted event is not raised either.
            if (!primitive.Enabled && !primitive.IsDesigning) return;

            DrawingContext dc = e.Context as DrawingContext;

            // Always requests the zoomed rectangle without the drag-and-drop zoom flag, whatever
            // GetImage used.
            var zoomedPaintRectangle = primitive.GetPaintRectangle(true, false);
            Rect paintRect = new Rect(zoomedPaintRectangle.X, zoomedPaintRectangle.Y, zoomedPaintRectangle.Width, zoomedPaintRectangle.Height);

            // Only height is checked: a vertical line can legitimately have zero width, so it is
            // still drawn as long as it has length.
            if (paintRect.Height > 0)
            {
                double x = paintRect.X;
                // Same mirroring rule as in GetImage: a negative page offset width moves the line
                // to the right edge.
                if (primitive.Page.OffsetRectangle.Width < 0) x = paintRect.Right;

                // The highlight appears only for the Focused or Valid highlight states.
                if (primitive.HighlightState == StiHighlightState.Focused || primitive.HighlightState == StiHighlightState.Valid)
                {
                    // No highlight while components are being dragged, or when restrictions forbid
                    // selecting this component.
                    if (!primitive.Report.Info.IsComponentsMoving && StiRestrictionsHelper.IsAllowSelect(primitive))
                    {
                        // Gold with alpha 150 of 255 gives a translucent halo; it is drawn before
                        // the line itself so the line stays on top.
                        Color color = Colors.Gold;
                        color.A = 150;
                        // A 3-unit round-capped stroke is wider than a thin line, so it shows as a
                        // band around it with rounded ends.
                        Pen pen = new Pen(new SolidColorBrush(color), 3);
                        pen.StartLineCap = PenLineCap.Round;
                        pen.EndLineCap = PenLineCap.Round;

                        StiWpfDrawing.DrawLine(dc,
                            pen,
                            new System.Windows.Point(x, paintRect.Y),
                            new System.Windows.Point(x, paintRect.Bottom));

                        // When the component is also selected, dots are added at the top and
                        // bottom ends of the highlight.
                        if (primitive.IsSelected)
                        {
                            // This size of 3 is handed to the inherited DrawSelectedDot for both
                            // end dots.
                            var markSize = 3;
                            DrawSelectedDot(dc, x, paintRect.Y, markSize);
                            DrawSelectedDot(dc, x, paintRect.Bottom, markSize);
                        }
                    }
                }

                // The real line pen is rebuilt here from Color, Size and Style, exactly as in
                // GetImage.
                Pen p = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(primitive.Color)),
                     primitive.Size);

                p.DashStyle = StiPenHelper.GetPenStyle(primitive.Style);

                // Same doubling rule as in GetImage: two strokes at x - 1 and x + 1, otherwise a
                // single stroke at x.
                if (primitive.Style == StiPenStyle.Double)
                {

                    StiWpfDrawing.DrawLine(dc,
                        p,
                        new System.Windows.Point(x - 1, paintRect.Y),
                        new System.Windows.Point(x - 1, paintRect.Bottom));

                    StiWpfDrawing.DrawLine(dc,
                        p,
                        new System.Windows.Point(x + 1, paintRect.Y),
                        new System.Windows.Point(x + 1, paintRect.Bottom));
                }
                else
                {
                    StiWpfDrawing.DrawLine(dc,
                        p,
                        new System.Windows.Point(x, paintRect.Y),
                        new System.Windows.Point(x, paintRect.Bottom));
                }

                // Caps receive the RectangleD form of the bounds and position themselves from its
                // X, not from the mirrored x computed above.
                DrawCap(dc, primitive, zoomedPaintRectangle);

                // Event and condition markers come from the base painter and are drawn last, so
                // they sit above the line and caps.
                PaintEvents(primitive, dc, paintRect);
                PaintConditions(primitive, dc, paintRect);
            }

            // The flag is reset before the painted event so handlers of that event start from an
            // uncancelled state.
            e.Cancel = false;
            primitive.InvokePainted(primitive, e);
        }

        /// <summary>
        /// Draws the designer's end handles for a selected vertical line; the context is cast
        /// without a type check, so it is expected to be a WPF DrawingContext.
        /// </summary>
        public override void PaintSelection(StiComponent component, StiPaintEventArgs e)
        {
            DrawingContext dc = e.Context as DrawingContext;

            // Handles appear only in design mode, on a selected component, and not while
            // components are being moved.
            if (component.IsDesigning
                && component.IsSelected
                && !component.Report.Info.IsComponentsMoving)
            {
                var zoomedPaintRectangle = component.GetPaintRectangle(true, false);
                Rect paintRect = new Rect(zoomedPaintRectangle.X, zoomedPaintRectangle.Y, zoomedPaintRectangle.Width, zoomedPaintRectangle.Height);
                // Dots are 2.5 units by default and 3.5 for a linked component, so linked lines
                // show larger handles.
                float markSize = 2.5f;
                if (component.Linked) markSize = 3.5f;

                // Locked components get red dots, all others dim gray; both are placed at the left
                // X of the rectangle, at its top and bottom.
                if (component.Locked)
                {
                    DrawDot(dc, Wpf.Pens.Red, paintRect.X, paintRect.Y, markSize);
                    DrawDot(dc, Wpf.Pens.Red, paintRect.X, paintRect.Bottom, markSize);
                }
                else
                {
                    DrawDot(dc, Wpf.Pens.DimGray, paintRect.X, paintRect.Y, markSize);
                    DrawDot(dc, Wpf.Pens.DimGray, paintRect.X, paintRect.Bottom, markSize);
                }
            }
        }

        /// <summary>
        /// Draws the start cap at the top end and the end cap at the bottom end; each is handled
        /// independently and is skipped when its style is None.
        /// </summary>
        private void DrawCap(System.Windows.Media.DrawingContext dc, StiVerticalLinePrimitive primitive, RectangleD paintRect)
        {
            // Cap sizes and outline thickness are scaled by the page zoom rather than taken from
            // the zoomed rectangle.
            double zoomF = primitive.Page.Zoom;
            // Zoomed line thickness, used both as the cap outline width and as the distance the
            // arrow and stealth tips reach past the endpoint; for Size 1 at zoom 2 it is 2.
            double zoomedCapBorder = zoomF * primitive.Size;

            var capInfo = primitive.StartCap;
            if (capInfo.Style != StiCapStyle.None)
            {
                // The cap box is centred horizontally on the line's X and starts at the top edge;
                // its Width and Height are still unzoomed here.
                RectangleD capRect = new RectangleD(
                    paintRect.X - capInfo.Width / 2,
                    paintRect.Y,
                    capInfo.Width,
                    capInfo.Height);

                // x is therefore the line's X and y the top endpoint; every start-cap shape is
                // laid out around this point.
                double x = capRect.X + capRect.Width / 2.0d;
                double y = capRect.Y;
                // Half the cap size times the zoom: a 10 by 10 cap at zoom 2 gives half-height and
                // half-width of 10 each.
                double zoomedCapHeight = capRect.Height / 2.0d * zoomF;
                double zoomedCapWidth = capRect.Width / 2.0d * zoomF;

                // Only one of the brush or the pen ends up set per shape, depending on Fill, so a
                // filled cap has no outline and an outline cap has no fill.
                Brush capBrush = null;
                Brush capBorderBrush = null;
                Pen capPen = null;

                // A style value not matched by any case draws nothing.
                switch (capInfo.Style)
                {
                    // Triangle pointing up, with its tip above the top endpoint.
                    case StiCapStyle.Arrow:
                        {
                            PathGeometry arrowGeom = new PathGeometry();
                            PathFigure arrowFigure = new PathFigure();
                            arrowGeom.Figures.Add(arrowFigure);

                            // Tip sits one zoomed line width above the endpoint; with the 10 by 10
                            // example at zoom 2 and Size 1 the tip is at y - 2 and the base at y +
                            // 20, from x - 10 to x + 10.
                            arrowFigure.StartPoint = new Point(x, y - zoomedCapBorder);
                            arrowFigure.Segments.Add(new LineSegment(new Point(x - zoomedCapWidth, y + zoomedCapHeight * 2.0d), true));   //bottom - left
                            arrowFigure.Segments.Add(new LineSegment(new Point(x + zoomedCapWidth, y + zoomedCapHeight * 2.0d), true));   //bottom - right

                            // A filled figure is filled as if closed, so the open three-point
                            // figure is enough when no pen is used.
                            if (capInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                                // Closing the figure makes the outline pen stroke the base edge
                                // too; without it only the two sides would be drawn.
                                arrowFigure.IsClosed = true;
                            }

                            dc.DrawGeometry(capBrush, capPen, arrowGeom);
                        }
                        break;

                    // Despite its name this draws a four-point rhombus centred on the endpoint,
                    // not a curve.
                    case StiCapStyle.Round:
                        {
                            PathGeometry arrowGeom = new PathGeometry();
                            PathFigure arrowFigure = new PathFigure();
                            arrowGeom.Figures.Add(arrowFigure);

                            // Points run top, left, bottom and right around (x, y), each half the
                            // zoomed cap size from the centre.
                            arrowFigure.StartPoint = new Point(x, y - zoomedCapHeight);                         //top
                            arrowFigure.Segments.Add(new LineSegment(new Point(x - zoomedCapWidth, y), true));  //left
                            arrowFigure.Segments.Add(new LineSegment(new Point(x, y + zoomedCapHeight), true));  //bottom
                            arrowFigure.Segments.Add(new LineSegment(new Point(x + zoomedCapWidth, y), true));  //right

                            if (capInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                                arrowFigure.IsClosed = true;
                            }

                            dc.DrawGeometry(capBrush, capPen, arrowGeom);
                        }
                        break;

                    // Open arrowhead: two strokes meeting at the endpoint, always outline-only
                    // with the cap colour regardless of Fill.
                    case StiCapStyle.Opened:
                        {
                            // The brush is used only to build the pen; the geometry is drawn with
                            // a null fill below.
                            capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                            capPen = new Pen(capBrush, zoomedCapBorder);

                            GeometryGroup targetGeom = new GeometryGroup();
                            LineGeometry line1 = new LineGeometry(
                                new Point(x - zoomedCapWidth, y + 2.0d * zoomedCapHeight),
                                new Point(x, y));

                            LineGeometry line2 = new LineGeometry(
                                new Point(x + zoomedCapWidth, y + 2.0d * zoomedCapHeight),
                                new Point(x, y));

                            targetGeom.Children.Add(line1);
                            targetGeom.Children.Add(line2);

                            // Two separate line geometries in one group, so the stroke is not
                            // joined into a closed shape.
                            dc.DrawGeometry(null, capPen, targetGeom);
                        }
                        break;

                    // Ellipse centred on the endpoint with radii equal to the zoomed half width
                    // and half height.
                    case StiCapStyle.Ellipse:
                        {
                            EllipseGeometry capGeom = new EllipseGeometry();
                            capGeom.Center = new Point(x, y);
                            capGeom.RadiusX = zoomedCapWidth;
                            capGeom.RadiusY = zoomedCapHeight;

                            if (capInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                            }

                            dc.DrawGeometry(capBrush, capPen, capGeom);
                        }
                        break;

                    // Rectangle centred on the endpoint, spanning the full zoomed cap width and
                    // height.
                    case StiCapStyle.Square:
                        {
                            RectangleGeometry capGeom = new RectangleGeometry();
                            capGeom.Rect = new Rect(
                                x - zoomedCapWidth,
                                y - zoomedCapHeight,
                                zoomedCapWidth * 2.0d,
                                zoomedCapHeight * 2.0d);

                            if (capInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                            }

                            dc.DrawGeometry(capBrush, capPen, capGeom);
                        }
                        break;

                    // Notched arrow: like Arrow but with a fourth point on the axis that pulls the
                    // base inward.
                    case StiCapStyle.Stealth:
                        {
                            PathGeometry arrowGeom = new PathGeometry();
                            PathFigure arrowFigure = new PathFigure();
                            arrowGeom.Figures.Add(arrowFigure);

                            arrowFigure.StartPoint = new Point(x, y - zoomedCapBorder);                                 //top
                            arrowFigure.Segments.Add(new LineSegment(new Point(x - zoomedCapWidth, y + 2.0d * zoomedCapHeight), true)); //bottom-left
                            // The notch sits at 1.3 half-heights below the endpoint while the
                            // corners are at 2; with a half-height of 10 that is y + 13 against y
                            // + 20.
                            arrowFigure.Segments.Add(new LineSegment(new Point(x, y + zoomedCapHeight * 1.3d), true));     //bottom
                            arrowFigure.Segments.Add(new LineSegment(new Point(x + zoomedCapWidth, y + 2.0d * zoomedCapHeight), true)); //bottom-right

                            if (capInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(capInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                                arrowFigure.IsClosed = true;
                            }

                            dc.DrawGeometry(capBrush, capPen, arrowGeom);
                        }
                        break;
                }
            }

            // End cap mirrors the start cap vertically around the bottom endpoint, so each shape
            // points down.
            var endCapInfo = primitive.EndCap;
            if (endCapInfo.Style != StiCapStyle.None)
            {
                // Y is set to Bottom minus the cap height, which makes the cap box's Bottom equal
                // the line's bottom edge.
                RectangleD endCapRect = new RectangleD(
                    paintRect.X - endCapInfo.Width / 2,
                    paintRect.Bottom - endCapInfo.Height,
                    endCapInfo.Width,
                    endCapInfo.Height);

                double x = endCapRect.X + endCapRect.Width / 2.0d;
                // y is therefore the bottom endpoint of the line.
                double y = endCapRect.Bottom;
                // The half sizes are stored as float here, unlike the double values used for the
                // start cap, so they are rounded to single precision.
                float zoomedCapHeight = (float)(endCapRect.Height / 2.0d * zoomF);
                float zoomedCapWidth = (float)(endCapRect.Width / 2.0d * zoomF);

                Brush capBrush = null;
                Brush capBorderBrush = null;
                Pen capPen = null;

                switch (endCapInfo.Style)
                {
                    // Triangle pointing down, with its tip one zoomed line width below the bottom
                    // endpoint and its base 2 half-heights above it.
                    case StiCapStyle.Arrow:
                        {
                            PathGeometry arrowGeom = new PathGeometry();
                            PathFigure arrowFigure = new PathFigure();
                            arrowGeom.Figures.Add(arrowFigure);

                            arrowFigure.StartPoint = new Point(x, y + zoomedCapBorder);
                            arrowFigure.Segments.Add(new LineSegment(new Point(x - zoomedCapWidth, y - 2.0d * zoomedCapHeight), true));   //top - left
                            arrowFigure.Segments.Add(new LineSegment(new Point(x + zoomedCapWidth, y - 2.0d * zoomedCapHeight), true));   //top - right

                            if (endCapInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                                arrowFigure.IsClosed = true;
                            }

                            dc.DrawGeometry(capBrush, capPen, arrowGeom);
                        }
                        break;

                    // Same rhombus as the start cap, listed from the bottom point round to the
                    // right point.
                    case StiCapStyle.Round:
                        {
                            PathGeometry arrowGeom = new PathGeometry();
                            PathFigure arrowFigure = new PathFigure();
                            arrowGeom.Figures.Add(arrowFigure);

                            arrowFigure.StartPoint = new Point(x, y + zoomedCapHeight);                         //bottom
                            arrowFigure.Segments.Add(new LineSegment(new Point(x - zoomedCapWidth, y), true));  //left
                            arrowFigure.Segments.Add(new LineSegment(new Point(x, y - zoomedCapHeight), true));  //top
                            arrowFigure.Segments.Add(new LineSegment(new Point(x + zoomedCapWidth, y), true));  //right

                            if (endCapInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                                arrowFigure.IsClosed = true;
                            }

                            dc.DrawGeometry(capBrush, capPen, arrowGeom);
                        }
                        break;

                    // Open arrowhead whose strokes run from above the endpoint down to it; always
                    // outline-only.
                    case StiCapStyle.Opened:
                        {
                            capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                            capPen = new Pen(capBrush, zoomedCapBorder);

                            GeometryGroup targetGeom = new GeometryGroup();
                            LineGeometry line1 = new LineGeometry(
                                new Point(x - zoomedCapWidth, y - 2.0d * zoomedCapHeight),
                                new Point(x, y));

                            LineGeometry line2 = new LineGeometry(
                                new Point(x + zoomedCapWidth, y - 2.0d * zoomedCapHeight),
                                new Point(x, y));

                            targetGeom.Children.Add(line1);
                            targetGeom.Children.Add(line2);

                            dc.DrawGeometry(null, capPen, targetGeom);
                        }
                        break;

                    // Ellipse and Square below are symmetric, so they match the start-cap shapes
                    // exactly, centred on the bottom endpoint.
                    case StiCapStyle.Ellipse:
                        {
                            EllipseGeometry capGeom = new EllipseGeometry();
                            capGeom.Center = new Point(x, y);
                            capGeom.RadiusX = zoomedCapWidth;
                            capGeom.RadiusY = zoomedCapHeight;

                            if (endCapInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                            }

                            dc.DrawGeometry(capBrush, capPen, capGeom);
                        }
                        break;

                    case StiCapStyle.Square:
                        {
                            RectangleGeometry capGeom = new RectangleGeometry();
                            capGeom.Rect = new Rect(
                                x - zoomedCapWidth,
                                y - zoomedCapHeight,
                                zoomedCapWidth * 2.0d,
                                zoomedCapHeight * 2.0d);

                            if (endCapInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                            }

                            dc.DrawGeometry(capBrush, capPen, capGeom);
                        }
                        break;

                    // Notched arrow pointing down; the notch lies 1.3 half-heights above the
                    // endpoint and the corners lie 2 half-heights above it.
                    case StiCapStyle.Stealth:
                        {
                            PathGeometry arrowGeom = new PathGeometry();
                            PathFigure arrowFigure = new PathFigure();
                            arrowGeom.Figures.Add(arrowFigure);


                            arrowFigure.StartPoint = new Point(x, y + zoomedCapBorder);                                 //bottom
                            arrowFigure.Segments.Add(new LineSegment(new Point(x - zoomedCapWidth, y - 2.0d * zoomedCapHeight), true)); //top-left
                            // 1.3f is a float literal here, so the notch offset is computed in
                            // single precision before it is widened for the point.
                            arrowFigure.Segments.Add(new LineSegment(new Point(x, y - zoomedCapHeight * 1.3f), true));     //top
                            arrowFigure.Segments.Add(new LineSegment(new Point(x + zoomedCapWidth, y - 2.0d * zoomedCapHeight), true)); //top-right

                            if (endCapInfo.Fill)
                            {
                                capBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                            }
                            else
                            {
                                capBorderBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCapInfo.Color));
                                capPen = new Pen(capBorderBrush, zoomedCapBorder);
                                arrowFigure.IsClosed = true;
                            }

                            dc.DrawGeometry(capBrush, capPen, arrowGeom);
                        }
                        break;
                }
            }
        }
		#endregion		
	}
}
