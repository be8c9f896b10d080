/*
 * Copies font data out of a GDI font handle into a managed byte array through gdi32 P/Invoke
 * calls. GetFontData creates a memory device context and selects the font into it. It then asks
 * GDI for the size of the requested data and reads that many bytes into a pinned array. The
 * context is deleted in a finally block once a context has been created.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Stimulsoft.Form.Pdf.Export.Fonts
{
    internal class StiGdiFontData
    {
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern uint GetFontData(IntPtr hdc, uint dwTable, uint dwOffset, IntPtr pvBuffer, uint cjBuffer);

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteDC(IntPtr hdc);

        /// <summary>
        /// tableTag goes straight to GDI as dwTable; a value of 0 asks GDI for the whole font file
        /// rather than one table.
        /// </summary>
        public static byte[] GetFontData(IntPtr hFont, uint tableTag)
        {
            // IntPtr.Zero gives a memory DC compatible with the screen; it exists only so
            // GetFontData has a DC with the font selected.
            IntPtr hdc = CreateCompatibleDC(IntPtr.Zero);
            if (hdc == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Failed to select font into DC");
            }

            try
            {
                IntPtr oldFont = SelectObject(hdc, hFont);
                // SelectObject returns zero when the font cannot be selected, which stops the
                // method before any size query.
                if (oldFont == IntPtr.Zero)
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "Failed to select font into DC");

                // First get required buffer size
                uint size = GetFontData(hdc, tableTag, 0, IntPtr.Zero, 0);
                // GDI reports failure as 0xFFFFFFFF; a last error of 0 is replaced by -1 so the
                // exception never carries a success code.
                if (size == unchecked((uint)-1))
                {
                    int lastError = Marshal.GetLastWin32Error();
                    throw new Win32Exception(lastError == 0 ? -1 : lastError, "GetFontData failed to get size");
                }

                byte[] data = new byte[size];
                // Pinning stops the garbage collector from moving the array while GDI writes to
                // its raw address, and the inner finally frees the pin even when the read throws.
                GCHandle pinned = GCHandle.Alloc(data, GCHandleType.Pinned);
                try
                {
                    IntPtr buffer = pinned.AddrOfPinnedObject();
                    uint read = GetFontData(hdc, tableTag, 0, buffer, size);
                    if (read == unchecked((uint)-1))
                    {
                        int lastError = Marshal.GetLastWin32Error();
                        throw new Win32Exception(lastError == 0 ? -1 : lastError, "GetFontData failed to read data");
                    }

                    // Handle case where read size < expected size (data might be truncated/padded)
                    if (read != size)
                        throw new InvalidOperationException($"Read size {read} does not match expected {size}");
                }
                finally
                {
                    pinned.Free();
                }

                return data;
            }
            finally
            {
                DeleteDC(hdc);
            }
        }
    }
}
