/*
 * Fills and outlines an ellipse inscribed in the given rectangle on a WPF DrawingContext, using
 * the shape's brush and a pen built from its border color, size and style; a context of any other
 * type throws.
 */
using System;
using System.Windows.Media;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Wpf;
using System.Windows;

namespace Stimulsoft.Report.Painters
{
	public class StiOvalWpfShapeTypePainter : StiWpfShapeTypePainter
	{
		#region Paint
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
		{
			if (context is DrawingContext)
			{
                var dc = context as DrawingContext;

                #region Create Rectangle
                var wpfRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
                #endregion

                #region Create Brush brush
                var wpfBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
                #endregion

                #region Create Pen
                var wpfPen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
                wpfPen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);
                #endregion

                // The center is the rectangle's midpoint and the radii are half its width and
                // height, so the ellipse touches all four sides; a 100 by 60 rectangle at (10,20)
                // gives center (60,50) and radii 50 and 30.
                dc.DrawEllipse(wpfBrush, wpfPen, new Point(wpfRect.X + wpfRect.Width / 2, rect.Y + wpfRect.Height / 2), wpfRect.Width / 2, wpfRect.Height / 2);
			}
			else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
		}
		#endregion
	}
}
