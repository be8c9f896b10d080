/*
 * COM interop declarations for the MSDASC IDataSourceLocator dual interface and native structures.
 * The Guid and DispIds identify the interface and its members to COM, so changing them breaks the
 * binding. PromptNew returns an IDispatch object, and PromptEdit takes one by ref and returns a
 * bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MSDASC
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("2206CCB2-19C1-11D1-89E0-00C04FD7A829")]
    internal interface IDataSourceLocator
    {
        [DispId(1610743808)]
        int hWnd
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            [param: In]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object PromptNew();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743811)]
        bool PromptEdit([In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object ppADOConnection);
    }

    /// <summary>
    /// Sequential layout with 4-byte packing keeps native field order; pwszName marshals as a
    /// UTF-16 string pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    [ComConversionLoss]
    internal struct _COSERVERINFO
    {
        public uint dwReserved1;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwszName;

        [ComConversionLoss]
        public IntPtr pAuthInfo;

        public uint dwReserved2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct _RemotableHandle
    {
        public int fContext;
        public __MIDL_IWinTypes_0009 u;
    }

    /// <summary>
    /// Both fields sit at offset 0, so they overlap like a C union: one int read under either name.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 4)]
    internal struct __MIDL_IWinTypes_0009
    {
        [FieldOffset(0)]
        public int hInproc;

        [FieldOffset(0)]
        public int hRemote;
    }
}
