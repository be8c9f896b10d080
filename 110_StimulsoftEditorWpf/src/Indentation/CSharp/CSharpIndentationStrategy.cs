using Stimulsoft.Editor.Wpf.Document;

namespace Stimulsoft.Editor.Wpf.Indentation.CSharp
{
    /// <summary>
    /// Indents a line of C# code: as the line before it, one level deeper after a line that opens a block ('{'),
    /// one level less on a line that closes one ('}').
    /// </summary>
    public class CSharpIndentationStrategy : DefaultIndentationStrategy
    {
        #region Fields
        private readonly TextEditorOptions options;
        #endregion

        public override void IndentLine(TextDocument document, DocumentLine line)
        {
            DocumentLine previous = line.PreviousLine;
            if (previous == null) return;

            string unit = (options ?? new TextEditorOptions()).IndentationString;
            string indentation = previous.Indentation;

            string previousText = document.GetText(previous.Offset, previous.Length).Trim();
            if (previousText.EndsWith("{"))
                indentation += unit;

            string lineText = document.GetText(line.Offset, line.Length).Trim();
            if (lineText.StartsWith("}") && indentation.EndsWith(unit))
                indentation = indentation.Substring(0, indentation.Length - unit.Length);

            SetIndentation(document, line, indentation);
        }

        public CSharpIndentationStrategy()
        {
        }

        public CSharpIndentationStrategy(TextEditorOptions options)
        {
            this.options = options;
        }
    }
}
