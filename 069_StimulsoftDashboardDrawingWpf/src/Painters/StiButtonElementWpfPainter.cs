/*
 * Draws a dashboard button in a given visual state. PaintButton paints the background and border,
 * shrinks the rectangle by the border and padding, then lays out and draws the icon and text. The
 * icon is a glyph from the Stimulsoft icon font. For checkable button types, the checked flag
 * chooses between the checked and unchecked icons.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Helpers;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Size = System.Windows.Size;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiButtonElementWpfPainter : StiControlElementWpfPainter
    {
        #region Methods
        /// <summary>
        /// The element must be a StiButtonElement. State supplies the brush, border, icon set and
        /// icon brush, and the element supplies corner radius, shape and enabled flag.
        /// </summary>
        public static void PaintButton(DrawingContext dc, Rect rect, IStiElement element, StiButtonVisualState state, bool isChecked)
        {
            var painter = new StiButtonElementWpfPainter();
            var button = element as StiButtonElement;
            var isEnabled = button.IsEnabled;

            StiWpfElementControlPainter.PaintBackground(dc, rect, state.Border, button.CornerRadius,
                state.Brush.ToWpfBrush(), button.ShapeType, button.IsEnabled);

            StiWpfElementControlPainter.PaintBorder(dc, rect, state.Border, button.CornerRadius,
                button.ShapeType, button.IsDesigning);

            // The content area is the rectangle inside the border with the element's padding
            // removed. Both icon and text are placed inside it.
            var contentRect =
                StiBorderElementHelper.GetBorderContentRect(new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), element);

            rect = StiPaddingHelper.ApplyPadding(element, contentRect).ToRect();

            painter.PaintButtonContentInternal(dc, rect, state, button, isEnabled, isChecked);
        }

        private void PaintButtonContentInternal(DrawingContext dc, Rect rect, StiButtonVisualState state,
            StiButtonElement button, bool isEnabled, bool isChecked)
        {
            var textRect = new Rect(rect.Location, rect.Size);
            var iconRect = new Rect(rect.Location, rect.Size);

            // Plain buttons use the set's single icon. Any other button type shows the checked or
            // unchecked icon, based on isChecked.
            StiFontIcons? iconKey = state.IconSet.Icon;

            if (button.Type != StiButtonType.Button)
                iconKey = isChecked
                    ? state.IconSet.CheckedIcon
                    : state.IconSet.UncheckedIcon;

            // No icon is drawn when alignment is None or the chosen icon key is null. The text
            // then keeps the full content rectangle.
            if (button.IconAlignment != StiIconAlignment.None && iconKey.HasValue)
            {
                // The icon slot is fixed at 32 units. CalculateRectangles may return an empty icon
                // rectangle when the content area is too small.
                CalculateRectangles(rect, button.IconAlignment, ref textRect, ref iconRect, 32);

                if (!iconRect.IsEmpty)
                {
                    // Truncates the slot size to whole units before the glyph is centred in it.
                    iconRect.Width = (int)iconRect.Width;
                    iconRect.Height = (int)iconRect.Height;

                    var text = StiFontIconsHelper.GetContent(iconKey.Value);

                    var fontFamily = StiWpfV3ThemeHelper.Resources.GetStimulsoftFontFamily();
                    // Disabled buttons draw the icon in light gray instead of the state's icon
                    // brush.
                    var iconBrush = isEnabled ? state.IconBrush.ToWpfBrush() : new SolidColorBrush(Colors.LightGray);

                    var ft = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                        new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                        StiScale.XXI(12d),
                        iconBrush, StiScale.Factor);

                    // Centres the glyph in its slot. For example, a 32-wide slot with a 12-wide
                    // glyph puts the glyph 10 units from the slot's left edge.
                    dc.DrawText(ft, new Point((iconRect.Location.X + (iconRect.Width - ft.Width) / 2),
                        (iconRect.Location.Y + (iconRect.Height - ft.Height) / 2)));
                }
            }

            // Text is drawn in every mode except OnlyIcon. For circle shapes, the text rectangle
            // is first fitted inside the circle.
            if (button.IconAlignment != StiIconAlignment.OnlyIcon)
            {
                if (button.ShapeType == StiButtonShapeType.Circle)
                    textRect = StiWpfElementControlPainter.FitRectangleInCircle(textRect);
                
                StiWpfButtonDrawing.PaintText(dc, textRect, state, button);
            }
        }

        /// <summary>
        /// Splits rect into an icon slot of size×size and the remaining text area, based on
        /// alignment. The icon keeps the full height for Left and Right, and the full width for Top
        /// and Bottom.
        /// </summary>
        private static void CalculateRectangles(Rect rect, StiIconAlignment iconAlignment,
            ref Rect textRect, ref Rect iconRect, int size)
        {
            var iconSize = new Size(size, size);

            // The icon is dropped when the area is less than half the icon size in either
            // direction. With size 32, a 15-unit-high area leaves iconRect empty and textRect
            // unchanged.
            if (iconAlignment != StiIconAlignment.OnlyIcon)
            {
                if (iconSize.Width * 0.5 > rect.Width ||
                    iconSize.Height * 0.5 > rect.Height)
                {
                    iconRect = Rect.Empty;
                    return;
                }
            }

            switch (iconAlignment)
            {
                case StiIconAlignment.Left:
                    iconRect = new Rect(rect.X, rect.Y, iconSize.Width, rect.Height);
                    // For example, rect (0,0,100,40) gives an icon at (0,0,32,40) and text at
                    // (32,0,68,40). A rect narrower than 32 gives the text zero width, never a
                    // negative one.
                    textRect = new Rect(iconRect.Right, rect.Y, Math.Max(0, rect.Width - iconRect.Width), rect.Height);
                    break;

                case StiIconAlignment.Right:
                    iconRect = new Rect(rect.Right - iconSize.Width, rect.Y, iconSize.Width, rect.Height);
                    textRect = new Rect(rect.X, rect.Y, Math.Max(0, rect.Width - iconRect.Width), rect.Height);
                    break;

                case StiIconAlignment.Top:
                    iconRect = new Rect(rect.X, rect.Y, rect.Width, iconSize.Height);
                    textRect = new Rect(rect.X, iconRect.Bottom, rect.Width, Math.Max(0, rect.Height - iconSize.Height));
                    break;

                case StiIconAlignment.Bottom:
                    iconRect = new Rect(rect.X, rect.Bottom - iconSize.Height, rect.Width, iconSize.Height);
                    textRect = new Rect(rect.X, rect.Y, rect.Width, Math.Max(0, rect.Height - iconSize.Height));
                    break;

                // The icon takes the whole rectangle, and textRect is left as passed in.
                case StiIconAlignment.OnlyIcon:
                    iconRect = rect;
                    break;
            }
        }
        #endregion
    }
}
