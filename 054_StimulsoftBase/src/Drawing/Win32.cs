using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The native drawing calls that Base's callers make (the accounts' image helper frees the GDI bitmap it copies).
    /// </summary>
    [SecuritySafeCritical]
    public static class Win32
    {
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
