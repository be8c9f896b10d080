/*
 * Event kind bit flags; each value is a power of two, so they combine, and GetValue|GetTag gives
 * 264.
 */
using System;

namespace Stimulsoft.Report
{
    [Flags]
    public enum StiEventFlags
    {
        None,

        GetBookmark = 1,

        GetToolTip = 2,

        GetHyperlink = 4,

        GetTag = 8,

        GetPointer = 16,

        BeforePrint = 32,

        AfterPrint = 64,

        GetExcelValue = 128,

        GetValue = 256,

        GetCollapsed = 512,

        Rendering = 1024,

        /// <summary>
        /// HasScripts (8192) and Mark (0x4000, which is 16384) sit above Rendering's bit.
        /// </summary>
        HasScripts = 8192,

        Mark = 0x4000
    }
}
