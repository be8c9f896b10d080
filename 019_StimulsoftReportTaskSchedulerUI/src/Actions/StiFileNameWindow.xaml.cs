/*
 * Shows a dialog for editing a result-name template, seeded with the string passed to the
 * constructor, next to a tree of placeholder tokens. A token can be appended by double-clicking it
 * or dragged out as plain text. The constructor builds the XAML controls, fills the editor,
 * localizes the captions and then adds the tree items. Callers read Text once the dialog returns:
 * OK closes it with DialogResult true, while Cancel just closes it. The word-wrap menu item
 * switches editor wrapping and stores the choice in StiSettings.
 */
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Stimulsoft.Report.TaskScheduler.UI.Actions
{
    public partial class StiFileNameWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Reads the editor live, so the value reflects every edit and every appended token up to
        /// the moment it is read.
        /// </summary>
        public string Text
        {
            get
            {
                return this.editor.Text;
            }
        }
        #endregion

        #region Methods.Localize
        public void Localize()
        {
            this.Title = "Result Name";
            // Replace("&", "") strips the access-key marker from the localized caption before it
            // is shown on the button.
            this.buttonOK.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }
        #endregion

        #region Handlers
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Setting DialogResult closes a modal window and makes ShowDialog return true; the
            // Cancel handler below only calls Close, so ShowDialog returns false there.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void TreeViewMouse_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The token is appended to the end of the text, not at the caret; for example,
            // "Report_" becomes "Report_{ReportName}". A selection that is not a TreeViewItem or
            // that has no Tag is ignored.
            var treeViewItem = this.treeView.SelectedItem as TreeViewItem;
            if (treeViewItem != null && treeViewItem.Tag != null)
                this.editor.Text += treeViewItem.Tag.ToString();
        }

        private void MenuItemWordWrap_Click(object sender, RoutedEventArgs e)
        {
            this.menuItemWordWrap.IsChecked = !this.menuItemWordWrap.IsChecked;
            StiSettings.Load();
            // The new checked state is written between Load and Save, so the WordWrap choice is
            // persisted immediately.
            StiSettings.Set("Editor", "WordWrap", this.menuItemWordWrap.IsChecked);
            StiSettings.Save();
            this.editor.TextWrapping = this.menuItemWordWrap.IsChecked ? TextWrapping.Wrap : TextWrapping.NoWrap;
        }

        private void TreeView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts on any mouse move while the left button is down over a
            // StiTreeViewItem, carrying its Tag string with the Copy effect.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var item = e.Source as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;
                if (item != null)
                {
                    var dataObject = new DataObject();
                    dataObject.SetData(DataFormats.StringFormat, item.Tag.ToString());
                    DragDrop.DoDragDrop(item, dataObject, DragDropEffects.Copy);
                }
            }
        }
        #endregion

        #region Methods
        private void Build()
        {
            // Each header is shown in the tree while its tag is the text that gets inserted; the
            // two Date entries differ only in the format after the colon.
            AddTreeViewItem("Report Name", "{ReportName}");
            AddTreeViewItem("Type", "{Type}");
            AddTreeViewItem("Date", "{Date:d/M/yyyy}");
            AddTreeViewItem("Time", "{Date:HH:mm:ss}");
        }

        private void AddTreeViewItem(string header, string tag)
        {
            // Hit testing is off on the panel, the image and the text, so mouse hits land on the
            // item rather than on its content, and the drag handler can take the StiTreeViewItem
            // from e.Source.
            var panel = new StackPanel
            {
                Margin = new Thickness(2),
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };

            var image = new Image()
            {
                Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Stimulsoft.Report.TaskScheduler;component/Images/Expression.png", UriKind.RelativeOrAbsolute)),
                IsHitTestVisible = false
            };
            panel.Children.Add(image);

            var textBlock = new TextBlock()
            {
                Margin = new Thickness(2, -1, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = header,
                IsHitTestVisible = false
            };
            panel.Children.Add(textBlock);

            var treeViewItem = new Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem();
            treeViewItem.Header = panel;
            treeViewItem.Tag = tag;

            this.treeView.Items.Add(treeViewItem);
        }
        #endregion

        #region StiWindowThemeHelper
        public StiFileNameWindow(string text)
        {
            // InitializeComponent must run first because editor and treeView come from the XAML
            // and are null until then.
            InitializeComponent();
            this.editor.Text = text;
            this.Localize();
            this.Build();
        }
        #endregion
    }
}
