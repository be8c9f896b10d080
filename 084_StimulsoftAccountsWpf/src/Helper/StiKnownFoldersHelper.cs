/*
 * Looks up the user's Downloads folder through the Windows shell API. The call returns a native
 * string that is copied into a managed string and then freed.
 */
using System;
using System.Runtime.InteropServices;

namespace Stimulsoft.Accounts.Wpf.Helper
{
    // https://learn.microsoft.com/en-us/windows/win32/shell/knownfolderid#constants
    // FOLDERID_Downloads 	{374DE290-123F-4565-9164-39C4925E467B} 	User 	%USERPROFILE%\Downloads

    internal static class StiKnownFoldersHelper
    {
        [DllImport("Shell32.dll", EntryPoint = "SHGetKnownFolderPath")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr ppszPath);

        public static string GetDownloadsPath()
        {
            var guid = new Guid("{374DE290-123F-4565-9164-39C4925E467B}");
            // The result is an HRESULT, where zero or above means success.
            var lResult = SHGetKnownFolderPath(guid, 0x00004000, new IntPtr(0), out var result);

            if (lResult >= 0)
            {
                string path = Marshal.PtrToStringUni(result);
                // The shell allocates this buffer with the COM task allocator, so it must be freed
                // here once it is copied.
                Marshal.FreeCoTaskMem(result);
                return path;
            }

            // The HRESULT becomes the exception's error code, so callers can inspect it.
            throw new ExternalException("Unable to retrieve the known folder path. It may not be available on this system.", lResult);
        }
    }
}
