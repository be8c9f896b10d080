/*
 * Fills the whole rectangle with the shape's brush but strokes only its top and bottom edges on a
 * WPF DrawingContext, leaving the left and right sides unbordered. A context that is not a
 * DrawingContext makes Paint throw.
 */
using System;
using System.Windows.Media;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Wpf;
using System.Windows;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	public class StiTopAndBottomLineWpfShapeTypePainter : StiWpfShapeTypePainter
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

                // The fill is drawn first with a null pen so no outline appears around the sides,
                // and the two lines drawn afterwards sit on top of the fill.
                StiWpfDrawing.DrawRectangle(dc, wpfBrush, null, wpfRect);
                StiWpfDrawing.DrawLine(dc, wpfPen, wpfRect.TopLeft, wpfRect.TopRight);
                StiWpfDrawing.DrawLine(dc, wpfPen, wpfRect.BottomLeft, wpfRect.BottomRight);
			}
			else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
		}
		#endregion
	}
}
