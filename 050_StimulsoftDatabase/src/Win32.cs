/*
 * Collects Windows message and virtual-key constants with P/Invoke declarations for posting
 * messages through user32 and for the ODBC driver manager in odbc32. The ODBC functions belong to
 * one handle lifecycle: allocate an environment, set its attributes, allocate a connection,
 * connect or browse, then disconnect and free the connection before the environment. Several ODBC
 * entry points have overloads that differ only in parameter types, so the argument types at the
 * call site decide which one binds.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Stimulsoft.Database;

[SecuritySafeCritical]
internal static class Win32
    {
    /// <summary>
    /// Non-client messages arrive when the mouse acts on a window's caption or border rather than
    /// its client area.
    /// </summary>
    public const int WM_NCLBUTTONDOWN = 0xA1;
    public const int WM_NCLBUTTONDBLCLK = 0xA3;
    public const int WM_NCRBUTTONDOWN = 0xA4;
    public const int WM_NCRBUTTONUP = 0xA5;
    public const int WM_LBUTTONDOWN = 0x201;
    public const int WM_LBUTTONUP = 0x202;
    public const int WM_LBUTTONDBLCLK = 0x203;
    public const int WM_RBUTTONDOWN = 0x204;
    public const int WM_RBUTTONUP = 0x205;

    /// <summary>
    /// Written in decimal, where 276 is 0x114 and 277 is 0x115.
    /// </summary>
    public const int WM_HSCROLL = 276; // Horizontal scroll
    public const int WM_VSCROLL = 277; // Vertical scroll

    public const int WM_SIZING = 0x214;

    public const int WM_KEYDOWN = 0x100;
    public const int WM_KEYUP = 0x101;
    public const int WM_CHAR = 0x102;

    /// <summary>
    /// Virtual-key codes compared against the wParam of key messages.
    /// </summary>
    public const int VK_RETURN = 0x0D;
    public const int VK_SPACE = 0x20;
    public const int VK_UP = 0x26;
    public const int VK_DOWN = 0x28;
    public const int VK_DELETE = 0x2E;

    /// <summary>
    /// Queues the message and returns without waiting; a zero result means posting failed.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "PostMessage")]
    public static extern IntPtr PostMessage(IntPtr Handle, int msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// Returns one data source per call, starting or continuing by Direction, into StringBuilders
    /// whose capacity must match the buffer lengths passed, and reports the real lengths;
    /// SQL_NO_DATA marks the end of the list.
    /// </summary>
    [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
    public static extern short SQLDataSources(
        IntPtr EnvironmentHandle,
        short Direction,
        StringBuilder ServerName,
        short BufferLength1,
        ref short NameLength1Ptr,
        StringBuilder Description,
        short BufferLength2,
        ref short NameLength2Ptr);

    [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
    public static extern int SQLDataSources(
        long EnvHandle,
        long Direction,
        StringBuilder ServerName,
        long ServerNameBufferLenIn,
        ref long ServerNameBufferLenOut,
        StringBuilder Driver,
        long DriverBufferLenIn,
        ref long DriverBufferLenOut);

    /// <summary>
    /// HandleType selects environment, connection or statement, and the new handle comes back
    /// through OutputHandle.
    /// </summary>
    [DllImport("odbc32.dll", CharSet = CharSet.Unicode)]
    public static extern short SQLAllocHandle(
         ushort HandleType,
         int InputHandle,
         out IntPtr OutputHandle);

    /// <summary>
    /// The ODBC version attribute must be set on an environment before any connection is allocated
    /// from it.
    /// </summary>
    [DllImport("odbc32.dll", SetLastError = true)]
    public static extern short SQLSetEnvAttr(
        IntPtr envHandle, 
        ushort attribute, 
        IntPtr attrValue, 
        int stringLength);

    [DllImport("odbc32.dll", CharSet = CharSet.Unicode)]
    public static extern short SQLFreeHandle(
        ushort HandleType,
        IntPtr InputHandle);

    /// <summary>
    /// Connects from a connection string; hwnd and fDriverCompletion decide whether the driver may
    /// prompt for missing fields, and the completed string is written to szConnStrOut.
    /// </summary>
    [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
    public static extern short SQLDriverConnect(
        IntPtr hdbc,
        IntPtr hwnd,
        string szConnStrIn,
        short cbConnStrIn,
        StringBuilder szConnStrOut,
        short cbConnStrOutMax,
        out short pcbConnStrOut,
        ushort fDriverCompletion);

    [DllImport("odbc32.dll")]
    public static extern short SQLAllocEnv(out IntPtr EnvironmentHandle);

    [DllImport("odbc32.dll")]
    public static extern short SQLAllocEnv(ref long EnvHandle);

    [DllImport("odbc32.dll")]
    public static extern short SQLAllocConnect(
        IntPtr EnvironmentHandle,
        out IntPtr ConnectionHandle);

    /// <summary>
    /// A connection must be disconnected before it is freed, and freed before its environment.
    /// </summary>
    [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
    public static extern short SQLDisconnect(IntPtr ConnectionHandle);

    [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
    public static extern short SQLFreeConnect(IntPtr ConnectionHandle);

    [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
    public static extern short SQLFreeEnv(IntPtr EnvironmentHandle);

    [DllImport("odbc32.dll")]
    public static extern short SQLAllocHandle(short hType, IntPtr inputHandle, out IntPtr outputHandle);

    [DllImport("odbc32.dll")]
    public static extern short SQLSetEnvAttr(IntPtr henv, int attribute, IntPtr valuePtr, int strLength);

    [DllImport("odbc32.dll")]
    public static extern short SQLFreeHandle(short hType, IntPtr handle);


    /// <summary>
    /// Called repeatedly: each SQL_NEED_DATA result lists in outString the attributes still needed,
    /// until the connection is made.
    /// </summary>
    [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
    public static extern short SQLBrowseConnect(
        IntPtr hconn,
        StringBuilder inString,
        short inStringLength,
        StringBuilder outString,
        short outStringLength,
        out short outLengthNeeded);
}
