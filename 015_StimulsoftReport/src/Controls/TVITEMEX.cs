/*
 * Win32 TVITEMEX tree-view item structure, laid out in declaration order for platform invoke;
 * CharSet.Auto marshals pszText as Unicode on current Windows.
 */
using System;
using System.Runtime.InteropServices;

namespace Stimulsoft.Report.Controls
{
    /// <summary>
    /// https://msdn.microsoft.com/en-us/library/windows/desktop/bb773561(v=vs.85).aspx
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct TVITEMEX
    {
        /// <summary>
        /// Flags that tell which of the following members are valid.
        /// </summary>
        public int mask;
        public IntPtr hItem;
        public int state;
        public int stateMask;
        //var pointer => "* cchTextMax char" : pszText;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pszText;
        public int cchTextMax;
        public int iImage;
        public int iSelectedImage;
        public int cChildren;
        public IntPtr lParam;
        public int iIntegral;
    }
}
