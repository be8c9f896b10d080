using Stimulsoft.Editor.Wpf.Document;
using Stimulsoft.Editor.Wpf.Indentation;
using Stimulsoft.Editor.Wpf.Rendering;

namespace Stimulsoft.Editor.Wpf.Editing
{
    /// <summary>
    /// The editing area of an editor: its text view and the indentation that Enter gives a new line.
    /// </summary>
    public sealed class TextArea
    {
        #region Fields
        private readonly TextEditor editor;
        #endregion

        #region Properties
        public TextView TextView { get; }

        public TextDocument Document => editor.Document;

        public IIndentationStrategy IndentationStrategy { get; set; } = new DefaultIndentationStrategy();
        #endregion

        public bool Focus()
        {
            return editor.Focus();
        }

        internal TextArea(TextEditor editor)
        {
            this.editor = editor;
            this.TextView = new TextView(editor, editor.Document);
        }
    }
}
