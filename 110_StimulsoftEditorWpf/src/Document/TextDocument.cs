using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Stimulsoft.Editor.Wpf.Helpers;

namespace Stimulsoft.Editor.Wpf.Document
{
    /// <summary>
    /// The text of an editor as lines: reading lines by number or offset and changing the text at an offset.
    /// An editor's document works on the editor's own text box, so that its changes go through the box's undo;
    /// a document made alone holds its text itself.
    /// </summary>
    public sealed class TextDocument
    {
        #region Fields
        private readonly TextBox owner;
        private string text = string.Empty;
        private int updateLevel;
        #endregion

        #region Properties
        public string Text
        {
            get
            {
                return owner != null ? owner.Text ?? string.Empty : text;
            }
            set
            {
                if (owner != null)
                    owner.Text = value ?? string.Empty;
                else
                    text = value ?? string.Empty;
            }
        }

        public int TextLength => Text.Length;

        public int LineCount => GetLineStarts().Count;
        #endregion

        #region Methods
        internal List<int> GetLineStarts()
        {
            return TextUtilities.GetLineStarts(Text);
        }

        /// <summary>
        /// Returns the line of the number, counted from 1.
        /// </summary>
        public DocumentLine GetLineByNumber(int number)
        {
            if (number < 1 || number > LineCount)
                throw new ArgumentOutOfRangeException(nameof(number), number, "The line number is out of the document's lines.");

            return new DocumentLine(this, number);
        }

        /// <summary>
        /// Returns the line that holds the offset (an offset on a delimiter belongs to the line the delimiter ends).
        /// </summary>
        public DocumentLine GetLineByOffset(int offset)
        {
            if (offset < 0 || offset > TextLength)
                throw new ArgumentOutOfRangeException(nameof(offset), offset, "The offset is out of the document's text.");

            List<int> starts = GetLineStarts();
            int index = starts.BinarySearch(offset);
            if (index < 0) index = ~index - 1;
            return new DocumentLine(this, index + 1);
        }

        public string GetText(int offset, int length)
        {
            return Text.Substring(offset, length);
        }

        public void Insert(int offset, string text)
        {
            Replace(offset, 0, text);
        }

        public void Remove(int offset, int length)
        {
            Replace(offset, length, string.Empty);
        }

        /// <summary>
        /// Replaces the text of the range. In an editor the selection keeps its place in the text: a selection after
        /// the range moves with it, so the caret standing at an insertion goes behind the inserted text.
        /// </summary>
        public void Replace(int offset, int length, string newText)
        {
            newText = newText ?? string.Empty;
            if (offset < 0 || length < 0 || offset + length > TextLength)
                throw new ArgumentOutOfRangeException(nameof(offset), offset, "The range is out of the document's text.");

            if (owner == null)
            {
                text = text.Remove(offset, length).Insert(offset, newText);
                return;
            }

            int selectionStart = owner.SelectionStart;
            int selectionLength = owner.SelectionLength;

            owner.Select(offset, length);
            owner.SelectedText = newText;

            if (selectionStart >= offset + length)
            {
                selectionStart += newText.Length - length;
            }
            else if (selectionStart > offset)
            {
                selectionStart = offset + newText.Length;
                selectionLength = 0;
            }
            owner.Select(selectionStart, Math.Min(selectionLength, owner.Text.Length - selectionStart));
        }

        /// <summary>
        /// Starts a group of changes that the editor's undo takes back as one.
        /// </summary>
        public void BeginUpdate()
        {
            if (updateLevel++ == 0 && owner != null)
                owner.BeginChange();
        }

        public void EndUpdate()
        {
            if (updateLevel == 0)
                throw new InvalidOperationException("EndUpdate was called without BeginUpdate.");

            if (--updateLevel == 0 && owner != null)
                owner.EndChange();
        }
        #endregion

        public TextDocument()
        {
        }

        public TextDocument(string text)
        {
            this.text = text ?? string.Empty;
        }

        internal TextDocument(TextBox owner)
        {
            this.owner = owner;
        }
    }
}
