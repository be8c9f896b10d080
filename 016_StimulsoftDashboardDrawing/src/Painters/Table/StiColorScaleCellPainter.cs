/*
 * Paints a color-scale table cell by interpolating its background from the cell value. The color
 * runs from a minimum color, through the style's base cell color, to a maximum color. Conditional
 * formatting may then replace that color, and the formatted value is drawn on top. GetScaleColor
 * interpolates in two halves split at the midpoint of min and max.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using System;
using System.Drawing;
using Graphics = System.Drawing.Graphics;

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
    internal class StiColorScaleCellPainter
    {
        #region Methods
        internal static void Draw(Graphics g, RectangleD rect, StiTableElement table, string[] columnKeys, object[] rowValues, StiTableColumn column, decimal value, double zoom,
			decimal min, decimal max, StiTableElementStyle style, Color minimumColor, Color maximumColor)
        {
            var text = StiTextFormatHelper.FormatBasedOnColumnType(table, column, value);

			var color = GetScaleColor(StiValueHelper.TryToDecimal(value), min, max, style.CellBackColor, minimumColor, maximumColor);
			// A null result from the condition helper falls back to default(Color).
			color = StiTableElementConditionHelper.ProcessBackColor(color, column.Key, table, rowValues, columnKeys) ?? default(Color);

			StiDrawing.FillRectangle(g, color, rect);

			StiTextCellPainter.Draw(g, rect, table, rowValues, columnKeys, column, value, zoom, text, style, false, null);
		}

		internal static Color GetScaleColor(decimal value, decimal min, decimal max, Color baseColor, Color minimumColor, Color maximumColor)
		{
			var middle = min + (max - min) / 2;

			// Clamping to the range keeps scaleValue between 0 and 1.
			value = Math.Min(value, max);
			value = Math.Max(value, min);

			decimal scaleValue = 0;

			Color color1, color2;
			// Above the midpoint the color blends from base to maximum; otherwise it blends from
			// minimum to base. For min 0 and max 100, 75 gives scaleValue 0.5, halfway between
			// base and maximum. When min equals max, both halves have zero width and the cell is
			// light gray.
			if (value > middle)
			{
				var diff = max - middle;
				if (diff != 0)
				{
					scaleValue = (value - middle) / diff;
					color1 = Color.FromArgb(255, baseColor);
					color2 = Color.FromArgb(255, maximumColor);
				}
				else
				{
					color1 = Color.LightGray;
					color2 = Color.LightGray;
				}
			}
			else
			{
				var diff = middle - min;
				if (diff != 0)
				{
					scaleValue = (value - min) / diff;
					color1 = Color.FromArgb(255, minimumColor);
					color2 = Color.FromArgb(255, baseColor);
				}
				else
				{
					color1 = Color.LightGray;
					color2 = Color.LightGray;
				}
			}

			var a = (decimal)(color2.A - color1.A) * scaleValue + (decimal)color1.A;
			var r = (decimal)(color2.R - color1.R) * scaleValue + (decimal)color1.R;
			var g = (decimal)(color2.G - color1.G) * scaleValue + (decimal)color1.G;
			var b = (decimal)(color2.B - color1.B) * scaleValue + (decimal)color1.B;

			a = Math.Min(a, 255);
			r = Math.Min(r, 255);
			g = Math.Min(g, 255);
			b = Math.Min(b, 255);

			a = Math.Max(a, 0);
			r = Math.Max(r, 0);
			g = Math.Max(g, 0);
			b = Math.Max(b, 0);

			var color = Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);

			return color;
        }
		#endregion
	}
}
