using System;
using System.Runtime.InteropServices;

namespace Stimulsoft.Controls.DesktopIntegration.ThumbnailButtons
{
    /// <summary>
    /// A thumbnail button as the shell takes it (THUMBBUTTON).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct ThumbButtonData
    {
        public ThumbButtonMask dwMask;
        public uint iId;
        public uint iBitmap;
        public IntPtr hIcon;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szTip;
        public uint dwFlags;
    }
}
