/*
 * Paints a data-bar indicator inside a text component: the cell is inset by a zoom-scaled margin,
 * and its width is split between a negative range sized by Minimum and a positive range sized by
 * Maximum, which meet at a zero point. A bar whose length is proportional to the absolute Value
 * then grows from that zero point, to the right or to the left depending on sign and direction. It
 * is filled with a solid or gradient brush in the positive or negative colour and may get a
 * border. The input rect is returned unchanged, so the bar lies beneath the text and takes no
 * space from it.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Color = System.Windows.Media.Color;
using Pen = System.Windows.Media.Pen;

#endregion

namespace Stimulsoft.Report.Painters
{
    public class StiDataBarWpfIndicatorTypePainter : StiWpfIndicatorTypePainter
    {
        #region Methods
        public override RectangleD Paint(object context, StiComponent component, RectangleD rect)
        {
            if (!(context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            DrawingContext gr = context as DrawingContext;
            StiText text = component as StiText;
            float zoom = (float)component.Report.Info.Zoom;

            RectangleD drawingRect = rect;
            // The margin is 2 units per side and grows only above 100% zoom; at zoom 2 the bar
            // area shrinks by 4 on each side, and at or below 1 it stays 2.
            if (zoom > 1)
            {
                drawingRect.Inflate(-2f * zoom, -2f * zoom);
            }
            else
            {
                drawingRect.Inflate(-2, -2);
            }

            StiDataBarIndicator indicator = text.Indicator as StiDataBarIndicator;
            // A Value of zero, or an indicator that is not a data bar, draws nothing, and rect is
            // still returned.
            if (indicator != null && indicator.Value != 0)
            {
                // With Minimum -50, Maximum 100 and a 150-wide area, the sum is 150,
                // widthOfMinimum is 50, widthOfMaximum is 100, and a Value of 30 gives a 30-wide
                // bar.
                float summOfMinimumAndMaximum = indicator.Maximum + Math.Abs(indicator.Minimum);
                RectangleF rectF = drawingRect.ToRectangleF();
                float widthOfMinimum = rectF.Width * Math.Abs(indicator.Minimum) / summOfMinimumAndMaximum;
                float widthOfMaximum = rectF.Width * indicator.Maximum / summOfMinimumAndMaximum;
                float widthOfBar = rectF.Width * Math.Abs(indicator.Value) / summOfMinimumAndMaximum;

                StiDataBarDirection direction = indicator.Direction;
                // Default (the direction of the text) resolves to RighToLeft only for a StiText whose
                // TextOptions requests it.
                if (direction == StiDataBarDirection.Default)
                {
                    if (component is StiText)
                    {
                        if (((StiText)component).TextOptions != null && ((StiText)component).TextOptions.RightToLeft)
                        {
                            direction = StiDataBarDirection.RighToLeft;
                        }
                        else
                        {
                            direction = StiDataBarDirection.LeftToRight;
                        }
                    }
                    else
                    {
                        direction = StiDataBarDirection.LeftToRight;
                    }
                }

                // The angle is the gradient direction; 0 runs from the full colour on the left to
                // the light colour on the right.
                float angle = 0;

                if (direction == StiDataBarDirection.LeftToRight)
                {
                    // Left to right, the zero point is at X plus widthOfMinimum; with the example
                    // above, Value 30 starts at X+50, and Value -20 starts at X+30 so that it ends
                    // at the zero point.
                    if (indicator.Value < 0)
                        rectF.X += widthOfMinimum - widthOfBar;
                    else
                        rectF.X += widthOfMinimum;

                    rectF.Width = widthOfBar;
                }
                else
                {
                    angle = 180;
                    if (indicator.Value < 0)
                    {
                        // Right to left, the zero point is at Right minus widthOfMinimum; negative
                        // bars extend rightward from it and positive bars end at it.
                        rectF.X = rectF.Right - widthOfMinimum;
                    }
                    else
                    {
                        rectF.X = rectF.Right - widthOfMinimum - widthOfBar;
                    }
                    rectF.Width = widthOfBar;
                }

                // The extra turn for negative values gives 180 for left-to-right and 360, the same
                // as 0, for right-to-left, so the full colour always sits at the zero point and
                // lightens toward the bar's outer end.
                if (indicator.Value < 0)
                    angle += 180;

                if (rectF.Width > 0 && rectF.Height > 0)
                {
                    if (indicator.BrushType == Components.StiBrushType.Gradient)
                    {
                        // rectNine is the whole positive or negative range containing the bar,
                        // measured on the un-inset rect; its width gates the gradient drawing
                        // below.
                        RectangleD rectNine = RectangleD.Empty;
                        if (direction == StiDataBarDirection.LeftToRight)
                        {
                            if (indicator.Value > 0)
                            {
                                rectNine = new RectangleD(rect.Left + widthOfMinimum, rect.Top, widthOfMaximum, rect.Height);
                            }
                            else
                            {
                                rectNine = new RectangleD(rect.Left, rect.Top, widthOfMinimum, rect.Height);
                            }
                        }
                        else
                        {
                            if (indicator.Value < 0)
                            {
                                rectNine = new RectangleD(rect.Left + widthOfMaximum, rect.Top, widthOfMinimum, rect.Height);
                            }
                            else
                            {
                                rectNine = new RectangleD(rect.Left, rect.Top, widthOfMaximum, rect.Height);
                            }
                        }

                        // Sub-unit widths are raised to 1 so a tiny gradient bar stays visible;
                        // for example, 0.3 becomes 1.
                        if (rectF.Width > 0 && rectF.Width < 1) rectF.Width = 1;
                        if (rectNine.Width > 0 && rectNine.Width < 1) rectNine.Width = 1;

                        if (rectNine.Width > 0 && rectF.Width > 0)
                        {
                            Color color = StiColorHelper.ColorToWpfColor(indicator.Value < 0 ? indicator.NegativeColor : indicator.PositiveColor);
                            // The gradient's end colour is a lighter variant produced by
                            // StiColorHelper.Light with 200.
                            Color lightColor = StiColorHelper.Light(color, 200);

                            LinearGradientBrush brush = new LinearGradientBrush(color, lightColor, angle);

                            gr.DrawRectangle(brush, null, new Rect((double)rectF.X, rectF.Y, rectF.Width, rectF.Height));
                        }
                    }
                    else
                    {
                        SolidColorBrush brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(indicator.Value < 0 ? indicator.NegativeColor : indicator.PositiveColor));

                        gr.DrawRectangle(brush, null, new Rect((double)rectF.X, rectF.Y, rectF.Width, rectF.Height));
                    }


                    // The border is 1 unit thick, scaled by zoom only above 100%, and it takes the
                    // positive or negative border colour.
                    if (indicator.ShowBorder)
                    {
                        Pen pen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(indicator.Value < 0 ? indicator.NegativeBorderColor : indicator.PositiveBorderColor)), 1);

                        if (zoom > 1)
                        {
                            pen.Thickness *= zoom;
                        }

                        gr.DrawRectangle(null, pen, new Rect(rectF.X, rectF.Y, rectF.Width, rectF.Height));
                    }
                }
            }
            // The original rect is returned, not the inset drawingRect, so the caller's text area
            // is unaffected.
            return rect;
        }
        #endregion
    }
}
