using System.Collections.Generic;
using Stimulsoft.Editor.Wpf.Helpers;

namespace Stimulsoft.Editor.Wpf.Document
{
    /// <summary>
    /// A line of a document, by its number: its offsets are read from the document's text when asked, so a line
    /// read before a change gives its place in the changed text.
    /// </summary>
    public sealed class DocumentLine
    {
        #region Fields
        private readonly TextDocument document;
        #endregion

        #region Properties
        public int LineNumber { get; }

        public int Offset
        {
            get
            {
                List<int> starts = document.GetLineStarts();
                return LineNumber <= starts.Count ? starts[LineNumber - 1] : document.TextLength;
            }
        }

        /// <summary>
        /// The length with the delimiter.
        /// </summary>
        public int TotalLength
        {
            get
            {
                List<int> starts = document.GetLineStarts();
                int offset = LineNumber <= starts.Count ? starts[LineNumber - 1] : document.TextLength;
                int next = LineNumber < starts.Count ? starts[LineNumber] : document.TextLength;
                return next - offset;
            }
        }

        public int DelimiterLength
        {
            get
            {
                string text = document.Text;
                int end = Offset + TotalLength;
                if (end > 0 && text[end - 1] == '\n')
                    return end > 1 && text[end - 2] == '\r' ? 2 : 1;
                return end > 0 && text[end - 1] == '\r' ? 1 : 0;
            }
        }

        /// <summary>
        /// The length without the delimiter.
        /// </summary>
        public int Length => TotalLength - DelimiterLength;

        public int EndOffset => Offset + Length;

        public DocumentLine PreviousLine => LineNumber > 1 ? new DocumentLine(document, LineNumber - 1) : null;

        public DocumentLine NextLine => LineNumber < document.LineCount ? new DocumentLine(document, LineNumber + 1) : null;

        /// <summary>
        /// The spaces and tabs that the line starts with.
        /// </summary>
        internal string Indentation => TextUtilities.GetLeadingWhitespace(document.Text, Offset, EndOffset);
        #endregion

        internal DocumentLine(TextDocument document, int lineNumber)
        {
            this.document = document;
            this.LineNumber = lineNumber;
        }
    }
}
