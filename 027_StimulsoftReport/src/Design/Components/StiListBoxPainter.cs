/*
 * Static drawing helpers for designer list boxes. They paint the background and border, a remove
 * button on an item row and a centered hint label, and use Win32 calls to check for a vertical
 * scrollbar. The only shared state is the scaled close-button width.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Components
{
    public static class StiListBoxPainter
    {
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern int GetWindowLong(IntPtr hwnd, int nIndex);

        private const int GWL_STYLE = -16;
        private const int WS_VSCROLL = 0x00200000;

        private const int WM_VSCROLL = 0x115;

        /// <summary>
        /// Scaled once when the class is first used, and read by PaintCloseButton to place the
        /// button.
        /// </summary>
        public static int CloseButtonWidth = StiScaleUI.XXI(32);

        public static void PaintBorder(Graphics g, Rectangle rect, int itemsCount, bool isDragOverFromDictionary = false, bool isFocused = false)
        {
            StiDrawing.FillRectangle(g, StiUX.InputBackground, rect);

            if (isDragOverFromDictionary)
            {
                StiListBoxHelper.PaintBorder(g, rect, StiUX.InputBorderFocused, true);
                return;
            }

            // A dashed border marks an empty list, while a solid border is used once it has items.
            StiListBoxHelper.PaintBorder(g, rect, StiUX.InputBorder, false, itemsCount == 0 ? DashStyle.Dash : DashStyle.Solid);
        }

        public static void PaintCloseButton(Graphics g, Rectangle rect, bool isFirstItem, bool isMouseOver)
        {
            // X is reset to 0 so the button sits at the right of a row that starts at the
            // control's left edge.
            var r = new Rectangle(0, rect.Y, rect.Width, rect.Height);
            using (var remove = StiReportDesignImages.SystemParts.Remove(StiImageSize.Normal, false))
            {
                // With a row width of 200 and a CloseButtonWidth of 32, the button spans X 167 to
                // 199, leaving one pixel at the right.
                var buttonRect = new Rectangle(r.Right - CloseButtonWidth - 1, r.Y, CloseButtonWidth, r.Height);
                // Only the first row moves the button down one pixel and makes it one pixel
                // shorter.
                if (isFirstItem)
                {
                    buttonRect.Y++;
                    buttonRect.Height--;
                }
                // The image is centered on the full button before the inset below, so shrinking
                // the background does not move the icon.
                var imageRect = new Rectangle(
                    buttonRect.X + (buttonRect.Width - remove.Width) / 2,
                    buttonRect.Y + (buttonRect.Height - remove.Height) / 2,
                    remove.Width,
                    remove.Height);
                // The background is inset by I3 on every side, while the icon keeps its full size.
                buttonRect.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);
                var color = StiUX.ButtonBackground;
                if (isMouseOver)
                    color = StiUX.ButtonBackgroundMouseOver;
                StiButtonHelper.DrawButtonBackground(g, buttonRect, color);
                g.DrawImage(remove, imageRect);
            }
        }

        public static void PaintLabel(Graphics g, Rectangle rect, string text)
        {
            // Ten scaled pixels of padding are kept on each side of the text.
            rect.Inflate(-StiScaleUI.I10, -StiScaleUI.I10);

            using (var sf = new StringFormat())
            using (var font = Base.Dashboard.StiElementConsts.DragDrop.Font.GetGdiFont())
            using (var brush = new SolidBrush(StiUX.InputForegroundHint))
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                g.DrawString(text, font, brush, rect, sf);
            }
        }

        public static bool IsVerticalScrollbarVisible(Control control)
        {
            // Reading Handle would create the window, so a control without one is reported as
            // having no scrollbar.
            if (!control.IsHandleCreated)
                return false;

            // The WS_VSCROLL style bit is set while the window shows a vertical scrollbar.
            int style = GetWindowLong(control.Handle, GWL_STYLE);
            return ((style & WS_VSCROLL) != 0);
        }

        public static bool IsVerticalScrollbar(System.Windows.Forms.Message message)
        {
            // This is true only for WM_VSCROLL, which lets message handlers react to vertical
            // scrolling.
            return message.Msg == WM_VSCROLL;
        }
    }
}
