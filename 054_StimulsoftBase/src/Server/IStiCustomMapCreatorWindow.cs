/*
 * Defines a window contract: a dialog shown against a native handle, plus a read-only JSON string.
 */
using System;
using System.ComponentModel.Design;

namespace Stimulsoft.Base.Server
{
    public interface IStiCustomMapCreatorWindow
    {
        string ResultJson { get; }

        /// <summary>
        /// The nullable result allows three outcomes: true, false or null.
        /// </summary>
        bool? ShowDialog(IntPtr intPtr);
    }
}
