namespace Stimulsoft.Controls
{
    /// <summary>
    /// Windows message and control message numbers used by the controls that paint over native
    /// Windows controls.
    /// </summary>
    internal static class Win32
    {
        public const int WM_PAINT = 0x000F;
        public const int WM_ERASEBKGND = 0x0014;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_PRINTCLIENT = 0x0318;
        public const int DTM_GETDATETIMEPICKERINFO = 0x100E;
    }
}
