/*
 * Runs an in-place rename of a style or style-group node in the designer's tree. Run builds the
 * action, and Start at once swaps the node header's contents for a text box that holds the current
 * name. Enter applies the typed name through the designer window's rename methods, while Escape or
 * a loss of focus only closes the editor. Collect restores the header and clears the window's
 * EditableAction, and a flag makes only its first call take effect.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign.Styles.DragDrop
{
    internal sealed class StiEditableStyleNodeAction
    {
        private StiStyleDesigner window;
        private StiTreeViewItem node;
        private StiTextBox editableTextBox;
        private Grid panel;
        private bool isActive;
        private string currectCollectionName = string.Empty;

        private StiEditableStyleNodeAction(StiStyleDesigner window, StiTreeViewItem node)
        {
            this.window = window;
            this.node = node;
        }

        /// <summary>
        /// The edit begins at once, so the caller receives an action that is already showing its
        /// text box.
        /// </summary>
        public static StiEditableStyleNodeAction Run(StiStyleDesigner window, StiTreeViewItem node)
        {
            var result = new StiEditableStyleNodeAction(window, node);
            result.Start();
            return result;
        }

        private void Start()
        {
            // The header must be a Grid, and Tag must be either a group name string or a
            // StiBaseStyle; anything else fails these casts.
            this.panel = (Grid)this.node.Header;
            var width = this.panel.ActualWidth;

            string oldName = this.node.Tag is string ? ((string)this.node.Tag) : ((Stimulsoft.Report.StiBaseStyle)this.node.Tag).Name;

            // Group nodes and styles without a collection get a 16 margin and 24 less width, while
            // styles inside a collection get 6 and 12. A 200-wide header therefore yields a
            // 176-wide or 188-wide box.
            Thickness marginTextBox;
            if (this.node.Tag is string)
            {
                width -= 24;
                marginTextBox = new Thickness(16, 0, 0, 0);
                currectCollectionName = ((string)node.Tag);
            }
            else
            {
                if (string.IsNullOrEmpty(((Stimulsoft.Report.StiBaseStyle)this.node.Tag).CollectionName))
                {
                    width -= 24;
                    marginTextBox = new Thickness(16, 0, 0, 0);
                }
                else
                {
                    width -= 12;
                    marginTextBox = new Thickness(6, 0, 0, 0);
                    currectCollectionName = ((Stimulsoft.Report.StiBaseStyle)this.node.Tag).CollectionName;
                }
            }

            editableTextBox = new StiTextBox
            {
                Text = oldName,
                Margin = marginTextBox,
                Width = width,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center
            };

            // Hidden rather than Collapsed keeps the original children's layout space, so the
            // header keeps its size while they are out of view.
            foreach (UIElement child in this.panel.Children)
            {
                child.Visibility = Visibility.Hidden;
            }
            this.panel.Children.Add(editableTextBox);
            this.isActive = true;
            this.editableTextBox.PreviewKeyDown += OnTextBoxKeyDown;
            this.editableTextBox.LostFocus += OnTextBoxLostFocus;
            this.editableTextBox.SelectAll();
            this.editableTextBox.Focus();
        }

        private void ApplyName()
        {
            // The editor closes before the rename, so an empty result still ends editing without
            // changing anything.
            Collect();
            // All spaces are removed, so "My Style" becomes "MyStyle", and a name made only of
            // spaces is dropped.
            string newName = editableTextBox.Text.Replace(" ", string.Empty);
            if (newName.Length == 0) return;

            if (this.node.Tag is string)
            {
                string oldGroupName = ((string)this.node.Tag);
                // An unchanged group name is skipped, but a style rename is passed on even when
                // the name is the same.
                if (oldGroupName == newName) return;

                this.window.InvokeRenameGroup(this.node, newName);
            }
            else
            {
                this.window.InvokeRenameStyle(this.node, newName);
            }
        }

        public void Collect()
        {
            // Makes repeated calls harmless, whether they come from Enter, Escape, focus loss or
            // the window.
            if (!isActive) return;
            this.window.EditableAction = null;

            // Handlers are detached and the flag is cleared before the box is removed, so a focus
            // loss caused by the removal cannot run Collect again.
            this.isActive = false;
            this.editableTextBox.PreviewKeyDown -= OnTextBoxKeyDown;
            this.editableTextBox.LostFocus -= OnTextBoxLostFocus;
            this.panel.Children.Remove(editableTextBox);

            // The text box has been removed already, so only the original header children are made
            // visible again.
            foreach (UIElement child in this.panel.Children)
            {
                child.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Leaving the box cancels the edit, and the typed text is discarded.
        /// </summary>
        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            Collect();
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    {                        
                        e.Handled = true;
                        ApplyName();                       
                        break;
                    }
                case Key.Escape:
                    {                        
                        e.Handled = true;
                        Collect();
                        break;
                    }
            }
        }
    }
}
