/*
 * Draws a rounded rectangle primitive on a WPF DrawingContext. A gold highlight, plus eight
 * selection dots when the primitive is selected, is drawn while it is shown or active and
 * components are not moving. The corner radius is the shorter side, capped at 100, times Round,
 * and nothing is drawn unless both sides are at least twice that radius. Each enabled side is
 * drawn as its own path. A side ends in a clockwise arc when the next side is also enabled.
 * Exceptions raised while drawing are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
	public class StiRoundedRectanglePrimitiveWpfPainter : StiRectanglePrimitiveWpfPainter
	{
		#region Methods
		protected override void PaintPrimitive(StiRectanglePrimitive primitive, System.Windows.Media.DrawingContext dc, Rect rect)
		{
			var roundedPrimitive = primitive as StiRoundedRectanglePrimitive;

			#region Mark
			// The highlight is skipped while components are being moved.
			if (primitive.HighlightState == StiHighlightState.Show || primitive.HighlightState == StiHighlightState.Active)
			{
				if (!primitive.Report.Info.IsComponentsMoving)
				{
					var clr = Colors.Gold;
					clr.A = 150;
					Pen penGold = new Pen(new SolidColorBrush(clr), 3) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };

					DrawRoundedRectangle(dc, roundedPrimitive, rect, penGold);

					if (primitive.IsSelected)
					{
						// Dots go at the four corners and the four side midpoints.
						float dotSize = 3;

						DrawSelectedDot(dc, rect.Left, rect.Top, dotSize);
						DrawSelectedDot(dc, rect.Right, rect.Top, dotSize);
						DrawSelectedDot(dc, rect.Left, rect.Bottom, dotSize);
						DrawSelectedDot(dc, rect.Right, rect.Bottom, dotSize);

						DrawSelectedDot(dc, rect.Left + rect.Width / 2, rect.Top, dotSize);
						DrawSelectedDot(dc, rect.Right, rect.Top + rect.Height / 2, dotSize);

						DrawSelectedDot(dc, rect.Left + rect.Width / 2, rect.Bottom, dotSize);
						DrawSelectedDot(dc, rect.Left, rect.Top + rect.Height / 2, dotSize);
					}
				}
			}
			#endregion

			// For example, a 200 by 80 rectangle with Round 0.2 gives min(80, 100) times 0.2,
			// which is 16. A 300 by 250 rectangle gives the capped 100 times 0.2, which is 20.
			double dimensionMin = rect.Height < rect.Width ?
				Math.Min(rect.Height, 100) * roundedPrimitive.Round :
				Math.Min(rect.Width, 100) * roundedPrimitive.Round;

			if ((rect.Width >= dimensionMin * 2) && (rect.Height >= dimensionMin * 2))
			{
				try
				{
					System.Windows.Media.Pen pen = new System.Windows.Media.Pen(
						new SolidColorBrush(primitive.Color.ColorToWpfColor()),
						primitive.Size)
					{
						DashStyle = Report.Wpf.StiPenHelper.GetPenStyle(roundedPrimitive.Style)
					};

					// Double style draws two outlines one unit thick, one inset by 1 and one
					// outset by 1, and keeps the pen's dash style.
					if (primitive.Style == StiPenStyle.Double)
					{
						Rect rect1 = rect;
						Rect rect2 = rect;

						rect1.Inflate(-1, -1);
						rect2.Inflate(1, 1);

						pen.Thickness = 1;

						DrawRoundedRectangle(dc, roundedPrimitive, rect1, pen);
						DrawRoundedRectangle(dc, roundedPrimitive, rect2, pen);
					}
					else DrawRoundedRectangle(dc, roundedPrimitive, rect, pen);
				}
				catch { }
			}
		}

		/// <summary>
		/// Recomputes the radius from the rect it is given, so the inset and outset rectangles of
		/// Double style each get their own radius. Corners are shared between sides: a corner is
		/// drawn as an arc only when both adjacent sides are enabled; otherwise the enabled side
		/// runs straight to the corner.
		/// </summary>
		private void DrawRoundedRectangle(DrawingContext dc, StiRoundedRectanglePrimitive roundedPrimitive, Rect rect, Pen pen)
		{
			double dimensionMin = rect.Height < rect.Width ?
				Math.Min(rect.Height, 100) * roundedPrimitive.Round :
				Math.Min(rect.Width, 100) * roundedPrimitive.Round;

			if ((rect.Width >= dimensionMin * 2) && (rect.Height >= dimensionMin * 2))
			{
				try
				{
					#region Top
					// The radius is rounded to two decimals. A value below 0.01 is replaced by a
					// fixed value just under 0.01, so ArcSegment never gets a zero size.
					dimensionMin = (float)Math.Round(dimensionMin, 2);
					if (dimensionMin < 0.01)
					{
						dimensionMin = 0.0099999997764825821;
					}
					double penLeft = 0;
					double penRight = 0;
					if (roundedPrimitive.TopSide)
					{
						if (roundedPrimitive.LeftSide) penLeft = dimensionMin;
						if (roundedPrimitive.RightSide) penRight = dimensionMin;
						// With all sides on, the top runs from (X + r, Y) to (Right - r, Y), then
						// arcs to (Right, Y + r).
						var figure = new PathFigure { StartPoint = new Point(rect.X + penLeft, rect.Y) };
						figure.Segments.Add(new LineSegment(new Point(rect.Right - penRight, rect.Y), true));
						if (roundedPrimitive.RightSide)
							figure.Segments.Add(new ArcSegment(new Point(rect.Right, rect.Y + dimensionMin), new Size(dimensionMin, dimensionMin), 0, false, SweepDirection.Clockwise, true));
						dc.DrawGeometry(null, pen, new PathGeometry(new List<PathFigure>
						{
							figure
						}));
						// The offsets are cleared because the next section sets them only when its
						// neighboring sides are enabled.
						penLeft = 0;
						penRight = 0;
					}
					#endregion

					#region Right
					// The right side is shortened by r at the top when the top side is on, and
					// arcs into the bottom-right corner when the bottom side is on.
					if (roundedPrimitive.RightSide)
					{
						if (roundedPrimitive.TopSide) penLeft = dimensionMin;
						if (roundedPrimitive.BottomSide) penRight = dimensionMin;
						var figure = new PathFigure { StartPoint = new Point(rect.Right, rect.Y + penLeft) };
						figure.Segments.Add(new LineSegment(new Point(rect.Right, rect.Bottom - penRight), true));
						if (roundedPrimitive.BottomSide)
							figure.Segments.Add(new ArcSegment(new Point(rect.Right - dimensionMin, rect.Bottom), new Size(dimensionMin, dimensionMin), 0, false, SweepDirection.Clockwise, true));
						dc.DrawGeometry(null, pen, new PathGeometry(new List<PathFigure>
						{
							figure
						}));
						penLeft = 0;
						penRight = 0;
					}
					#endregion

					#region Bottom
					// The bottom side runs right to left, so penLeft is the offset at the
					// right-hand end.
					if (roundedPrimitive.BottomSide)
					{
						if (roundedPrimitive.RightSide) penLeft = dimensionMin;
						if (roundedPrimitive.LeftSide) penRight = dimensionMin;
						var figure = new PathFigure { StartPoint = new Point(rect.Right - penLeft, rect.Bottom) };
						figure.Segments.Add(new LineSegment(new Point(rect.Left + penRight, rect.Bottom), true));
						if (roundedPrimitive.LeftSide)
							figure.Segments.Add(new ArcSegment(new Point(rect.Left, rect.Bottom - dimensionMin), new Size(dimensionMin, dimensionMin), 0, false, SweepDirection.Clockwise, true));
						dc.DrawGeometry(null, pen, new PathGeometry(new List<PathFigure>
						{
							figure
						}));
						penLeft = 0;
						penRight = 0;
					}
					#endregion

					#region Left
					// The left side runs bottom to top and finishes the top-left corner with an
					// arc to (Left + r, Top).
					if (roundedPrimitive.LeftSide)
					{
						if (roundedPrimitive.BottomSide) penLeft = dimensionMin;
						if (roundedPrimitive.TopSide) penRight = dimensionMin;
						var figure = new PathFigure { StartPoint = new Point(rect.X, rect.Bottom - penLeft) };
						figure.Segments.Add(new LineSegment(new Point(rect.Left, rect.Top + penRight), true));
						if (roundedPrimitive.TopSide)
							figure.Segments.Add(new ArcSegment(new Point(rect.Left + dimensionMin, rect.Top), new Size(dimensionMin, dimensionMin), 0, false, SweepDirection.Clockwise, true));
						dc.DrawGeometry(null, pen, new PathGeometry(new List<PathFigure>
						{
							figure
						}));
						penLeft = 0;
						penRight = 0;
					}
					#endregion
				}
				catch { }
			}
		}
		#endregion
	}
}
