/*
 * Lets the user configure one result column by choosing a data column from a drop-down tree and an
 * aggregate function, and keeps a suggested name in step with those choices. BuildTreeView fills
 * the tree with a "no column" entry followed by the data source's objects, and the data builder
 * fills deeper branches when nodes are expanded. Selecting a node turns its path into the column
 * header text, and changing either the column or the function rebuilds the suggested name. Delete
 * hands the hosting list item back to the owner for removal.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;
using UserControl = System.Windows.Controls.UserControl;

namespace ObtaFen.Dictionary
{
    [DesignTimeVisible(false)]
    public partial class StiResultsZoneControl : UserControl
    {
        /// <summary>
        /// The owner receives the hosting list item on delete.
        /// </summary>
        private StiColumnsResults owner;

        /// <summary>
        /// The last name this control generated, used to tell a generated name from one the user
        /// typed.
        /// </summary>
        private string prevValue;

        private readonly StiWpfDataBuilderEx dataBuilder;

        public StiResultsZoneControl(StiColumnsResults owner)
        {
            this.InitializeComponent();

            // In the designer, the control stops after building the XAML, so owner, Tag and the
            // data builder stay unset.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.owner = owner;

            // The XAML content is detached from this UserControl, and listBoxItem keeps a
            // reference back to this control in its Tag.
            this.Content = null;

            this.listBoxItem.Tag = this;
            this.dataBuilder = new StiWpfDataBuilderEx();

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.dropDownTreeView);

            Localize();

            this.dropDownTreeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.tvDataExpanded));
            this.dropDownTreeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.tvDataCollapsed));
        }

        #region methods
        private void Localize()
        {
            // Colons are stripped from the localized captions, so "Name:" is shown as "Name".
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.labelFunction.Text = StiLocalization.Get("PropertyMain", "AggregateFunction").Replace(":", "");
            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name").Replace(":", "");
        }

        internal void BuildTreeView(StiDataSource dataSource)
        {
            this.dropDownTreeView.Items.Clear();

            // The placeholder header uses the same layout as the builder's nodes, with the image
            // at child 0 and the text at child 1, which GetTextTreeViewItem depends on. Selecting
            // it therefore yields NoColumn.
            var readyPanel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };
            var tb = new TextBlock
            {
                Text = StiCloudDataBuilderEx.NoColumn,
                Margin = new Thickness(4, 0, 4, 0)
            };
            var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Close());
            image.Margin = new Thickness(0, 1, 0, 1);
            readyPanel.Children.Add(image);
            readyPanel.Children.Add(tb);
            var readyUCTitem = new StiTreeViewItem
            {
                Header = readyPanel
            };
            this.dropDownTreeView.Items.Add(readyUCTitem);

            if (dataSource != null)
                this.dataBuilder.BuildDataSource(dataSource, this.dropDownTreeView.Items, false);
        }

        private static string GetTextTreeViewItem(StiTreeViewItem item)
        {
            // A header that is not a StackPanel with a TextBlock at index 1 gives an empty string.
            if (item == null)
                return string.Empty;

            if (item.Header is StackPanel panel && panel.Children.Count >= 2 && panel.Children[1] is TextBlock)
                return ((TextBlock)panel.Children[1]).Text;

            return string.Empty;
        }

        /// <summary>
        /// Builds a dotted path by walking up the parents, but stops before the topmost tree node,
        /// so that node's text is never included. For example, Top &gt; Src &gt; Col gives
        /// "Src.Col", and a top-level node gives only its own text. Parents with empty text are
        /// skipped.
        /// </summary>
        private static string GetDataColumn(StiTreeViewItem item)
        {
            var sb = new StringBuilder();

            sb.Append(GetTextTreeViewItem(item));

            while (item != null && item.Parent is StiTreeViewItem parent1)
            {
                if (!(parent1.Parent is StiTreeViewItem))
                    break;

                item = parent1;
                string str = GetTextTreeViewItem(parent1);

                if (!string.IsNullOrEmpty(str))
                    sb.Insert(0, str + ".");
            }

            return sb.ToString();
        }

        private void UpdateName()
        {
            string noColumn = StiCloudDataBuilderEx.NoColumn;

            string str;

            // If both a column and a function are chosen, the name becomes "column.function", so
            // "Src.Col" with "Sum" gives "Src.Col.Sum". If only one is chosen, that one is used.
            // If neither is chosen, the name is left alone.
            if (this.comboBoxColumn.Header.ToString() != noColumn &&
                this.comboBoxFunction.SelectedItem != null &&
                this.comboBoxFunction.SelectedItem.ToString() != noColumn)
            {
                str = string.Format("{0}.{1}", this.comboBoxColumn.Header, this.comboBoxFunction.SelectedItem);
            }
            else if (this.comboBoxColumn.Header.ToString() != noColumn)
            {
                str = this.comboBoxColumn.Header.ToString();
            }
            else if (this.comboBoxFunction.SelectedItem != null &&
                this.comboBoxFunction.SelectedItem.ToString() != noColumn)
            {
                str = this.comboBoxFunction.SelectedItem.ToString();
            }
            else
            {
                return;
            }

            // The name is replaced only when it is blank or still equals the previous suggestion,
            // so a name the user typed is kept.
            if (this.textBoxName.Text.Trim().Length == 0 || this.textBoxName.Text == this.prevValue)
            {
                this.textBoxName.Text = str;
                this.prevValue = str;
            }
        }
        #endregion

        #region events
        private void DropDownTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Marking the event handled stops it from bubbling to the enclosing tree controls.
            e.Handled = true;

            this.comboBoxColumn.Header = GetDataColumn(e.NewValue as StiTreeViewItem);
            // Unchecking the column toggle closes the drop-down once a choice is made.
            this.comboBoxColumn.IsChecked = false;

            UpdateName();
        }

        private void ComboBoxFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateName();
        }

        private void ListBoxItem_DeleteClick(object sender, EventArgs e)
        {
            this.owner.RemoveItem(this.listBoxItem);
        }

        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is StiTreeViewItem item && item.Tag != null)
            {
                // Only data objects are expanded through the builder, and their children are built
                // at this point.
                if (item.Tag is StiDataSource ||
                    item.Tag is StiBusinessObject ||
                    item.Tag is StiDataRelation ||
                    item.Tag is StiDataColumn ||
                    item.Tag is PropertyInfo)
                {
                    this.dataBuilder.ExpandedDataObject(item, true, true);
                }
            }
        }

        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            bool needUpdate = false;

            var item = e.OriginalSource as StiTreeViewItem;

            var internalTag = item.InternalTag;

            // Group nodes are identified by InternalTag, while data nodes are identified by their
            // Tag type. Columns and PropertyInfo nodes keep their children when collapsed.
            if (internalTag != null)
            {
                if (internalTag is string s &&
                    (s == "DataSources" || s == "BusinessObjects"))
                {
                    needUpdate = true;
                }
            }
            else
            {
                var tag = item.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource ||
                        tag is StiBusinessObject ||
                        tag is StiDataRelation)
                    {
                        needUpdate = true;
                    }
                }
            }
            if (needUpdate)
            {
                // The built subtree is dropped and a single empty item is left in its place.
                item.Items.Clear();
                var empty = new StiEmptyTreeViewItem();
                item.Items.Add(empty);
            }
        }
        #endregion
    }
}
