/*
 * Builds the Avalonia shapes that show a horizontal line primitive from a report page in the
 * viewer. The constructor sizes the visual, stops if the component rectangle is under one unit in
 * width or height, and otherwise calls DrawPrimitive. DrawPrimitive adds either two parallel lines
 * for the double pen style or one dashed or solid line, then calls DrawCaps. DrawCaps adds one
 * Path for each end whose cap style is not None. All shapes go into the visual's Children and read
 * the shared rectComp rectangle and the comp field, so comp must be set before any drawing.
 */
using System;
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Avalonia.Utilities;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using AvaloniaSize = global::Avalonia.Size;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiHorizontalLinePrimitiveVisual : StiComponentVisual
    {
        #region Fields
        /// <summary>
        /// Same object passed to the base constructor, kept with its concrete type so the line's
        /// Style, Size, Color and caps can be read without casts.
        /// </summary>
        private StiHorizontalLinePrimitive comp;
        #endregion

        #region Methods
        /// <summary>
        /// Adds the line body and then the caps; it reads rectComp, so it runs only after InitSize
        /// in the constructor.
        /// </summary>
        private void DrawPrimitive()
        {
            // The line sits on the top edge of the component rectangle; when the page's offset
            // rectangle has a negative height it moves to the bottom edge instead. For example,
            // with rectComp Y 40 and height 2, a negative offset height puts yPos at 42.
            var yPos = this.rectComp.Y;
            if (this.comp.Page.OffsetRectangle.Height < 0)
                yPos = this.rectComp.Bottom;

            // A double pen is drawn as two solid lines, one unit above and one unit below yPos,
            // each with the full pen Size, so no dash array is set on either.
            if (this.comp.Style == StiPenStyle.Double)
            {
                #region Upper line
                var line1 = new Line
                {
                    Stroke = StiColorHelper.ToBrush(this.comp.Color),
                    StartPoint = new Point(this.rectComp.X, (yPos - 1)),
                    StrokeThickness = this.comp.Size,
                    EndPoint = new Point(this.rectComp.Right, (yPos - 1))
                };
                #endregion

                #region Lower line
                var line2 = new Line
                {
                    Stroke = StiColorHelper.ToBrush(this.comp.Color),
                    StartPoint = new Point(this.rectComp.X, (yPos + 1)),
                    StrokeThickness = this.comp.Size,
                    EndPoint = new Point(this.rectComp.Right, (yPos + 1))
                };
                #endregion

                // Both lines share the same brush color and the same horizontal span from
                // rectComp.X to rectComp.Right.
                this.Children.Add(line1);
                this.Children.Add(line2);
            }
            else
            {
                #region Line
                // Every other pen style gets a single line whose dash pattern comes from the
                // helper for that style.
                var line = new Line
                {
                    Stroke = StiColorHelper.ToBrush(this.comp.Color),
                    StrokeThickness = this.comp.Size,
                    StrokeDashArray = StiAvaloniaPenStyleHelper.Get(this.comp.Style),
                    StartPoint = new Point(this.rectComp.X, yPos),
                    EndPoint = new Point(this.rectComp.Right, yPos)
                };
                #endregion

                this.Children.Add(line);
            }

            // Caps are added after the line body, so they come later in Children than the line.
            this.DrawCaps();
        }

        /// <summary>
        /// Builds the start and end caps with the same recipe mirrored: the start cap points left
        /// from rectComp.X and the end cap points right from rectComp.Right. Each cap gets its own
        /// Path, and a style that matches no case leaves that Path's Data unset.
        /// </summary>
        private void DrawCaps()
        {
            var zoom = this.comp.Page.Zoom;
            // capSize scales the pen width by the page zoom. It is the stroke thickness of every
            // cap outline and how far arrow and stealth tips reach past the line end. With Size 1
            // and zoom 1.5 it is 1.5.
            var capSize = zoom * this.comp.Size;
            double midY;
            double midX;
            double capY;
            double capX;

            #region Start
            var cap = this.comp.StartCap;
            if (cap.Style != StiCapStyle.None)
            {
                // The cap box is centered vertically on rectComp.Y and starts at the line's left
                // end, so midX is rectComp.X and midY equals rectComp.Y.
                var capRect = new RectangleD(this.rectComp.X,
                    this.rectComp.Y - (cap.Height / 2), cap.Width, cap.Height);

                midX = capRect.X;
                midY = capRect.Y + (capRect.Height / 2);
                // Half the cap height and half the cap width, scaled by zoom, are the cap's half
                // extents. For a 10 by 6 cap at zoom 2, capX is 10 and capY is 6.
                capY = capRect.Height / 2 * zoom;
                capX = capRect.Width / 2 * zoom;

                // The outline starts in the line color. Unfilled and open styles replace it with
                // the cap color, while filled styles keep the line color as the edge around the
                // cap fill.
                var path = new Path
                {
                    Stroke = StiColorHelper.ToBrush(this.comp.Color),
                    StrokeThickness = capSize
                };

                switch (cap.Style)
                {
                    case StiCapStyle.Arrow:
                        {
                            // Triangle with its tip capSize left of the line end and its base two
                            // half widths to the right. With capX 10, capY 6 and capSize 2, the
                            // points are midX-2 on the axis, then midX+20 at midY+6 and midX+20 at
                            // midY-6.
                            var pathFigure = new PathFigure
                            {
                                StartPoint = new Point(midX - capSize, midY),
                                Segments =
                                [
                                    new LineSegment { Point = new Point(midX + (2 * capX), midY + capY) },
                                    new LineSegment { Point = new Point(midX + (2 * capX), midY - capY) }
                                ]
                            };

                            path.Data = new PathGeometry { Figures = [pathFigure] };

                            // A filled figure is left open because the fill covers its whole area;
                            // an outline-only figure must be closed so its third side is stroked.
                            if (cap.Fill)
                                path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else
                            {
                                path.Stroke = StiColorHelper.ToBrush(cap.Color);
                                pathFigure.IsClosed = true;
                            }
                            break;
                        }

                    case StiCapStyle.Diamond:
                        {
                            // Rhombus centered on the line end, reaching capX to the left and
                            // right and capY up and down.
                            var pathFigure = new PathFigure
                            {
                                StartPoint = new Point(midX - capX, midY),
                                Segments =
                                [
                                    new LineSegment { Point = new Point(midX, midY - capY) },
                                    new LineSegment { Point = new Point(midX + capX, midY) },
                                    new LineSegment { Point = new Point(midX, midY + capY) }
                                ]
                            };

                            path.Data = new PathGeometry { Figures = [pathFigure] };

                            if (cap.Fill)
                                path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else
                            {
                                path.Stroke = StiColorHelper.ToBrush(cap.Color);
                                pathFigure.IsClosed = true;
                            }
                            break;
                        }

                    case StiCapStyle.Open:
                        {
                            // Two strokes from the line end back to the right form an open V. This
                            // style is never filled and is always stroked in the cap color.
                            path.Data = new GeometryGroup
                            {
                                Children =
                                [
                                    new LineGeometry { StartPoint = new Point(midX, midY), EndPoint = new Point(midX + (2 * capX), midY - capY) },
                                    new LineGeometry { StartPoint = new Point(midX, midY), EndPoint = new Point(midX + (2 * capX), midY + capY) }
                                ]
                            };
                            path.Stroke = StiColorHelper.ToBrush(cap.Color);
                            break;
                        }

                    case StiCapStyle.Oval:
                        {
                            // Ellipse centered on the line end, with the half extents as its
                            // radii.
                            path.Data = new EllipseGeometry
                            {
                                Center = new Point(midX, midY),
                                RadiusX = capX,
                                RadiusY = capY
                            };

                            if (cap.Fill)
                                path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else
                                path.Stroke = StiColorHelper.ToBrush(cap.Color);
                            break;
                        }

                    case StiCapStyle.Square:
                        {
                            // Rectangle centered on the line end, two half extents wide and two
                            // half extents tall.
                            path.Data = new RectangleGeometry(new Rect(
                                new Point(midX - capX, midY - capY),
                                new AvaloniaSize(capX * 2, capY * 2)));

                            if (cap.Fill)
                                path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else
                                path.Stroke = StiColorHelper.ToBrush(cap.Color);
                            break;
                        }

                    case StiCapStyle.Stealth:
                        {
                            // Arrow with a notch: after the upper back corner the outline returns
                            // to the axis at 1.3 half widths, then goes to the lower corner. With
                            // capX 10 the corners sit at midX+20 and the notch at midX+13.
                            var pathFigure = new PathFigure
                            {
                                StartPoint = new Point(midX - capSize, midY),
                                Segments =
                                [
                                    new LineSegment { Point = new Point(midX + (2 * capX), midY - capY) },
                                    new LineSegment { Point = new Point(midX + (1.3f * capX), midY) },
                                    new LineSegment { Point = new Point(midX + (2 * capX), midY + capY) }
                                ]
                            };

                            path.Data = new PathGeometry { Figures = [pathFigure] };

                            if (cap.Fill)
                                path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else
                            {
                                path.Stroke = StiColorHelper.ToBrush(cap.Color);
                                pathFigure.IsClosed = true;
                            }
                            break;
                        }
                }

                // The path is added even when the style matched no case.
                this.Children.Add(path);
            }
            #endregion

            #region End
            cap = this.comp.EndCap;
            if (cap.Style != StiCapStyle.None)
            {
                // The end cap box ends at rectComp.Right, so midX is the line's right end and midY
                // again equals rectComp.Y.
                var capRect = new RectangleD(this.rectComp.Right - cap.Width,
                    this.rectComp.Y - (cap.Height / 2), cap.Width, cap.Height);
            
                midY = capRect.Y + (capRect.Height / 2);
                midX = capRect.Right;
                capY = capRect.Height / 2 * zoom;
                capX = capRect.Width / 2 * zoom;
            
                var path = new Path
                {
                    Stroke = StiColorHelper.ToBrush(this.comp.Color),
                    StrokeThickness = capSize
                };
            
                switch (cap.Style)
                {
                    case StiCapStyle.Arrow:
                        {
                            // Mirror of the start arrow: the tip lies capSize right of the line
                            // end and the base lies two half widths to the left.
                            var pathFigure = new PathFigure
                            {
                                StartPoint = new Point(midX + capSize, midY),
                                Segments =
                                [
                                    new LineSegment { Point = new Point(midX - (2 * capX), midY - capY) },
                                    new LineSegment { Point = new Point(midX - (2 * capX), midY + capY) }
                                ]
                            };
                                
                            path.Data = new PathGeometry { Figures = [pathFigure] };
                                
                            if (cap.Fill)
                                path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else
                            {
                                path.Stroke = StiColorHelper.ToBrush(cap.Color);
                                pathFigure.IsClosed = true;
                            }
                            break;
                        }
                
                    case StiCapStyle.Diamond:
                        {
                            var pathFigure = new PathFigure
                            {
                                StartPoint = new Point(midX + capX, midY),
                                Segments =
                                [
                                    new LineSegment { Point = new Point(midX, midY - capY) },
                                    new LineSegment { Point = new Point(midX - capX, midY) },
                                    new LineSegment { Point = new Point(midX, midY + capY) }
                                ]
                            };
                                
                            path.Data = new PathGeometry { Figures = [pathFigure] };
                                
                            if (cap.Fill) path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else
                            {
                                path.Stroke = StiColorHelper.ToBrush(cap.Color);
                                pathFigure.IsClosed = true;
                            }
                            break;
                        }
                
                    case StiCapStyle.Open:
                        {
                            // Same open V as the start cap, opening to the left.
                            path.Data = new GeometryGroup
                            {
                                Children =
                                [
                                    new LineGeometry { StartPoint = new Point(midX, midY), EndPoint = new Point(midX - (2 * capX), midY - capY) },
                                    new LineGeometry { StartPoint = new Point(midX, midY), EndPoint = new Point(midX - (2 * capX), midY + capY) }
                                ]
                            };
                            path.Stroke = StiColorHelper.ToBrush(cap.Color);
                            break;
                        }

                    case StiCapStyle.Oval:
                        {
                            path.Data = new EllipseGeometry
                            {
                                Center = new Point(midX, midY),
                                RadiusX = capX,
                                RadiusY = capY
                            };
                
                            if (cap.Fill)
                                path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else path.Stroke = StiColorHelper.ToBrush(cap.Color);
                            break;
                        }
                
                    case StiCapStyle.Square:
                        {
                            path.Data = new RectangleGeometry(new Rect(
                                new Point(midX - capX, midY - capY),
                                new AvaloniaSize(capX * 2, capY * 2)));
                
                            if (cap.Fill)
                                path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else
                                path.Stroke = StiColorHelper.ToBrush(cap.Color);
                            break;
                        }
                
                    case StiCapStyle.Stealth:
                        {
                            // Mirrored stealth shape; the notch lies 1.3 half widths left of the
                            // line end.
                            var pathFigure = new PathFigure
                            {
                                StartPoint = new Point(midX + capSize, midY),
                                Segments =
                                [
                                    new LineSegment { Point = new Point(midX - (2 * capX), midY - capY) },
                                    new LineSegment { Point = new Point(midX - (1.3f * capX), midY) },
                                    new LineSegment { Point = new Point(midX - (2 * capX), midY + capY) }
                                ]
                            };
                                
                            path.Data = new PathGeometry { Figures = [pathFigure] };
                                
                            if (cap.Fill)
                                path.Fill = StiColorHelper.ToBrush(cap.Color);
                            else
                            {
                                path.Stroke = StiColorHelper.ToBrush(cap.Color);
                                pathFigure.IsClosed = true;
                            }
                            break;
                        }
                }
            
                this.Children.Add(path);
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Stores the typed component before sizing and drawing, because DrawPrimitive and DrawCaps
        /// read comp.
        /// </summary>
        public StiHorizontalLinePrimitiveVisual(StiPageVisual pageVisual, StiHorizontalLinePrimitive comp)
            : base(pageVisual, comp)
        {
            this.comp = comp;
            // With hit testing turned off, pointer input passes through the line to whatever lies
            // beneath it.
            this.IsHitTestVisible = false;
            // Sizing runs with empty margins; the size check and drawing read rectComp only after
            // this call.
            this.InitSize(comp, StiMargins.Empty);

            // A line under one unit high, or under one unit wide, is skipped: the constructor
            // returns and the visual keeps no children.
            if (this.rectComp.Width < 1 || this.rectComp.Height < 1)
                return;

            this.DrawPrimitive();
        }
    }
}
