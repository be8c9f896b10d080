using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Wpf
{
	/// <summary>
	/// Paints the border of a component into a WPF DrawingContext: the drop shadow first, then the
	/// sides of an advanced border each with its own pen, or the present sides of a simple border.
	/// </summary>
	public class StiBorderHelper
	{
		#region Methods
		/// <summary>
		/// The dash pattern of a border side's style (null: solid, double or none), as Controls.Wpf's pen style helper gives it.
		/// </summary>
		public static DoubleCollection GetBorderStyle(StiPenStyle style)
		{
			return Stimulsoft.Controls.Wpf.Helpers.StiPenStyleHelper.GetStrokeDashArray(style);
		}

		/// <summary>
		/// Uses white as the colour that fills the gap of a double line.
		/// </summary>
		public static void Paint(StiBorder border, DrawingContext dc, Rect rect)
		{
			Paint(border, dc, rect, Colors.White);
		}

		/// <summary>
		/// emptyColor is the colour of the line drawn between the two lines of a double line.
		/// </summary>
		public static void Paint(StiBorder border, DrawingContext dc, Rect rect, Color emptyColor)
		{
			if (border == null || rect.IsEmpty)
				return;

			// The shadow is drawn first, so the border lines paint over it; it is offset right and
			// down by ShadowSize.
			if (border.DropShadow)
			{
				double shadowSize = border.ShadowSize;
				Brush brush = StiBrushHelper.BrushToWpfBrush(border.ShadowBrush);
				if (rect.Height > shadowSize)
					dc.DrawRectangle(brush, null, new Rect(rect.Right, rect.Top + shadowSize, shadowSize, rect.Height - shadowSize));

				dc.DrawRectangle(brush, null, new Rect(rect.Left + shadowSize, rect.Bottom, rect.Width, shadowSize));
			}

			var advanced = border as StiAdvancedBorder;
			if (advanced != null)
			{
				PaintSide(dc, advanced.TopSide.Color, advanced.TopSide.Size, advanced.TopSide.Style, rect.TopLeft, rect.TopRight, true, emptyColor);
				PaintSide(dc, advanced.LeftSide.Color, advanced.LeftSide.Size, advanced.LeftSide.Style, rect.TopLeft, rect.BottomLeft, false, emptyColor);
				PaintSide(dc, advanced.BottomSide.Color, advanced.BottomSide.Size, advanced.BottomSide.Style, rect.BottomLeft, rect.BottomRight, true, emptyColor);
				PaintSide(dc, advanced.RightSide.Color, advanced.RightSide.Size, advanced.RightSide.Style, rect.TopRight, rect.BottomRight, false, emptyColor);
				return;
			}

			if (border.IsTopBorderSidePresent)
				PaintSide(dc, border.Color, border.Size, border.Style, rect.TopLeft, rect.TopRight, true, emptyColor);

			if (border.IsLeftBorderSidePresent)
				PaintSide(dc, border.Color, border.Size, border.Style, rect.TopLeft, rect.BottomLeft, false, emptyColor);

			if (border.IsBottomBorderSidePresent)
				PaintSide(dc, border.Color, border.Size, border.Style, rect.BottomLeft, rect.BottomRight, true, emptyColor);

			if (border.IsRightBorderSidePresent)
				PaintSide(dc, border.Color, border.Size, border.Style, rect.TopRight, rect.BottomRight, false, emptyColor);
		}

		/// <summary>
		/// Draws one side. A double line is the gap line along the side with a one-unit line on each
		/// side of it; other styles are one line of the side's size with square caps, so the corners close.
		/// </summary>
		private static void PaintSide(DrawingContext dc, System.Drawing.Color color, double size, StiPenStyle style,
			Point start, Point end, bool horizontal, Color emptyColor)
		{
			if (style == StiPenStyle.None)
				return;

			var brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(color));
			if (style == StiPenStyle.Double)
			{
				var offset = horizontal ? new Vector(0, 1) : new Vector(1, 0);
				var pen = new Pen(brush, 1);

				dc.DrawLine(new Pen(new SolidColorBrush(emptyColor), 1), start, end);
				dc.DrawLine(pen, start - offset, end - offset);
				dc.DrawLine(pen, start + offset, end + offset);
			}
			else
			{
				var pen = new Pen(brush, size)
				{
					DashStyle = StiPenHelper.GetPenStyle(style),
					StartLineCap = PenLineCap.Square,
					EndLineCap = PenLineCap.Square
				};
				dc.DrawLine(pen, start, end);
			}
		}
		#endregion
	}
}
