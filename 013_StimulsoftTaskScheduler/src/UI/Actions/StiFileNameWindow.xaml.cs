/*
 * Lets the user edit a result name string, using a tree of placeholder tokens that can be inserted
 * by double-click or dragged into the editor as text. The constructor fills the editor with the
 * given text, applies localized captions, then fills the tree, with each item's token stored in
 * its Tag. Closing with OK sets a true dialog result, and the Text property then returns the
 * edited string. The word-wrap menu toggles wrapping and writes the choice to the editor settings.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;

namespace Stimulsoft.TaskScheduler.UI.Actions
{
    [DesignTimeVisible(false)]
    public partial class StiFileNameWindow : StiWindow
    {
        public StiFileNameWindow(string text)
        {
            InitializeComponent();
            this.editor.Text = text;
            
            Localize();
            Build();
        }

#region Properties
        public string Text
        {
            get
            {
                return this.editor.Text;
            }
        }
#endregion

#region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("Scheduler", "LabelResultName");
            this.menuItemWordWrap.Header = StiLocalization.Get("PropertyMain", "WordWrap");
            // Ampersands are stripped from the localized captions, so a string such as "&Ok" shows
            // as "Ok".
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return true; Cancel only closes, so ShowDialog returns false.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void TreeViewMouse_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = this.treeView.SelectedItem as TreeViewItem;

            // Only items that carry a token append anything, and the token always goes to the end
            // of the text, not at the caret.
            if (item != null && item.Tag != null)
                this.editor.Text += item.Tag.ToString();
        }

        private void MenuItemWordWrap_Click(object sender, RoutedEventArgs e)
        {
            // The checked state is flipped first, so the stored setting and the applied wrapping
            // both use the new state.
            this.menuItemWordWrap.IsChecked = !this.menuItemWordWrap.IsChecked;

            StiSettings.Load();
            StiSettings.Set("Editor", "WordWrap", this.menuItemWordWrap.IsChecked);
            StiSettings.Save();
            this.editor.TextWrapping = this.menuItemWordWrap.IsChecked ? TextWrapping.Wrap : TextWrapping.NoWrap;
        }

        private void TreeView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts on any mouse move with the left button down over a tree item; the
            // token is offered as plain string data with a copy effect, so a text target receives
            // it as typed text.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                StiTreeViewItem item = e.Source as StiTreeViewItem;

                if (item != null)
                {
                    DataObject obj = new DataObject();
                    obj.SetData(DataFormats.StringFormat, item.Tag.ToString());

                    DragDrop.DoDragDrop((DependencyObject)item, obj, DragDropEffects.Copy);
                }
            }
        }

        private void Build()
        {
            #region FunctionListItems

            AddTreeViewItem("Report Name", "{ReportName}");
            AddTreeViewItem("Type", "{Type}");
            AddTreeViewItem("Date", "{Date:d/M/yyyy}");
            AddTreeViewItem("Time", "{Date:HH:mm:ss}");
            #endregion
        }

        private void AddTreeViewItem(string header, string tag)
        {
            // The panel, icon and label are not hit-testable, so mouse input lands on the tree
            // item itself, which the drag handler relies on when it casts e.Source to
            // StiTreeViewItem.
            StackPanel panel = new StackPanel
            {
                Margin = new Thickness(2),
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                IsHitTestVisible = false
            };
            panel.Children.Add(StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Function()));
            TextBlock text = new TextBlock
            {
                Margin = new Thickness(2, -1, 0, 0),
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Text = header,
                IsHitTestVisible = false
            };
            panel.Children.Add(text);

            StiTreeViewItem item = new StiTreeViewItem
            {
                Header = panel, 
                Tag = tag
            };
            treeView.Items.Add(item);
        }
        #endregion
    }
}
