/*
 * A WPF dialog for choosing two report data columns, one for keys and one for values. The
 * constructor fills two tree views from the report's data and links each tree to its own text box
 * through its Tag. A shared double-click handler uses that link to write the chosen node's column
 * path into the right text box and uncheck the matching toggle button. OK or Enter marks the
 * designer's report as modified and sets DialogResult to true, while Cancel only closes the
 * window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiDialogInfoGetItemsFromColumnWindow.xaml
    /// </summary>
    public sealed partial class StiDialogInfoGetItemsFromColumnWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        #endregion

        #region Methods
        public StiDialogInfoGetItemsFromColumnWindow(StiDesignerControl designerControl, StiReport report)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops right after InitializeComponent, so no
            // report, helper or handler setup runs there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Icon = StiDesignerIconHelper.Get();
            this.designerControl = designerControl;

            //Init selection on right mouse button press
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewColumnKeys);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewColumnValues);

            //Set tags for textBoxes
            treeViewColumnKeys.Tag = textBoxColumnKeys;
            // TreeView_MouseDoubleClick reads this Tag to know which text box receives the
            // selected path, so the two trees can share one handler.
            treeViewColumnValues.Tag = textBoxColumnValues;

            //Add them to Treeview
            var dataBuilderEx = new StiWpfDataBuilderEx();
            // Each tree is built from the same report, and each is passed the current text of its
            // own text box.
            dataBuilderEx.BuildTreeView(report, treeViewColumnKeys, textBoxColumnKeys.Text);
            dataBuilderEx.BuildTreeView(report, treeViewColumnValues, textBoxColumnValues.Text);

            //Assign MouseDoubleCllick event handlers
            treeViewColumnKeys.MouseDoubleClick += TreeView_MouseDoubleClick;
            treeViewColumnValues.MouseDoubleClick += TreeView_MouseDoubleClick;

            Localize();
        }

        public void Localize()
        {
            Title = StiLocalization.Get("Wizards", "SelectColumns");

            // Ampersands are stripped from the localized button text before it is shown.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter is marked handled before confirming, so the key press stops here.
                e.Handled = true;
                // Enter confirms the selection the same way as the OK button.
                ButtonOK_Click(sender, null);
            }
        }
        #endregion

        #region Handlers
        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var tree = sender as StiTreeView;
            var selectedItem = tree.SelectedItem as StiTreeViewItem;

            TextBox dstTextBox = null;

            if (selectedItem != null)
            {
                // A node that is not a StiDataColumn writes the NoColumn value instead of a path.
                string columnPath = StiWpfDataBuilderEx.NoColumn;
                if (selectedItem.Tag is StiDataColumn)
                    columnPath = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(selectedItem);

                dstTextBox = tree.Tag as TextBox;
                dstTextBox.Text = columnPath;
            }

            // When no item was selected, dstTextBox stays null and matches neither text box, so
            // neither toggle button changes.
            if (dstTextBox == textBoxColumnKeys)
                buttonColumnKeys.IsChecked = false;
            else if (dstTextBox == textBoxColumnValues)
                buttonColumnValues.IsChecked = false;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            // On a window opened with ShowDialog, setting DialogResult also closes it.
            DialogResult = true;
        }
        #endregion
    }
}
