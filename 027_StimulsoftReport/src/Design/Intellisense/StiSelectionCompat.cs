/*
 * Presents a text-box-style selection API over a StiSyntaxCodeTextBox by converting between a flat
 * character offset and the document's caret line and column. Offsets count each line break as one
 * character. SelectionLength and SelectedText are plain stored values with no link to the
 * document, and the SelectionStart setter discards its value. Cut, copy, paste and select-all are
 * forwarded to the owner, and the Can* checks combine its read-only flag with its selection or the
 * clipboard.
 */
using System;
using System.Windows.Forms;

#nullable disable

namespace Stimulsoft.Report.Design.Intellisense
{
    public sealed class StiSelectionCompat
    {
        private StiSyntaxCodeTextBox owner;

        #region Properties
        public int SelectionStart
        {
            get
            {
                var doc = this.owner.Document;
                int offset = 0;
                for (int i = 0; i < doc.CaretLine; i++)
                    offset += doc.GetLine(i).Length + 1;
                return offset + doc.CaretColumn;
            }
            set { }
        }

        public int SelectionLength { get; set; }

        public string SelectedText { get; set; } = string.Empty;
        #endregion

        #region Methods
        public void PasteText(string text)
        {
            if (text == null) return;
            var doc = this.owner.Document;
            doc.InsertText(doc.CaretLine, doc.CaretColumn, text);
        }

        public void SelectedString(int position)
        {
            // Linear offset -> line/column convert ve caret hareket
            var doc = this.owner.Document;
            // Negative positions clamp to 0.
            int remaining = Math.Max(0, position);
            int line = 0;
            // The loop never moves past the last line, so an offset beyond the end leaves
            // remaining larger than that line's length, and it is passed to SetCaret as is.
            while (line < doc.LineCount - 1)
            {
                int len = doc.GetLine(line).Length;
                // Using <= keeps an offset equal to the line length at the end of that line rather
                // than the start of the next. With "ab" and "cde", position 2 gives (0, 2) and
                // position 5 gives (1, 2).
                if (remaining <= len) break;
                remaining -= len + 1;
                line++;
            }
            this.owner.SetCaret(line, remaining);
        }

        public void SelectAll() { this.owner.SelectAll(); }
        public void Cut()       { this.owner.Cut(); }
        public void Copy()      { this.owner.Copy(); }
        public void Paste()     { this.owner.Paste(); }

        public bool CanCut()   => !this.owner.IsReadOnly && this.owner.HasNonEmptySelection;
        public bool CanCopy()  => this.owner.HasNonEmptySelection;
        /// <summary>
        /// Pasting is allowed only when the clipboard holds text, not merely when it is non-empty.
        /// </summary>
        public bool CanPaste() => !this.owner.IsReadOnly && Clipboard.ContainsText();
        #endregion

        internal StiSelectionCompat(StiSyntaxCodeTextBox owner)
        {
            this.owner = owner;
        }
    }
}
