/*
 * Dialog for choosing a key column and a value column from a report's data dictionary. Each of two
 * tree views is built from the report and linked through its Tag to a text box. Double-clicking an
 * item writes that item's column path into the linked text box and unchecks the matching toggle
 * button.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign.Dictionary
{
    /// <summary>
    /// Interaction logic for StiDialogInfoGetItemsFromColumnWindow.xaml
    /// </summary>
    public partial class StiDialogInfoGetItemsFromColumnWindow : StiWindow
    {
        public StiDialogInfoGetItemsFromColumnWindow(StiReport report)
        {
            this.InitializeComponent();

            // In the visual designer no report is available, so all report-dependent setup is
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnKeys);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnValues);
            this.Title = StiLocalization.Get("Wizards", "SelectColumns");

            // These Tag links are how the shared double-click handler finds which text box to
            // fill.
            this.treeViewColumnKeys.Tag = this.columnKeys;
            this.treeViewColumnValues.Tag = this.columnValues;

            var builder = new StiWpfDataBuilderEx();

            builder.BuildTreeView(report, this.treeViewColumnKeys, this.columnKeys.Text);
            builder.BuildTreeView(report, this.treeViewColumnValues, this.columnValues.Text);

            this.treeViewColumnKeys.MouseDoubleClick += TreeView_MouseDoubleClick;
            this.treeViewColumnValues.MouseDoubleClick += TreeView_MouseDoubleClick;
        }

        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var tree = sender as StiTreeView;
            var treeItem = tree.SelectedItem as StiTreeViewItem;
            TextBox textBox = null;

            if (treeItem != null)
            {
                // An item whose Tag is not a StiDataColumn writes the NoColumn value instead of a
                // path.
                string columnName = StiWpfDataBuilderEx.NoColumn;
                if (treeItem.Tag is StiDataColumn)
                    columnName = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(treeItem);

                textBox = tree.Tag as TextBox;
                textBox.Text = columnName;
            }

            // With no selected item, textBox stays null, so neither toggle button is unchecked.
            if (textBox == this.columnKeys)
                this.buttonColumnKeys.IsChecked = false;
            else if (textBox == this.columnValues)
                this.buttonColumnValues.IsChecked = false;
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            // When the window was opened with ShowDialog, this closes it and returns true.
            this.DialogResult = true;
        }
    }
}
