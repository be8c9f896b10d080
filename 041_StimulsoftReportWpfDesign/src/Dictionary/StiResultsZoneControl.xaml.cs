/*
 * Lets the user pick a column from a drop-down data tree, pick an aggregate function and give the
 * result a name. BuildTreeView fills the tree with a leading no-column entry followed by the data
 * builder's items. Selecting an item turns its position in the tree into a dotted path and puts it
 * in the column combo's header. UpdateName then proposes a name from the column and the function.
 * The name is applied only while the name box is empty or still holds the last proposal, which
 * prevValue remembers. Expand and collapse handlers load child items when a node opens and replace
 * them with a placeholder when it closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.WpfDesign.Dictionary
{
    #region StiResultsZoneControl.xaml.cs
    [DesignTimeVisible(false)]
    public partial class StiResultsZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Fills the tree and loads child items on demand; shared by BuildTreeView and
        /// tvDataExpanded.
        /// </summary>
        private readonly StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();
        /// <summary>
        /// The name last written by UpdateName, used to tell an automatic name from one the user
        /// typed.
        /// </summary>
        private string prevValue;
        #endregion

        #region Methods
        private void Localize()
        {
            this.labelColumn.Text = Base.Localization.StiLocalization.Get("PropertyMain", "Column");
            this.labelFunction.Text = Base.Localization.StiLocalization.Get("PropertyMain", "AggregateFunction");
            this.labelName.Text = Base.Localization.StiLocalization.Get("PropertyMain", "Name");
        }

        internal void BuildTreeView(StiDataSource dataSource)
        {
            // Rebuilds from scratch, so calling this again with another data source replaces the
            // previous contents.
            this.dropDownTreeView.Items.Clear();

            // Not hit-test visible, so clicks on the header fall through to the tree item itself.
            var sp = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };

            // The first item's text is NoColumn, so selecting it puts NoColumn into the column
            // header, which UpdateName treats as no column chosen.
            var textBlock = new TextBlock() { Text = StiWpfDataBuilderEx.NoColumn };
            textBlock.Margin = new Thickness(4d, 0d, 4d, 0d);

            sp.Children.Add(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close()));
            sp.Children.Add(textBlock);

            var stiTreeViewItem = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem { Header = sp };

            this.dropDownTreeView.Items.Add(stiTreeViewItem);

            // With a null data source the tree holds only the no-column entry.
            if (dataSource != null)
            {
                dataBuilder.BuildDataSource(dataSource, this.dropDownTreeView.Items, false);
            }
        }

        /// <summary>
        /// Reads the label from the second child of a StackPanel header, the layout built in
        /// BuildTreeView. Any other header shape yields an empty string.
        /// </summary>
        private static string GetTextTreeViewItem(Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item)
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
        /// Builds a dotted path by walking up through parent tree items, leaving out the top-level
        /// item that sits directly in the tree. Example: for A &gt; B &gt; C, where A is directly
        /// in the tree, selecting C gives "B.C". Ancestors with empty labels are skipped. A null
        /// item gives an empty string.
        /// </summary>
        private static string GetDataColumn(Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item)
        {
            var result = new System.Text.StringBuilder();
            result.Append(GetTextTreeViewItem(item));
            while (true)
            {
                var parent = item?.Parent as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
                if (parent == null || !(parent.Parent is Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)) break;
                item = parent;

                var text = GetTextTreeViewItem(parent);
                if (!string.IsNullOrEmpty(text)) result.Insert(0, text + ".");
            }
            return result.ToString();
        }

        private void UpdateName()
        {
            var no = StiWpfDataBuilderEx.NoColumn;

            var value = string.Empty;
            // Example: column "B.C" with function "Count" gives "B.C.Count". Either part alone
            // gives just that part. If both are NoColumn, the name box is left untouched.
            if (this.comboBoxColumn.Header.ToString() != no && this.comboBoxFunction.SelectedItem != null && this.comboBoxFunction.SelectedItem.ToString() != no)
            {
                value = string.Format("{0}.{1}", this.comboBoxColumn.Header, this.comboBoxFunction.SelectedItem);
            }
            else if (this.comboBoxColumn.Header.ToString() != no)
            {
                value = this.comboBoxColumn.Header.ToString();
            }
            else if (this.comboBoxFunction.SelectedItem != null && this.comboBoxFunction.SelectedItem.ToString() != no)
            {
                value = this.comboBoxFunction.SelectedItem.ToString();
            }
            else return;

            // Overwrites only an empty or whitespace name, or the value this method set last time,
            // so a name the user typed is kept.
            if (this.textBoxName.Text.Trim().Length == 0 || this.textBoxName.Text == this.prevValue)
            {
                this.textBoxName.Text = value;
                this.prevValue = value;
            }
        }
        #endregion

        #region Handlers
        private void dropDownTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.comboBoxColumn.Header = GetDataColumn(e.NewValue as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem);
            // Unchecks the combo, which closes the drop-down once a column is picked.
            this.comboBoxColumn.IsChecked = false;
            UpdateName();
        }

        private void comboBoxFunctionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateName();
        }

        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            var tag = item.Tag;
            if (tag != null)
            {
                // Only these tag types have children that the data builder can load.
                if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn
                    || tag is System.Reflection.PropertyInfo)
                {
                    this.dataBuilder.ExpandedDataObject(item, true, true);
                }
            }
        }
        #endregion
        #region Handlers
        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            var result = false;
            var item = e.OriginalSource as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            // Root group nodes are identified by InternalTag, and data nodes by Tag.
            var tag = item.InternalTag;
            if (tag != null)
            {
                var text = tag as string;
                if (text != null && (text == "DataSources" || text == "BusinessObjects"))
                {
                    result = true;
                }
            }
            else
            {
                tag = item.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        result = true;
                    }
                }
            }
            if (result)
            {
                // Drops the loaded children and leaves one placeholder, so the node still shows an
                // expander and is rebuilt on the next expand.
                item.Items.Clear();
                var emptyItem = new Stimulsoft.Controls.Wpf.ControlsV3.StiEmptyTreeViewItem();
                item.Items.Add(emptyItem);
            }
        }
        #endregion

        public StiResultsZoneControl()
        {
            this.InitializeComponent();
            // In the designer, localization and the expand and collapse handlers are skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.dropDownTreeView);
            
            Localize();
            // Registered on the tree, so expand and collapse events rising from items at any depth
            // reach these handlers.
            this.dropDownTreeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(tvDataExpanded));
            this.dropDownTreeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(tvDataCollapsed));
        }
    }
    #endregion
}
