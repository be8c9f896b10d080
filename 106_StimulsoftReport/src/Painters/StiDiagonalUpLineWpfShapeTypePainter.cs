/*
 * Paints a rising diagonal line shape into a WPF DrawingContext. The bounds are filled with the
 * shape's brush, passing no pen. Then one line in the shape's border color, thickness and dash
 * style runs from the bottom-left corner to the top-right.
 */
using System;
using System.Drawing;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;

using System.Windows;

using Stimulsoft.Report.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	#region StiDiagonalUpLineWpfShapeTypePainter
	
	public class StiDiagonalUpLineWpfShapeTypePainter: StiWpfShapeTypePainter
	{
		#region Methods
		/// <summary>
		/// Paints a shape to context.
		/// </summary>
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
		{
			// Any context other than a WPF DrawingContext throws before drawing.
			if (!(context is System.Windows.Media.DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			System.Windows.Media.DrawingContext g = context as System.Windows.Media.DrawingContext;
			System.Windows.Rect r = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
			System.Windows.Media.Brush brush = Stimulsoft.Report.Wpf.StiBrushHelper.BrushToWpfBrush(shape.Brush);
			System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
			pen.DashStyle = Stimulsoft.Report.Wpf.StiPenHelper.GetPenStyle(shape.Style);

			// The fill goes first, so the later line is painted over it.
			StiWpfDrawing.DrawRectangle(g, brush, null, r);
			StiWpfDrawing.DrawLine(g, pen, r.BottomLeft, r.TopRight);
		}
		#endregion
	}
	#endregion
}
