/*
 * Draws a horizontal line primitive onto a WPF DrawingContext, in the designer and in image
 * renders. Paint raises the Painting event, which can cancel drawing. Otherwise it draws an
 * optional gold highlight, then the line, then the end caps through DrawCap, then the event and
 * condition markers, and finally raises Painted. GetImage renders into a DrawingVisual shifted so
 * the element's corner sits at the origin, runs Paint on that context and turns the visual into a
 * bitmap. PaintSelection adds the designer's end dots. The line sits on the rectangle's top edge,
 * or on its bottom edge when the page's offset rectangle has a negative height.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Drawing.Printing;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf; 
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
#endregion

namespace Stimulsoft.Report.Painters
{
	public class StiHorizontalLinePrimitiveWpfPainter : StiLinePrimitiveWpfPainter
	{
        #region StiWpfPainter.override
        /// <summary>
        /// Draws selection dots only while designing, when the component is selected and no
        /// components are being moved. The dots sit at the top-left and top-right corners of the
        /// paint rectangle. They are red when the component is locked and dim gray otherwise, with
        /// a radius of 3.5 instead of 2.5 when it is linked.
        /// </summary>
        public override void PaintSelection(StiComponent component, StiPaintEventArgs e)
        {
            DrawingContext dc = e.Context as DrawingContext;

            if (component.IsDesigning && component.IsSelected && !component.Report.Info.IsComponentsMoving)
            {
                RectangleD rect = component.GetPaintRectangle(true, false);
                Rect wpfRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

                float dotSize = component.Linked ? 3.5f : 2.5f;
                if (component.Locked)
                {
                    DrawDot(dc, Pens.Red, wpfRect.X, wpfRect.Y, dotSize);
                    DrawDot(dc, Pens.Red, wpfRect.Right, wpfRect.Y, dotSize);
                }
                else
                {
                    DrawDot(dc, Pens.DimGray, wpfRect.X, wpfRect.Y, dotSize);
                    DrawDot(dc, Pens.DimGray, wpfRect.Right, wpfRect.Y, dotSize);
                }
            }
        }

		/// <summary>
		/// Draws the start cap at the left end and the end cap at the right end; a cap whose style
		/// is None is skipped. The stroke width is the page zoom times the line size. The
		/// half-extents are half the cap's Width and Height times the zoom, while the anchor point
		/// comes from paintRect unscaled. For example, with Width 10, Height 8 and zoom 2, width is
		/// 10 and height is 8.
		/// </summary>
		private void DrawCap(DrawingContext dc, StiHorizontalLinePrimitive primitive, RectangleD paintRect)
		{
            double zoom = primitive.Page.Zoom;
			double size = zoom * primitive.Size;

            double x;
            double y;
            double height;
            double width;

			StiCap startCap = primitive.StartCap;
			if (startCap.Style != StiCapStyle.None)
			{
                // The rectangle is centred vertically on paintRect.Y. Adding back half the height
                // in the next lines gives y = paintRect.Y exactly, so the cap is centred on the
                // rectangle's top edge.
                RectangleD previewRect = new RectangleD(
                    paintRect.X, paintRect.Y - startCap.Height / 2,
                    startCap.Width, startCap.Height);

                x = previewRect.X;
                y = previewRect.Y + previewRect.Height / 2;
                height = previewRect.Height / 2 * zoom;
                width = previewRect.Width / 2 * zoom;

				Brush brush = null;
				Brush solidBrush = null;
				Pen pen = null;

				// Each case picks one of two drawing modes: a brush alone when Fill is set, or an
				// outline pen of stroke width when it is not. A style with no case draws nothing.
				switch (startCap.Style)
				{
					case StiCapStyle.Arrow:
					{
						PathGeometry path = new PathGeometry();
						PathFigure pathFigure = new PathFigure();
                        path.Figures.Add(pathFigure);

                        // This is a triangle whose tip lies one stroke width left of the line
                        // start. Its base is at x + 2*width, spanning y ± height. With width 10
                        // and height 8, the base corners are (x+20, y+8) and (x+20, y-8).
                        pathFigure.StartPoint = new Point(x - size, y);
                        pathFigure.Segments.Add(new LineSegment(new Point(x + 2 * width, y + height), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x + 2 * width, y - height), true));

						// A filled figure does not need IsClosed, because WPF fills an open figure
						// as if it were closed. The outline needs IsClosed so that the third side
						// is stroked back to the tip.
						if (startCap.Fill)
						{
                            brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
						}
						else
						{
                            solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
                            pen = new Pen(solidBrush, size);

							pathFigure.IsClosed = true;
						}

						dc.DrawGeometry(brush, pen, path);
						break;
					}
					case StiCapStyle.Diamond:
					{
						PathGeometry path = new PathGeometry();
						PathFigure pathFigure = new PathFigure();
                        path.Figures.Add(pathFigure);

                        // The diamond is centred on the line start with half-diagonals width and
                        // height, so it spans x - width to x + width. Half of it therefore lies
                        // outside the line's left end.
                        pathFigure.StartPoint = new Point(x - width, y);
                        pathFigure.Segments.Add(new LineSegment(new Point(x, y - height), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x + width, y), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x, y + height), true));

						if (startCap.Fill)
						{
                            brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
						}
						else
						{
							pathFigure.IsClosed = true;

                            solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
                            pen = new Pen(solidBrush, size);
						}

						dc.DrawGeometry(brush, pen, path);
						break;
					}
					// An open cap is two strokes from the line start back to x + 2*width at y ∓
					// height. It is always stroked and never filled, whatever Fill says.
					case StiCapStyle.Open:
                    {
                        solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
                        pen = new Pen(solidBrush, size);

                        GeometryGroup gg = new GeometryGroup();
                        LineGeometry lg1 = new LineGeometry(new Point(x, y), new Point(x + 2 * width, y - height));
                        LineGeometry lg2 = new LineGeometry(new Point(x, y), new Point(x + 2 * width, y + height));

                        gg.Children.Add(lg1);
                        gg.Children.Add(lg2);

                        dc.DrawGeometry(null, pen, gg);
						break;
					}
					case StiCapStyle.Oval:
					{
                        // The ellipse is centred on the line start with radii width and height, so
                        // the left half extends past the end of the line.
                        EllipseGeometry eg = new EllipseGeometry();
                        eg.Center = new Point(x, y);
                        eg.RadiusX = width;
                        eg.RadiusY = height;

                        if (startCap.Fill)
						{
                            brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
                        }
                        else
                        {
                            solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
                            pen = new Pen(solidBrush, size);
						}

                        dc.DrawGeometry(brush, pen, eg);
						break;
					}
					case StiCapStyle.Square:
					{
                        // The square is centred on the line start and measures 2*width by
                        // 2*height. With width 10 and height 8 it covers x-10 to x+10 and y-8 to
                        // y+8.
                        RectangleGeometry rg = new RectangleGeometry();
                        rg.Rect = new Rect(x - width, y - height, width * 2, height  * 2);

						if (startCap.Fill)
						{
                            brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
                        }
                        else
                        {
                            solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
                            pen = new Pen(solidBrush, size);
						}

                        dc.DrawGeometry(brush, pen, rg);
						break;
					}
					case StiCapStyle.Stealth:
					{
						PathGeometry path = new PathGeometry();
						PathFigure pathFigure = new PathFigure();
                        path.Figures.Add(pathFigure);

                        // This is like the arrow, but the base has a notch on the axis at x +
                        // 1.3*width. With width 10, the corners are at x+20 and the notch is at
                        // x+13, which gives the swept-back shape.
                        pathFigure.StartPoint = new Point(x - size, y);
                        pathFigure.Segments.Add(new LineSegment(new Point(x + 2 * width, y - height), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x + width * 1.3f, y), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x + 2 * width, y + height), true));

						if (startCap.Fill)
						{
							brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
						}
						else
						{
							pathFigure.IsClosed = true;

							solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(startCap.Color));
							pen = new Pen(solidBrush, size);
						}

						dc.DrawGeometry(brush, pen, path);
						break;
					}
				}
			}

			StiCap endCap = primitive.EndCap;
			if (endCap.Style != StiCapStyle.None)
			{
                // The end cap's rectangle ends at paintRect.Right, so x is the line's right end.
                // Every shape below mirrors its start-cap version by negating the horizontal
                // offsets.
                RectangleD previewRect = new RectangleD(
                    paintRect.Right - endCap.Width, paintRect.Y - endCap.Height / 2,
                    endCap.Width, endCap.Height);

                y = previewRect.Y + previewRect.Height / 2;
                x = previewRect.Right;
                height = previewRect.Height / 2 * zoom;
                width = previewRect.Width / 2 * zoom;

				Brush brush = null;
				Brush solidBrush = null;
				Pen pen = null;

				switch (endCap.Style)
				{
					case StiCapStyle.Arrow:
						{
						PathGeometry path = new PathGeometry();
						PathFigure pathFigure = new PathFigure();
                        path.Figures.Add(pathFigure);

                        // The arrow tip extends one stroke width past the right end, and the base
                        // is at x - 2*width.
                        pathFigure.StartPoint = new Point(x + size, y);
                        pathFigure.Segments.Add(new LineSegment(new Point(x - 2 * width, y - height), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x - 2 * width, y + height), true));

						if (endCap.Fill)
						{
                            brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
						}
						else
						{
							pathFigure.IsClosed = true;

                            solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
                            pen = new Pen(solidBrush, size);
						}

						dc.DrawGeometry(brush, pen, path);
						break;
						}
					case StiCapStyle.Diamond:
						{
						PathGeometry path = new PathGeometry();
						PathFigure pathFigure = new PathFigure();
                        path.Figures.Add(pathFigure);

                        // These are the same four diamond points as the start cap, centred on the
                        // right end and listed from the right-hand vertex.
                        pathFigure.StartPoint = new Point(x + width, y);
                        pathFigure.Segments.Add(new LineSegment(new Point(x, y - height), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x - width, y), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x, y + height), true));

						if (endCap.Fill)
						{
                            brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
						}
						else
						{
							pathFigure.IsClosed = true;

                            solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
                            pen = new Pen(solidBrush, size);
						}

						dc.DrawGeometry(brush, pen, path);
						break;
						}
					// The two open strokes run from the right end back towards the left, to x -
					// 2*width.
					case StiCapStyle.Open:
						{
                        solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
                        pen = new Pen(solidBrush, size);
                        GeometryGroup gg = new GeometryGroup();
                        LineGeometry lg1 = new LineGeometry(new Point(x, y), new Point(x - 2 * width, y - height));
                        LineGeometry lg2 = new LineGeometry(new Point(x, y), new Point(x - 2 * width, y + height));
                        gg.Children.Add(lg1);
                        gg.Children.Add(lg2);
                        
                        dc.DrawGeometry(null, pen, gg);
						break;
						}
					// The oval and square geometry is identical to the start cap's, only centred
					// on the right end.
					case StiCapStyle.Oval:
						{
                        EllipseGeometry eg = new EllipseGeometry();
                        eg.Center = new Point(x, y);
                        eg.RadiusX = width;
                        eg.RadiusY = height;

                        if (endCap.Fill)
						{
                            brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
                        }
                        else
                        {
                            solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
                            pen = new Pen(solidBrush, size);
						}

                        dc.DrawGeometry(brush, pen, eg);
						break;
						}
					case StiCapStyle.Square:
						{
                        RectangleGeometry rg = new RectangleGeometry();
                        rg.Rect = new Rect(x - width, y - height, width * 2, height  * 2);
						if (endCap.Fill)
						{
                            brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
                        }
                        else
                        {
                            solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
                            pen = new Pen(solidBrush, size);
						}

                        dc.DrawGeometry(brush, pen, rg);
						break;
						}
					case StiCapStyle.Stealth:
						{
						PathGeometry path = new PathGeometry();
						PathFigure pathFigure = new PathFigure();
                        path.Figures.Add(pathFigure);

                        // This is the mirrored stealth shape, with the notch at x - 1.3*width and
                        // the base corners at x - 2*width.
                        pathFigure.StartPoint = new Point(x + size, y);
                        pathFigure.Segments.Add(new LineSegment(new Point(x - width * 2, y - height), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x - width * 1.3f, y), true));
                        pathFigure.Segments.Add(new LineSegment(new Point(x - 2 * width, y + height), true));

						if (endCap.Fill)
						{
							brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
						}
						else
						{
							pathFigure.IsClosed = true;

							solidBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(endCap.Color));
							pen = new Pen(solidBrush, size);
						}

						dc.DrawGeometry(brush, pen, path);
						break;
						}
				}
			}
		}

        /// <summary>
        /// Renders the primitive into a bitmap. The paint rectangle uses the current zoom only when
        /// UseCurrentZoomForDrawDrop is set.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            StiHorizontalLinePrimitive primitive = component as StiHorizontalLinePrimitive;
            bool useCurrentZoom = StiComponentWpfPainter.UseCurrentZoomForDrawDrop;

            RectangleD rect = primitive.GetPaintRectangle(true, useCurrentZoom);
            Rect wpfRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

            // The sizes are rounded up so that a fractional extent is not clipped. A width of 10.2
            // becomes 11, while 10.0 stays 10.
            int width = (int)wpfRect.Width;
            int height = (int)wpfRect.Height;
            if (width < wpfRect.Width) width++;
            if (height < wpfRect.Height) height++;
            
            DrawingVisual visual = new DrawingVisual();
            DrawingContext dc = visual.RenderOpen();

            // Shifts painting so the element's top-left corner maps to the bitmap origin. It must
            // be pushed before the line and Paint draw and popped before Close.
            dc.PushTransform(new TranslateTransform(-wpfRect.Left, -wpfRect.Top));

            // A zero-width or zero-height rectangle skips this line. Paint below still runs on the
            // same context but draws nothing for such a rectangle.
            if (wpfRect.Width > 0 && wpfRect.Height > 0)
            {
                double y = wpfRect.Y;
                // With a negative offset height, the line is placed on the rectangle's bottom edge
                // instead of its top.
                if (primitive.Page.OffsetRectangle.Height < 0)
                    y = wpfRect.Bottom;

                Pen pen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(primitive.Color)), primitive.Size);
                pen.DashStyle = StiPenHelper.GetPenStyle(primitive.Style);
                // The Double style is two strokes 2 units apart, at y-1 and y+1, each drawn with
                // the full pen width.
                if (primitive.Style == StiPenStyle.Double)
                {
                    StiWpfDrawing.DrawLine(dc, pen, new Point(wpfRect.X, y - 1), new Point(wpfRect.Right, y - 1));
                    StiWpfDrawing.DrawLine(dc, pen, new Point(wpfRect.X, y + 1), new Point(wpfRect.Right, y + 1));
                }
                else
                    StiWpfDrawing.DrawLine(dc, pen, new Point(wpfRect.X, y), new Point(wpfRect.Right, y));
            }

            // Paint throws unless its context is a DrawingContext, which this one is. Paint draws
            // inside the pushed translation, so its output also lands at the bitmap origin.
            var paintArgs = new StiPaintEventArgs(dc, RectangleD.Empty);
            Paint(component, paintArgs);

            // Pop balances the PushTransform above. Close must come before GetImage, because the
            // visual's content is committed only when the context is closed.
            dc.Pop();
            dc.Close();

            return StiImageHelper.GetImage(visual, width, height);
        }

        /// <summary>
        /// Rejects any context other than a WPF DrawingContext. Painting handlers run first, and
        /// any of them can set Cancel to suppress all drawing. Drawing also requires the component
        /// to be enabled or in design mode. An empty rectangle skips the line, caps and markers,
        /// but both events still fire.
        /// </summary>
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var primitive = component as StiHorizontalLinePrimitive;
            primitive.InvokePainting(primitive, e);
            if (!e.Cancel && (primitive.Enabled || primitive.IsDesigning))
            {
                DrawingContext dc = e.Context as DrawingContext;
                RectangleD rect = primitive.GetPaintRectangle(true, false);
                Rect wpfRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
                if (wpfRect.Width > 0 && wpfRect.Height > 0)
                {
                    double y = wpfRect.Y;
                    if (primitive.Page.OffsetRectangle.Height < 0)
                        y = wpfRect.Bottom;

                    #region Draw Highlight Square
                    // The highlight is drawn first so that the real line covers it. It is a 3-unit
                    // gold line at alpha 150, shown only for the Failed or Success states, while
                    // nothing is being moved and selection is allowed.
                    if ((primitive.HighlightState == StiHighlightState.Failed || primitive.HighlightState == StiHighlightState.Success))
                    {
                        if (!primitive.Report.Info.IsComponentsMoving && StiRestrictionsHelper.IsAllowSelect(primitive))
                        {
                            Color gold = Colors.Gold;
                            gold.A = 150;
                            Pen pen = new Pen(new SolidColorBrush(gold), 3f);
                            StiWpfDrawing.DrawLine(dc, pen, new Point(wpfRect.X, y), new Point(wpfRect.Right, y));

                            if (primitive.IsSelected)
                            {
                                // The selected dots go at both ends of the highlighted line, at
                                // the same y as the line rather than at the rectangle's top
                                // corners.
                                double dotSize = 3d;
                                DrawSelectedDot(dc, wpfRect.X, y, dotSize);
                                DrawSelectedDot(dc, wpfRect.Right, y, dotSize);
                            }
                        }
                    }
                    #endregion

                    #region DrawComponent
                    // This uses the same pen and double-line rule as GetImage, so a rendered image
                    // and the designer match.
                    Pen pen1 = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(primitive.Color)), primitive.Size);
                    pen1.DashStyle = StiPenHelper.GetPenStyle(primitive.Style);
                    if (primitive.Style == StiPenStyle.Double)
                    {
                        StiWpfDrawing.DrawLine(dc, pen1, new Point(wpfRect.X, y - 1), new Point(wpfRect.Right, y - 1));
                        StiWpfDrawing.DrawLine(dc, pen1, new Point(wpfRect.X, y + 1), new Point(wpfRect.Right, y + 1));
                    }
                    else
                        StiWpfDrawing.DrawLine(dc, pen1, new Point(wpfRect.X, y), new Point(wpfRect.Right, y));
                    #endregion

                    // DrawCap receives the unflipped rectangle and centres the caps on rect.Y,
                    // even when y was moved to the bottom edge above.
                    DrawCap(dc, primitive, rect);
                    // The event and condition markers are drawn last so that they appear above the
                    // line and caps.
                    PaintEvents(primitive, dc, wpfRect);
                    PaintConditions(primitive, dc, wpfRect);
                }
            }
            // Cancel is reset so that Painted handlers see false whatever a Painting handler set,
            // and a reused argument object starts clean.
            e.Cancel = false;

            primitive.InvokePainted(primitive, e);
        }
        #endregion
    }
}
