using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Controls.DesktopIntegration.ThumbnailButtons
{
    /// <summary>
    /// Puts buttons on the taskbar thumbnail of a window (ITaskbarList3.ThumbBarAddButtons) and
    /// runs their Clicked events from the window's messages.
    /// </summary>
    public sealed class ThumbButtonManager
    {
        private const int WM_COMMAND = 0x0111;
        private const int THBN_CLICKED = 0x1800;
        private readonly IntPtr hwnd;
        private readonly Dictionary<int, ThumbButton> buttons = new Dictionary<int, ThumbButton>();

        public ThumbButtonManager(IntPtr hwnd)
        {
            this.hwnd = hwnd;
        }

        public ThumbButton CreateThumbButton(int id, Icon icon, string tooltip)
        {
            return new ThumbButton(id, icon, tooltip);
        }

        /// <summary>
        /// Adds the buttons to the thumbnail, in their order.
        /// </summary>
        public void AddThumbButtons(params ThumbButton[] newButtons)
        {
            foreach (var button in newButtons)
                buttons[button.Id] = button;

            var list = Windows7Taskbar.TaskbarList;
            if (list == null) return;
            var data = newButtons.Select(b => new ThumbButtonData
            {
                dwMask = ThumbButtonMask.Icon | ThumbButtonMask.Tooltip | ThumbButtonMask.Flags,
                iId = (uint)b.Id,
                hIcon = b.Icon != null ? b.Icon.Handle : IntPtr.Zero,
                szTip = b.Tooltip ?? string.Empty,
                dwFlags = 0
            }).ToArray();
            list.ThumbBarAddButtons(hwnd, (uint)data.Length, data);
        }

        /// <summary>
        /// Runs the Clicked event of the button the message of the window tells of.
        /// </summary>
        public void DispatchMessage(ref Message m)
        {
            if (m.Msg != WM_COMMAND || (((long)m.WParam >> 16) & 0xffff) != THBN_CLICKED) return;
            ThumbButton button;
            if (buttons.TryGetValue((int)((long)m.WParam & 0xffff), out button))
                button.OnClicked();
        }
    }
}
