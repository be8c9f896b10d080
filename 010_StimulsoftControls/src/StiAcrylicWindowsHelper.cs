/*
 * Turns on the acrylic blur-behind accent for a native window. It fills an accent policy, copies
 * it into unmanaged memory and passes a pointer to it to the user32 SetWindowCompositionAttribute
 * call. The tint colour is first converted to the byte order that call reads.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Stimulsoft.Controls
{
    public static class StiAcrylicWindowsHelper
    {
        internal enum ACCENT
        {
            DISABLED = 0,
            ENABLE_GRADIENT = 1,
            ENABLE_TRANSPARENTGRADIENT = 2,
            ENABLE_BLURBEHIND = 3,
            ENABLE_ACRYLICBLURBEHIND = 4,
            INVALID_STATE = 5
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct AccentPolicy
        {
            public ACCENT AccentState;
            public uint AccentFlags;
            public uint GradientColor;
            public uint AnimationId;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct WindowCompositionAttributeData
        {
            public WindowCompositionAttribute Attribute;
            public IntPtr Data;
            public int SizeOfData;
        }

        internal enum WindowCompositionAttribute
        {
            ACCENT_POLICY = 19
        }

        [DllImport("user32.dll")]
        private static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);

        public static void EnableAcrylic(IntPtr handle, Color blurColor)
        {
            var accent = new AccentPolicy();
            // The struct is 16 bytes: a four-byte enum followed by three uints, laid out in
            // declaration order.
            var accentStructSize = Marshal.SizeOf(accent);

            accent.AccentFlags = 0x01E0;
            accent.GradientColor = ToAbgr(blurColor);
            accent.AccentState = ACCENT.ENABLE_ACRYLICBLURBEHIND;

            var accentPtr = Marshal.AllocHGlobal(accentStructSize);
            Marshal.StructureToPtr(accent, accentPtr, false);

            var data = new WindowCompositionAttributeData
            {
                Attribute = WindowCompositionAttribute.ACCENT_POLICY,
                SizeOfData = accentStructSize,
                Data = accentPtr
            };

            SetWindowCompositionAttribute(handle, ref data);
            // The buffer is freed straight after the call, so the unmanaged copy lives only for
            // that call.
            Marshal.FreeHGlobal(accentPtr);
        }

        /// <summary>
        /// Packs alpha, blue, green and red from the high byte to the low byte; for example A=128,
        /// R=255, G=0, B=0 gives 0x800000FF.
        /// </summary>
        private static uint ToAbgr(Color color) => ((uint)color.A << 24) | ((uint)color.B << 16) | ((uint)color.G << 8) | color.R;
    }
}
