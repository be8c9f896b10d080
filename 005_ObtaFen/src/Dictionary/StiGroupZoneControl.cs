/*
 * One entry of a columns group: a drop-down tree for picking a data column, with labels and a
 * delete action. BuildTreeView fills the tree with a "no column" item followed by the data
 * source's items. Selecting an item writes its dotted path into the column header. Expanding a
 * data item lets the data builder fill its children. Collapsing some items resets them to a
 * placeholder, so the next expand rebuilds them. Delete asks the owning group to remove this
 * control's list box item, which carries the control in its Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;

#region StiGroupZoneControl
namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiGroupZoneControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiGroupZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Builds the data-source items and fills their children on expand; kept per control.
        /// </summary>
        private readonly StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();
        private StiColumnsGroup owner = null;
        #endregion

        #region Methods
        public StiGroupZoneControl(StiColumnsGroup owner)
        {
            this.InitializeComponent();
            // In the designer the constructor stops here, so owner stays null and no tree handlers
            // are attached.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.owner = owner;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.dropDownTreeView);
            // The user control itself shows nothing; its named parts stay reachable through their
            // fields, and the list box item's Tag points back here.
            this.Content = null;

            this.listBoxItem.Tag = this;
            this.Localize();

            // Routed Expanded and Collapsed events from any nested item bubble to these handlers
            // on the tree.
            this.dropDownTreeView.AddHandler(System.Windows.Controls.TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewData_Expanded));
            this.dropDownTreeView.AddHandler(System.Windows.Controls.TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewData_Collapsed));
        }

        private void Localize()
        {
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.labelDirection.Text = StiLocalization.Get("PropertyMain", "Direction").Replace(":", "");
        }

        internal void BuildTreeView(StiDataSource dataSource)
        {
            // Cleared first so repeated calls don't duplicate items.
            this.dropDownTreeView.Items.Clear();
            // The header layout (image at index 0, text at index 1) is what GetTextTreeViewItem
            // reads back.
            var stack = new StackPanel { IsHitTestVisible = false, Orientation = System.Windows.Controls.Orientation.Horizontal };
            var textBlockNoValue = new TextBlock { Text = StiCloudDataBuilderEx.NoColumn, Margin = new Thickness(4, 0, 4, 0) };
            var image = StiControlsWpfImages.Dictionary.Close().ToImage();
            image.Margin = new Thickness(0, 1, 0, 1);
            stack.Children.Add(image);
            stack.Children.Add(textBlockNoValue);

            var treeItemNoValue = new StiTreeViewItem { Header = stack };
            this.dropDownTreeView.Items.Add(treeItemNoValue);

            // With a null data source only the "no column" item remains.
            if (dataSource != null) this.dataBuilder.BuildDataSource(dataSource, this.dropDownTreeView.Items, false);
        }

        private static string GetTextTreeViewItem(StiTreeViewItem item)
        {
            if (item == null) return string.Empty;

            var stack = item.Header as StackPanel;
            // Any other header shape yields an empty string.
            if (stack != null && stack.Children.Count >= 2 && (stack.Children[1] is TextBlock)) return ((TextBlock)stack.Children[1]).Text;

            return string.Empty;
        }

        /// <summary>
        /// Walks upward and prepends each ancestor's text with a dot. It stops once the next parent
        /// sits directly under the tree, so the top-level node is left out. With data source D
        /// holding relation R holding column C, selecting C gives "R.C"; a column directly under D
        /// gives just "C".
        /// </summary>
        private static string GetDataColumn(StiTreeViewItem item)
        {
            var builder = new System.Text.StringBuilder();
            builder.Append(StiGroupZoneControl.GetTextTreeViewItem(item));

            while (item != null)
            {
                var parentItem = item.Parent as StiTreeViewItem;
                // A top-level item whose parent is the tree view itself ends the walk at once and
                // returns its own text.
                if (parentItem == null || !(parentItem.Parent is StiTreeViewItem)) break;
                item = parentItem;

                var text = StiGroupZoneControl.GetTextTreeViewItem(parentItem);
                if (!string.IsNullOrEmpty(text)) builder.Insert(0, text + ".");
            }

            return builder.ToString();
        }

        private void DropDownTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Marked handled so the change doesn't bubble further. A null selection gives an empty
            // header, and unchecking the combo closes the drop-down.
            e.Handled = true;
            this.comboBoxColumn.Header = StiGroupZoneControl.GetDataColumn(e.NewValue as StiTreeViewItem);
            this.comboBoxColumn.IsChecked = false;
        }

        private void TreeViewData_Expanded(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as StiTreeViewItem;
            var tag = item.Tag;
            if (tag != null)
            {
                // Only data objects are expanded through the builder; other tags are ignored.
                if ((tag is StiDataSource) || (tag is StiBusinessObject) || (tag is StiDataRelation) ||
                    (tag is StiDataColumn) || (tag is System.Reflection.PropertyInfo))
                    this.dataBuilder.ExpandedDataObject(item, true, true);
            }
        }

        private void TreeViewData_Collapsed(object sender, RoutedEventArgs e)
        {
            bool build = false;
            var item = e.OriginalSource as StiTreeViewItem;
            var tag = item.InternalTag;

            // InternalTag takes precedence; Tag is checked only when InternalTag is null, and
            // columns and properties are never reset.
            if (tag != null)
            {
                string tagValue = tag as string;
                if (tagValue != null && 
                    (tagValue == "DataSources" || tagValue == "BusinessObjects"))
                    build = true;
            }
            else
            {
                tag = item.Tag;
                if (tag != null)
                {
                    if ((tag is StiDataSource) || (tag is StiBusinessObject) || (tag is StiDataRelation)) build = true;
                }
            }

            if (build)
            {
                item.Items.Clear();
                // Keeping one placeholder child gives the item an expander, so the next expand
                // refills it.
                var emptyItem = new StiEmptyTreeViewItem();
                item.Items.Add(emptyItem);
            }
        }

        private void ListBoxItem_DeleteClick(object sender, EventArgs e)
        {
            // Does nothing when owner is null, as in design mode.
            this.owner?.RemoveItem(this.listBoxItem);
        }
        #endregion
    }
}
#endregion
