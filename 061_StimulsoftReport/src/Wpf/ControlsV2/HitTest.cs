namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The Win32 WM_NCHITTEST results that a window's message hook returns to say which part of its frame the mouse is
    /// over (caption, sides, corners), so that Windows moves or resizes it.
    /// </summary>
    internal enum HitTest
    {
        HTCAPTION = 2,
        HTLEFT = 10,
        HTRIGHT = 11,
        HTTOP = 12,
        HTTOPLEFT = 13,
        HTTOPRIGHT = 14,
        HTBOTTOM = 15,
        HTBOTTOMLEFT = 16,
        HTBOTTOMRIGHT = 17
    }
}
