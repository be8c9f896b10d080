/*
 * Edits a style or style-group name in place inside a tree node's header. Run builds the action
 * for either designer window and calls Start, which hides the header's own children and adds a
 * text box over them. Enter applies the name through the window's rename method, while Escape or
 * losing focus only closes the editor. In every case Collect removes the box, restores the header
 * and clears the window's EditableAction. Only one of window and styleWindow is set, and each
 * later step checks styleWindow first.
 */
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.Styles.DragDrop
{
    internal sealed class StiEditableStyleNodeAction 
    {
        #region Fields
        private StiCloudStyleDesignerWindow window;
        private StiStyleDesignerWindow styleWindow;
        private TreeViewItem node;
        private StiTextBox editableTextBox;
        private Grid panel;
        private bool isActive;
        private string currectCollectionName = string.Empty;
        #endregion

        #region Methods
        private StiEditableStyleNodeAction(StiCloudStyleDesignerWindow window, StiTreeViewItem node)
        {
            this.window = window;
            this.node = node;
        }

        public static StiEditableStyleNodeAction Run(StiCloudStyleDesignerWindow window, StiTreeViewItem node)
        {
            var action = new StiEditableStyleNodeAction(window, node);
            action.Start();
            return action;
        }

        /// <summary>
        /// The same edit in the style designer window whose tree is of the V3 controls.
        /// </summary>
        public static StiEditableStyleNodeAction Run(StiStyleDesignerWindow window, Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem node)
        {
            // The private constructor receives nulls here. The initializer sets styleWindow and
            // node, leaving window null so that later steps pick styleWindow.
            var action = new StiEditableStyleNodeAction(null, null) { styleWindow = window, node = node };
            action.Start();
            return action;
        }

        private void Start()
        {
            // The cast requires the node header to be a Grid; the box is sized from the header's
            // current rendered width.
            this.panel = (Grid)this.node.Header;
            double textBoxWidth = panel.ActualWidth;

            // A string tag marks a group node and holds the group name; any other tag is cast to a
            // style, and its Name is edited.
            string tx = node.Tag is string ? (string)node.Tag : ((Stimulsoft.Report.StiBaseStyle)node.Tag).Name;

            Thickness textBoxMargin;
            // Groups, and styles outside any collection, get an indent of 16 and lose 24 of width;
            // styles in a collection get an indent of 6 and lose 12. For a 200-wide header, a
            // group's box is 176 wide and starts 16 in.
            if (this.node.Tag is string)
            {
                textBoxWidth -= 24;
                textBoxMargin = new Thickness(16, 0, 0, 0);
                this.currectCollectionName = (string) this.node.Tag;
            }
            else if (string.IsNullOrEmpty(((Stimulsoft.Report.StiBaseStyle)this.node.Tag).CollectionName))
            {
                textBoxWidth -= 24;
                textBoxMargin = new Thickness(16, 0, 0, 0);
            }
            else
            {
                textBoxWidth -= 12;
                textBoxMargin = new Thickness(6, 0, 0, 0);
                this.currectCollectionName = ((Stimulsoft.Report.StiBaseStyle)this.node.Tag).CollectionName;
            }

            this.editableTextBox = new StiTextBox
            {
                Text = tx,
                Margin = textBoxMargin,
                Width = textBoxWidth,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center
            };

            // The header's own children are hidden, not removed, so Collect can show them again.
            foreach (UIElement cl in this.panel.Children)
                cl.Visibility = Visibility.Hidden;

            this.panel.Children.Add(this.editableTextBox);

            // Marks the edit as open so that Collect runs its cleanup only once.
            this.isActive = true;

            this.editableTextBox.PreviewKeyDown += OnTextBoxKeyDown;
            this.editableTextBox.LostFocus += OnTextBoxLostFocus;

            // Selecting all text first lets typing replace the whole old name.
            this.editableTextBox.SelectAll();
            this.editableTextBox.Focus();
        }

        private void ApplyName()
        {
            // Closes the editor before renaming. The box object keeps its text after it leaves the
            // panel, so the text is still read below.
            this.Collect();

            // All spaces are stripped, so "My Style" becomes "MyStyle". A name made only of spaces
            // leaves nothing, and no rename happens.
            string newName = this.editableTextBox.Text.Replace(" ", string.Empty);
            if (newName.Length == 0) return;

            if (this.node.Tag is string)
            {
                var oldName = (string)this.node.Tag;
                // An unchanged group name skips the rename call; style names are passed on even
                // when unchanged.
                if (oldName == newName) return;
                if (this.styleWindow != null) this.styleWindow.InvokeRenameGroup((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.node, newName);
                else this.window.InvokeRenameGroup((StiTreeViewItem)this.node, newName);
            }
            else {
                if (this.styleWindow != null) this.styleWindow.InvokeRenameStyle((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.node, newName);
                else this.window.InvokeRenameStyle((StiTreeViewItem)this.node, newName);
            }
        }

        public void Collect()
        {
            // Returns if the edit is already closed, so a second call does nothing.
            if (!this.isActive) return;

            // Clears the owning window's reference to this action.
            if (this.styleWindow != null) this.styleWindow.EditableAction = null;
            else this.window.EditableAction = null;
            this.isActive = false;

            // Handlers are detached before the box leaves the panel, so removing it cannot
            // re-enter Collect through them.
            this.editableTextBox.PreviewKeyDown -= OnTextBoxKeyDown;
            this.editableTextBox.LostFocus -= OnTextBoxLostFocus;

            this.panel.Children.Remove(this.editableTextBox);

            foreach (UIElement cl in this.panel.Children)
                cl.Visibility = Visibility.Visible;
        }
        #endregion

        #region Event Handlers
        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            this.Collect();
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    // Marked handled so the key does not also reach the tree view.
                    e.Handled = true;
                    this.ApplyName();
                    break;

                case Key.Escape:
                    e.Handled = true;
                    this.Collect();
                    break;
            }
        }
        #endregion
    }
}
