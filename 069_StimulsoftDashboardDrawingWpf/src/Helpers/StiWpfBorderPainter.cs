/*
 * Draws component borders onto a WPF DrawingContext from Stimulsoft border settings. The four
 * public entry points all end in one of two drawing methods: one for StiSimpleBorder with a plain
 * background color, and one for StiBorder with a brush. Both follow the same steps. They skip
 * default borders and build a pen from the border color, dash style and size times zoom. They then
 * stroke one rectangle when every side is present, or draw each present side as a line. The Double
 * style is drawn as three 1-unit rectangles or lines: an outer and an inner one in the border
 * color, with one in the background color between them.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf;
using Color = System.Drawing.Color;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers
{
	public static class StiWpfBorderPainter
	{
		/// <summary>
		/// Integer rectangles convert implicitly to RectangleF, and zoom 1 makes the line thickness
		/// equal to the border Size.
		/// </summary>
		public static void PaintBorder(DrawingContext dc, Rectangle rect, StiSimpleBorder border, Color backColor)
		{
			PaintBorder(dc, rect, border, backColor, 1.0f);
		}

		/// <summary>
		/// RectangleF is a struct, so the Inflate and Width/Height changes below stay local and the
		/// caller's rectangle is never altered.
		/// </summary>
		public static void PaintBorder(DrawingContext dc, RectangleF rect, StiSimpleBorder border, Color backColor, float zoom)
		{
			// A null border, or one still at its default settings, draws nothing.
			if (border == null || border.IsDefault) return;

			var doubleBorderColor = Color.White;
			// For Double, the gap between the two border lines is painted with the background
			// color, and a transparent background falls back to white.
			if (border.Style == StiPenStyle.Double)
			{
				doubleBorderColor = backColor;
				if (doubleBorderColor == Color.Transparent) 
					doubleBorderColor = Color.White;
			}

			// doublePen stays null unless the style is Double, and it is only used inside Double
			// branches.
			Pen doublePen = null;
			var pen = new Pen(border.Color.ToWpfBrush(), 1.0);

			// Style None draws nothing, because all drawing sits inside this block.
			if (border.Style != StiPenStyle.None)
			{
				if (border.Style == StiPenStyle.Double)
				{
					doublePen = new Pen(doubleBorderColor.ToWpfBrush(), 1.0);
				}

				pen.DashStyle = StiPenHelper.GetPenStyle(border.Style);
				// Width keeps its fractional part, as in the StiBorder overload.
				pen.Thickness = border.Size * zoom;

				// When a solid or dashed line is thicker than 1 unit, the rectangle grows by one
				// unit to the right and down while Left and Top stay put; for example, 10x10 at
				// zoom 1 with Size 2 becomes 11x11.
				if (pen.Thickness > 1 && border.Style != StiPenStyle.Double)
				{
					rect.Width++;
					rect.Height++;
				}

				// rect3 keeps the outer edge. For Double, rect moves 1 unit in for the
				// background-colored gap and rect2 moves 2 units in for the inner line, all at
				// thickness 1. A rectangle at 0,0 of size 10x10 gives rect3 0..10, rect 1..9 and
				// rect2 2..8 on each axis.
				var rect2 = rect;
				var rect3 = rect;
				if (border.Style == StiPenStyle.Double)
				{
					rect.Inflate(-1.0f, -1.0f);
					rect2.Inflate(-2.0f, -2.0f);
					pen.Thickness = 1;
				}

				// With all four sides, the border is drawn as whole rectangles and the method
				// returns before the per-side code. The Double case strokes the gap first, then
				// the inner and outer lines.
				if (border.IsAllBorderSidesPresent)
				{
					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawRectangle(null, doublePen, new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
						dc.DrawRectangle(null, pen, new System.Windows.Rect(rect2.X, rect2.Y, rect2.Width, rect2.Height));
						dc.DrawRectangle(null, pen, new System.Windows.Rect(rect3.X, rect3.Y, rect3.Width, rect3.Height));
					}
					else
					{
						dc.DrawRectangle(null, pen, new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
					}

					return;
				}

				// left and right are shared by the top and bottom passes and are reset in each.
				var left = 0.0f;
				var right = 0.0f;
				if (border.IsTopBorderSidePresent)
				{
					// The inner Double line stops at rect2's corner when the adjacent side exists,
					// and runs out to the outer rect3 edge when it does not, so a top border
					// without a left side has an inner line reaching rect3.Left.
					left = rect2.Left;
					right = rect2.Right;
					if (!border.IsLeftBorderSidePresent) left = rect3.Left;
					if (!border.IsRightBorderSidePresent) right = rect3.Right;

					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawLine(doublePen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
						dc.DrawLine(pen, new Point(left, rect2.Top), new Point(right, rect2.Top));
						dc.DrawLine(pen, new Point(rect3.Left, rect3.Top), new Point(rect3.Right, rect3.Top));
					}
					else
					{
						// Non-Double sides run corner to corner of rect, so adjacent sides meet at
						// the shared corner point.
						dc.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
					}
				}

				// top and bottom work the same way for the left and right passes.
				var top = 0.0f;
				var bottom = 0.0f;
				if (border.IsLeftBorderSidePresent)
				{
					top = rect2.Top;
					bottom = rect2.Bottom;
					if (!border.IsTopBorderSidePresent) top = rect3.Top;
					if (!border.IsBottomBorderSidePresent) bottom = rect3.Bottom;

					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawLine(doublePen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
						dc.DrawLine(pen, new Point(rect2.Left, top), new Point(rect2.Left, bottom));
						dc.DrawLine(pen, new Point(rect3.Left, rect3.Top), new Point(rect3.Left, rect3.Bottom));
					}
					else
					{
						dc.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
					}
				}

				// The bottom and right passes mirror the top and left passes, using Bottom and
				// Right coordinates.
				if (border.IsBottomBorderSidePresent)
				{
					left = rect2.Left;
					right = rect2.Right;
					if (!border.IsLeftBorderSidePresent) left = rect3.Left;
					if (!border.IsRightBorderSidePresent) right = rect3.Right;

					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawLine(doublePen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
						dc.DrawLine(pen, new Point(left, rect2.Bottom), new Point(right, rect2.Bottom));
						dc.DrawLine(pen, new Point(rect3.Left, rect3.Bottom), new Point(rect3.Right, rect3.Bottom));
					}
					else
					{
						dc.DrawLine(pen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
					}
				}

				if (border.IsRightBorderSidePresent)
				{
					top = rect2.Top;
					bottom = rect2.Bottom;
					if (!border.IsTopBorderSidePresent) top = rect3.Top;
					if (!border.IsBottomBorderSidePresent) bottom = rect3.Bottom;

					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawLine(doublePen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
						dc.DrawLine(pen, new Point(rect2.Right, top), new Point(rect2.Right, bottom));
						dc.DrawLine(pen, new Point(rect3.Right, rect3.Top), new Point(rect3.Right, rect3.Bottom));
					}
					else
					{
						dc.DrawLine(pen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
					}
				}
			}
		}

		public static void PaintBorder(DrawingContext dc, Rectangle rect, StiComponent component)
		{
			PaintBorder(dc, rect, component, 1.0f);
		}

		/// <summary>
		/// Components that do not implement IStiBorder yield a null border and so draw nothing.
		/// Those without IStiBrush pass a null brush, which makes a Double gap white.
		/// </summary>
		public static void PaintBorder(DrawingContext dc, RectangleF rect, StiComponent component, float zoom)
		{
			var border = component is IStiBorder ? ((IStiBorder)component).Border : null;
			var brush = component is IStiBrush ? ((IStiBrush)component).Brush : null;

			PaintBorder(dc, rect, border, brush, zoom);
		}

		public static void PaintBorder(DrawingContext dc, Rectangle rect, StiBorder border, StiBrush brush)
		{
			PaintBorder(dc, rect, border, brush, 1.0f);
		}

		/// <summary>
		/// Same steps as the StiSimpleBorder overload; only the source of the gap color differs,
		/// coming from the fill brush instead of a plain color.
		/// </summary>
		public static void PaintBorder(DrawingContext dc, RectangleF rect, StiBorder border, StiBrush brush, float zoom)
		{
			if (border == null || border.IsDefault) return;

			var doubleBorderColor = System.Windows.Media.Colors.White;
			if (border.Style == StiPenStyle.Double)
			{
				// StiBrush.ToColor reduces the brush to one color. A null brush keeps white, and a
				// transparent result is replaced by white after conversion to a WPF color.
				if (brush != null) doubleBorderColor = StiBrush.ToColor(brush).ToWpfColor();
				if (doubleBorderColor == Colors.Transparent) 
					doubleBorderColor = Colors.White;
			}

			Pen doublePen = null;
			var pen = new Pen(border.Color.ToWpfBrush(), 1.0);

			if (border.Style == StiPenStyle.Double)
			{
				doublePen = new Pen(new SolidColorBrush(doubleBorderColor), 1.0);
			}

			// The dash style is assigned before the None check here, but with None nothing below
			// draws it.
			pen.DashStyle = StiPenHelper.GetPenStyle(border.Style);
			if (border.Style != StiPenStyle.None)
			{
				pen.Thickness = border.Size * zoom;

				if (pen.Thickness > 1 && border.Style != StiPenStyle.Double)
				{
					rect.Width++;
					rect.Height++;
				}

				var rect2 = rect;
				var rect3 = rect;
				if (border.Style == StiPenStyle.Double)
				{
					rect.Inflate(-1.0f, -1.0f);
					rect2.Inflate(-2.0f, -2.0f);
					pen.Thickness = 1;
				}

				if (border.IsAllBorderSidesPresent)
				{
					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawRectangle(null, doublePen, new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
						dc.DrawRectangle(null, pen, new System.Windows.Rect(rect2.X, rect2.Y, rect2.Width, rect2.Height));
						dc.DrawRectangle(null, pen, new System.Windows.Rect(rect3.X, rect3.Y, rect3.Width, rect3.Height));
					}
					else
					{
						dc.DrawRectangle(null, pen, new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
					}

					return;
				}

				var left = 0.0f;
				var right = 0.0f;
				if (border.IsTopBorderSidePresent)
				{
					left = rect2.Left;
					right = rect2.Right;
					if (!border.IsLeftBorderSidePresent) left = rect3.Left;
					if (!border.IsRightBorderSidePresent) right = rect3.Right;

					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawLine(doublePen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
						dc.DrawLine(pen, new Point(left, rect2.Top), new Point(right, rect2.Top));
						dc.DrawLine(pen, new Point(rect3.Left, rect3.Top), new Point(rect3.Right, rect3.Top));
					}
					else
					{
						dc.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
					}
				}

				var top = 0.0f;
				var bottom = 0.0f;
				if (border.IsLeftBorderSidePresent)
				{
					top = rect2.Top;
					bottom = rect2.Bottom;
					if (!border.IsTopBorderSidePresent) top = rect3.Top;
					if (!border.IsBottomBorderSidePresent) bottom = rect3.Bottom;

					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawLine(doublePen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
						dc.DrawLine(pen, new Point(rect2.Left, top), new Point(rect2.Left, bottom));
						dc.DrawLine(pen, new Point(rect3.Left, rect3.Top), new Point(rect3.Left, rect3.Bottom));
					}
					else
					{
						dc.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
					}
				}

				if (border.IsBottomBorderSidePresent)
				{
					left = rect2.Left;
					right = rect2.Right;
					if (!border.IsLeftBorderSidePresent) left = rect3.Left;
					if (!border.IsRightBorderSidePresent) right = rect3.Right;

					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawLine(doublePen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
						dc.DrawLine(pen, new Point(left, rect2.Bottom), new Point(right, rect2.Bottom));
						dc.DrawLine(pen, new Point(rect3.Left, rect3.Bottom), new Point(rect3.Right, rect3.Bottom));
					}
					else
					{
						dc.DrawLine(pen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
					}
				}

				if (border.IsRightBorderSidePresent)
				{
					top = rect2.Top;
					bottom = rect2.Bottom;
					if (!border.IsTopBorderSidePresent) top = rect3.Top;
					if (!border.IsBottomBorderSidePresent) bottom = rect3.Bottom;

					if (border.Style == StiPenStyle.Double)
					{
						dc.DrawLine(doublePen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
						dc.DrawLine(pen, new Point(rect2.Right, top), new Point(rect2.Right, bottom));
						dc.DrawLine(pen, new Point(rect3.Right, rect3.Top), new Point(rect3.Right, rect3.Bottom));
					}
					else
					{
						dc.DrawLine(pen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
					}
				}
			}
		}
	}
}
