/*
 * Shows a dialog that reads a business object's current data and lists the columns found there as
 * checkable nodes under a single root, then merges the checked ones into the business object's
 * column collection. The constructor localizes the captions and builds the tree. Checking or
 * unchecking the root copies its state to every child. On OK, each checked column either updates
 * the existing column with the same NameInSource or is added as a new column. DateTime and
 * TimeSpan types may become nullable, depending on the dictionary options.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiRetrieveColumnsWindow : StiWindow
    {
        public StiRetrieveColumnsWindow(StiBusinessObject businessObject)
        {
            this.InitializeComponent();
            // In design mode the constructor returns here, so no business object data is read and
            // no tree is built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvColumns);

            this.Localize();
            this.businessObject = businessObject;
            this.Build(businessObject);
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }

        #region Fields
        /// <summary>
        /// Target whose Columns collection buttonOkClick updates or extends; assigned once in the
        /// constructor.
        /// </summary>
        private StiBusinessObject businessObject;
        #endregion

        #region Methods
        private void Build(StiBusinessObject businessObject)
        {
            var data = businessObject.GetBusinessObjectData(true);
            // When the object yields no data, columns stays null and the tree holds only the empty
            // root node.
            var columns = data != null ? StiBusinessObjectHelper.GetColumnsFromData(data, true) : null;

            this.tvColumns.Items.Clear();
            var tviBusinessObjects = NodeTreeViewItem.GetCheckedNodeTreeViewItem(StiLocalization.Get("PropertyMain", "Columns"), StiControlsWpfImages.Dictionary.ColumnsOrder());
            tviBusinessObjects.Checked += nodeChecked;
            tviBusinessObjects.Unchecked += nodeChecked;
            this.tvColumns.Items.Add(tviBusinessObjects);

            if (columns != null)
            {
                foreach (StiDataColumn col in columns)
                {
                    bool exists = false;
                    // Existing columns are matched by NameInSource, not by Name, so a renamed
                    // column still counts as present.
                    foreach (StiDataColumn existingColumn in businessObject.Columns)
                    {
                        if (existingColumn.NameInSource == col.NameInSource)
                        {
                            exists = true;
                            break;
                        }
                    }

                    var column = NodeTreeViewItem.GetCheckedNodeTreeViewItem(col.Name, StiControlsWpfImages.Dictionary.ColumnsOrder());
                    column.Tag = col;
                    // Columns already present start unchecked and new ones start checked; e.g.
                    // data with A and B where the object already has A gives A unchecked and B
                    // checked.
                    column.IsChecked = !exists;
                    // A new column whose type is not a data column type also starts unchecked,
                    // though the user may still check it.
                    if (column.IsChecked == true && !StiBusinessObjectHelper.IsDataColumn(col.Type)) column.IsChecked = false;

                    tviBusinessObjects.Items.Add(column);
                }
            }

            tviBusinessObjects.IsExpanded = true;
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // The first item is the root that Build added, and its children are the column nodes.
            foreach (StiTreeViewItem node in (this.tvColumns.Items[0] as StiTreeViewItem).Items)
            {
                var column = node as NodeTreeViewItem;
                if (column == null) continue;

                // Only an explicit false is skipped, so a node whose IsChecked is null is
                // processed like a checked one.
                if (column.IsChecked == false) continue;

                var col = column.Tag as StiDataColumn;

                bool changed = false;
                foreach (StiDataColumn column2 in this.businessObject.Columns)
                {
                    // A match overwrites the existing column's name, alias and type with the
                    // retrieved values, keeping the existing object.
                    if (column2.NameInSource == col.NameInSource)
                    {
                        column2.Name = col.Name;
                        column2.Alias = col.Alias;
                        column2.Type = col.Type;
                        // With UseNullableDateTime set, both DateTime and DateTime? end as
                        // DateTime?; without it, the retrieved type is kept.
                        if ((column2.Type == typeof(DateTime) || column2.Type == typeof(DateTime?)) && StiOptions.Dictionary.UseNullableDateTime)
                        {
                            column2.Type = typeof(DateTime?);
                        }
                        else if ((column2.Type == typeof(TimeSpan) || column2.Type == typeof(TimeSpan?)) && StiOptions.Dictionary.UseNullableTimeSpan)
                        {
                            column2.Type = typeof(TimeSpan?);
                        }
                        changed = true;
                        break;
                    }
                }

                if (!changed)
                {
                    // Only non-nullable DateTime or TimeSpan is promoted here; the node's own
                    // column instance is then added.
                    if (col.Type == typeof(DateTime) && StiOptions.Dictionary.UseNullableDateTime)
                        col.Type = typeof(DateTime?);
                    else if (col.Type == typeof(TimeSpan) && StiOptions.Dictionary.UseNullableTimeSpan)
                        col.Type = typeof(TimeSpan?);

                    this.businessObject.Columns.Add(col);
                }
            }

            // Setting DialogResult closes the dialog and reports that the changes were applied.
            this.DialogResult = true;
        }

        /// <summary>
        /// Attached only to the root node; it sets every child to the root's state, overriding any
        /// choices made on single columns.
        /// </summary>
        private void nodeChecked(object sender, RoutedEventArgs e)
        {
            NodeTreeViewItem item = sender as NodeTreeViewItem;
            if (item == null) return;

            foreach (StiTreeViewItem node in item.Items)
            {
                var itemChild = node as NodeTreeViewItem;
                if (itemChild != null)
                {
                    itemChild.IsChecked = item.IsChecked;
                }
            }
        }

        #endregion
    }
}
