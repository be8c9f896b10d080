/*
 * Edits a list of report filters on a wizard page, where each row is a StiFilterZoneControl shown
 * through a list box item. BuildFilters turns each StiFilter into localized texts and hands them
 * to AddLevel, which builds the row. FillFilters reads the row controls back, matching the
 * localized combo texts, and rebuilds a StiFiltersCollection. Each row's column picker loads its
 * data tree lazily: the first click on its drop-down builds the tree from DataSource through the
 * shared StiWpfDataBuilder, and expand and collapse handlers load and drop child nodes. DataSource
 * (or Report) should be set before rows are created or opened, since new rows and the tree both
 * read it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Design;
using Stimulsoft.Wizard.Wpf.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    /// <summary>
    /// Interaction logic for StiColumnsFilters.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class StiColumnsFilters
    {
        #region Fields

        /// <summary>
        /// One builder is shared by every row: it fills each row's tree and loads child nodes when
        /// any tree node is expanded.
        /// </summary>
        private StiWpfDataBuilder dataBuilder;

        /// <summary>
        /// Report set directly, which takes precedence over the report reached through DataSource.
        /// </summary>
        [Browsable(false)]
        private StiReport report;

        #endregion

        #region Methods
        public StiColumnsFilters()
        {
            InitializeComponent();
            // In the designer, the method stops after InitializeComponent, so no data builder is
            // created and nothing is localized or filled.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            comboBoxFilterEngine.SelectedIndex = 0;

            this.dataBuilder = new StiWpfDataBuilder();

            Localize();
            // The list is still empty here, so both the filter mode combo and the FilterOn check
            // box start disabled.
            RefreshButtonStates();
        }

        /// <summary>
        /// Has the same effect as assigning the DataSource property. Rows read the value when their
        /// column tree is built or rebuilt.
        /// </summary>
        public void SetDataSource(StiDataSource ds)
        {
            this.DataSource = ds;
        }

        [Browsable(false)]
        public StiDataSource DataSource { get; set; }

        /// <summary>
        /// The getter returns the explicitly set report if there is one, otherwise the report of
        /// DataSource's dictionary, otherwise null. AddLevel passes this value to every new row.
        /// </summary>
        internal StiReport Report
        {
            private get
            {
                if (this.report != null)
                    return this.report;

                else if (this.DataSource != null)
                    return this.DataSource.Dictionary.Report;

                else
                    return null;
            }
            set { this.report = value; }
        }

        private void Localize()
        {
            // The localized caption may contain an '&' accelerator marker, which is removed before
            // the text is shown on the WPF button.
            this.buttonAddLevel.Content = StiLocalization.Get("FormBand", "AddFilter").Replace("&", string.Empty);

            this.labelFilterMode.Text = StiLocalization.Get("PropertyMain", "FilterMode") + ":";
            this.labelFilterEngine.Text = StiLocalization.Get("PropertyMain", "FilterEngine") + ":";
            this.checkBoxFilterOn.Content = StiLocalization.Get("PropertyMain", "FilterOn");

            this.comboBoxFilterMode.Items.Add(StiLocalization.Get("Report", "FilterAnd"));
            this.comboBoxFilterMode.Items.Add(StiLocalization.Get("Report", "FilterOr"));

            this.comboBoxFilterEngine.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterEngineReportEngine"));
            this.comboBoxFilterEngine.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterEngineSQLQuery"));
        }

        /// <summary>
        /// An item that is not in the list (index -1) is ignored. The button states are refreshed
        /// either way.
        /// </summary>
        internal void RemoveFilter(StiListBoxItemWithDelete item)
        {
            var index = this.listBoxFilters.Items.IndexOf(item);

            if (index != -1)
                this.listBoxFilters.Items.RemoveAt(index);
            RefreshButtonStates();
        }

        private void RefreshButtonStates()
        {
            // Choosing And or Or only matters once there are at least two filters. The FilterOn
            // check box needs at least one.
            this.comboBoxFilterMode.IsEnabled = this.listBoxFilters.Items.Count > 1;
            this.checkBoxFilterOn.IsEnabled = this.listBoxFilters.Items.Count > 0;
        }

        /// <summary>
        /// The collection is emptied first and then refilled in list order, one StiFilter per row.
        /// Each list item must be a StiListBoxItemWithDelete whose Tag holds its
        /// StiFilterZoneControl, as AddLevel arranges.
        /// </summary>
        public void FillFilters(StiFiltersCollection filters)
        {
            filters.Clear();

            foreach (StiListBoxItemWithDelete item in this.listBoxFilters.Items)
            {
                StiFilterZoneControl filterItem = (StiFilterZoneControl)item.Tag;

                StiFilterItem itemType = StiFilterItem.Value;
                StiFilterCondition contidion = StiFilterCondition.EqualTo;

                string value1 = filterItem.tbValue1.Text;
                string value2 = filterItem.tbValue2.Text;

                // When the boolean combo is shown, its text is used as the first value instead of
                // the text box.
                if (filterItem.comboBoxBoolean.Visibility == Visibility.Visible)
                {
                    value1 = filterItem.comboBoxBoolean.Text;
                }

                // Expressions are stored wrapped in braces; BuildFilters removes them again when
                // rows are rebuilt. For example, text "Price > 10" is stored as "{Price > 10}".
                string expr = "{" + filterItem.textBoxExpression.Text + "}";
                StiFilterDataType dataType = StiFilterDataType.String;

                // The item kind is chosen by comparing the combo's text with the localized names,
                // so the texts added in AddLevel must come from the same localization keys.
                if (filterItem.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
                {
                    itemType = StiFilterItem.Value;
                    expr = string.Empty;
                }

                else if (filterItem.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
                {
                    itemType = StiFilterItem.Expression;
                    value1 = value2 = string.Empty;
                }

                contidion = StiFilterHelper.ConvertStringToCondition(filterItem.comboBoxCondition.Text);

                if ((filterItem.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween")) && (filterItem.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween")))
                {
                    value2 = string.Empty;
                }

                dataType = StiFilterHelper.ConvertStringToDataType(filterItem.comboBoxDataType.Text);

                // DateTime values come from the dedicated date text boxes, read while the WinForms
                // application culture is en-US. The finally block restores the previous culture
                // even if reading throws.
                if (dataType == StiFilterDataType.DateTime)
                {
                    var oldCulture = System.Windows.Forms.Application.CurrentCulture;
                    try
                    {
                        System.Windows.Forms.Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
                        value1 = filterItem.textBoxValue1.Text;
                        value2 = filterItem.textBoxValue2.Text;
                    }
                    finally
                    {
                        System.Windows.Forms.Application.CurrentCulture = oldCulture;
                    }
                }
                else
                {
                    value1 = filterItem.tbValue1.Text;
                    if (filterItem.comboBoxBoolean.Visibility == Visibility.Visible)
                    {
                        value1 = filterItem.comboBoxBoolean.Text;
                    }
                    value2 = filterItem.tbValue2.Text;
                }

                string columnRun = filterItem.comboBoxColumnRun.Header.ToString();

                // The "no column" placeholder shown in the picker is stored as an empty column
                // name.
                if (columnRun == StiWpfDataBuilder.NoColumn)
                    columnRun = string.Empty;

                filters.Add(new StiFilter(itemType, columnRun, contidion, value1, value2, dataType, expr));
            }
        }

        /// <summary>
        /// Rows are appended for each filter, and the list is not cleared first. Call it on an
        /// empty list to mirror a collection exactly.
        /// </summary>
        public void BuildFilters(StiFiltersCollection filters)
        {
            foreach (StiFilter st in filters)
            {

                string item = null;

                string condition = null;

                string column = st.Column;

                string expression = ((string)st.Expression).Trim();

                string value1 = st.Value1;

                string value2 = st.Value2;

                string dataType = null;

                // Only one leading and one trailing brace are removed. For example, "{Price > 10}"
                // becomes "Price > 10", the same text FillFilters wrapped.
                if (expression.StartsWith("{", StringComparison.InvariantCulture))
                {
                    expression = expression.Substring(1);
                }

                if (expression.EndsWith("}", StringComparison.InvariantCulture))
                {
                    expression =
                        expression.Substring(0, expression.Length - 1);
                }

                // Any item kind other than Value or Expression leaves the item text null.
                switch (st.Item)
                {
                    case StiFilterItem.Value:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;

                    case StiFilterItem.Expression:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                        break;
                }

                condition = StiFilterHelper.ConvertConditionToString(st.Condition);
                dataType = StiFilterHelper.ConvertDataTypeToString(st.DataType);

                AddLevel(item, condition, column, value1, value2, dataType, expression);
            }
        }
        /// <summary>
        /// The Add Filter button creates this default row: a value filter, EqualTo, no column,
        /// empty values and the String data type.
        /// </summary>
        private void AddLevel()
        {
            AddLevel(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), string.Empty, string.Empty, string.Empty,
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);
        }

        /// <summary>
        /// Sets the new data source, then re-arms each row's column picker. ComboBoxColumnRunClick
        /// unhooks itself after building a tree, so this makes the next click rebuild the tree from
        /// the new source. Removing the handler before adding it keeps each picker at one
        /// subscription.
        /// </summary>
        internal void UpdateDSBOInSortZoneControls(StiDataSource dataSource, StiBusinessObject businessObject)
        {
            this.DataSource = dataSource;

            foreach (StiListBoxItemWithDelete item in this.listBoxFilters.Items)
            {
                StiFilterZoneControl filterZoneControl = (StiFilterZoneControl)item.Tag;
                filterZoneControl.comboBoxColumnRun.Click -= new RoutedEventHandler(ComboBoxColumnRunClick);
                filterZoneControl.comboBoxColumnRun.Click += new RoutedEventHandler(ComboBoxColumnRunClick);
            }
        }
        private void AddLevel(string item, string condition, string column, string value1, string value2, string dataType, string expression)
        {
            // The row is created with the current Report (the explicit one or DataSource's) and a
            // reference back to this control.
            StiFilterZoneControl filterZoneControl = new StiFilterZoneControl(this.Report, this);

            // Expand and collapse are handled as routed events on the tree, so one handler pair
            // serves every node of this row.
            filterZoneControl.treeView.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeViewExpanded));
            filterZoneControl.treeView.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeViewCollapsed));

            filterZoneControl.comboBoxColumnRun.Click += new RoutedEventHandler(ComboBoxColumnRunClick);
            // The picker's Tag points at its own row, so ComboBoxColumnRunClick can find which row
            // to build the tree for.
            filterZoneControl.comboBoxColumnRun.Tag = filterZoneControl;

            filterZoneControl.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            filterZoneControl.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            filterZoneControl.comboBoxItem.Text = item;

            // An empty column is shown as the "no column" placeholder. FillFilters maps the
            // placeholder back to an empty string.
            if (string.IsNullOrEmpty(column)) column = StiWpfDataBuilder.NoColumn;
            filterZoneControl.comboBoxColumnRun.Header = column;

            filterZoneControl.textBoxExpression.Text = expression;

            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            filterZoneControl.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            filterZoneControl.comboBoxCondition.Text = condition;

            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"));
            filterZoneControl.comboBoxDataType.Text = dataType;

            // DateTime values go into the date text boxes while the culture is en-US. Any
            // exception from setting them is swallowed, which leaves those boxes unfilled, and the
            // old culture is restored in finally.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var oldCulture = System.Windows.Forms.Application.CurrentCulture;

                try
                {
                    System.Windows.Forms.Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

                    filterZoneControl.textBoxValue1.Text = value1;
                    filterZoneControl.textBoxValue2.Text = value2;
                }
                catch
                {
                }
                finally
                {
                    System.Windows.Forms.Application.CurrentCulture = oldCulture;
                }
            }

            else
            {
                filterZoneControl.tbValue1.Text = value1;
                // The first value is written to both the text box and the boolean combo, because
                // FillFilters reads whichever one is visible.
                filterZoneControl.comboBoxBoolean.Text = value1;
                filterZoneControl.tbValue2.Text = value2;
            }

            this.listBoxFilters.InitDragDrop(filterZoneControl.itemView);
            // The row's itemView is what the list holds. Drag-and-drop is set up for it before it
            // is added, and the states are refreshed for the new count.
            this.listBoxFilters.Items.Add(filterZoneControl.itemView);
            RefreshButtonStates();
        }

        /// <summary>
        /// Rebuilds a row's tree from scratch: the "no column" node is always added first at index
        /// 0, followed by the nodes DataSource produces. The node named in the picker header is
        /// then selected, or index 0 if no such node is found.
        /// </summary>
        private void BuildTreeView(StiFilterZoneControl filterZoneControl)
        {
            filterZoneControl.treeView.Items.Clear();

            filterZoneControl.treeView.BeginInit();
            StiTreeViewItem itemNone = new StiTreeViewItem
            {
                Header = StiWpfDataBuilder.GetNodeContent(StiWpfDataBuilder.NoColumn, StiControlsWpfImages.Dictionary.Close())
            };
            filterZoneControl.treeView.Items.Add(itemNone);

            if (this.DataSource != null)
            {
                this.dataBuilder.BuildDataSource(this.DataSource, filterZoneControl.treeView.Items, false);
            }

            bool columnRunSelected = false;

            string treeViewItem = filterZoneControl.comboBoxColumnRun.Header.ToString();

            if (treeViewItem != StiWpfDataBuilder.NoColumn)
            {
                // The report field is passed here, not the Report property, so this lookup gets
                // null when only DataSource is set.
                columnRunSelected = StiTreeViewHelper.SelectNode(treeViewItem, filterZoneControl.treeView.Items, this.report);
            }

            if (!columnRunSelected)
            {
                ((StiTreeViewItem)filterZoneControl.treeView.Items[0]).IsSelected = true;
            }

            filterZoneControl.treeView.MouseDoubleClick += new MouseButtonEventHandler(TreeViewMouseDoubleClick);
            filterZoneControl.treeView.EndInit();
        }

        /// <summary>
        /// Applies the double-clicked selection to the row's picker header and clears IsChecked on
        /// the drop-down button. The handler relies on the tree view's Tag holding its zone
        /// control.
        /// </summary>
        private void TreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StiTreeView treeView = sender as StiTreeView;
            StiTreeViewItem item = treeView.SelectedItem as StiTreeViewItem;

            string newHeader = StiWpfDataBuilder.NoColumn;

            if (item.Tag is StiDataColumn)
            {
                // The text before the first dot is dropped from the path. For example,
                // "Products.Category.Name" becomes "Category.Name". Any non-column node, including
                // the placeholder, sets the header to the "no column" text.
                string fullPath = StiWpfDataBuilder.GetColumnPathFromNodeWithAlias(item);
                int index = fullPath.IndexOf(".", StringComparison.InvariantCulture);
                newHeader = fullPath.Substring(index + 1);
            }

            StiFilterZoneControl filterZoneControl = treeView.Tag as StiFilterZoneControl;
            filterZoneControl.comboBoxColumnRun.Header = newHeader;
            filterZoneControl.comboBoxColumnRun.IsChecked = false;
        }

        private void buttonAddLevelClick(object sender, RoutedEventArgs e)
        {
            AddLevel();
        }

        private void ComboBoxColumnRunClick(object sender, RoutedEventArgs e)
        {
            DropDownButton item = sender as DropDownButton;
            // The handler unhooks itself, so the tree is built only on the first click.
            // UpdateDSBOInSortZoneControls hooks it back on to force a rebuild.
            item.Click -= new RoutedEventHandler(ComboBoxColumnRunClick);

            this.BuildTreeView(item.Tag as StiFilterZoneControl);

        }

        /// <summary>
        /// Child nodes are loaded on demand when a data source, business object, relation, column
        /// or property node is expanded.
        /// </summary>
        private void TreeViewExpanded(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem treeItem = e.OriginalSource as StiTreeViewItem;
            object tag = treeItem.Tag;
            if (tag != null)
            {
                if ((tag is StiDataSource) ||
                    (tag is StiBusinessObject) ||
                    (tag is StiDataRelation) ||
                    (tag is StiDataColumn) ||
                    (tag is System.Reflection.PropertyInfo))
                {
                    this.dataBuilder.ExpandedDataObject(treeItem, true, true);
                }
            }
        }

        /// <summary>
        /// Collapsing a data source, business object or relation node, or one of the root nodes
        /// tagged "DataSources" or "BusinessObjects", discards its loaded children. Collapsed
        /// column and property nodes keep their children.
        /// </summary>
        private void TreeViewCollapsed(object sender, RoutedEventArgs e)
        {
            bool clear = false;

            StiTreeViewItem treeItem = e.OriginalSource as StiTreeViewItem;
            object itag = treeItem.InternalTag;
            if (itag != null)
            {
                string tag = itag as string;
                if (tag != null)
                {
                    if ((tag == "DataSources") ||
                        (tag == "BusinessObjects"))
                        clear = true;
                }
            }

            else
            {

                object tag = treeItem.Tag;
                if (tag != null)
                {
                    if ((tag is StiDataSource) ||
                        (tag is StiBusinessObject) ||
                        (tag is StiDataRelation))
                    {
                        clear = true;
                    }
                }
            }

            if (clear)
            {
                // A single empty child is put back so the node still shows an expander. Expanding
                // it again reloads the children through TreeViewExpanded.
                treeItem.Items.Clear();
                StiEmptyTreeViewItem childItem = new StiEmptyTreeViewItem();
                treeItem.Items.Add(childItem);
            }
        }

        #endregion
    }
}
