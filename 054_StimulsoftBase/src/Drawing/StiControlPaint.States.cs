using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Stimulsoft.Base.Drawing
{
    public static partial class StiControlPaint
    {
        #region Methods.Colors
        /// <summary>
        /// Returns the background color of a list item in the drawing state: selected items use the
        /// selection color, which is lighter when the control has no focus; hot-tracked items the
        /// focus color; other items the back color passed.
        /// </summary>
        public static Color GetItemBackground(DrawItemState state, Color backColor)
        {
            if ((state & DrawItemState.Selected) > 0)
                return GetItemBackground(true, false, (state & DrawItemState.Focus) > 0);

            if ((state & DrawItemState.HotLight) > 0)
                return StiColors.Focus;

            return backColor;
        }

        /// <summary>
        /// Returns the background color of an item of the themed controls: a pressed, selected or
        /// hot-tracked item takes the theme's color of that state (a selected item of a control
        /// without focus the hot one); a disabled item and the others the back color passed.
        /// </summary>
        public static Color GetItemBackground(bool isSelected, bool isHotTracking, bool isFocused, bool isPressed, bool isDisabled, Color backColor)
        {
            if (isDisabled)
                return backColor;

            if (isPressed)
                return StiUX.GetItemBackgroundPressed();

            if (isSelected)
                return isFocused ? StiUX.GetItemBackgroundSelected() : StiUX.GetItemBackgroundMouseOver();

            return isHotTracking ? StiUX.GetItemBackgroundMouseOver() : backColor;
        }

        /// <summary>
        /// Returns the text color of an item of the themed controls: the theme's color of a
        /// selected or hot-tracked item, else the color passed (the theme's item text without one).
        /// </summary>
        public static Color GetItemForeground(bool isSelected, bool isHotTracking, bool isFocused, Color? foreColor)
        {
            if (isSelected)
                return StiUX.GetItemForegroundSelected();

            if (isHotTracking)
                return StiUX.GetItemForegroundMouseOver();

            return foreColor ?? StiUX.GetItemForeground();
        }
        #endregion

        #region Methods.Draw
        /// <summary>
        /// Draws the image greyed out and half transparent, stretched into the rectangle.
        /// </summary>
        public static void DrawImageDisabled(Graphics g, Image image, Rectangle rect)
        {
            if (image == null)
                return;

            var matrix = new ColorMatrix(new[]
            {
                new[] { 0.299f, 0.299f, 0.299f, 0, 0 },
                new[] { 0.587f, 0.587f, 0.587f, 0, 0 },
                new[] { 0.114f, 0.114f, 0.114f, 0, 0 },
                new[] { 0f, 0, 0, 0.5f, 0 },
                new[] { 0.2f, 0.2f, 0.2f, 0, 1 }
            });

            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }
        #endregion
    }
}
