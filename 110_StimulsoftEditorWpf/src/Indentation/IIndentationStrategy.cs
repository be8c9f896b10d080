using Stimulsoft.Editor.Wpf.Document;

namespace Stimulsoft.Editor.Wpf.Indentation
{
    /// <summary>
    /// Gives a new line (made by Enter) its indentation.
    /// </summary>
    public interface IIndentationStrategy
    {
        void IndentLine(TextDocument document, DocumentLine line);
    }
}
