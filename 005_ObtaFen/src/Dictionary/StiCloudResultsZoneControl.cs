/*
 * Lets the user pick a data column and an aggregate function and proposes a result name from them.
 * BuildTreeView fills a drop-down tree with a fixed "no column" entry, then the data source's
 * nodes through a shared StiCloudDataBuilderEx. Expanding a data node asks that builder to load
 * its children, and collapsing some nodes empties them again. Choosing a tree item turns its
 * ancestor path into a dotted column path shown as the column combo's header. UpdateName then
 * joins that path with the selected function into a name, but only while the user has not typed a
 * name of their own.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Data;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Dictionary
{
    [DesignTimeVisible(false)]
    public partial class StiCloudResultsZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Last name written by UpdateName; a name box still equal to it is treated as auto-filled
        /// and may be replaced.
        /// </summary>
        private string prevValue;
        /// <summary>
        /// Shared by BuildTreeView and the expand handler, so nodes loaded on expand come from the
        /// same builder that built the tree; left null in design mode.
        /// </summary>
        private readonly StiCloudDataBuilderEx dataBuilder;
        #endregion

        public StiCloudResultsZoneControl()
        {
            InitializeComponent();

            // In the designer the constructor stops here, so the builder and the tree handlers are
            // never set up.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.dataBuilder = new StiCloudDataBuilderEx();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(dropDownTreeView);

            Localize();

            // Registered on the tree itself so Expanded and Collapsed events from any item,
            // however deep, reach one handler each.
            this.dropDownTreeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(tvDataExpanded));
            this.dropDownTreeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(tvDataCollapsed));
        }

        #region Methods
        private void Localize()
        {
            // Localized captions may end in a colon, which these labels drop.
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.labelFunction.Text = StiLocalization.Get("PropertyMain", "AggregateFunction").Replace(":", "");
            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name").Replace(":", "");
        }

        /// <summary>
        /// Rebuilds the tree from scratch: a null data source leaves only the "no column" entry.
        /// </summary>
        internal void BuildTreeView(StiDataSource dataSource)
        {
            dropDownTreeView.Items.Clear();

            // No column
            var panel = new StackPanel { IsHitTestVisible = false, Orientation = Orientation.Horizontal };

            // The image must stay at child 0 and this label at child 1, because
            // GetTextTreeViewItem reads an item's text from the second panel child.
            var labelNoColumn = new TextBlock { Text = StiCloudDataBuilderEx.NoColumn, Margin = new Thickness(4, 0, 4, 0) };

            var imageNoColumn = StiDesignerWpfImages.Dictionary16.Close().ToDesignerImage();
            imageNoColumn.Margin = new Thickness(0, 1, 0, 1);

            panel.Children.Add(imageNoColumn);
            panel.Children.Add(labelNoColumn);

            var itemNoColumn = new StiTreeViewItem { Header = panel };

            dropDownTreeView.Items.Add(itemNoColumn);

            if (dataSource != null)
            {
                this.dataBuilder.BuildDataSource(dataSource, dropDownTreeView.Items, false);
            }
        }

        private static string GetTextTreeViewItem(StiTreeViewItem item)
        {
            if (item == null) return string.Empty;
            var panel = item.Header as StackPanel;

            if (panel != null && panel.Children.Count >= 2 && panel.Children[1] is TextBlock)
            {
                return ((TextBlock)panel.Children[1]).Text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds a dotted path from the item's own text and its ancestors' texts, leaving out the
        /// top-level item and any empty text. For Root &gt; Orders &gt; Price it returns
        /// "Orders.Price". A top-level item such as the "no column" entry returns just its own
        /// text, and null returns an empty string.
        /// </summary>
        private static string GetDataColumn(StiTreeViewItem item)
        {
            var propName = new System.Text.StringBuilder();

            // TreeViewItem property
            propName.Append(GetTextTreeViewItem(item));

            //get propName
            while (true)
            {
                var item1 = item?.Parent as StiTreeViewItem;

                // Stops once the next ancestor sits directly under the tree, so the top-level node
                // never enters the path.
                if (item1 == null || !(item1.Parent is StiTreeViewItem))
                    return propName.ToString();

                item = item1;
                var text = GetTextTreeViewItem(item1);

                if (!string.IsNullOrEmpty(text))
                    propName.Insert(0, text + ".");
            }
        }

        /// <summary>
        /// With column "Orders.Price" and function "Sum" the name is "Orders.Price.Sum". With only
        /// one of them chosen, that one is used alone. If neither is chosen the name box is left as
        /// is.
        /// </summary>
        private void UpdateName()
        {
            var noColumn = StiCloudDataBuilderEx.NoColumn;

            string text;
            if (comboBoxColumn.Header.ToString() != noColumn && comboBoxFunction.SelectedItem != null && comboBoxFunction.SelectedItem.ToString() != noColumn)
            {
                text = $"{comboBoxColumn.Header}.{comboBoxFunction.SelectedItem}";
            }
            else if (comboBoxColumn.Header.ToString() != noColumn)
            {
                text = comboBoxColumn.Header.ToString();
            }
            else if (comboBoxFunction.SelectedItem != null && comboBoxFunction.SelectedItem.ToString() != noColumn)
            {
                text = comboBoxFunction.SelectedItem.ToString();
            }
            else
            {
                return;
            }

            // Overwrites only an empty name or one this method wrote before, so a name the user
            // typed survives later selection changes.
            if (textBoxName.Text.Trim().Length == 0 || textBoxName.Text == prevValue)
            {
                textBoxName.Text = text;
                prevValue = text;
            }
        }
        #endregion

        #region EventHandlers
        private void dropDownTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Marked handled so the selection change does not bubble past this control.
            e.Handled = true;
            comboBoxColumn.Header = GetDataColumn(e.NewValue as StiTreeViewItem);
            comboBoxColumn.IsChecked = false;
            UpdateName();
        }

        private void comboBoxFunctionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateName();
        }

        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            var treeViewItem = e.OriginalSource as StiTreeViewItem;
            var tag = treeViewItem.Tag;
            if (tag != null)
            {
                // Only data objects that have child nodes are loaded on expand, and their loading
                // is delegated to the builder.
                if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation
                    || tag is StiDataColumn || tag is PropertyInfo)
                {
                    dataBuilder.ExpandedDataObject(treeViewItem, true, true);
                }
            }
        }

        /// <summary>
        /// Category nodes, found by their string InternalTag, and data source, business object and
        /// relation nodes lose their loaded children on collapse. Other nodes keep theirs.
        /// </summary>
        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            var canclear = false;
            var treeViewItem = e.OriginalSource as StiTreeViewItem;
            var tiTag = treeViewItem.InternalTag;
            if (tiTag != null)
            {
                var tagType = tiTag as string;
                if (tagType != null && (tagType == "DataSources" || tagType == "BusinessObjects"))
                    canclear = true;
            }
            else
            {
                var tag = treeViewItem.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        canclear = true;
                    }
                }
            }

            if (canclear)
            {
                // One placeholder child is put back, so the item still has something to expand
                // next time.
                treeViewItem.Items.Clear();
                var node = new StiEmptyTreeViewItem();
                treeViewItem.Items.Add(node);
            }
        }
        #endregion
    }
}
