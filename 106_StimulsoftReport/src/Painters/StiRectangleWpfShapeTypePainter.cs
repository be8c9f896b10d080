/*
 * Paints a plain rectangle covering the whole given area on a WPF DrawingContext by converting the
 * shape's brush, border color, size and dash style to WPF types and handing them to
 * StiWpfDrawing.DrawRectangle. A context that is not a DrawingContext makes Paint throw.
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
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	public class StiRectangleWpfShapeTypePainter : StiWpfShapeTypePainter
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
                // The border color becomes a solid brush for the pen, with shape.Size as its
                // thickness and the dash pattern chosen from shape.Style.
                var wpfPen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
                wpfPen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);
                #endregion

                StiWpfDrawing.DrawRectangle(dc, wpfBrush, wpfPen, wpfRect);
			}
			else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
		}
		#endregion
	}
}
