/*
 * A ScrollViewer that adds horizontal scrolling from wheel tilt. It hooks the hosting window's
 * Win32 messages and turns WM_MOUSEHWHEEL deltas into changes of the horizontal offset.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System;
using System.Windows.Interop;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class StiScrollViewer : ScrollViewer
    {
        #region Fields
        private bool isInitHook = false;
        private const int WM_MOUSEHWHEEL = 0x020E;
        #endregion

        #region Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The hook is added at most once per instance, and only if AllowHorizontalScrolling is
            // true when the template is applied; clearing the property later does not remove it.
            if (AllowHorizontalScrolling == true && this.isInitHook == false)
            {
                this.isInitHook = true;
                var source = PresentationSource.FromVisual(this);
                var win = (HwndSource)source;
                win?.AddHook(Hook);
            }
        }

        private IntPtr Hook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The hook sees the messages of the whole window, so it scrolls this viewer and marks
            // the message handled.
            if (msg == WM_MOUSEHWHEEL)
            {
                var mouseDelta = GetWheelDeltaWParam(wParam);
                ScrollToHorizontalOffset(this.HorizontalOffset + mouseDelta);
                handled = true;
            }

            return IntPtr.Zero;
        }

        private static int GetWheelDeltaWParam(IntPtr wParam)
        {
            // The high word is read as signed: 0x0078 gives 120 (scroll right), and 0xFF88 gives
            // -120 (scroll left).
            return (short)HiWord(wParam);
        }

        private static ushort HiWord(IntPtr dwValue)
        {
            return (ushort)((long)dwValue >> 16 & 0xFFFF);
        }

        #endregion

        #region Properties

        public bool AllowHorizontalScrolling { get; set; } = true;

        #endregion
    }
}
