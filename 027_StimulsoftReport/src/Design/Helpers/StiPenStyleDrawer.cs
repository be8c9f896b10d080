/*
 * Draws a small preview bitmap of a pen style for the designer. The line uses the theme foreground
 * color on a transparent background, and the double style is drawn as two thin parallel lines. The
 * line can be horizontal or vertical, with an optional button-style border. All pixel measures
 * pass through StiScaleUI, so the image follows the UI scale.
 */
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Helpers;

public static class StiPenStyleDrawer
{
    #region Fields
    /// <summary>
    /// Base size before scaling; width and height swap when a vertical preview is requested.
    /// </summary>
    private static int styleWidth = 32;
    private static int styleHeight = 16;
    #endregion
    #region Method
    public static Image GetStyleImage(int size, StiPenStyle style = StiPenStyle.Solid, bool drawBorder = false, bool isVertical = false)
    {
        int width = isVertical ? styleHeight : styleWidth;
        int height = isVertical ? styleWidth : styleHeight;

        Bitmap image = new(StiScaleUI.I(width), StiScaleUI.I(height));

        var color = StiUX.Foreground;
        using (Graphics gr = Graphics.FromImage(image))
        using (Pen pen = new Pen(color))
        {
            gr.Clear(Color.Transparent);

            if (style != StiPenStyle.None)
            {
                // Double is drawn as two 1-pixel lines instead of one wide line, so size only
                // affects the other styles.
                pen.Width = style == StiPenStyle.Double ? 1 : StiScaleUI.I(size);
                pen.DashStyle = StiPenUtils.GetPenStyle(style);

                // top holds the horizontal center and is the x of a vertical line; left holds the
                // vertical center and is the y of a horizontal line.
                int top = image.Width / 2;
                int left = image.Height / 2;

                int shift = StiScaleUI.I1;
                if (isVertical)
                {
                    if (style == StiPenStyle.Double)
                    {
                        gr.DrawLine(pen, top - shift, 1 * shift, top - shift, image.Height - shift);
                        gr.DrawLine(pen, top + shift, 1 * shift, top + shift, image.Height - shift);
                    }
                    else
                    {
                        gr.DrawLine(pen, top, 1 * shift, top, image.Height - shift);
                    }
                }
                else
                {
                    // For example, if scaling leaves values unchanged and I1 is 1, a 32x16 image
                    // gives left = 8, so the two lines run from x 1 to 31 at y 7 and y 9.
                    if (style == StiPenStyle.Double)
                    {
                        gr.DrawLine(pen, 1 * shift, left - shift, image.Width - shift, left - shift);
                        gr.DrawLine(pen, 1 * shift, left + shift, image.Width - shift, left + shift);
                    }
                    else
                    {
                        gr.DrawLine(pen, 1 * shift, left, image.Width - shift, left);
                    }
                }
            }

            if (drawBorder)
            {
                var bordered = new Rectangle(0, 0, image.Width, image.Height);
                StiButtonHelper.DrawButtonBorder(gr, bordered, color, false, false);
            }
        }

        return image;
    }
    #endregion
}
