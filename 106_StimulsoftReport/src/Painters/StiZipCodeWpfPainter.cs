/*
 * Draws a zip code component as a row of digit cells into a WPF DrawingContext. Each cell is a
 * grid of nine possible strokes: three horizontals, four half-height verticals and two diagonals.
 * A thin dotted pen outlines every stroke and a thick solid pen traces the ones that form the
 * digit. Paint raises the Painting event, fills the background, clips to the component and draws
 * the digits, then draws markers, the border, events and conditions, and raises Painted. Image
 * export is handed to the GDI painter for the same component type.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Events;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

#endregion

namespace Stimulsoft.Report.Painters
{
	#region StiZipCodeWpfPainter
	public class StiZipCodeWpfPainter : StiComponentWpfPainter
	{
		/// <summary>
		/// Top horizontal stroke. dcorr insets the ends so the pen stays inside the cell: half the
		/// thickness for a solid pen, the full thickness otherwise. With thickness 4 in a cell at X
		/// = 10, Y = 20, Width = 20, the solid line runs at y = 22 from x = 12 to x = 28.
		/// </summary>
		private void DrawHorizLineUp(DrawingContext dc, Rect drawRect, Pen pen)
		{
			double dcorr = pen.Thickness;
			if (pen.DashStyle == DashStyles.Solid) dcorr = pen.Thickness / 2;
			double x1 = drawRect.X + dcorr;
			double y1 = drawRect.Y + dcorr;
			double x2 = drawRect.Right - dcorr;
			double y2 = drawRect.Y + dcorr;

			StiWpfDrawing.DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
		}

		/// <summary>
		/// Middle horizontal stroke, placed exactly at half the height with no vertical inset; only
		/// the ends are inset by dcorr.
		/// </summary>
		private void DrawHorizLineCenter(DrawingContext dc, Rect drawRect, Pen pen)
		{
			double dcorr = pen.Thickness;
			if (pen.DashStyle == DashStyles.Solid) dcorr = pen.Thickness / 2;
			double x1 = drawRect.X + dcorr;
			double y1 = drawRect.Y + drawRect.Height / 2;
			double x2 = drawRect.Right - dcorr;
			double y2 = drawRect.Y + drawRect.Height / 2;

			StiWpfDrawing.DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
		}

		/// <summary>
		/// Bottom horizontal stroke, inset upward from the bottom edge by dcorr.
		/// </summary>
		private void DrawHorizLineDown(DrawingContext dc, Rect drawRect, Pen pen)
		{
			double dcorr = pen.Thickness;
			if (pen.DashStyle == DashStyles.Solid)dcorr = pen.Thickness / 2;
			double x1 = drawRect.X + dcorr;
			double y1 = drawRect.Bottom - dcorr;
			double x2 = drawRect.Right - dcorr;
			double y2 = drawRect.Bottom - dcorr;

			StiWpfDrawing.DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
		}

		/// <summary>
		/// Upper right vertical, from the inset top down to the cell's middle, where the lower
		/// right vertical begins.
		/// </summary>
		private void DrawVerticalLineUpRight(DrawingContext dc, Rect drawRect, Pen pen)
		{
			double dcorr = pen.Thickness;
			if (pen.DashStyle == DashStyles.Solid) dcorr = pen.Thickness / 2;
			double x1 = drawRect.Right - dcorr;
			double y1 = drawRect.Y + dcorr;
			double x2 = drawRect.Right - dcorr;
			double y2 = drawRect.Y + drawRect.Height / 2;

			StiWpfDrawing.DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
		}

		/// <summary>
		/// Upper left vertical, from the inset top down to the middle.
		/// </summary>
		private void DrawVerticalLineUpLeft(DrawingContext dc, Rect drawRect, Pen pen)
		{
			double dcorr = pen.Thickness;
			if (pen.DashStyle == DashStyles.Solid) dcorr = pen.Thickness / 2;
            double x1 = drawRect.X + dcorr;
            double y1 = drawRect.Y + dcorr;
            double x2 = drawRect.X + dcorr;
            double y2 = drawRect.Y + drawRect.Height / 2;

            StiWpfDrawing.DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
		}

		/// <summary>
		/// Lower right vertical, from the middle down to the inset bottom.
		/// </summary>
		private void DrawVerticalLineDownRight(DrawingContext dc, Rect drawRect, Pen pen)
		{
			double dcorr = pen.Thickness;
			if (pen.DashStyle == DashStyles.Solid) dcorr = pen.Thickness / 2;
			double x1 = drawRect.Right - dcorr;
			double y1 = drawRect.Y + drawRect.Height / 2;
			double x2 = drawRect.Right - dcorr;
			double y2 = drawRect.Bottom - dcorr;

			StiWpfDrawing.DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
		}

		/// <summary>
		/// Lower left vertical, from the middle down to the inset bottom.
		/// </summary>
		private void DrawVerticalLineDownLeft(DrawingContext dc, Rect drawRect, Pen pen)
		{
			double dcorr = pen.Thickness;
			if (pen.DashStyle == DashStyles.Solid) dcorr = pen.Thickness / 2;
			double x1 = drawRect.X + dcorr;
			double y1 = drawRect.Y + drawRect.Height/ 2;
			double x2 = drawRect.X + dcorr;
			double y2 = drawRect.Bottom - dcorr;

			StiWpfDrawing.DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
		}

		/// <summary>
		/// Upper diagonal, from the top-right corner down to the middle of the left edge.
		/// </summary>
		private void DrawDioganalLineUp(DrawingContext dc, Rect drawRect, Pen pen)
		{
			double dcorr = pen.Thickness;
			if (pen.DashStyle == DashStyles.Solid) dcorr = pen.Thickness/2;
			double x1 = drawRect.Right - dcorr;
			double y1 = drawRect.Y + dcorr;
			double x2 = drawRect.X + dcorr;
			double y2 = drawRect.Y + drawRect.Height / 2;

			StiWpfDrawing.DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
		}

		/// <summary>
		/// Lower diagonal, from the middle of the right edge down to the bottom-left corner.
		/// </summary>
		private void DrawDioganalLineDown(DrawingContext dc, Rect drawRect, Pen pen)
		{
			double dcorr = pen.Thickness;
			if (pen.DashStyle == DashStyles.Solid) dcorr = pen.Thickness / 2;
			double x1 = drawRect.Right - dcorr;
			double y1 = drawRect.Y + drawRect.Height / 2;
			double x2 = drawRect.X + dcorr;
			double y2 = drawRect.Bottom - dcorr;

			StiWpfDrawing.DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
		}

		/// <summary>
		/// Every digit method draws all nine strokes, each with one of the two pens. DrawZipCode
		/// passes its thick solid pen as the first pen argument, so here penSolid draws the strokes
		/// forming the digit and penDash draws the thin dotted outline of the rest. Digit 1 is both
		/// right verticals and the upper diagonal.
		/// </summary>
		private void DrawIndex1(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash)
		{
			DrawHorizLineUp(dc, drawRect, penDash);
			DrawHorizLineCenter(dc, drawRect, penDash);
			DrawHorizLineDown(dc, drawRect, penDash);
			DrawVerticalLineUpLeft(dc, drawRect, penDash);
			DrawVerticalLineDownLeft(dc, drawRect, penDash);
			DrawVerticalLineUpRight(dc, drawRect, penSolid);
			DrawVerticalLineDownRight(dc, drawRect, penSolid);
			DrawDioganalLineUp(dc, drawRect, penSolid);
			DrawDioganalLineDown(dc, drawRect, penDash);		
		}

		/// <summary>
		/// Digit 2 is the top, the upper right vertical, the lower diagonal and the bottom.
		/// </summary>
		private void DrawIndex2(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash, int count, int index)
		{
			DrawHorizLineUp(dc, drawRect, penSolid);
			DrawHorizLineCenter(dc, drawRect, penDash);
			DrawHorizLineDown(dc, drawRect, penSolid);
			DrawVerticalLineUpLeft(dc, drawRect, penDash);
			DrawVerticalLineDownLeft(dc, drawRect, penDash);
			DrawVerticalLineUpRight(dc, drawRect, penSolid);
			DrawVerticalLineDownRight(dc, drawRect, penDash);
            DrawDioganalLineUp(dc, drawRect, penDash);
			DrawDioganalLineDown(dc, drawRect, penSolid);
		}

		/// <summary>
		/// Digit 3 is the top, the middle and both diagonals.
		/// </summary>
		private void DrawIndex3(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash, int count, int index)
		{
			DrawHorizLineUp(dc, drawRect, penSolid);
			DrawHorizLineCenter(dc, drawRect, penSolid);
			DrawHorizLineDown(dc, drawRect, penDash);
			DrawVerticalLineUpLeft(dc, drawRect, penDash);
			DrawVerticalLineDownLeft(dc, drawRect, penDash);
			DrawVerticalLineUpRight(dc, drawRect, penDash);
			DrawVerticalLineDownRight(dc, drawRect, penDash);
			DrawDioganalLineUp(dc, drawRect, penSolid);
			DrawDioganalLineDown(dc, drawRect, penSolid);
		}

		/// <summary>
		/// Digit 4 is the middle, the upper left vertical and both right verticals.
		/// </summary>
		private void DrawIndex4(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash, int count, int index)
		{
			DrawHorizLineUp(dc, drawRect, penDash);
			DrawHorizLineCenter(dc, drawRect, penSolid);
			DrawHorizLineDown(dc, drawRect, penDash);
			DrawVerticalLineUpLeft(dc, drawRect, penSolid);
			DrawVerticalLineDownLeft(dc, drawRect, penDash);
			DrawVerticalLineUpRight(dc, drawRect, penSolid);
			DrawVerticalLineDownRight(dc, drawRect, penSolid);
			DrawDioganalLineUp(dc, drawRect, penDash);
			DrawDioganalLineDown(dc, drawRect, penDash);
		}

		/// <summary>
		/// Digit 5 is the top, middle and bottom, the upper left vertical and the lower right
		/// vertical.
		/// </summary>
		private void DrawIndex5(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash, int count, int index)
		{
			DrawHorizLineUp(dc, drawRect, penSolid);
			DrawHorizLineCenter(dc, drawRect, penSolid);
			DrawHorizLineDown(dc, drawRect, penSolid);
			DrawVerticalLineUpLeft(dc, drawRect, penSolid);
			DrawVerticalLineDownLeft(dc, drawRect, penDash);
			DrawVerticalLineUpRight(dc, drawRect, penDash);
			DrawVerticalLineDownRight(dc, drawRect, penSolid);
			DrawDioganalLineUp(dc, drawRect, penDash);
			DrawDioganalLineDown(dc, drawRect, penDash);
		}

		/// <summary>
		/// Digit 6 is the middle, the bottom, both lower verticals and the upper diagonal.
		/// </summary>
		private void DrawIndex6(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash, int count, int index)
		{
			DrawHorizLineUp(dc, drawRect, penDash);
			DrawHorizLineCenter(dc, drawRect, penSolid);
			DrawHorizLineDown(dc, drawRect, penSolid);
			DrawVerticalLineUpLeft(dc, drawRect, penDash);
			DrawVerticalLineDownLeft(dc, drawRect, penSolid);
			DrawVerticalLineUpRight(dc, drawRect, penDash);
			DrawVerticalLineDownRight(dc, drawRect, penSolid);
            DrawDioganalLineUp(dc, drawRect, penSolid);
            DrawDioganalLineDown(dc, drawRect, penDash);
		}

		/// <summary>
		/// Digit 7 is the top, the upper diagonal and the lower left vertical.
		/// </summary>
		private void DrawIndex7(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash, int count, int index)
		{
			DrawHorizLineUp(dc, drawRect, penSolid);
			DrawHorizLineCenter(dc, drawRect, penDash);
			DrawHorizLineDown(dc, drawRect, penDash);
			DrawVerticalLineUpLeft(dc, drawRect, penDash);
			DrawVerticalLineDownLeft(dc, drawRect, penSolid);
			DrawVerticalLineUpRight(dc, drawRect, penDash);
			DrawVerticalLineDownRight(dc, drawRect, penDash);
			DrawDioganalLineUp(dc, drawRect, penSolid);
			DrawDioganalLineDown(dc, drawRect, penDash);
		}

		/// <summary>
		/// Digit 8 is all seven straight strokes, with neither diagonal.
		/// </summary>
		private void DrawIndex8(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash, int count, int index)
        {
            DrawHorizLineUp(dc, drawRect, penSolid);
            DrawHorizLineCenter(dc, drawRect, penSolid);
            DrawHorizLineDown(dc, drawRect, penSolid);
            DrawVerticalLineUpLeft(dc, drawRect, penSolid);
            DrawVerticalLineDownLeft(dc, drawRect, penSolid);
            DrawVerticalLineUpRight(dc, drawRect, penSolid);
            DrawVerticalLineDownRight(dc, drawRect, penSolid);
            DrawDioganalLineUp(dc, drawRect, penDash);
            DrawDioganalLineDown(dc, drawRect, penDash);
		}

		/// <summary>
		/// Digit 9 is the top, the middle, both upper verticals and the lower diagonal.
		/// </summary>
		private void DrawIndex9(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash, int count, int index)
		{
			DrawHorizLineUp(dc, drawRect, penSolid);
			DrawHorizLineCenter(dc, drawRect, penSolid);
			DrawHorizLineDown(dc, drawRect, penDash);
			DrawVerticalLineUpLeft(dc, drawRect, penSolid);
			DrawVerticalLineDownLeft(dc, drawRect, penDash);
			DrawVerticalLineUpRight(dc, drawRect, penSolid);
			DrawVerticalLineDownRight(dc, drawRect, penDash);
			DrawDioganalLineUp(dc, drawRect, penDash);
			DrawDioganalLineDown(dc, drawRect, penSolid);
		}

		/// <summary>
		/// Digit 0 is the outer box, with no middle stroke and no diagonals.
		/// </summary>
		private void DrawIndex0(DrawingContext dc, Rect drawRect, Pen penSolid, Pen penDash, int count, int index)
        {
            DrawHorizLineUp(dc, drawRect, penSolid);
            DrawHorizLineCenter(dc, drawRect, penDash);
            DrawHorizLineDown(dc, drawRect, penSolid);
            DrawVerticalLineUpLeft(dc, drawRect, penSolid);
            DrawVerticalLineDownLeft(dc, drawRect, penSolid);
            DrawVerticalLineUpRight(dc, drawRect, penSolid);
            DrawVerticalLineDownRight(dc, drawRect, penSolid);
            DrawDioganalLineUp(dc, drawRect, penDash);
            DrawDioganalLineDown(dc, drawRect, penDash);
		}

        private void DrawSpace(DrawingContext dc, Rect rect, Pen penDash)
        {
            StiWpfDrawing.DrawRectangle(dc, null, penDash, rect);
            StiWpfDrawing.DrawLine(dc, penDash, 
                new Point(rect.X, rect.Y + rect.Height / 2), new Point(rect.X + rect.Width, rect.Y));
            StiWpfDrawing.DrawLine(dc, penDash, 
                new Point(rect.X, rect.Y + rect.Height / 2), new Point(rect.X + rect.Width, rect.Y + rect.Height / 2));
            StiWpfDrawing.DrawLine(dc, penDash, 
                new Point(rect.X + rect.Width, rect.Y + rect.Height / 2), new Point(rect.X, rect.Y + rect.Height));
        }

		/// <summary>
		/// Fills the background, then draws one cell per character inside a clip to rect; the clip
		/// is popped at the end.
		/// </summary>
		public void DrawZipCode(StiZipCode zipCode, DrawingContext dc, Rect rect)
		{
			// While designing, a transparent solid brush is replaced with a white fill at alpha
			// 150 when the report's FillComponent option is on, so the component area stays
			// visible.
			if ((zipCode.Brush is Base.Drawing.StiSolidBrush) && (((Base.Drawing.StiSolidBrush)zipCode.Brush).Color == System.Drawing.Color.Transparent) && zipCode.Report.Info.FillComponent && zipCode.IsDesigning)
			{
				SolidColorBrush bkBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(System.Drawing.Color.FromArgb(150, System.Drawing.Color.White)));
				StiWpfDrawing.DrawRectangle(dc, bkBrush, null, rect);
			}
			else
			{
				StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(zipCode.Brush), null, rect);
			}

			// The clip keeps thick strokes and their triangle caps from spilling outside the
			// component. It must be matched by the Pop after the loop.
			dc.PushClip(new RectangleGeometry(rect));

            // The pen named penSolid is 1 unit wide and dotted; the one named penDash is solid,
            // Size * 2 wide, with triangle caps. The digit methods receive them in the opposite
            // order, so the thick pen traces the digits.
            var penSolid = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(zipCode.ForeColor)), 1);
            var penDash = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(zipCode.ForeColor)), zipCode.Size * 2);
            penSolid.DashStyle = DashStyles.Dot;
            penDash.DashStyle = DashStyles.Solid;
            penDash.StartLineCap = PenLineCap.Triangle;
            penDash.EndLineCap = PenLineCap.Triangle;

			string text;
			// CodeValue is used as given when set. Otherwise, every non-digit character of
			// Code.Value becomes a space and the spaces are then removed, so "12-34 5" gives
			// "12345".
			if (zipCode.CodeValue != null)
			{
				text = zipCode.CodeValue;
			}
			else
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder(zipCode.Code.Value);
				for (int index = 0; index < sb.Length; index++)
				{
					if (!char.IsDigit(sb[index])) sb[index] = ' ';
				}
				sb.Replace(" ", "");

				text = sb.ToString();
			}


            #region Draw
            // CalculateRect splits rect by text.Length and returns the cell for each index, so
            // every character takes a cell. Empty text draws no cells.
            for (int index = 0; index < text.Length; index++)
			{
                var position = zipCode.CalculateRect(
                    new Base.Drawing.RectangleD(rect.X, rect.Y, rect.Width, rect.Height), text.Length, index);

                Rect drawRect = new Rect(position.X, position.Y, position.Width, position.Height);

                var number = text[index];

                // Only the characters '0' to '9' are drawn; any other character, possible only
                // through CodeValue, leaves its cell blank.
                switch (number)
				{    
                    case '1':
                        DrawIndex1(dc, drawRect, penDash, penSolid);
                        continue;

                    case '2':
                        DrawIndex2(dc, drawRect, penDash, penSolid, text.Length, index);
                        continue;

                    case '3':
                        DrawIndex3(dc, drawRect, penDash, penSolid, text.Length, index);
                        continue;

                    case '4':
                        DrawIndex4(dc, drawRect, penDash, penSolid, text.Length, index);
                        continue;

                    case '5':
                        DrawIndex5(dc, drawRect, penDash, penSolid, text.Length, index);
                        continue;

                    case '6':
                        DrawIndex6(dc, drawRect, penDash, penSolid, text.Length, index);
                        continue;

                    case '7':
                        DrawIndex7(dc, drawRect, penDash, penSolid, text.Length, index);
                        continue;

                    case '8':
                        DrawIndex8(dc, drawRect, penDash, penSolid, text.Length, index);
                        continue;

                    case '9':
                        DrawIndex9(dc, drawRect, penDash, penSolid, text.Length, index);
                        continue;

                    case '0':
                        DrawIndex0(dc, drawRect, penDash, penSolid, text.Length, index);
                        continue;
                }
            }

            #endregion

            // Removes the clip pushed before drawing.
            dc.Pop();
		}

		/// <summary>
		/// Images for export are produced by the GDI painter registered for StiZipCode; zoom is
		/// passed by reference so that painter can change it.
		/// </summary>
		public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
		{
			var painter = StiPainter.GetPainter(typeof(StiZipCode), StiGuiMode.Gdi) as StiGdiPainter;
			return painter.GetImage(component, ref zoom, format);
		}

		/// <summary>
		/// Throws for any context that is not a WPF DrawingContext. A Painting handler that sets
		/// Cancel stops the paint before Painted is raised.
		/// </summary>
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if ((e.Context is DrawingContext) == false)
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			var zipCode = component as StiZipCode;
			zipCode.InvokePainting(zipCode, e);
			if (e.Cancel) return;

			// A disabled zip code is drawn only in the designer, and nothing is drawn for a zero
			// or negative size; Painted is still raised in both cases.
			if (zipCode.Enabled || zipCode.IsDesigning)
			{
				var dc = e.Context as DrawingContext;
				var rectd = zipCode.GetPaintRectangle(true, false);
				var rect = new Rect(rectd.X, rectd.Y, rectd.Width, rectd.Height);

				if ((rect.Width > 0) && (rect.Height > 0))
				{
					DrawZipCode(zipCode, dc, rect);

					PaintMarkers(zipCode, dc, rect);

					// The border is skipped while the component has any highlight state.
					if (zipCode.HighlightState == StiHighlightState.None)
					{
						PaintBorder(zipCode, dc, rect);
					}
					PaintEvents(zipCode, dc, rect);
					PaintConditions(zipCode, dc, rect);
				}
			}

			e.Cancel = false;
			zipCode.InvokePainted(zipCode, e);
		}
	}
	#endregion
}
