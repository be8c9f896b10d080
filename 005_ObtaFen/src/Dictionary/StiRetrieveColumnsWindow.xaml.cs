/*
 * Shows the columns found in a business object's data as checkable nodes under one root, then
 * merges the checked ones into the business object's column list. The tree is built once, on
 * Loaded. Checking or unchecking the root sets every child the same way. On OK, each checked
 * column is matched to an existing column by NameInSource. A match updates the existing column's
 * name, alias and type, and a column with no match is added. The nullable DateTime and TimeSpan
 * options are applied in both cases.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiRetrieveColumnsWindow : StiWindow
    {
        private StiDesignerControl designerControl;

        private StiBusinessObject businessObject;

        public StiRetrieveColumnsWindow(StiDesignerControl designerControl,
            StiBusinessObject businessObject)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = Helpers.StiDesignerIconHelper.Get();

            this.designerControl = designerControl;

            Localize();

            this.businessObject = businessObject;
        }

        #region methods
        public void Localize()
        {
            Title = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void Build(StiBusinessObject businessObject)
        {
            // When the business object returns no data, the tree holds only the empty root.
            object data = businessObject.GetBusinessObjectData(true);
            StiDataColumnsCollection columns = data != null ? StiBusinessObjectHelper.GetColumnsFromData(data, true) : null;

            this.tvColumns.Items.Clear();

            var rootNodeCtvi = NodeTreeViewItem.GetCheckedNodeTreeViewItem(StiLocalization.Get("PropertyMain", "Columns"), StiControlsWpfImages.Dictionary.ColumnsOrder());
            rootNodeCtvi.Checked += Node_Checked;
            rootNodeCtvi.Unchecked += Node_Checked;
            this.tvColumns.Items.Add(rootNodeCtvi);

            if (columns != null)
                foreach (StiDataColumn column in columns)
                {
                    // A column whose NameInSource already exists in the business object starts
                    // unchecked, and new columns start checked.
                    var added = false;
                    foreach (StiDataColumn col in this.businessObject.Columns)
                    {
                        if (col.NameInSource == column.NameInSource)
                        {
                            added = true;
                            break;
                        }
                    }

                    var nodeCtvi = NodeTreeViewItem.GetCheckedNodeTreeViewItem(column.Name, StiControlsWpfImages.Dictionary.ColumnsOrder());
                    nodeCtvi.Tag = column;
                    nodeCtvi.IsChecked = !added;
                    // A new column is unchecked again when IsDataColumn rejects its type.
                    if (nodeCtvi.IsChecked == true && !StiBusinessObjectHelper.IsDataColumn(column.Type)) // Only DataColumn available here
                        nodeCtvi.IsChecked = false;

                    rootNodeCtvi.Items.Add(nodeCtvi);

                }

            rootNodeCtvi.IsExpanded = true;
        }
        #endregion

        #region events
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded more than once, so the handler removes itself to keep Build
            // from running twice.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);

            Build(businessObject);

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvColumns);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Items[0] is the root node created by Build, and the columns are its direct children.
            var rootNodeCtvi = (StiTreeViewItem)this.tvColumns.Items[0];
            foreach (var itemTv in rootNodeCtvi.Items)
                if (itemTv is NodeTreeViewItem nodeCtvi && nodeCtvi.IsChecked != false)
                {
                    var columnNew = false;
                    var column = nodeCtvi.Tag as StiDataColumn;
                    // The columns are matched by NameInSource, as in Build. A match is updated in
                    // place and no new column is added for it.
                    foreach (StiDataColumn col in this.businessObject.Columns)
                    {
                        if (col.NameInSource == column.NameInSource)
                        {
                            col.Name = column.Name;
                            col.Alias = column.Alias;
                            col.Type = column.Type;

                            // For an existing column, both the plain and the nullable type map to
                            // the nullable one when the option is on.
                            if ((col.Type == typeof(DateTime) || col.Type == typeof(DateTime?)) && StiOptions.Dictionary.UseNullableDateTime)
                                col.Type = typeof(DateTime?);

                            if ((col.Type == typeof(TimeSpan) || col.Type == typeof(TimeSpan?)) && StiOptions.Dictionary.UseNullableTimeSpan)
                                col.Type = typeof(TimeSpan?);

                            columnNew = true;
                            break;
                        }
                    }
                    if (!columnNew)
                    {
                        if (column.Type == typeof(DateTime) && StiOptions.Dictionary.UseNullableDateTime)
                            column.Type = typeof(DateTime?);

                        if (column.Type == typeof(TimeSpan) && StiOptions.Dictionary.UseNullableTimeSpan)
                            column.Type = typeof(TimeSpan?);

                        this.businessObject.Columns.Add(column);
                    }
                }

            // Setting DialogResult closes a window opened with ShowDialog and reports true to the
            // caller.
            DialogResult = true;
        }

        private void Node_Checked(object sender, RoutedEventArgs e)
        {
            var nodeCtvi = sender as NodeTreeViewItem;
            if (nodeCtvi == null)
                return;

            //turn children
            foreach (var itemTv in nodeCtvi.Items)
                if (itemTv is NodeTreeViewItem childNodeCtvi)
                    childNodeCtvi.IsChecked = nodeCtvi.IsChecked == true;
        }
        #endregion
    }
}
