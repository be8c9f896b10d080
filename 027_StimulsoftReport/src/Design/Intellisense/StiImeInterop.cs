using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Intellisense;

/// <summary>
/// Native imm32 P/Invoke used by the code editors: moves the IME composition and candidate
/// windows next to the caret and reads the committed string of a finished composition.
/// </summary>
internal static class StiImeInterop
{
    public const int WM_SETFOCUS            = 0x0007;
    public const int WM_IME_STARTCOMPOSITION = 0x010D;
    public const int WM_IME_ENDCOMPOSITION  = 0x010E;
    public const int WM_IME_COMPOSITION     = 0x010F;
    public const int WM_IME_CHAR            = 0x0286;

    public const int GCS_COMPSTR    = 0x0008;
    public const int GCS_RESULTSTR  = 0x0800;

    private const int CFS_POINT     = 0x0002;
    private const int CFS_CANDIDATEPOS = 0x0040;
    private const uint IACE_DEFAULT = 0x0010;

    [DllImport("imm32.dll")] private static extern IntPtr ImmGetContext(IntPtr hWnd);
    [DllImport("imm32.dll")] private static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hImc);
    [DllImport("imm32.dll")] private static extern bool ImmSetCompositionWindow(IntPtr hImc, ref COMPOSITIONFORM lpCompForm);
    [DllImport("imm32.dll")] private static extern bool ImmSetCandidateWindow(IntPtr hImc, ref CANDIDATEFORM lpCandidate);
    /// <summary>
    /// Lengths passed to and returned by this call are in bytes, not characters, so the buffer is a
    /// byte array.
    /// </summary>
    [DllImport("imm32.dll", CharSet = CharSet.Unicode)] private static extern int ImmGetCompositionStringW(IntPtr hImc, int dwIndex, byte[] lpBuf, int dwBufLen);
    [DllImport("imm32.dll")] private static extern bool ImmAssociateContextEx(IntPtr hWnd, IntPtr hImc, uint dwFlags);

    /// <summary>
    /// (Re)create the window's default IME context.
    /// </summary>
    public static void EnableForWindow(IntPtr hWnd)
    {
        // A null context with IACE_DEFAULT restores the window's default input context.
        try
        {
            ImmAssociateContextEx(hWnd, IntPtr.Zero, IACE_DEFAULT);
        }
        catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
        {
            // Without imm32 (Mono) the editor keeps the runtime's own input; the failure ended the window that got the focus.
        }
    }

    /// <summary>
    /// Position the composition and candidate windows. <paramref name="caretClientPos"/> is
    /// the caret location in the window's client coordinates; <paramref name="lineHeight"/>
    /// stacks the candidate window just below the composition window.
    /// </summary>
    public static void SetWindowPosition(IntPtr hWnd, Point caretClientPos, int lineHeight)
    {
        // A zero context means the window has no input context, so there is nothing to position.
        // Every context obtained here is released in the finally block.
        var hImc = ImmGetContext(hWnd);
        if (hImc == IntPtr.Zero)
            return;

        try
        {
            // CFS_POINT places the composition window at the point, in the window's client
            // coordinates. The area rectangle stays zero.
            var composition = new COMPOSITIONFORM
            {
                DwStyle = CFS_POINT,
                PtCurrentPos = new POINT { X = caretClientPos.X, Y = caretClientPos.Y }
            };
            ImmSetCompositionWindow(hImc, ref composition);

            // Candidate list 0 is placed one line below the caret. For example, a caret at (40,
            // 100) with lineHeight 16 places the list at (40, 116).
            var candidate = new CANDIDATEFORM
            {
                DwIndex = 0,
                DwStyle = CFS_CANDIDATEPOS,
                PtCurrentPos = new POINT { X = caretClientPos.X, Y = caretClientPos.Y + lineHeight }
            };
            ImmSetCandidateWindow(hImc, ref candidate);
        }
        finally
        {
            ImmReleaseContext(hWnd, hImc);
        }
    }

    /// <summary>
    /// The committed string (UTF-16) of a finished IME composition, or null when the message
    /// carries no result string.
    /// </summary>
    public static string GetResultString(IntPtr hWnd)
    {
        var hImc = ImmGetContext(hWnd);
        if (hImc == IntPtr.Zero)
            return null;

        try
        {
            // A first call with no buffer asks for the byte size only. Zero means no result
            // string, and negative values are error codes; both give null.
            var length = ImmGetCompositionStringW(hImc, GCS_RESULTSTR, null, 0);
            if (length <= 0)
                return null;

            var buffer = new byte[length];
            ImmGetCompositionStringW(hImc, GCS_RESULTSTR, buffer, length);
            // Decodes exactly length bytes as UTF-16, with no terminator. For example, 6 bytes
            // give 3 characters.
            return Encoding.Unicode.GetString(buffer, 0, length);
        }
        finally
        {
            ImmReleaseContext(hWnd, hImc);
        }
    }

    #region Structures
    private struct POINT { public int X, Y; }
    private struct RECT { public int Left, Top, Right, Bottom; }

    /// <summary>
    /// The field order and RcArea must match the native layout even though RcArea is never set.
    /// Otherwise the native side reads past the struct.
    /// </summary>
    private struct COMPOSITIONFORM
    {
        public int DwStyle;
        public POINT PtCurrentPos;
        public RECT RcArea;
    }

    private struct CANDIDATEFORM
    {
        public int DwIndex;
        public int DwStyle;
        public POINT PtCurrentPos;
        public RECT RcArea;
    }
    #endregion
}
