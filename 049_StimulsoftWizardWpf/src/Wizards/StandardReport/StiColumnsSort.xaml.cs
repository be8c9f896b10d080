/*
 * A WPF control that edits a multi-level sort for one data source and keeps it as a flat string
 * array. In that array each level is an "ASC" or "DESC" token followed by path segments, with
 * relations written by their NameInSource. BuildSort turns the array into one row per level in
 * listBoxSorts and shows relation aliases instead. SetSorts turns the rows back into the array
 * through GetSort. Every edit handler calls SetSorts and then CheckSortBy, and each row's column
 * tree is built only when its column button is first clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Wizard.Wpf.Dictionary;
using Stimulsoft.Report.Wpf;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    /// <summary>
    /// Логика взаимодействия для StiColumnsSort.xaml
    /// </summary>
    [DesignTimeVisible(false)]
	public sealed partial class StiColumnsSort : UserControl
    {
        #region Fields
        /// <summary>
        /// Created in the constructor only outside design mode; it fills and lazily expands each
        /// row's column tree.
        /// </summary>
        StiWpfDataBuilder dataBuilder;
        StiDataSource dataSource;
        /// <summary>
        /// Flat sort array, for example {"ASC","RelParent","Name","DESC","Id"}, which holds two
        /// levels.
        /// </summary>
        string[] sort;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets data source for sorting.
        /// </summary>
        [Browsable(false)]
        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                // Only a different source resets the sort, because its old column paths would not
                // apply to the new one.
                if (dataSource != value)
                {
                    this.dataSource = value;
                    this.sort = new string[0];

                    BuildSort();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value of the sort expression.
        /// </summary>
        [Browsable(false)]
        public string[] Sort
        {
            get
            {
                return this.sort;
            }
            set
            {
                // Unlike DataSource, every assignment rebuilds the rows, even when the same array
                // is set again.
                this.sort = value;
                BuildSort();
            }
        }

        static string NoSort
        {
            get
            {
                // Brackets are added around the localized text, and rows whose header equals this
                // value are left out of the sort by SetSorts.
                return "[" + StiLocalization.Get("FormBand", "NoSort") + "]";
            }
        }

        static string Asc
        {
            get
            {
                return StiLocalization.Get("FormBand", "Ascending");
            }
        }

        static string Desc
        {
            get
            {
                return StiLocalization.Get("FormBand", "Descending");
            }
        }
        #endregion

        #region Methods
        internal void RemoveFilter(StiListBoxItemWithDelete item)
        {
	        // An item that is not in the list is ignored, but the sort is still recomputed from
	        // the rows that remain.
	        int index = listBoxSorts.Items.IndexOf(item);
	        if (index != -1)
	            listBoxSorts.Items.RemoveAt(index);

	        SetSorts();
            CheckSortBy();
        }

        public void SetDataSource(StiDataSource ds)
        {
            // Does the same as the DataSource setter but without the equality check, so it always
            // clears the sort and rebuilds.
            this.dataSource = ds;
            this.sort = new string[0];

            BuildSort();
        }

        /// <summary>
        /// Maps relation aliases in a dotted column path back to their NameInSource, walking parent
        /// relations from DataSource. Example: "Parent.Name" with relation alias "Parent" and
        /// NameInSource "RelParent" gives {"ASC","RelParent","Name"}.
        /// </summary>
        string[] GetSort(string str, bool ascend)
        {
            List<string> list = new List<string>();

            list.Add(ascend ? "ASC" : "DESC");

            // An expression wrapped in braces is kept as a single element and is not split on its
            // dots.
            if (str.StartsWith("{", StringComparison.InvariantCulture) && str.EndsWith("}", StringComparison.InvariantCulture))
            {
                list.Add(str);
            }
            else
            {
                string[] parts = str.Split('.');
                if (parts.Length >= 2)
                {
                    StiDataSource ds = this.DataSource;

                    if (ds != null)
                    {
                        // The last part is the column name, so only the parts before it are looked
                        // up as relations.
                        for (int index = 0; index < parts.Length - 1; index++)
                        {
                            foreach (StiDataRelation relation in ds.GetParentRelations())
                            {
                                if (relation.Alias == parts[index])
                                {
                                    // When no relation matches, the part stays unchanged and ds is
                                    // not advanced, so later parts are searched in the same
                                    // source.
                                    string nameInSource = relation.NameInSource;
                                    parts[index] = nameInSource;
                                    ds = relation.ParentSource;
                                    break;
                                }
                            }
                        }
                    }
                }

                list.AddRange(parts);
            }
            
            return list.ToArray();
        }

        void SetSorts()
        {
            List<string> list = new List<string>();
            foreach (StiListBoxItemWithDelete item in listBoxSorts.Items)
            {
                StiSortZoneControl sortZoneControl = item.Tag as StiSortZoneControl;
                string header = (string)sortZoneControl.buttonColumn.Header;
                // Ascending is decided by comparing the selected combo item with the localized Asc
                // text.
                if (header != NoSort)
                    list.AddRange(GetSort(header, sortZoneControl.comboBoxOrder.SelectedItem.ToString() == Asc));
            }
            this.sort = list.ToArray();
        }

        void BuildSort()
        {
            listBoxSorts.Items.Clear();

            // Working on a clone keeps the alias substitution below from overwriting the stored
            // NameInSource values in this.sort.
            string[] sortValue = this.Sort != null ? this.Sort.Clone() as string[] : new string[0];
            if (sortValue.Length > 0)
            {
                int index = 0;
                while (index < sortValue.Length)
                {
                    // Any token other than "ASC" is read as descending.
                    bool ascend = sortValue[index++] == "ASC";

                    int startIndex = index;

                    StiDataSource ds = this.DataSource;
                    // Without a data source no level is parsed, and only the trailing empty row
                    // gets added.
                    if (this.DataSource == null)
                        break;

                    // The loop stops on the level's last segment, meaning when the next element is
                    // an order token or the end of the array. That last segment is the column and
                    // is never translated.
                    while (index < sortValue.Length - 1 && sortValue[index + 1] != "ASC" && sortValue[index + 1] != "DESC")
                    {
                        if (ds != null && !(sortValue[index].StartsWith("{", StringComparison.InvariantCulture) && sortValue[index].EndsWith("{", StringComparison.InvariantCulture)))
                        {
                            foreach (StiDataRelation rel in ds.GetParentRelations())
                            {
                                if (rel.NameInSource == sortValue[index])
                                {
                                    sortValue[index] = rel.Alias;
                                    ds = rel.ParentSource;
                                    break;
                                }
                            }
                        }

                        index++;
                    }

                    // Trace for {"ASC","RelParent","Name","DESC","Id"}: the first pass joins
                    // indexes 1..2 into "Parent.Name" and leaves index at 3. The second pass joins
                    // index 4 into "Id".
                    string str = string.Empty;
                    // An order token at the very end of the array has no segment after it, so it
                    // yields a row with empty column text.
                    if (startIndex < sortValue.Length)
                    {
                        for (int jj = startIndex; jj <= index; jj++)
                        {
                            if (str.Length > 0) str += ".";
                            str += sortValue[jj];
                        }
                    }

                    // Steps past the column segment onto the next order token.
                    index++;

                    if (ascend)
                        AddLevel(str, Asc);
                    else
                        AddLevel(str, Desc);
                }
            }
            
            // A blank NoSort row is always left at the end so the user can pick another level.
            AddLevel();
            CheckSortBy();
        }

        void AddLevel()
        {
            AddLevel(NoSort, Asc);
        }

        void AddLevel(string column, string order)
        {
            // Each row's buttons carry the row in their Tag, which is how the click handlers find
            // it.
            var sortZoneControl = new StiSortZoneControl(this);
            sortZoneControl.treeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeViewExpanded));
            sortZoneControl.treeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeViewCollapsed));
            sortZoneControl.buttonExpression.Visibility = Visibility.Visible;

            sortZoneControl.buttonColumn.Click += new RoutedEventHandler(ButtonColumn_Click);
            sortZoneControl.buttonColumn.Tag = sortZoneControl;
            sortZoneControl.comboBoxOrder.Items.Add(Asc);
            sortZoneControl.comboBoxOrder.Items.Add(Desc);

            sortZoneControl.buttonColumn.Header = column;
            sortZoneControl.comboBoxOrder.Text = order;

            // The handler is attached only after the initial order is assigned, so that assignment
            // cannot reach SetSorts while rows are being built.
            sortZoneControl.comboBoxOrder.SelectionChanged += new SelectionChangedEventHandler(ComboBoxOrderSelectionChanged);

            sortZoneControl.buttonExpression.Click += ButtonExpression_Click;
            sortZoneControl.buttonExpression.Tag = sortZoneControl;

            listBoxSorts.InitDragDrop(sortZoneControl.itemView);
            listBoxSorts.Items.Add(sortZoneControl.itemView);
        }

        void CheckSortBy()
        {
            for (int index = this.listBoxSorts.Items.Count - 1; index >= 0; index--)
            {
                var itemView = this.listBoxSorts.Items[index] as StiListBoxItemWithDelete;
                var sortZoneControl = itemView.Tag as StiSortZoneControl;
                // The first row reads "Sort by" and every row after it reads "Then by", so labels
                // are renewed after any add, remove or change.
                sortZoneControl.labelSortType.Text = index == 0 ? StiLocalization.Get("FormBand", "SortBy") : StiLocalization.Get("FormBand", "ThenBy");
            }
        }

        void BuildTreeView(StiSortZoneControl sortZoneControl)
        {
            sortZoneControl.treeView.Items.Clear();

            sortZoneControl.treeView.BeginInit();

            // The no-sort entry is always at index 0 and is the fallback selection.
            var itemNone = new StiTreeViewItem();
            itemNone.Header = StiWpfDataBuilder.GetNodeContent(NoSort, StiControlsWpfImages.Dictionary.Close());

            sortZoneControl.treeView.Items.Add(itemNone);

            if (this.DataSource != null)
            {
                dataBuilder.BuildDataSource(this.DataSource, sortZoneControl.treeView.Items, false);
            }

            bool isEmpty = false;
            if ((sortZoneControl.buttonColumn.Header as string) != NoSort)
            {
                // The variable holds whether the row's current column was found and selected in
                // the tree.
                isEmpty = StiTreeViewHelper.SelectNode((string)sortZoneControl.buttonColumn.Header, (sortZoneControl.treeView.Items[0] as StiTreeViewItem), null);
            }

            if (!isEmpty)
            {
                (sortZoneControl.treeView.Items[0] as StiTreeViewItem).IsSelected = true;
            }

            // Removing the handler before adding it keeps a rebuilt tree from having two
            // double-click subscriptions.
            sortZoneControl.treeView.MouseDoubleClick -= new MouseButtonEventHandler(TreeViewMouseDoubleClick);
            sortZoneControl.treeView.MouseDoubleClick += new MouseButtonEventHandler(TreeViewMouseDoubleClick);

            sortZoneControl.treeView.EndInit();
        }

        void Localize()
        {
            this.buttonAddLevel.Content = StiLocalization.Get("FormBand", "AddSort").Replace("&", "");
        }

        void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            StiSortZoneControl sortZoneControl = (sender as Button).Tag as StiSortZoneControl;

            // Without a data source there is no report to give the text editor, so the click does
            // nothing.
            var report = this.dataSource == null ? null : this.dataSource.Dictionary.Report;
            if (report == null)
                return;

            // The row text is packed before editing and unpacked after a confirmed dialog, with
            // the report's designer used in both steps.
            string expr = StiExpressionPacker.PackExpression(sortZoneControl.textBoxColumn.Text, report.Designer, false);
            StiTextEditorWindow window = new StiTextEditorWindow(report, expr, true, null, false);

            Window ownerWindow = Window.GetWindow(this);
            if (ownerWindow != null)
                window.Owner = ownerWindow;
            if (window.ShowDialog().GetValueOrDefault())
            {
                sortZoneControl.textBoxColumn.Text = StiExpressionPacker.UnPackExpression(window.TextValue, report.Designer, false);
            }
        }

        void TreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Marked handled so the double-click is not processed further up the element tree.
            e.Handled = true;

            StiTreeView treeView = sender as StiTreeView;
            StiTreeViewItem item = treeView.SelectedItem as StiTreeViewItem;

            string str = NoSort;
            // Any node that is not a column, such as a data source or relation, selects NoSort.
            if (item.Tag is StiDataColumn)
            {
                string columnPathFromNodeWithAlias = StiWpfDataBuilder.GetColumnPathFromNodeWithAlias(item);

                int endIndex;
                // For business-object columns the path keeps as many trailing segments as the node
                // has ancestor tree items. Example: "Obj.Child.Name" with two ancestors finds dots
                // at 9 and then 3, which gives "Child.Name".
                if ((item.Tag as StiDataColumn).BusinessObject != null)
                {
                    endIndex = columnPathFromNodeWithAlias.Length;
                    int nestedLevel = 0;
                    StiTreeViewItem tempItem = item.Parent as StiTreeViewItem;
                    while (tempItem != null)
                    {
                        nestedLevel++;
                        tempItem = tempItem.Parent as StiTreeViewItem;
                    }
                    while (nestedLevel > 0)
                    {
                        endIndex = columnPathFromNodeWithAlias.LastIndexOf(".", endIndex - 1, endIndex, StringComparison.InvariantCulture);
                        nestedLevel--;
                    }
                }
                else
                {
                    // For ordinary columns only the leading data-source name is cut off, so
                    // "Orders.Customer.Name" becomes "Customer.Name".
                    endIndex = columnPathFromNodeWithAlias.IndexOf(".", StringComparison.InvariantCulture);
                }

                str = columnPathFromNodeWithAlias.Substring(endIndex + 1);
            }

            // Relies on the tree's Tag holding its row control.
            StiSortZoneControl sortZoneControl = treeView.Tag as StiSortZoneControl;
            sortZoneControl.textBoxColumn.Text = str;
            // Unchecking the drop-down button ends the pick for this row.
            sortZoneControl.buttonColumn.IsChecked = false;

            SetSorts();
            CheckSortBy();
        }

        void ComboBoxOrderSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetSorts();
            CheckSortBy();
        }

        void buttonAddLevelClick(object sender, RoutedEventArgs e)
        {
            AddLevel();
            SetSorts();
            CheckSortBy();
        }

        void ButtonColumn_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as DropDownButton;
            // The handler detaches itself, so a row's tree is built on its first click only and
            // then reused.
            button.Click -= new RoutedEventHandler(ButtonColumn_Click);
            BuildTreeView(button.Tag as StiSortZoneControl);
        }

        void TreeViewExpanded(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem item = e.OriginalSource as StiTreeViewItem;
            object tag = item.Tag;
            // Because && binds tighter than ||, the null check guards only the first test; the
            // other "is" tests are false for null anyway.
            if (tag != null && 
                tag is StiDataSource || 
                tag is StiBusinessObject || 
                tag is StiDataRelation || 
                tag is StiDataColumn || 
                tag is PropertyInfo)
            {
                // Children for these node kinds are created on demand when the node is expanded.
                dataBuilder.ExpandedDataObject(item, true, true);
            }
        }

        void TreeViewCollapsed(object sender, RoutedEventArgs e)
        {
            bool isCollapse = false;

            StiTreeViewItem item = e.OriginalSource as StiTreeViewItem;
            object tagInternal = item.InternalTag;
            if (tagInternal != null)
            {
                string str = tagInternal as string;
                // Only the top-level "DataSources" and "BusinessObjects" group nodes are reset by
                // their InternalTag.
                if (str != null && (str == "DataSources" || str == "BusinessObjects"))
                {
                    isCollapse = true;
                }
            }
            else
            {
                object tag = item.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        isCollapse = true;
                    }
                }
            }

            if (isCollapse)
            {
                // Children are dropped and a single placeholder is left, so the node stays
                // expandable and is filled again on the next expansion. Column and property nodes
                // keep their children.
                item.Items.Clear();
                var itemTemp = new StiEmptyTreeViewItem();
                item.Items.Add(itemTemp);
            }
        }
        #endregion

        public StiColumnsSort()
        {
            this.InitializeComponent();

            bool isInDesignModeApp = DesignerProperties.GetIsInDesignMode(this);
            // In the designer no data builder is created and no rows are built.
            if (isInDesignModeApp) return;

            this.dataBuilder = new StiWpfDataBuilder();

            Localize();
            // With no data source yet, this produces only the single empty row labelled "Sort by".
            BuildSort();
        }
    }
}
