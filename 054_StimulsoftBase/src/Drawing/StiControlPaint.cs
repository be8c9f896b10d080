using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Base.Drawing
{
	/// <summary>
	/// Defines the theme used by Stimulsoft Designer and viewer components.
	/// </summary>
	public enum StiControlTheme
	{
        /// <summary>
        /// Uses the light visual theme.
        /// </summary>
		Light = 0, 

        /// <summary>
        /// Uses the dark visual theme.
        /// </summary>
		Dark = 1,
	}

    /// <summary>
    /// Represents a control that can refresh its colors for the current visual theme.
    /// </summary>
    public interface IStiVisualThemeControl
    {
        /// <summary>
        /// Refreshes control colors according to the active visual theme.
        /// </summary>
        void RefreshThemeColors();
    }

    /// <summary>
    /// Draws the items, borders and disabled images of the owner-drawn controls.
    /// </summary>
    public static partial class StiControlPaint
    {
        #region Methods.Colors
        /// <summary>
        /// Returns the background color of a list item: selected items use the selection color, which
        /// is lighter when the control has no focus; hot-tracked items a light selection color.
        /// </summary>
        public static Color GetItemBackground(bool isSelected, bool isHotTracking, bool isFocused = true)
        {
            if (isSelected)
                return isFocused ? StiColors.Selected : StiColorUtils.ChangeLightness(StiColors.Selected, 0.6f);

            if (isHotTracking)
                return StiColors.Focus;

            return SystemColors.Window;
        }

        /// <summary>
        /// Returns the text color of a list item.
        /// </summary>
        public static Color GetItemForeground(bool isSelected, bool isHotTracking, bool isFocused = true)
        {
            if (isSelected && isFocused)
                return StiColors.SelectedText;

            return SystemColors.ControlText;
        }

        /// <summary>
        /// Returns the text color of a list item in the drawing state; the color passed is used
        /// for items which are not selected.
        /// </summary>
        public static Color GetItemForeground(DrawItemState state, Color? foreColor)
        {
            if ((state & DrawItemState.Selected) > 0)
                return StiColors.SelectedText;

            return foreColor ?? SystemColors.ControlText;
        }
        #endregion

        #region Methods.Draw
        /// <summary>
        /// Draws the background of a list item: the selection color for a selected item, the focus
        /// rectangle for a focused one, else the back color.
        /// </summary>
        public static void DrawItem(Graphics g, Rectangle rect, DrawItemState state, Color backColor, Color foreColor)
        {
            var isSelected = (state & DrawItemState.Selected) > 0;
            var isFocused = (state & DrawItemState.Focus) > 0;

            using (var brush = new SolidBrush(isSelected ? StiColors.Selected : backColor))
                g.FillRectangle(brush, rect);

            if (isSelected || isFocused)
            {
                using (var pen = new Pen(StiColorUtils.Dark(StiColors.Selected, 50)))
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        public static void DrawItem(Graphics g, Rectangle rect, DrawItemState state, string text, ImageList imageList, int imageIndex, 
            Font font, Color backColor, Color foreColor, RightToLeft rightToLeft)
        {
            DrawItem(g, rect, state, text, imageList, imageIndex, font, backColor, foreColor, 0, rightToLeft, StringAlignment.Near);
        }

        /// <summary>
        /// Draws a list item: its background, the image of the image list (if any) and the text
        /// after the indent.
        /// </summary>
        public static void DrawItem(Graphics g, Rectangle rect, DrawItemState state, string text, ImageList imageList, int imageIndex, 
            Font font, Color backColor, Color foreColor, int indent, RightToLeft rightToLeft, StringAlignment alignment)
        {
            DrawItem(g, rect, state, backColor, foreColor);

            var textRect = new Rectangle(rect.X + indent + 2, rect.Y, rect.Width - indent - 2, rect.Height);

            if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
            {
                var image = imageList.Images[imageIndex];
                var imageY = rect.Y + (rect.Height - image.Height) / 2;

                if (rightToLeft == RightToLeft.Yes)
                {
                    g.DrawImage(image, rect.Right - indent - image.Width - 2, imageY, image.Width, image.Height);
                    textRect.X = rect.X + 2;
                    textRect.Width -= image.Width + 4;
                }
                else
                {
                    g.DrawImage(image, textRect.X, imageY, image.Width, image.Height);
                    textRect.X += image.Width + 4;
                    textRect.Width -= image.Width + 4;
                }
            }

            if (string.IsNullOrEmpty(text) || font == null || textRect.Width <= 0)
                return;

            using (var brush = new SolidBrush(GetItemForeground(state, foreColor)))
            using (var sf = new StringFormat())
            {
                sf.Alignment = alignment;
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                sf.Trimming = StringTrimming.EllipsisCharacter;

                if (rightToLeft == RightToLeft.Yes)
                    sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                g.DrawString(text, font, brush, textRect, sf);
            }
        }

        /// <summary>
        /// Draws the one-pixel border of a control: the selection color when the control is active,
        /// the dark control color otherwise and the grey color when disabled.
        /// </summary>
        public static void DrawBorder(Graphics g, Rectangle rect, bool isActive, bool isEnabled, bool drawBorder = true)
        {
            if (!drawBorder)
                return;

            var color = !isEnabled ? SystemColors.ControlDark : isActive ? StiColors.Selected : SystemColors.ControlDark;

            using (var pen = new Pen(color))
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        /// <summary>
        /// Draws the image greyed out at the location.
        /// </summary>
        public static void DrawImageDisabled(Graphics g, Image image, Point location)
        {
            if (image == null)
                return;

            ControlPaint.DrawImageDisabled(g, image, location.X, location.Y, Color.Transparent);
        }

        /// <summary>
        /// Scrolls the content of the window by the offsets.
        /// </summary>
        public static void ScrollWindow(IntPtr handle, int xAmount, int yAmount)
        {
            try
            {
                NativeScrollWindow(handle, xAmount, yAmount, IntPtr.Zero, IntPtr.Zero);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // Without user32 (Mono) the window is repainted instead.
                Control.FromHandle(handle)?.Invalidate();
            }
        }

        [DllImport("user32.dll", EntryPoint = "ScrollWindow")]
        private static extern bool NativeScrollWindow(IntPtr hWnd, int xAmount, int yAmount, IntPtr lpRect, IntPtr lpClipRect);
        #endregion
    }
}
