using Stimulsoft.Editor.Wpf.Document;

namespace Stimulsoft.Editor.Wpf.Indentation
{
    /// <summary>
    /// Indents a line as the line before it.
    /// </summary>
    public class DefaultIndentationStrategy : IIndentationStrategy
    {
        public virtual void IndentLine(TextDocument document, DocumentLine line)
        {
            DocumentLine previous = line.PreviousLine;
            if (previous == null) return;

            SetIndentation(document, line, previous.Indentation);
        }

        /// <summary>
        /// Replaces the white space that the line starts with by the indentation.
        /// </summary>
        protected static void SetIndentation(TextDocument document, DocumentLine line, string indentation)
        {
            string current = line.Indentation;
            if (current != indentation)
                document.Replace(line.Offset, current.Length, indentation);
        }
    }
}
