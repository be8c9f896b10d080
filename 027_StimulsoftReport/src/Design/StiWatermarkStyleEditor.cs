/*
 * Draws watermark style previews for style pickers and lists only the report's watermark styles.
 * The property-grid swatch is a fill with the style's text brush; a list item is a white,
 * gray-edged box showing the first character of the watermark text, rotated by the style's angle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design
{
	public class StiWatermarkStyleEditor : StiBaseStyleEditor
    {
        #region Methods
        protected override void DrawStyleAsPaintValue(Graphics g, Rectangle rect, StiBaseStyle style)
		{
			StiWatermarkStyle watermarkStyle = style as StiWatermarkStyle;

            if (watermarkStyle != null) 
                StiDrawing.FillRectangle(g, watermarkStyle.TextBrush, rect);
		}

		protected override void DrawStyleAsItem(Graphics g, Rectangle rect, StiBaseStyle baseStyle)
		{
			StiWatermarkStyle watermarkStyle = baseStyle as StiWatermarkStyle;

			g.FillRectangle(Brushes.White, rect);
            g.DrawRectangle(Pens.LightGray, rect);
            
			// Saving the graphics state and restoring it in finally keeps the anti-alias hint from
			// carrying over to later drawing.
			GraphicsState state = g.Save();
			try
			{
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				
				using (Font font = new Font("Arial", 16, FontStyle.Bold))
				{
					using (StringFormat format = new StringFormat())
					{
                        // With text disabled the letter is drawn in plain gray, still rotated by
                        // the style's angle.
                        using (Brush brush = watermarkStyle.TextEnabled ?
                                    StiBrush.GetBrush(watermarkStyle.TextBrush, rect) :
							        new SolidBrush(Color.Gray))
						{
						    // Blank or whitespace text falls back to "A"; otherwise the first
						    // non-space character is shown.
						    var text = string.IsNullOrWhiteSpace(watermarkStyle.Text) ? "A" : watermarkStyle.Text.Trim().Substring(0, 1);
							// A "T" is moved one scaled unit right and down before drawing.
							if (text == "T")
							{
								rect.X += StiScaleUI.I1;
								rect.Y += StiScaleUI.I1;
							}

                            var textOptions = new Stimulsoft.Base.Drawing.StiTextOptions
                            {
                                Angle = watermarkStyle.TextAngle
                            };
                            Base.Drawing.StiTextDrawing.DrawString(g, text, font, brush, Base.Drawing.RectangleD.CreateFromRectangle(rect), 
                                textOptions, Base.Drawing.StiTextHorAlignment.Center, Base.Drawing.StiVertAlignment.Center,
                                true, watermarkStyle.TextAngle, 1d);                        
						}
					}
				}
			}
			finally
			{
				g.Restore(state);
			}
		}

        /// <summary>
        /// Keeps only watermark styles, in report order.
        /// </summary>
        protected override void FillStyles()
		{
			Styles = new List<StiBaseStyle>();
			foreach (StiBaseStyle style in Component.Report.Styles)
			{
				if (style is StiWatermarkStyle)
					Styles.Add(style);
			}
		}
		#endregion	
	}
}
