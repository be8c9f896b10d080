using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Editor.Wpf.Dialogs;

namespace Stimulsoft.Editor.Wpf.Search
{
    /// <summary>
    /// The search of an editor: Ctrl+F opens a find box at the editor's top right corner, F3 and Shift+F3 go to
    /// the next and previous match (ignoring case, from the selection on, round the end of the text), Escape closes.
    /// </summary>
    public sealed class SearchPanel
    {
        #region Fields
        private readonly TextEditor editor;
        private readonly Popup popup;
        private readonly FindBox findBox;
        #endregion

        #region Properties
        public string SearchPattern
        {
            get
            {
                return findBox.PatternBox.Text;
            }
            set
            {
                findBox.PatternBox.Text = value ?? string.Empty;
            }
        }

        public bool IsClosed => !popup.IsOpen;
        #endregion

        #region Methods
        public static SearchPanel Install(TextEditor editor)
        {
            if (editor == null) throw new ArgumentNullException(nameof(editor));
            return new SearchPanel(editor);
        }

        /// <summary>
        /// Opens the find box; a selection within one line becomes the text to find.
        /// </summary>
        public void Open()
        {
            string selected = editor.SelectedText;
            if (!string.IsNullOrEmpty(selected) && selected.IndexOfAny(new[] { '\r', '\n' }) < 0)
                SearchPattern = selected;

            popup.HorizontalOffset = Math.Max(0, editor.ActualWidth - findBox.ActualWidth - 20);
            popup.IsOpen = true;
        }

        /// <summary>
        /// Puts the focus into the find box, its text selected.
        /// </summary>
        public void Reactivate()
        {
            findBox.PatternBox.Focus();
            findBox.PatternBox.SelectAll();
        }

        public void Close()
        {
            popup.IsOpen = false;
            editor.Focus();
        }

        public bool FindNext()
        {
            return Find(true);
        }

        public bool FindPrevious()
        {
            return Find(false);
        }

        private bool Find(bool forward)
        {
            string pattern = SearchPattern;
            string text = editor.Text ?? string.Empty;
            if (string.IsNullOrEmpty(pattern) || text.Length == 0) return false;

            int index;
            if (forward)
            {
                int from = Math.Min(text.Length, editor.SelectionStart + editor.SelectionLength);
                index = text.IndexOf(pattern, from, StringComparison.CurrentCultureIgnoreCase);
                if (index < 0)
                    index = text.IndexOf(pattern, 0, StringComparison.CurrentCultureIgnoreCase);
            }
            else
            {
                int before = editor.SelectionStart - 1;
                index = before >= 0 ? text.LastIndexOf(pattern, before, StringComparison.CurrentCultureIgnoreCase) : -1;
                if (index < 0)
                    index = text.LastIndexOf(pattern, text.Length - 1, StringComparison.CurrentCultureIgnoreCase);
            }
            if (index < 0) return false;

            editor.Select(index, pattern.Length);
            editor.ScrollToLine(editor.GetLineIndexFromCharacterIndex(index));
            return true;
        }

        private void Editor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F && Keyboard.Modifiers == ModifierKeys.Control)
            {
                Open();
                Reactivate();
                e.Handled = true;
            }
            else if (e.Key == Key.F3)
            {
                Find((Keyboard.Modifiers & ModifierKeys.Shift) == 0);
                e.Handled = true;
            }
            else if (e.Key == Key.Escape && !IsClosed)
            {
                Close();
                e.Handled = true;
            }
        }
        #endregion

        private SearchPanel(TextEditor editor)
        {
            this.editor = editor;
            this.findBox = new FindBox(this);
            this.popup = new Popup
            {
                Child = findBox,
                PlacementTarget = editor,
                Placement = PlacementMode.Relative,
                StaysOpen = true
            };
            editor.PreviewKeyDown += Editor_PreviewKeyDown;
        }
    }
}
