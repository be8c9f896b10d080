/*
 * Paints a bubble cell of a dashboard table: a filled circle whose diameter grows with the
 * absolute cell value, with the formatted value as text beside it. Draw first draws any condition
 * icon and removes the icon square from the cell. CalculateTextRect and CalculateBubbleRect then
 * split what remains, putting the bubble in a square one row height wide on the side opposite the
 * text. GetForeColor picks the text color, and the column or the table style picks the fill, with
 * negative values taking the negative color.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Font = System.Drawing.Font;
using Graphics = System.Drawing.Graphics;
using SolidBrush = System.Drawing.SolidBrush;

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
	internal class StiBubbleCellPainter
	{
		#region Methods
		internal static void Draw(Graphics g, RectangleD rect, StiTableElement table, object[] rowValues, string[] columnKeys, StiTableColumn column, 
            double zoom, decimal value, decimal min, decimal max, bool isInterlaced, bool isSelected, bool drawText = true)
		{
            // A zero value leaves the cell empty: no icon, text or bubble is drawn.
            if (value == 0)
				return;

            string text = StiTextFormatHelper.FormatBasedOnColumnType(table, column, value);

			// Stretching the range to include zero sizes bubbles relative to zero; for example,
			// min 3 and max 10 become 0 and 10, so a 3 gets three tenths of the full diameter.
			if (min > 0)
				min = 0;

			if (max < 0)
				max = 0;

			StiHorAlignment textHorAlignment = column.HorAlignment;

			var innerRect = rect;

			var iconCondition = StiTableElementConditionHelper.getIconCondition(column.Key, table, rowValues, columnKeys);
			if (iconCondition != null && iconCondition.IconAlignment != StiIconAlignment.None)
			{
				StiConditionIconPainter.DrawIcon(g, iconCondition, innerRect, zoom);

				innerRect = StiConditionIconPainter.AdjustCellContentRectWithIcon(innerRect, iconCondition);
			}

			var font = StiDashboardStyleHelper.GetElementFontFromStyle(table, table.GetDataFont());
			var textRect = CalculateTextRect(font, innerRect, column, table.Zoom);

            // The magnitude is passed so negative values get a bubble sized like positive ones;
            // the sign only chooses the fill color below.
            innerRect = CalculateBubbleRect(font, innerRect, column, Math.Abs(value), min, max, table.Zoom);

            var tableStyle = StiDashboardStyleHelper.GetTableStyle(table);
			var foreColor = GetForeColor(table, column, tableStyle, isInterlaced, isSelected);
			
			// With Center alignment only the bubble is shown; otherwise the text is drawn
			// far-aligned in its reserved rect.
			if (drawText && textHorAlignment != StiHorAlignment.Center)
				StiTextCellPainter.Draw(g, textRect, zoom, StringAlignment.Far, text, font, foreColor, false);

			if (innerRect.Width > 0 && innerRect.Height > 0)
			{
				// Antialiasing is set only for the ellipse and restored in finally, so later
				// drawing on the same Graphics keeps its mode.
				var oldSmoothingMode = g.SmoothingMode;
				try
				{
					g.SmoothingMode = SmoothingMode.AntiAlias;

					var col = column as StiBubbleColumn;

                    var bubblePositiveColor = col.AllowCustomColors ? col.PositiveColor : tableStyle.CellDataBarsPositive;
                    var bubbleNegativeColor = col.AllowCustomColors ? col.NegativeColor : tableStyle.CellDataBarsNegative;

                    using (var brush = new SolidBrush(value < 0 ? bubbleNegativeColor : bubblePositiveColor))
						g.FillEllipse(brush, (float)innerRect.X, (float)innerRect.Y, (float)innerRect.Width, (float)innerRect.Height);
				}
				finally
				{
					g.SmoothingMode = oldSmoothingMode;
				}
			}
		}

		/// <summary>
		/// Priority: explicit column color, then the table's data cell brush color (Transparent
		/// counts as unset in both), then the style's alternating, selected or normal color;
		/// alternating rows win over selection.
		/// </summary>
		internal static Color GetForeColor(
            StiTableElement table,
            StiTableColumn column, 
            StiTableElementStyle style, 
            bool isInterlaced, 
            bool isSelected)
		{
			if (column.ForeColor != Color.Transparent)
				return column.ForeColor;

			var colorFromBrush = StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor, true);
			if (colorFromBrush != Color.Transparent)
				return colorFromBrush;

			if (isInterlaced)
				return style.AlternatingCellForeColor;

			if (isSelected)
				return style?.SelectedCellForeColor ?? StiElementConsts.Table.Font.Color;

			return style?.CellForeColor ?? StiElementConsts.Table.Font.Color;
		}

		internal static RectangleD CalculateBubbleRect(Font font, RectangleD rect, object textObj, decimal value, decimal min, decimal max, double zoom)
		{
			var obj = textObj as Stimulsoft.Report.Components.IStiHorAlignment;
			if (obj == null)
				return rect;

			// The full diameter is one row height at the current zoom and scale, less 2. Example:
			// height 20, min -5, max 10 and value 5 give maxRange 10 and diameter 18 × 5 / 10 = 9.
			var maxHeight = StiElementConsts.Table.GetHeight(font, zoom * StiScale.Factor);

			maxHeight -= 2;

			var maxRange = Math.Max(Math.Abs(min), Math.Abs(max));
			var size = (double)Math.Abs((decimal)maxHeight * value / maxRange);

			// Left-aligned text puts the bubble in the last maxHeight square at the right edge,
			// Right puts it in the first square at the left edge, and Center centers it in the
			// whole rect; it is always centered vertically.
			switch (obj.HorAlignment)
			{
				case StiHorAlignment.Left:
					{
						return new RectangleD(rect.Right - maxHeight + (maxHeight - size) / 2d, rect.Y + (rect.Height - size) / 2d, size, size);
					}
				case StiHorAlignment.Center:
					{
						return new RectangleD(rect.X + (rect.Width - size) / 2d, rect.Y + (rect.Height - size) / 2d, size, size);
					}
				case StiHorAlignment.Right:
					{
						return new RectangleD(rect.X + (maxHeight - size) / 2d, rect.Y + (rect.Height - size) / 2d, size, size);
					}
			}
			return rect;
		}

		/// <summary>
		/// Reserves the bubble square opposite the text. Center and other alignments keep the full
		/// width, and every result is inset by 2 on each side.
		/// </summary>
		internal static RectangleD CalculateTextRect(Font font, RectangleD rect, object textObj, double zoom)
		{
			var obj = textObj as Report.Components.IStiHorAlignment;
			if (obj != null)
			{
				var maxHeight = StiElementConsts.Table.GetHeight(font, zoom * StiScale.Factor);

				switch (obj.HorAlignment)
				{
					case StiHorAlignment.Left:
						{
							rect = new RectangleD(rect.X, rect.Y, rect.Width - maxHeight, rect.Height);
							break;
						}
					case StiHorAlignment.Right:
						{
							rect = new RectangleD(rect.X + maxHeight, rect.Y, rect.Width - maxHeight, rect.Height);
							break;
						}
				}
			}

			rect.Inflate(-2, -2);

			return rect;
		}

		internal static string GetCellText(StiTableElement table, StiTableColumn column, decimal value)
		{
            return StiTextFormatHelper.FormatBasedOnColumnType(table, column, value);
		}
		#endregion
	}
}
