/*
 * Paints a dashboard button's caption inside a given rectangle, taking the font and text brush
 * from the visual state and the placement from the button's alignment settings.
 */
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf
{
    internal static class StiWpfButtonDrawing
    {
        public static void PaintText(DrawingContext dc, Rect rect, StiButtonVisualState state, StiButtonElement button)
        {
            // The text goes through StiReportParser with the button as context before measuring,
            // so the measured size is that of the parsed string.
            var text = StiReportParser.Parse(button.Text, button, false);
            var fontSize = (float)state.Font.Size;
            // Width alignment turns ellipsis trimming off, and the check below still draws it.
            // Such text is painted here without trimming.
            var isTrimming = button.HorAlignment == StiTextHorAlignment.Width;
            var isAutoSize = isTrimming || button.WordWrap;

            var typeface = new System.Windows.Media.Typeface(state.Font.Name);
            // The font size is in points, and FormattedText wants device-independent units at 96
            // per inch, hence 4/3: 12 pt becomes 16. MaxTextWidth makes the text wrap at the
            // rectangle width.
            var formattedText = new FormattedText(
                text,
                global::System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                typeface,
                fontSize * 4f / 3f,
                state.TextBrush.ToWpfBrush(),
                StiScale.Factor)
            {
                MaxTextWidth = rect.Width,
                Trimming = isTrimming ? TextTrimming.None : TextTrimming.CharacterEllipsis,
            };

			// Width alignment matches no case and keeps x at rect.Left. Centering text 40 wide in
			// a rect at 10 with width 100 gives x = 10 + 30 = 40.
			double x = rect.Left;
			switch (button.HorAlignment)
			{
				case StiTextHorAlignment.Left:
					x = rect.Left;
					break;
				case StiTextHorAlignment.Center:
					x = rect.Left + (rect.Width - formattedText.Width) / 2;
					break;
				case StiTextHorAlignment.Right:
					x = rect.Right - formattedText.Width;
					break;
			}

			double y = rect.Top;
			switch (button.VertAlignment)
			{
				case StiVertAlignment.Top:
					y = rect.Top;
					break;
				case StiVertAlignment.Center:
					y = rect.Top + (rect.Height - formattedText.Height) / 2;
					break;
				case StiVertAlignment.Bottom:
					y = rect.Bottom - formattedText.Height;
					break;
			}

            // Text taller than the rectangle is not drawn at all rather than clipped.
            if (formattedText.Width / 2 <= rect.Width && formattedText.Height <= rect.Height)
            {
                dc.DrawText(formattedText, new Point(x, y));
            }
        }
    }
}
