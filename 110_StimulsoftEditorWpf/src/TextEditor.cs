using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Editor.Wpf.Controls;
using Stimulsoft.Editor.Wpf.Document;
using Stimulsoft.Editor.Wpf.Editing;
using Stimulsoft.Editor.Wpf.Highlighting;

namespace Stimulsoft.Editor.Wpf
{
    /// <summary>
    /// The code and expression editor of the designers: a multi-line text box (its text, selection, clipboard, undo,
    /// scrolling and character positions are the box's) with the document and text view of its lines, the indentation
    /// of new lines, line numbers, word wrap and the language of its text.
    /// </summary>
    public class TextEditor : TextBox
    {
        #region Fields
        private LineNumberMargin lineNumberMargin;
        private bool showLineNumbers;
        #endregion

        #region Properties
        public TextDocument Document { get; }

        public TextArea TextArea { get; }

        public TextEditorOptions Options { get; set; } = new TextEditorOptions();

        /// <summary>
        /// The language of the text (kept for the callers; the box shows the text in one colour).
        /// </summary>
        public IHighlightingDefinition SyntaxHighlighting { get; set; }

        public bool WordWrap
        {
            get
            {
                return TextWrapping != TextWrapping.NoWrap;
            }
            set
            {
                TextWrapping = value ? TextWrapping.Wrap : TextWrapping.NoWrap;
            }
        }

        public bool ShowLineNumbers
        {
            get
            {
                return showLineNumbers;
            }
            set
            {
                if (showLineNumbers == value) return;
                showLineNumbers = value;
                UpdateLineNumbers();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Scrolls the line (counted from 1) into view.
        /// </summary>
        public void ScrollTo(int line, int column)
        {
            if (line >= 1 && line <= LineCount)
                ScrollToLine(line - 1);
        }

        private void UpdateLineNumbers()
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer == null) return;

            if (showLineNumbers && lineNumberMargin == null)
            {
                lineNumberMargin = new LineNumberMargin(this);
                layer.Add(lineNumberMargin);
                Padding = new Thickness(Padding.Left + LineNumberMargin.MarginWidth, Padding.Top, Padding.Right, Padding.Bottom);
            }
            else if (!showLineNumbers && lineNumberMargin != null)
            {
                layer.Remove(lineNumberMargin);
                lineNumberMargin = null;
                Padding = new Thickness(Math.Max(0, Padding.Left - LineNumberMargin.MarginWidth), Padding.Top, Padding.Right, Padding.Bottom);
            }
        }

        /// <summary>
        /// Enter breaks the line and gives the new line the indentation of the text area's strategy.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Handled || e.Key != Key.Enter || Keyboard.Modifiers != ModifierKeys.None || !AcceptsReturn || IsReadOnly)
                return;

            Document.BeginUpdate();
            try
            {
                int start = SelectionStart;
                SelectedText = Environment.NewLine;
                Select(start + Environment.NewLine.Length, 0);
                TextArea.IndentationStrategy?.IndentLine(Document, Document.GetLineByOffset(SelectionStart));
            }
            finally
            {
                Document.EndUpdate();
            }
            e.Handled = true;
        }
        #endregion

        static TextEditor()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextEditor), new FrameworkPropertyMetadata(typeof(TextBox)));
        }

        public TextEditor()
        {
            AcceptsReturn = true;
            AcceptsTab = true;
            TextWrapping = TextWrapping.NoWrap;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

            Document = new TextDocument(this);
            TextArea = new TextArea(this);

            Loaded += (sender, e) => UpdateLineNumbers();
        }
    }
}
