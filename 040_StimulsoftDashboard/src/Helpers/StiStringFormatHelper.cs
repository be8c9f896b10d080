/*
 * Text layout helpers for dashboard drawing. They provide a centered, non-wrapping, untrimmed
 * string format, an anchor point and rotation mode for a horizontal alignment, and scale factors
 * that fit measured text into a rectangle.
 */
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Helpers
{
	internal static class StiStringFormatHelper
	{
		internal static StiStringFormatGeom GetStringFormatGeom(StiContext context)
		{
			var format = context.GetGenericStringFormat();
			format.Trimming = StringTrimming.None;
			format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			return format;
		}

		/// <summary>
		/// Anchors at the vertical middle of the rectangle on its left edge, center or right edge;
		/// any other alignment leaves both ref arguments unchanged. Example: rect (10,20,100,40)
		/// with Center gives point (60,40).
		/// </summary>
		internal static void MeasureAlignmentParameters(StiHorAlignment alignment, RectangleF elementRectText, ref StiRotationMode rotationMode, ref PointF point)
		{
			switch (alignment)
			{
				case StiHorAlignment.Left:
					rotationMode = StiRotationMode.LeftCenter;
					point.X = elementRectText.X;
					point.Y = elementRectText.Y + elementRectText.Height / 2f;
					break;
				case StiHorAlignment.Center:
					rotationMode = StiRotationMode.CenterCenter;
					point.X = elementRectText.X + elementRectText.Width / 2f;
					point.Y = elementRectText.Y + elementRectText.Height / 2f;
					break;
				case StiHorAlignment.Right:
					rotationMode = StiRotationMode.RightCenter;
					point.X = elementRectText.X + elementRectText.Width;
					point.Y = elementRectText.Y + elementRectText.Height / 2f;
					break;
			}
		}

		/// <summary>
		/// Returns the smaller of the width and height ratios, a multiplier for the given font, or
		/// 0 when the text measures empty. Example: text 50x10 in a 200x20 rect gives min(4,2) = 2.
		/// </summary>
		internal static float GetFontSize(StiContext context, RectangleF rect, string text, System.Drawing.Font font)
		{
			SizeF sizeF = context.MeasureString(text, new StiFontGeom(font));

			if (sizeF.Width == 0 || sizeF.Height == 0)
				return 0;

			float resizeW = rect.Width / sizeF.Width;
			float resizeH = rect.Height / sizeF.Height;
			float resize = resizeW > resizeH ? resizeH : resizeW;

			return resize;
		}

		/// <summary>
		/// Measures with the font family at size 1, so the ratio is directly a font size that fits;
		/// the passed font's own size and style are not used.
		/// </summary>
		internal static float GetFontSize(StiContext context, System.Drawing.Font font, RectangleF rect, string text)
		{
			System.Drawing.Font tempFont = new System.Drawing.Font(font.FontFamily, 1);
			SizeF sizeF = context.MeasureString(text, new StiFontGeom(tempFont));

			if (sizeF.Width == 0 || sizeF.Height == 0)
				return 0;

			float resizeW = rect.Width / sizeF.Width;
			float resizeH = rect.Height / sizeF.Height;
			float resize = resizeW > resizeH ? resizeH : resizeW;

			return resize;
		}
	}
}
