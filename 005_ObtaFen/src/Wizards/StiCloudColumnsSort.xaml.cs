/*
 * Lets the user edit an ordered list of sort levels for one data source or business object, stored
 * in Sort as a flat token array: each level is "ASC" or "DESC" followed by one braced expression
 * or by the dot-separated segments of a column path. BuildSort turns that array into one row per
 * level plus a trailing blank row. After each edit, move, removal or order change, SetSorts
 * rebuilds the array from the rows. Each row's column tree is built the first time its column
 * button is clicked and loads children as nodes expand. Assigning a different DataSource or
 * BusinessObject clears the sort, so Sort must be set after the source.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.Wizards
{
    [System.ComponentModel.DesignTimeVisible(false)]
    /// <summary>
    /// Interaction logic for StiCloudColumnsSort.xaml
    /// </summary>
    public sealed partial class StiCloudColumnsSort : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// Supplies the report used to match a row's current column in its tree, and is passed to
        /// the expression editor; it stays null when the control is created in design mode.
        /// </summary>
        internal StiDesignerControl designerControl;
        // Our built-in databuilder to build databases, datacolumns, databusines, dataparameters.
        private Dictionary.StiCloudDataBuilderEx dataBuilder;
        /// <summary>
        /// At most one of this and businessObject is used for a tree: BuildTreeView checks
        /// dataSource first, and only dataSource relations are translated between alias and name in
        /// source.
        /// </summary>
        private StiDataSource dataSource = null;
        private StiBusinessObject businessObject = null;
        /// <summary>
        /// Flat token list, for example ["ASC", "Orders", "Total", "DESC", "{Price * 2}"] describes
        /// two levels; path segments that are relations hold the relation's name in source, not its
        /// alias.
        /// </summary>
        private string[] sort;
        #endregion

        #region Properties
        /// <summary>
        /// Changing the source invalidates any existing levels, so the setter discards the sort and
        /// rebuilds the rows; assigning the same instance again keeps both.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// Gets or sets dataSource for the sort.
        /// </summary>
        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    this.sort = new string[0];
                    this.BuildSort();
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// Gets or sets businessObject for the sort.
        /// </summary>
        public StiBusinessObject BusinessObject
        {
            get
            {
                return this.businessObject;
            }
            set
            {
                if (this.businessObject != value)
                {
                    this.businessObject = value;
                    this.sort = new string[0];
                    this.BuildSort();
                }
            }
        }

        /// <summary>
        /// Setting this replaces every row with rows parsed from the new array; reading it returns
        /// the array as last rebuilt by SetSorts or as assigned.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// Gets an array of names of the sorting domain and sorting in the order in which they are traversed.
        /// </summary>
        public string[] Sort
        {
            get
            {
                return this.sort;
            }
            set
            {
                this.sort = value;
                this.BuildSort();
            }
        }

        /// <summary>
        /// Header text that marks a row with no column chosen; SetSorts skips such rows and the
        /// editor and tree treat it as "nothing selected", so every comparison depends on the
        /// localized text staying the same during a session.
        /// </summary>
        private static string NoSort
        {
            get
            {
                return "[" + Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "NoSort") + "]";
            }
        }
        /// <summary>
        /// Asc and Desc are both the combo box items and the values SetSorts compares against, so
        /// the order of a row is identified by its localized text.
        /// </summary>
        private static string Asc
        {
            get
            {
                return Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "Ascending");
            }
        }
        private static string Desc
        {
            get
            {
                return Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "Descending");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Localizes elements of panel.
        /// </summary>
        private void Localize()
        {
            // The localized text may carry an access-key marker and a trailing colon, which are
            // stripped for the button caption.
            this.buttonAddLevel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "AddSort").Replace("&", "").Replace(":", "");
        }

        private void DoScale()
        {
            this.buttonMoveUp.Content = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Actions.MoveUp());
            this.buttonMoveDown.Content = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Actions.MoveDown());
        }
        #region Sorting
        /// <summary>
        /// Removes the given row if it is one of the rows, then refreshes the move buttons, the
        /// sort array and the "Sort by"/"Then by" labels so all three match the remaining rows.
        /// </summary>
        internal void RemoveFilter(System.Windows.Controls.Control control)
        {
            int index = this.zcSorts.Children.IndexOf(control as UIElement);
            if (index != -1)
            {
                this.zcSorts.Children.RemoveAt(index);
            }
            this.RefreshButtonStates();
            this.SetSorts();
            this.CheckSortBy();
        }

        /// <summary>
        /// Keeps at most one row checked: when the argument is a sort row, every other row is
        /// unchecked, and the move buttons are then re-evaluated for the new selection.
        /// </summary>
        internal void RefreshChecked(System.Windows.Controls.Control control)
        {
            StiCloudSortZoneControl filter = control as StiCloudSortZoneControl;
            if (filter != null)
            {
                foreach (StiCloudSortZoneControl childControl in this.zcSorts.Children)
                {
                    if (childControl != control)
                    {
                        childControl.IsChecked = false;
                    }
                }
            }
            this.RefreshButtonStates();
        }

        /// <summary>
        /// Returns the position of the first checked row, or -1 when none is checked; for rows
        /// [unchecked, checked, unchecked] the result is 1.
        /// </summary>
        internal int GetSelectedIndex()
        {
            int index = 0;
            foreach (StiCloudSortZoneControl control in this.zcSorts.Children)
            {
                if (control.IsChecked)
                {
                    return index;
                }
                else
                {
                    index++;
                }
            }
            return -1;
        }

        /// <summary>
        /// With three rows and the middle one selected both buttons are enabled; with the first
        /// selected only Move Down is enabled, and with no selection both are disabled.
        /// </summary>
        private void RefreshButtonStates()
        {
            int index = this.GetSelectedIndex();
            if ((index == -1) || (this.zcSorts.Children.Count == 0))
            {
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
            else
            {
                this.buttonMoveUp.IsEnabled = index > 0;
                this.buttonMoveDown.IsEnabled = index < this.zcSorts.Children.Count - 1;
            }
        }

        /// <summary>
        /// Unlike the DataSource and BusinessObject setters, this always sets both fields and
        /// clears the sort, even when the values are unchanged.
        /// </summary>
        public void SetDataSourceOrBusinessObject(StiDataSource ds, StiBusinessObject bi)
        {
            this.dataSource = ds;
            this.businessObject = bi;
            this.sort = new string[0];
            this.BuildSort();
        }

        /// <summary>
        /// Converts one row into tokens: the direction first, then either the whole braced
        /// expression as a single token or the path split on dots.
        /// </summary>
        private string[] GetSort(string str, bool ascend)
        {
            List<string> list = new List<string>();
            if (ascend)
                list.Add("ASC");
            else
                list.Add("DESC");
            if (str.StartsWith("{", StringComparison.InvariantCulture) && str.EndsWith("}", StringComparison.InvariantCulture))
            {
                list.Add(str);
            }
            else
            {
                string[] strs = str.Split('.');
                // Walks the path from the data source along parent relations, replacing each alias
                // segment with the relation's name in source. For "OrdersRel.Total" with a
                // relation whose alias is "OrdersRel", the result is ["ASC", name in source,
                // "Total"]. The last segment is the column and is never looked up. A segment with
                // no matching relation is left unchanged and the walk stays on the same source.
                if (strs.Length >= 2 && this.DataSource != null)
                {
                    StiDataSource ds = this.DataSource;
                    for (int index = 0; index < strs.Length - 1; ++index)
                    {
                        StiDataRelationsCollection relations = ds.GetParentRelations();
                        foreach (StiDataRelation relation in relations)
                        {
                            if (relation.Alias == strs[index])
                            {
                                strs[index] = relation.NameInSource;
                                ds = relation.ParentSource;
                                break;
                            }
                        }
                    }
                }
                list.AddRange(strs);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Rebuilds the whole array from the rows in their on-screen order, so row order is sort
        /// priority; rows still showing the no-sort marker add no tokens.
        /// </summary>
        private void SetSorts()
        {
            List<string> list = new List<string>();
            foreach (StiCloudSortZoneControl control in this.zcSorts.Children)
            {
                string column = control.buttonColumn.Header as string;
                if (column != StiCloudColumnsSort.NoSort)
                {
                    list.AddRange(this.GetSort(column, (control.comboBoxOrder.SelectedItem.ToString() == Asc ? true : false)));
                }
            }
            this.sort = list.ToArray();
        }

        /// <summary>
        /// Parses the token array back into rows, the reverse of GetSort. Each level starts at a
        /// direction token and runs to the token before the next "ASC" or "DESC". Every segment
        /// except the last is mapped from name in source back to alias by walking parent relations.
        /// The segments are then joined with dots into the row header. A blank row is always
        /// appended at the end.
        /// </summary>
        private void BuildSort()
        {
            this.zcSorts.Children.Clear();
            string[] sortBackup;
            // Works on a copy because alias substitution overwrites entries, and the stored array
            // must keep names in source.
            if (this.Sort != null)
                sortBackup = this.Sort.Clone() as string[];
            else
                sortBackup = new string[0];

            if (sortBackup.Length > 0)
            {
                string filter;
                for (int index = 0; index < sortBackup.Length; index++)
                {
                    // The post-increment reads the direction and moves index to the first path
                    // token; the for loop's own increment later skips from the level's last token
                    // to the next direction.
                    bool isSortAscending = sortBackup[index++] == "ASC";
                    int startIndex = index;
                    StiDataSource currentDataSource = this.DataSource;
                    // With no source at all nothing can be resolved, so no stored levels are
                    // restored and only the blank row is added.
                    if (this.DataSource == null && this.BusinessObject == null)
                        break;
                    // Stops on the last token of the level, so that token, the column or
                    // expression, is joined below without relation lookup. Trace for
                    // ["ASC","Orders","Total","DESC","Name"]: the first level joins "Orders"
                    // (mapped to its alias) and "Total", and index ends at 2. The next pass reads
                    // "DESC" at 3 and yields "Name".
                    while ((index < sortBackup.Length - 1) && ((sortBackup[index + 1] != "ASC") && (sortBackup[index + 1] != "DESC")))
                    {
                        if (currentDataSource != null)
                        {
                            if ((!sortBackup[index].StartsWith("{", StringComparison.InvariantCulture)) || (!sortBackup[index].EndsWith("{", StringComparison.InvariantCulture)))
                            {
                                StiDataRelationsCollection relations = currentDataSource.GetParentRelations();
                                foreach (StiDataRelation relation in relations)
                                {
                                    if (relation.NameInSource == sortBackup[index])
                                    {
                                        sortBackup[index] = relation.Alias;
                                        currentDataSource = relation.ParentSource;
                                        break;
                                    }
                                }
                            }
                        }
                        index++;
                    }
                    filter = string.Empty;
                    // When the array ends right after a direction token, startIndex equals the
                    // length and the level is added with an empty column.
                    if (startIndex < sortBackup.Length)
                    {
                        for (int index2 = startIndex; index2 <= index; index2++)
                        {
                            if (filter.Length > 0)
                                filter += ".";
                            filter += sortBackup[index2];
                        }
                    }
                    if (isSortAscending)
                    {
                        this.AddLevel(filter, Asc);
                    }
                    else
                    {
                        this.AddLevel(filter, Desc);
                    }
                }
            }

            this.AddLevel();
            this.CheckSortBy();
        }

        /// <summary>
        /// Appends the empty row that lets the user start a new level, ascending by default.
        /// </summary>
        private void AddLevel()
        {
            this.AddLevel(NoSort, Asc);
        }

        /// <summary>
        /// Replaces the source without going through the setters, so the existing rows and sort are
        /// kept. The column click handler is detached and attached again, which avoids a double
        /// subscription. This makes each row rebuild its tree from the new source on its next
        /// click.
        /// </summary>
        internal void UpdateDSBOInSortZoneControls(StiDataSource dataSource, StiBusinessObject businessObject)
        {
            this.dataSource = dataSource;
            this.businessObject = businessObject;
            foreach (StiCloudSortZoneControl control in this.zcSorts.Children)
            {
                control.buttonColumn.Click -= this.ButtonColumnClick;
                control.buttonColumn.Click += this.ButtonColumnClick;
            }
        }

        /// <summary>
        /// Creates and wires one row. The Tag of both buttons points back to the row so the shared
        /// handlers can find it. Expression editing is offered only when no business object is set.
        /// </summary>
        private void AddLevel(string column, string order)
        {
            StiCloudSortZoneControl sortZoneControl = new StiCloudSortZoneControl(this);
            sortZoneControl.Margin = new Thickness(0, 6, 0, 6);
            sortZoneControl.treeView.AddHandler(System.Windows.Controls.TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewExpanded));
            sortZoneControl.treeView.AddHandler(System.Windows.Controls.TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewCollapsed));
            sortZoneControl.buttonExpression.Visibility = (this.BusinessObject == null ? Visibility.Visible : Visibility.Collapsed);

            // ButtonColumnClick detaches itself after the first click, so the tree is built once
            // per row unless UpdateDSBOInSortZoneControls attaches it again.
            sortZoneControl.buttonColumn.Click += this.ButtonColumnClick;
            sortZoneControl.buttonColumn.Tag = sortZoneControl;
            sortZoneControl.comboBoxOrder.Items.Add(Asc);
            sortZoneControl.comboBoxOrder.Items.Add(Desc);

            sortZoneControl.buttonColumn.Header = column;
            // The order text is set after both items exist; SetSorts later reads SelectedItem and
            // compares it with Asc, so a row whose order is not Asc is treated as descending.
            sortZoneControl.comboBoxOrder.Text = order;
            sortZoneControl.comboBoxOrder.SelectionChanged += this.ComboBoxOrderSelectionChanged;

            sortZoneControl.buttonExpression.Click += this.ButtonExpressionClick;
            sortZoneControl.buttonExpression.Tag = sortZoneControl;

            this.zcSorts.Children.Add(sortZoneControl);
            this.RefreshButtonStates();
        }

        /// <summary>
        /// The label depends only on position: the first row reads "Sort by" and all later rows
        /// read "Then by". It is recomputed after every reorder, removal or addition.
        /// </summary>
        private void CheckSortBy()
        {
            for (int index = this.zcSorts.Children.Count - 1; index >= 0; index--)
            {
                StiCloudSortZoneControl control = this.zcSorts.Children[index] as StiCloudSortZoneControl;
                if (index == 0)
                {
                    control.panelSort.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "SortBy");
                }
                else
                {
                    control.panelSort.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "ThenBy");
                }
            }
        }
        #endregion

        #region Methods.TreeView
        /// <summary>
        /// Fills a row's tree with a no-sort entry first, then the nodes of the data source, or
        /// else of the business object. It selects the node matching the row's current column, or
        /// falls back to the no-sort entry when the column is blank or not found.
        /// </summary>
        private void BuildTreeView(StiCloudSortZoneControl sortZoneControl)
        {
            sortZoneControl.treeView.Items.Clear();
            // BeginInit and EndInit bracket the whole rebuild, so the tree is filled and its
            // selection set as a single initialization.
            sortZoneControl.treeView.BeginInit();

            Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem itemFirst = new StiTreeViewItem();
            itemFirst.Header = Dictionary.StiCloudDataBuilderEx.GetNodeContent(NoSort, Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Dictionary16.Close()));
            Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem treeViewItem = itemFirst;
            sortZoneControl.treeView.Items.Add(treeViewItem);

            if (this.DataSource != null)
            {
                this.dataBuilder.BuildDataSource(this.DataSource, sortZoneControl.treeView.Items, false);
            }
            else if (this.BusinessObject != null)
            {
                this.dataBuilder.BuildBusinessObject(this.BusinessObject, sortZoneControl.treeView.Items, this.BusinessObject.Dictionary, true, true);
            }


            bool selected = false;
            if ((sortZoneControl.buttonColumn.Header as string) != NoSort)
            {
                selected = Stimulsoft.Report.Wpf.StiTreeViewHelper.SelectNode((string)sortZoneControl.buttonColumn.Header, (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem)sortZoneControl.treeView.Items[0], this.designerControl.Report);
            }

            if (!selected)
            {
                ((Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem)sortZoneControl.treeView.Items[0]).IsSelected = true;
            }

            // Removing the handler before adding it keeps exactly one subscription however many
            // times the tree is rebuilt.
            sortZoneControl.treeView.MouseDoubleClick -= this.TreeViewMouseDoubleClick;
            sortZoneControl.treeView.MouseDoubleClick += this.TreeViewMouseDoubleClick;
            sortZoneControl.treeView.EndInit();
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Opens the text editor with the row's current column, empty for the no-sort marker. The
        /// row is passed along so the close handler can find it. The report is taken from the data
        /// source's dictionary and is null for a business object.
        /// </summary>
        private void ButtonExpressionClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            StiCloudSortZoneControl sortZoneControl = button.Tag as StiCloudSortZoneControl;

            string columnName = sortZoneControl.buttonColumn.Header as string;
            if (columnName == NoSort) columnName = string.Empty;

            StiReport report = this.dataSource == null ? null : this.dataSource.Dictionary.Report;

            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, report, columnName, StiCodeEditorMode.EditorCode, null, this.TextBoxColumnWindowClosed, sortZoneControl, null);
        }

        private void TextBoxColumnWindowClosed(object sender, EventArgs e)
        {
            Editors.StiCloudTextEditorWindow window = (Editors.StiCloudTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                StiCloudSortZoneControl sortZoneControl = window.Tag as StiCloudSortZoneControl;
                string textValue = window.TextValue;
                // A blank result resets the row to no sort; otherwise the text is wrapped in
                // braces so that GetSort stores it as one expression token. For example, "Price *
                // 2" becomes "{Price * 2}" and "{Qty}" is left as it is.
                if (textValue.Trim().Length == 0)
                {
                    sortZoneControl.buttonColumn.Header = NoSort;
                }
                else
                {
                    if (!textValue.StartsWith("{", StringComparison.InvariantCulture))
                        textValue = "{" + textValue;
                    if (!textValue.EndsWith("}", StringComparison.InvariantCulture))
                        textValue = textValue + "}";
                    sortZoneControl.buttonColumn.Header = textValue;
                }
                this.SetSorts();
                this.CheckSortBy();
            }
        }

        /// <summary>
        /// Puts the double-clicked node into the row's column. Any node that is not a data column
        /// resets the row to the no-sort marker. The tree's Tag is expected to hold its row.
        /// </summary>
        private void TreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            Stimulsoft.Report.Wpf.ControlsV2.StiTreeView treeView = sender as Stimulsoft.Report.Wpf.ControlsV2.StiTreeView;
            Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem treeViewItem = treeView.SelectedItem as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;
            string column = NoSort;
            if (treeViewItem.Tag is StiDataColumn)
            {
                string fullpath = Dictionary.StiCloudDataBuilderEx.GetColumnPathFromNodeWithAlias(treeViewItem);
                int dotIndex;
                // For a data-source column the path is cut at its first dot, dropping the leading
                // segment; when there is no dot, IndexOf gives -1 and the whole path is kept.
                if ((treeViewItem.Tag as StiDataColumn).BusinessObject == null)
                {
                    dotIndex = fullpath.IndexOf(".", StringComparison.InvariantCulture);
                }
                else
                {
                    // For a business-object column one dot is stepped back per tree ancestor of
                    // the node. For "A.B.C" with two ancestors, dotIndex goes 5, then 3, then 1,
                    // and the column becomes "B.C".
                    dotIndex = fullpath.Length;
                    int levelCount = 0;
                    for (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem item = treeViewItem.Parent as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem; item != null; item = item.Parent as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem)
                    {
                        levelCount++;
                    }
                    while (levelCount > 0)
                    {
                        dotIndex = fullpath.LastIndexOf(".", dotIndex - 1, dotIndex, StringComparison.InvariantCulture);
                        levelCount--;
                    }
                }
                column = fullpath.Substring(dotIndex + 1);
            }

            StiCloudSortZoneControl sortZoneControl = treeView.Tag as StiCloudSortZoneControl;
            sortZoneControl.buttonColumn.Header = column;
            sortZoneControl.buttonColumn.IsChecked = false;
            this.SetSorts();
            this.CheckSortBy();
        }

        private void ComboBoxOrderSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetSorts();
            this.CheckSortBy();
        }

        private void buttonAddLevelClick(object sender, RoutedEventArgs e)
        {
            this.AddLevel();
            this.SetSorts();
            this.CheckSortBy();
        }

        /// <summary>
        /// Moving swaps the selected row with its upper neighbour. The row keeps its checked state,
        /// so the selection moves with it. The sort array is rebuilt because row order is sort
        /// priority.
        /// </summary>
        private void buttonMoveUpClick(object sender, RoutedEventArgs e)
        {
            int index = this.GetSelectedIndex();
            if (index > 0)
            {
                Control control = this.zcSorts.Children[index] as Control;
                this.zcSorts.Children.RemoveAt(index);
                index--;
                zcSorts.Children.Insert(index, control);
            }
            this.SetSorts();
            this.CheckSortBy();
        }

        private void buttonMoveDownClick(object sender, RoutedEventArgs e)
        {
            // Does nothing unless a row is selected and it is not the last row; the sort and
            // labels are still rebuilt afterwards.
            int index = this.GetSelectedIndex();
            if ((index >= 0) && (index < this.zcSorts.Children.Count - 1) &&
                (this.zcSorts.Children.Count > 1))
            {
                Control control = this.zcSorts.Children[index] as Control;
                this.zcSorts.Children.RemoveAt(index);
                index++;
                this.zcSorts.Children.Insert(index, control);
            }
            this.SetSorts();
            this.CheckSortBy();
        }

        /// <summary>
        /// Building the tree on the first click keeps rows cheap to create. Detaching first ensures
        /// later clicks only open the existing tree.
        /// </summary>
        private void ButtonColumnClick(object sender, RoutedEventArgs e)
        {
            DropDownButton button = sender as DropDownButton;
            button.Click -= this.ButtonColumnClick;
            BuildTreeView(button.Tag as StiCloudSortZoneControl);
        }

        /// <summary>
        /// Children of data nodes are loaded when the node is expanded, so large dictionaries are
        /// read only as far as the user navigates.
        /// </summary>
        private void TreeViewExpanded(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem treeViewItem = e.OriginalSource as StiTreeViewItem;
            object tag = treeViewItem.Tag;
            if (tag != null)
            {
                if ((tag is StiDataSource) ||
                    (tag is StiBusinessObject) ||
                    (tag is StiDataRelation) ||
                    (tag is StiDataColumn) ||
                    (tag is PropertyInfo))
                {
                    this.dataBuilder.ExpandedDataObject(treeViewItem, true, true);
                }
            }
        }

        /// <summary>
        /// Collapsing a group, data source, business object or relation node drops its loaded
        /// children and leaves a single empty item. The node still has a child and is loaded again
        /// from the data builder on the next expand. Column and property nodes keep their children.
        /// </summary>
        private void TreeViewCollapsed(object sender, RoutedEventArgs e)
        {
            bool rebuildData = false;
            Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem treeViewItem = e.OriginalSource as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;
            object tag = treeViewItem.InternalTag;
            if (tag != null)
            {
                string strTag = tag as string;
                if (strTag != null && (strTag == "DataSources" || strTag == "BusinessObjects"))
                {
                    rebuildData = true;
                }
            }
            else
            {
                tag = treeViewItem.Tag;
                if (tag != null)
                {
                    if ((tag is StiDataSource) ||
                        (tag is StiBusinessObject) ||
                        (tag is StiDataRelation))
                    {
                        rebuildData = true;
                    }
                }
            }
            if (rebuildData)
            {
                treeViewItem.Items.Clear();
                StiEmptyTreeViewItem itemAfterClearing = new StiEmptyTreeViewItem();
                treeViewItem.Items.Add(itemAfterClearing);
            }
        }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Constructors of class.
        /// </summary>
        public StiCloudColumnsSort() : this(null)
        {
        }

        /// <summary>
        /// Constructor for class.
        /// </summary>
        /// <param name="designerControl">DesignerControl for panel.</param>
        public StiCloudColumnsSort(StiDesignerControl designerControl)
        {
            // In the designer the constructor stops here, leaving the designer control and data
            // builder unset and creating no rows.
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.designerControl = designerControl;

            this.dataBuilder = new Dictionary.StiCloudDataBuilderEx();
            this.DoScale();
            this.Localize();
            // No source or sort exists yet, so this produces only the blank row with the "Sort by"
            // label.
            this.BuildSort();
        }
        #endregion
    }
}
