/*
 * Edits Markdown source in a RichTextBox and styles it with a fixed series of regex passes over
 * the whole text. Each pass selects its matches and sets color and font, so later passes overwrite
 * earlier ones. HighlightMarkdown, called directly or through SetPalette, suspends redraw and
 * notifications, resets the base style, runs the passes, then restores selection and scroll. Win32
 * edit messages translate between wrapped display lines and newline-counted source lines. WndProc
 * raises VScroll and HScroll after scroll, wheel or key-up messages when a position changed.
 * Shortcuts go to plain-text clipboard handling and Markdown insertion helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// A RichTextBox for editing Markdown source, with syntax coloring and font styles.
    ///
    /// Highlighting only changes the character formatting: the caret, the selection and the
    /// scroll position are restored afterwards, so the host can re-highlight at any time.
    /// </summary>
    internal sealed class StiMarkdownTextBox : RichTextBox
    {
        /// <summary>
        /// Color set read by SetPalette and the highlighting passes. Background and Foreground
        /// become BackColor and ForeColor, which ResetAll then paints over the whole text. Heading
        /// colors headings and link brackets, Emphasis bold, italic, list markers, table separators
        /// and image brackets, Url link targets and autolinks, Code code spans and brace
        /// expressions, Comment rules, quotes and strikeout, and Html tags.
        /// </summary>
        internal sealed class EditorPalette
        {
            public Color Background;
            public Color Foreground;
            public Color Heading;
            public Color Emphasis;
            public Color Url;
            public Color Code;
            public Color Comment;
            public Color Html;
        }

        /// <summary>
        /// Shared static instances with public mutable fields, so changing a field affects every
        /// editor that uses that palette object.
        /// </summary>
        public static readonly EditorPalette DarkPalette = new EditorPalette
        {
            Background = Color.FromArgb(0x27, 0x2b, 0x33),
            Foreground = Color.FromArgb(0xd8, 0xdd, 0xe3),
            Heading = Color.FromArgb(0x5b, 0xc2, 0xa8),
            Emphasis = Color.FromArgb(0xf9, 0x90, 0x56),
            Url = Color.FromArgb(0x99, 0xc6, 0x79),
            Code = Color.FromArgb(0xe5, 0xc8, 0x7e),
            Comment = Color.FromArgb(0x6e, 0x73, 0x83),
            Html = Color.FromArgb(0xc5, 0x94, 0xc5)
        };

        public static readonly EditorPalette LightPalette = new EditorPalette
        {
            Background = Color.White,
            Foreground = Color.FromArgb(0x24, 0x29, 0x2e),
            Heading = Color.FromArgb(0x00, 0x5c, 0xc5),
            Emphasis = Color.FromArgb(0xd7, 0x3a, 0x49),
            Url = Color.FromArgb(0x03, 0x66, 0xd6),
            Code = Color.FromArgb(0x88, 0x55, 0x00),
            Comment = Color.FromArgb(0x6a, 0x73, 0x7d),
            Html = Color.FromArgb(0x6f, 0x42, 0xc1)
        };

        /// <summary>
        /// Starts as the dark palette until SetPalette is called; every highlighting pass reads its
        /// colors from here.
        /// </summary>
        private EditorPalette palette = DarkPalette;
        /// <summary>
        /// Keyed by point size with one decimal plus the numeric style, for example "14.0|1" for
        /// 14pt bold. The fonts are owned by this control and disposed in Dispose.
        /// </summary>
        private readonly Dictionary<string, Font> fontCache = new Dictionary<string, Font>();

        /// <summary>
        /// -1 is never a real line index, so the first handled message always raises VScroll.
        /// Afterwards these hold the last reported positions, so events fire only on change.
        /// </summary>
        private int lastFirstVisible = -1;
        private int lastHorizontalPos = -1;
        /// <summary>
        /// Re-entrancy guard: HighlightMarkdown moves the selection many times, and a nested call
        /// during that work returns immediately.
        /// </summary>
        private bool highlighting;

        #region Win32

        /// <summary>
        /// WndProc checks scroll positions only after these four messages.
        /// </summary>
        private const int WM_VSCROLL = 0x0115;
        private const int WM_HSCROLL = 0x0114;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SETREDRAW = 0x000B;
        private const int EM_GETFIRSTVISIBLELINE = 0xCE;
        private const int EM_GETLINECOUNT = 0xBA;
        private const int EM_LINESCROLL = 0xB6;
        private const int EM_LINEINDEX = 0xBB;
        /// <summary>
        /// Used by HighlightMarkdown to save, zero and restore the notification mask around its
        /// formatting work.
        /// </summary>
        private const int EM_GETEVENTMASK = 1083;
        private const int EM_SETEVENTMASK = 1093;
        /// <summary>
        /// These fill or read a POINT holding the scroll offset in pixels, which is why the ref
        /// POINT overload below exists.
        /// </summary>
        private const int EM_GETSCROLLPOS = 1245;
        private const int EM_SETSCROLLPOS = 1246;
        private const int SB_HORZ = 0x0000;
        private const int SIF_RANGE = 0x0001;
        private const int SIF_PAGE = 0x0002;
        private const int SIF_POS = 0x0004;
        /// <summary>
        /// Asks GetScrollInfo for range, page size and position together.
        /// </summary>
        private const int SIF_ALL = SIF_RANGE | SIF_PAGE | SIF_POS;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Overload for EM_GETSCROLLPOS and EM_SETSCROLLPOS, which pass the POINT by reference in
        /// lParam.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref NativeFunctions.POINT lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool GetScrollInfo(IntPtr hwnd, int fnBar, ref SCROLLINFO lpsi);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);

        #endregion Win32

        #region Scroll notifications to the host

        /// <summary>
        /// Fired whenever the first visible line changes.
        /// Subscribe to synchronize a mirrored preview.
        /// </summary>
        public new event EventHandler VScroll;

        /// <summary>
        /// Fired whenever the horizontal scroll position changes. Subscribe to synchronize a
        /// mirrored preview.
        /// </summary>
        public new event EventHandler HScroll;

        #endregion

        #region Geometry and range queries

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int FirstVisibleLine
        {
            // Zero-based index of the topmost wrapped display line, not the source line.
            get { return NativeFunctions.SendMessage(this.Handle, EM_GETFIRSTVISIBLELINE, 0, 0); }
            set
            {
                // EM_LINESCROLL takes a relative count, so the setter scrolls by the difference.
                // Example: current 10, value 4, so it scrolls by -6 lines.
                var current = NativeFunctions.SendMessage(this.Handle, EM_GETFIRSTVISIBLELINE, 0, 0);
                var delta = value - current;
                if (delta != 0)
                    NativeFunctions.SendMessage(this.Handle, EM_LINESCROLL, 0, delta);
            }
        }

        /// <summary>
        /// Counts display lines, so one long wrapped paragraph counts as several.
        /// </summary>
        public int LineCount => NativeFunctions.SendMessage(this.Handle, EM_GETLINECOUNT, 0, 0);

        /// <summary>
        /// Estimate that assumes every line is Font.Height tall, with both factors clamped to at
        /// least 1. Example: 300 px client height with a 15 px font gives 20.
        /// </summary>
        public int VisibleLineCount => Math.Max(1, this.ClientSize.Height / Math.Max(1, this.Font.Height));

        public int FirstVisibleSourceLine
        {
            get
            {
                int wrappedLine = this.FirstVisibleLine;
                int charIndex = NativeFunctions.SendMessage(this.Handle, EM_LINEINDEX, wrappedLine, 0);
                if (charIndex <= 0) return 0;

                return CountNewlines(this.Text, charIndex);
            }
        }

        public int SourceLineCount
        {
            get
            {
                // Counts only '\n'. Empty text gives 1, and a trailing newline adds one more empty
                // line.
                string text = this.Text;
                int lines = 1;
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '\n') lines++;
                }
                return lines;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HorizontalScrollPos
        {
            get
            {
                var pt = new NativeFunctions.POINT();
                // Only x is used here; the vertical offset is ignored.
                SendMessage(this.Handle, EM_GETSCROLLPOS, IntPtr.Zero, ref pt);
                return pt.x;
            }
            set
            {
                // Reads the current point first, so the vertical offset is written back unchanged
                // and only x moves. Negative values are clamped to 0.
                var pt = new NativeFunctions.POINT();
                SendMessage(this.Handle, EM_GETSCROLLPOS, IntPtr.Zero, ref pt);
                if (pt.x == value) return;
                pt.x = Math.Max(0, value);
                SendMessage(this.Handle, EM_SETSCROLLPOS, IntPtr.Zero, ref pt);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double VerticalScrollRatio
        {
            get
            {
                int maxFirst = Math.Max(0, LineCount - VisibleLineCount);
                return maxFirst == 0 ? 0.0 : (double)FirstVisibleLine / maxFirst;
            }
            set
            {
                int maxFirst = Math.Max(0, LineCount - VisibleLineCount);
                int target = (int)Math.Round(value * maxFirst);
                int delta = target - FirstVisibleLine;
                if (delta != 0)
                    NativeFunctions.SendMessage(this.Handle, EM_LINESCROLL, 0, delta);
            }
        }

        /// <summary>
        /// Sequential layout mirroring Win32 SCROLLINFO. cbSize must be set to the struct size
        /// before GetScrollInfo is called.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SCROLLINFO
        {
            public uint cbSize;
            public uint fMask;
            public int nMin;
            public int nMax;
            public uint nPage;
            public int nPos;
            public int nTrackPos;
        }

        protected override void WndProc(ref Message m)
        {
            // The base call runs first so the control has already applied the scroll before the
            // positions are read.
            base.WndProc(ref m);

            // Key-up is included so that keyboard navigation that moves the view is also reported.
            if (m.Msg != WM_VSCROLL && m.Msg != WM_HSCROLL && m.Msg != WM_MOUSEWHEEL && m.Msg != WM_KEYUP)
                return;

            var firstVisible = this.FirstVisibleLine;
            if (firstVisible != lastFirstVisible)
            {
                lastFirstVisible = firstVisible;
                VScroll?.Invoke(this, EventArgs.Empty);
            }

            var horzPos = this.HorizontalScrollPos;
            if (horzPos != lastHorizontalPos)
            {
                lastHorizontalPos = horzPos;
                HScroll?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Cached fonts are freed only on explicit disposal, before the base control goes away.
            if (disposing)
            {
                foreach (var font in fontCache.Values)
                    font.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Counts '\n' in the range [0, min(upTo, length)). This equals the zero-based source line
        /// of position upTo.
        /// </summary>
        private static int CountNewlines(string text, int upTo)
        {
            int count = 0;
            int limit = Math.Min(upTo, text.Length);
            for (int i = 0; i < limit; i++)
            {
                if (text[i] == '\n') count++;
            }
            return count;
        }

        private static int LineStart(string text, int index)
        {
            if (index <= 0 || text.Length == 0) return 0;
            if (index > text.Length) index = text.Length;
            // The search starts at index - 1, so a newline at index itself belongs to the line it
            // ends. In "ab\ncd", index 4 gives 3 and index 2 gives 0.
            int nl = text.LastIndexOf('\n', index - 1);
            return nl < 0 ? 0 : nl + 1;
        }

        /// <summary>
        /// Returns the position of the first '\n' at or after index (the newline itself is
        /// excluded), or the text length. In "ab\ncd", index 0 gives 2.
        /// </summary>
        private static int LineEnd(string text, int index)
        {
            if (index < 0) index = 0;
            if (index >= text.Length) return text.Length;
            int nl = text.IndexOf('\n', index);
            return nl < 0 ? text.Length : nl;
        }

        /// <summary>
        /// Gets the wrapped line that starts at the <paramref name="sourceLine"/>-th source line
        /// (zero-based, counted by newlines).
        /// </summary>
        public int GetWrappedLineForSourceLine(int sourceLine)
        {
            if (sourceLine <= 0) return 0;

            string text = this.Text;
            int newlines = 0;
            // If the text has fewer newlines than sourceLine, the end of the text is used, which
            // yields the last wrapped line.
            int charIndex = text.Length;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    newlines++;
                    if (newlines == sourceLine)
                    {
                        charIndex = i + 1;
                        break;
                    }
                }
            }
            return this.GetLineFromCharIndex(charIndex);
        }

        public (int max, int page) GetHorizontalScrollRange()
        {
            var info = new SCROLLINFO
            {
                cbSize = (uint)Marshal.SizeOf(typeof(SCROLLINFO)),
                fMask = SIF_ALL
            };
            // A failed query reports (0, 0). nMin and nPos are read but not returned.
            if (!GetScrollInfo(this.Handle, SB_HORZ, ref info))
                return (0, 0);
            return (info.nMax, (int)info.nPage);
        }

        public void HideNativeScrollBars()
        {
            // Only hides the bars; the ScrollBars property is left unchanged.
            ShowScrollBar(this.Handle, 3 /* SB_BOTH */, false);
        }

        #endregion

        #region Editing commands

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const Keys ControlModifier = Keys.Control;
            const Keys ShiftModifier = Keys.Shift;

            // keyData is compared exactly, so a combination with extra modifiers, such as
            // Ctrl+Shift+C, falls through to the base handling. Returning true keeps RichTextBox
            // from doing its own rich-text clipboard work.
            switch (keyData)
            {
                case Keys.C | ControlModifier:
                case Keys.Insert | ControlModifier:
                    CopyMarkdown();
                    return true;
                case Keys.X | ControlModifier:
                case Keys.Delete | ShiftModifier:
                    // With no selection, cut does nothing, but the key is still consumed.
                    if (this.SelectionLength > 0)
                    {
                        CopyMarkdown();
                        this.SelectedText = string.Empty;
                    }
                    return true;
                case Keys.V | ControlModifier:
                case Keys.Insert | ShiftModifier:
                    PasteMarkdown();
                    return true;
                case Keys.Delete | ControlModifier:
                    DeleteWordForward();
                    return true;
                case Keys.E | ControlModifier:
                case Keys.J | ControlModifier:
                case Keys.R | ControlModifier:
                    // Swallow the rich-text paragraph alignment shortcuts.
                    return true;
                case Keys.A | ControlModifier:
                    this.SelectAll();
                    return true;
                case Keys.B | ControlModifier:
                    Wrap("**", "**", "bold");
                    return true;
                case Keys.I | ControlModifier:
                    Wrap("*", "*", "italic");
                    return true;
                case Keys.K | ControlModifier:
                    // With a selection, the selected text becomes the link text and is followed by
                    // a fixed sample URL.
                    Wrap("[", "](https://example.com)", "text");
                    return true;
                case Keys.F | ControlModifier:
                case Keys.H | ControlModifier:
                    // Both shortcuts raise the same event with empty args, so a handler cannot
                    // tell find from replace.
                    FindRequested?.Invoke(this, EventArgs.Empty);
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>A request for the search box to open (Ctrl+F / Ctrl+H).</summary>
        public event EventHandler FindRequested;

        /// <summary>
        /// Custom clipboard format name, stored alongside Unicode text.
        /// </summary>
        private const string MarkdownClipboardFormat = "text/markdown";

        private void CopyMarkdown()
        {
            if (this.SelectionLength <= 0) return;
            var text = this.SelectedText;
            if (string.IsNullOrEmpty(text)) return;

            // Only the markdown and plain-text formats are placed, so no coloring
            // is carried over to the paste target.
            try
            {
                var data = new DataObject();
                data.SetData(MarkdownClipboardFormat, text);
                data.SetData(DataFormats.UnicodeText, text);
                // Passing true keeps the data on the clipboard after the application exits. Any
                // clipboard failure, for example a clipboard held by another process, is
                // swallowed, and the copy is lost silently.
                Clipboard.SetDataObject(data, true);
            }
            catch
            {
            }
        }

        private void PasteMarkdown()
        {
            string text = null;
            try
            {
                var data = Clipboard.GetDataObject();
                if (data != null)
                {
                    // Prefers the Markdown format and falls back to Unicode text when the first is
                    // missing or empty. Any clipboard exception cancels the paste.
                    if (data.GetDataPresent(MarkdownClipboardFormat))
                        text = data.GetData(MarkdownClipboardFormat) as string;
                    if (string.IsNullOrEmpty(text) && data.GetDataPresent(DataFormats.UnicodeText))
                        text = data.GetData(DataFormats.UnicodeText) as string;
                }
            }
            catch
            {
                return;
            }

            if (string.IsNullOrEmpty(text)) return;
            // Replaces the current selection, or inserts at the caret when nothing is selected.
            this.SelectedText = text;
        }

        private void DeleteWordForward()
        {
            if (this.SelectionLength > 0)
            {
                this.SelectedText = string.Empty;
                return;
            }

            string text = this.Text;
            int start = base.SelectionStart;
            if (start >= text.Length) return;
            int end = start;
            // Three runs are possible: whitespace up to but not including a newline; letters or
            // digits plus trailing spaces; or a run of other symbols. Example: "foo  bar" with the
            // caret at 0 deletes "foo  ".
            if (char.IsWhiteSpace(text[end]))
            {
                while (end < text.Length && char.IsWhiteSpace(text[end]) && text[end] != '\n') end++;
            }
            else if (char.IsLetterOrDigit(text[end]))
            {
                while (end < text.Length && char.IsLetterOrDigit(text[end])) end++;
                while (end < text.Length && text[end] == ' ') end++;
            }
            else
            {
                while (end < text.Length && !char.IsLetterOrDigit(text[end]) && !char.IsWhiteSpace(text[end])) end++;
            }

            // Guarantees that at least one character goes. A caret on '\n' matches none of the
            // runs and deletes just the newline.
            if (end == start) end++;
            base.Select(start, end - start);
            this.SelectedText = string.Empty;
        }

        /// <summary>
        /// Public entry points with the same behaviour as the keyboard shortcuts.
        /// </summary>
        public void CutText()
        {
            if (this.SelectionLength <= 0) return;
            CopyMarkdown();
            this.SelectedText = string.Empty;
        }

        public void CopyText() => CopyMarkdown();

        public void PasteText() => PasteMarkdown();

        /// <summary>
        /// Wraps the selection in <paramref name="prefix"/>/<paramref name="suffix"/>, or inserts
        /// the <paramref name="placeholder"/> between them when nothing is selected and places the
        /// editing selection there.
        /// </summary>
        public void Wrap(string prefix, string suffix, string placeholder = "")
        {
            int start = base.SelectionStart;
            int length = this.SelectionLength;
            // The selected text is captured before it is replaced. Example: selecting "word" at
            // index 10 with "**" produces "**word**" and keeps 12..16 selected.
            var selected = this.SelectedText ?? string.Empty;

            // With nothing selected and an empty placeholder, the else branch inserts prefix and
            // suffix and leaves the caret between them with length 0.
            if (length == 0 && !string.IsNullOrEmpty(placeholder))
            {
                this.SelectedText = prefix + placeholder + suffix;
                base.SelectionStart = start + prefix.Length;
                this.SelectionLength = placeholder.Length;
            }
            else
            {
                this.SelectedText = prefix + selected + suffix;
                base.SelectionStart = start + prefix.Length;
                this.SelectionLength = length;
            }
        }

        /// <summary>Adds <paramref name="prefix"/> (e.g. a heading or quote marker) at the
        /// start of every source line the selection touches, keeping the selection on them.</summary>
        public void PrefixLine(string prefix)
        {
            PrefixSelectedLines(prefix, false);
        }

        /// <summary>Turns the source lines the selection touches into a "1. 2. 3." ordered
        /// list, keeping the selection on them.</summary>
        public void NumberSelectedLines()
        {
            PrefixSelectedLines(string.Empty, true);
        }

        private void PrefixSelectedLines(string prefix, bool numbered)
        {
            string text = this.Text;
            int selStart = base.SelectionStart;
            int selLength = this.SelectionLength;

            if (selLength == 0)
            {
                // With no selection, the prefix goes at the start of the caret's line, and the
                // caret shifts by the inserted length to stay on the same character. Numbered mode
                // always inserts "1. " here.
                int lineStart = LineStart(text, selStart);
                string inserted = numbered ? "1. " : prefix;
                base.SelectionStart = lineStart;
                this.SelectionLength = 0;
                this.SelectedText = inserted;
                base.SelectionStart = selStart + inserted.Length;
                this.SelectionLength = 0;
                return;
            }

            int blockStart = LineStart(text, selStart);
            // Uses the last selected character, so a selection that ends right after a newline
            // does not pull in the next line. Example: selecting "ab\n" in "ab\ncd" gives the
            // block "ab".
            int blockEnd = LineEnd(text, selStart + selLength - 1);
            base.SelectionStart = blockStart;
            this.SelectionLength = blockEnd - blockStart;

            // Splits on '\n' alone and each line is numbered from 1, so "x\ny" becomes "1. x\n2.
            // y". The whole rewritten block stays selected.
            var lines = this.SelectedText.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = (numbered ? (i + 1).ToString() + ". " : prefix) + lines[i];
            }

            string replacement = string.Join("\n", lines);
            this.SelectedText = replacement;
            base.SelectionStart = blockStart;
            this.SelectionLength = replacement.Length;
        }

        /// <summary>
        /// Inserts a block of text after the selection, leaving the caret after the
        /// inserted text.
        /// </summary>
        public void InsertBlock(string text)
        {
            // Inserts after the selection instead of replacing it.
            int start = base.SelectionStart + this.SelectionLength;
            base.SelectionStart = start;
            this.SelectionLength = 0;
            this.SelectedText = text;
            base.SelectionStart = start + text.Length;
            this.SelectionLength = 0;
        }

        #endregion

        #region Palette + theme

        public void SetPalette(EditorPalette p)
        {
            this.palette = p;
            // Back and fore colors are set before highlighting because ResetAll repaints the text
            // with them.
            this.BackColor = p.Background;
            this.ForeColor = p.Foreground;
            HighlightMarkdown();
        }

        #endregion

        #region Highlighting

        public void HighlightMarkdown()
        {
            if (highlighting) return;
            highlighting = true;
            int savedStart = base.SelectionStart;
            int savedLength = this.SelectionLength;
            var savedScroll = new NativeFunctions.POINT();
            SendMessage(this.Handle, EM_GETSCROLLPOS, IntPtr.Zero, ref savedScroll);
            // Saves the notification mask, then disables redraw and all notifications. Otherwise
            // every selection move during the passes would repaint and notify the parent.
            int savedEvents = SendMessage(this.Handle, EM_GETEVENTMASK, IntPtr.Zero, IntPtr.Zero);
            SendMessage(this.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
            SendMessage(this.Handle, EM_SETEVENTMASK, IntPtr.Zero, IntPtr.Zero);

            try
            {
                // Clears styles from earlier runs, so formatting whose markers were deleted
                // disappears.
                ResetAll();

                string text = this.Text;
                // The early return on empty text still runs the finally block, so state is
                // restored either way.
                if (text.Length == 0) return;

                // Order matters because each pass replaces both color and font over its matches
                // and scans the whole text regardless of earlier passes. Block constructs go
                // first, then headings, then inline spans, with HTML tags last.
                ApplyRegex(RxFencedCode, text, palette.Code, FontStyle.Regular);
                ApplyRegex(RxIndentCode, text, palette.Code, FontStyle.Regular);
                ApplyRegex(RxTableSep, text, palette.Emphasis, FontStyle.Bold);
                ApplyRegex(RxThematic, text, palette.Comment, FontStyle.Regular);
                ApplyRegex(RxBlockquote, text, palette.Comment, FontStyle.Italic);
                ApplyRegex(RxListMarker, text, palette.Emphasis, FontStyle.Bold);

                for (int i = 0; i < RxHeadings.Length; i++)
                    ApplyHeading(RxHeadings[i], text, i + 1);

                ApplyRegex(RxImageBracket, text, palette.Emphasis, FontStyle.Regular);
                ApplyRegex(RxLinkBracket, text, palette.Heading, FontStyle.Regular);
                ApplyRegex(RxLinkUrl, text, palette.Url, FontStyle.Underline);
                ApplyRegex(RxAutolink, text, palette.Url, FontStyle.Underline);
                ApplyRegex(RxBoldItalic, text, palette.Emphasis, FontStyle.Bold | FontStyle.Italic);
                ApplyRegex(RxBold, text, palette.Emphasis, FontStyle.Bold);
                ApplyRegex(RxItalic, text, palette.Emphasis, FontStyle.Italic);
                ApplyRegex(RxStrike, text, palette.Comment, FontStyle.Strikeout);
                ApplyRegex(RxInlineCode, text, palette.Code, FontStyle.Regular);
                ApplyRegex(RxExpression, text, palette.Code, FontStyle.Regular);
                ApplyRegex(RxHtmlTag, text, palette.Html, FontStyle.Regular);
            }
            finally
            {
                base.SelectionStart = savedStart;
                this.SelectionLength = savedLength;
                // The selection is restored before the scroll point. If the caret then lies
                // outside the client area minus a margin of at least 4 px, the view is scrolled to
                // it.
                SendMessage(this.Handle, EM_SETSCROLLPOS, IntPtr.Zero, ref savedScroll);
                var caretPoint = this.GetPositionFromCharIndex(savedStart);
                int caretMargin = Math.Max(this.Font.Height, 4);
                if (caretPoint.Y < 0 || caretPoint.Y > this.ClientSize.Height - caretMargin ||
                    caretPoint.X < 0 || caretPoint.X > this.ClientSize.Width - caretMargin)
                {
                    this.ScrollToCaret();
                }

                SendMessage(this.Handle, EM_SETEVENTMASK, IntPtr.Zero, (IntPtr)savedEvents);
                // Redraw is re-enabled last. Invalidate is needed because turning WM_SETREDRAW
                // back on does not repaint by itself.
                SendMessage(this.Handle, WM_SETREDRAW, (IntPtr)1, IntPtr.Zero);
                this.Invalidate();
                highlighting = false;
            }
        }

        private void ResetAll()
        {
            // Resets the whole text to the control's color, background and base font.
            base.SelectAll();
            base.SelectionColor = this.ForeColor;
            base.SelectionBackColor = this.BackColor;
            base.SelectionFont = this.Font;
        }

        private void ApplyRegex(Regex rx, string text, Color fg, FontStyle style)
        {
            foreach (Match m in rx.Matches(text))
            {
                base.SelectionStart = m.Index;
                this.SelectionLength = m.Length;
                base.SelectionColor = fg;
                // Replaces the whole font, not just the style bits, so a match loses any bold or
                // italic set by an earlier pass.
                base.SelectionFont = GetFont(style, this.Font.Size);
            }
        }

        /// <summary>
        /// Index i matches heading level i + 1. Each pattern requires a space right after its
        /// hashes, so "#Title" is not a heading, and "## x" does not match the level-1 pattern.
        /// </summary>
        private static readonly Regex[] RxHeadings =
        {
            new Regex(@"^# .*$", RegexOptions.Multiline | RegexOptions.Compiled),
            new Regex(@"^## .*$", RegexOptions.Multiline | RegexOptions.Compiled),
            new Regex(@"^### .*$", RegexOptions.Multiline | RegexOptions.Compiled),
            new Regex(@"^#### .*$", RegexOptions.Multiline | RegexOptions.Compiled),
            new Regex(@"^##### .*$", RegexOptions.Multiline | RegexOptions.Compiled),
            new Regex(@"^###### .*$", RegexOptions.Multiline | RegexOptions.Compiled)
        };

        /// <summary>
        /// Size multipliers by level: with a 10pt base font, level 1 becomes 14pt and levels 5 and
        /// 6 stay at 10pt.
        /// </summary>
        private static readonly float[] HeadingScales = { 1.4f, 1.25f, 1.15f, 1.05f, 1.0f, 1.0f };

        private void ApplyHeading(Regex rx, string text, int level)
        {
            // The level is clamped into the table's range before the lookup.
            float size = this.Font.Size * HeadingScales[Math.Max(0, Math.Min(HeadingScales.Length - 1, level - 1))];
            foreach (Match m in rx.Matches(text))
            {
                base.SelectionStart = m.Index;
                this.SelectionLength = m.Length;
                base.SelectionColor = palette.Heading;
                base.SelectionFont = GetFont(FontStyle.Bold, size);
            }
        }

        private Font GetFont(FontStyle style, float sizePt)
        {
            // Sizes that round to the same tenth of a point share one font. The font family is
            // taken from the control's font at creation time.
            string key = sizePt.ToString("F1") + "|" + ((int)style).ToString();
            if (!fontCache.TryGetValue(key, out var f))
            {
                f = new Font(this.Font.FontFamily, sizePt, style);
                fontCache[key] = f;
            }
            return f;
        }

        /// <summary>
        /// The closing fence must repeat the opening marker at the start of a line (backreference
        /// \1), and the lazy body stops at the first such line. An unclosed fence matches nothing.
        /// </summary>
        private static readonly Regex RxFencedCode = new Regex(@"^(```|~~~).*?\r?\n[\s\S]*?^\1\s*$", RegexOptions.Multiline | RegexOptions.Compiled);
        /// <summary>
        /// Consecutive lines that start with four spaces or a tab form one match. The lookbehind
        /// anchors each match to the start of the text or just after a newline.
        /// </summary>
        private static readonly Regex RxIndentCode = new Regex(@"(?<=^|\n)(?:    |\t).*(?:\r?\n(?:    |\t).*)*", RegexOptions.Compiled);
        /// <summary>
        /// A line of three or more of the same character among -, * or _, optionally followed by
        /// trailing spaces.
        /// </summary>
        private static readonly Regex RxThematic = new Regex(@"^(?:-{3,}|\*{3,}|_{3,})\s*$", RegexOptions.Multiline | RegexOptions.Compiled);
        private static readonly Regex RxBlockquote = new Regex(@"^>\s?.*$", RegexOptions.Multiline | RegexOptions.Compiled);
        /// <summary>
        /// Includes leading indentation and an optional task box such as "[x]". The marker must be
        /// followed by whitespace, so "---" is not treated as a list item.
        /// </summary>
        private static readonly Regex RxListMarker = new Regex(@"^\s*(?:[-*+]|\d+[.)])(?:\s+\[(?: |x|X)\])?(?=\s)", RegexOptions.Multiline | RegexOptions.Compiled);
        private static readonly Regex RxInlineCode = new Regex(@"`[^`\n]+`", RegexOptions.Compiled);
        /// <summary>
        /// Brace-delimited text on a single line with no nested braces.
        /// </summary>
        private static readonly Regex RxExpression = new Regex(@"\{[^{}\n]+\}", RegexOptions.Compiled);
        private static readonly Regex RxBoldItalic = new Regex(@"\*\*\*[^\s\*][^\*\n]*?\*\*\*|___[^\s_][^_\n]*?___", RegexOptions.Compiled);
        private static readonly Regex RxBold = new Regex(@"\*\*[^\s\*][^\*\n]*?\*\*|__[^\s_][^_\n]*?__", RegexOptions.Compiled);
        /// <summary>
        /// The lookarounds keep underscores or asterisks inside words from counting, so
        /// "snake_case_name" stays plain.
        /// </summary>
        private static readonly Regex RxItalic = new Regex(@"(?<![\*\w])\*[^\s\*][^\*\n]*?\*(?![\*\w])|(?<![_\w])_[^\s_][^_\n]*?_(?![_\w])", RegexOptions.Compiled);
        private static readonly Regex RxStrike = new Regex(@"~~[^~\n]+~~", RegexOptions.Compiled);
        private static readonly Regex RxImageBracket = new Regex(@"!\[[^\]\n]*\]", RegexOptions.Compiled);
        /// <summary>
        /// Excludes brackets preceded by '!', which the image pass already colored. The URL pass
        /// then colors the parenthesized part that directly follows a ']'.
        /// </summary>
        private static readonly Regex RxLinkBracket = new Regex(@"(?<!!)\[[^\]\n]*\]", RegexOptions.Compiled);
        private static readonly Regex RxLinkUrl = new Regex(@"(?<=\])\([^)\n]*\)", RegexOptions.Compiled);
        private static readonly Regex RxAutolink = new Regex(@"<https?://[^\s>]+>|<[^\s@>]+@[^\s>]+>", RegexOptions.Compiled);
        private static readonly Regex RxHtmlTag = new Regex(@"</?[a-zA-Z][^>]*>", RegexOptions.Compiled);
        /// <summary>
        /// Requires at least two dash cells separated by '|', optionally with ':' alignment marks.
        /// For example, "--- | :-:" matches, but "|---|" does not.
        /// </summary>
        private static readonly Regex RxTableSep = new Regex(@"^\|?(\s*:?-+:?\s*\|)+\s*:?-+:?\s*\|?\s*$", RegexOptions.Multiline | RegexOptions.Compiled);

        #endregion
    }
}
