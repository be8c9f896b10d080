/*
 * Draws a rounded rectangle on a WPF DrawingContext, taking the corner radius from the shape
 * type's Round factor and the rectangle's shorter side. Fill and border come from the shape's
 * settings, and contexts other than DrawingContext throw.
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
	public class StiRoundedRectangleWpfShapeTypePainter : StiWpfShapeTypePainter
	{
		#region Methods.Paint()
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
		{
			if (context is DrawingContext)
			{
			    var dc = context as DrawingContext;
			    var roundRectangle = shapeType as StiRoundedRectangleShapeType;

			    float roundValue;
			    // The radius is the shorter side, capped at 100, times Round. A 200 by 80
			    // rectangle with Round 0.2 gives 80*0.2 = 16, while 300 by 250 gives
			    // min(250,100)*0.2 = 20.
			    if (rect.Height < rect.Width)
			        roundValue = Math.Min(rect.Height, 100) * roundRectangle.Round;
			    else
			        roundValue = Math.Min(rect.Width, 100) * roundRectangle.Round;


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

				// The radius is rounded to two decimals and then held at no less than 0.01, so a
				// zero or tiny Round still passes a positive radius, used for both x and y.
				roundValue = (float)Math.Round(roundValue, 2);
				if (roundValue < 0.01)roundValue = 0.01f;
                StiWpfDrawing.DrawRoundedRectangle(dc, wpfBrush, wpfPen, wpfRect, roundValue, roundValue);
			}
			else throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
		}
		#endregion
	}
}
