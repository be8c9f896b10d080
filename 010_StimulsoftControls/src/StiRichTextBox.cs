using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// A rich text box in the colours of the current theme.
    /// </summary>
    [ToolboxItem(false)]
    public class StiRichTextBox : RichTextBox, IStiVisualThemeControl
    {
        #region IStiVisualThemeControl
        public void RefreshThemeColors()
        {
            BackColor = StiUX.InputBackground;
            ForeColor = StiUX.Foreground;
        }
        #endregion

        #region Methods
        private const int WM_SETREDRAW = 0x000B;
        private int updateCount;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private static bool CanSetRedraw => Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// Stops the box from repainting while its text is changed, until the matching EndUpdate;
        /// calls nest.
        /// </summary>
        public void BeginUpdate()
        {
            if (updateCount++ == 0 && IsHandleCreated && CanSetRedraw)
                SendMessage(Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public void EndUpdate()
        {
            if (updateCount == 0 || --updateCount > 0) return;

            if (IsHandleCreated && CanSetRedraw)
                SendMessage(Handle, WM_SETREDRAW, (IntPtr)1, IntPtr.Zero);
            Invalidate();
        }
        #endregion

        public StiRichTextBox()
        {
            RefreshThemeColors();
        }
    }
}
