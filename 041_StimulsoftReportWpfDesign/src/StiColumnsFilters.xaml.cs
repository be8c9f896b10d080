/*
 * Lets the user edit a list of report filters for one data source or business object. BuildFilters
 * turns each StiFilter into a row (a StiFilterZoneControl shown through a list item), and
 * FillFilters reads the rows back into a StiFiltersCollection. A row's column-picker tree is built
 * the first time its drop-down button is clicked. The click handler unsubscribes itself before
 * building, and UpdateDSBOInSortZoneControls subscribes it again so the tree is rebuilt after the
 * source changes. Tree nodes load children on expand and drop them on collapse through the shared
 * data builder, while RefreshButtonStates keeps the move, And/Or and FilterOn controls in step
 * with the list's count and selection.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Dictionary;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;


#endregion

#pragma warning disable 1591

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiColumnsFilters : UserControl
    {
        #region Fields
        /// <summary>
        /// Explicitly assigned report; when null, the Report getter falls back to the dictionary of
        /// DataSource or BusinessObject.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// One builder shared by the column trees of all rows; it fills trees and loads children
        /// when nodes expand.
        /// </summary>
        private StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();
        #endregion

        #region Properties
        /// <summary>
        /// BuildTreeView uses DataSource in preference to BusinessObject when both are set.
        /// </summary>
        [BrowsableAttribute(false)]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public StiDataSource DataSource { get; set; }

        [BrowsableAttribute(false)]
        public StiBusinessObject BusinessObject { get; set; }

        /// <summary>
        /// The getter checks, in order, the explicit report, the data source's dictionary, then the
        /// business object's dictionary, and returns null when none is available.
        /// </summary>
        internal StiReport Report
        {
            private get
            {
                if (report != null)
                    return report;

                if (DataSource != null)
                    return DataSource.Dictionary.Report;

                if (BusinessObject != null)
                    return BusinessObject.Dictionary.Report;

                return null;
            }
            set
            {
                report = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the filter-engine combo with its two entries; the constructor selects index 0 only
        /// after this runs. The "&amp;" mnemonic marker is stripped from the add-filter caption.
        /// </summary>
        private void Localize()
        {
            this.buttonAddLevel.Content = StiLocalization.Get("FormBand", "AddFilter").Replace("&", "");
            this.radioButtonAnd.Content = StiLocalization.Get("Report", "FilterAnd");
            this.radioButtonOr.Content = StiLocalization.Get("Report", "FilterOr");
            this.checkBoxFilterOn.Content = StiLocalization.Get("PropertyMain", "FilterOn");
            this.labelFilterEngine.Text = StiLocalization.Get("PropertyMain", "FilterEngine") + ":";
            this.comboBoxFilterEngine.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterEngineReportEngine"));
            this.comboBoxFilterEngine.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterEngineSQLQuery"));
        }
        #endregion

        /// <summary>
        /// An item not found in the list is ignored, but button states are still refreshed because
        /// the count may have changed.
        /// </summary>
        internal void RemoveFilter(StiListBoxItemWithDelete item)
        {
            var index = this.listBoxFilters.Items.IndexOf(item);
            if (index != -1)
                this.listBoxFilters.Items.RemoveAt(index);

            RefreshButtonStates();
        }

        #region Methods
        /// <summary>
        /// Puts move-up and move-down images on the reorder buttons.
        /// </summary>
        private void DoScaling()
        {
            this.buttonMoveUp.Content = StiControlsWpfImages.Actions.MoveUp().ToInteractiveImage();
            this.buttonMoveDown.Content = StiControlsWpfImages.Actions.MoveDown().ToInteractiveImage();
        }
        /// <summary>
        /// With no selection, both move buttons are disabled. Otherwise, for example with 3 rows
        /// and index 2 selected, Up is enabled (2 &gt; 0) and Down is disabled (2 is not below 2).
        /// And/Or need at least two rows, since one filter has nothing to combine with; FilterOn
        /// needs at least one.
        /// </summary>
        private void RefreshButtonStates()
        {
            var index = this.listBoxFilters.SelectedIndex;
            if ((index == -1) || (this.listBoxFilters.Items.Count == 0))
            {
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
            else
            {
                this.buttonMoveUp.IsEnabled = index > 0;
                this.buttonMoveDown.IsEnabled = index < (this.listBoxFilters.Items.Count - 1);
            }

            this.radioButtonAnd.IsEnabled = this.radioButtonOr.IsEnabled = this.listBoxFilters.Items.Count > 1;
            this.checkBoxFilterOn.IsEnabled = this.listBoxFilters.Items.Count > 0;
        }

        /// <summary>
        /// Clears the target collection first, so it ends up holding exactly the rows in their list
        /// order. Each list item's Tag must be the row's StiFilterZoneControl.
        /// </summary>
        public void FillFilters(StiFiltersCollection filters)
        {
            filters.Clear();

            foreach (StiListBoxItemWithDelete item in this.listBoxFilters.Items)
            {
                StiFilterZoneControl control = (StiFilterZoneControl)item.Tag;
                StiFilterItem itemTemp = StiFilterItem.Value;
                StiFilterCondition conditionTemp = StiFilterCondition.EqualTo;
                string value1 = control.tbValue1.Text;
                string value2 = control.tbValue2.Text;
                if (control.comboBoxBoolean.Visibility == Visibility.Visible)
                    value1 = control.comboBoxBoolean.Text;

                // Expressions are stored wrapped in braces; BuildFilters strips them again when
                // loading.
                string expression = "{" + control.textBoxExpression.Text + "}";
                StiFilterDataType dataTypeTemp = StiFilterDataType.String;

                // The mode is recognised by comparing displayed text with the current localized
                // labels. If neither label matches, the row is saved as a Value filter that still
                // carries the braced expression.
                if (control.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
                {
                    itemTemp = StiFilterItem.Value;
                    expression = string.Empty;
                }
                else if (control.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
                {
                    itemTemp = StiFilterItem.Expression;
                    value1 = value2 = string.Empty;
                }

                // Condition and data type are likewise converted back from their displayed,
                // localized text.
                conditionTemp = StiFilterHelper.ConvertStringToCondition(control.comboBoxCondition.Text);
                if ((control.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween")) && (control.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween")))
                    value2 = string.Empty;

                dataTypeTemp = StiFilterHelper.ConvertStringToDataType(control.comboBoxDataType.Text);
                // DateTime values come from the date-specific text boxes instead of the plain
                // ones.
                if (dataTypeTemp == StiFilterDataType.DateTime)
                {
                    // The culture is switched to English while reading, and the saved culture is
                    // restored in finally even if reading throws.
                    CultureInfo cultureTemp = global::System.Windows.Forms.Application.CurrentCulture;
                    try
                    {
                        global::System.Windows.Forms.Application.CurrentCulture = Stimulsoft.Base.StiCultureInfo.GetEN();

                        value1 = control.textBoxValue1.Text;
                        value2 = control.textBoxValue2.Text;
                    }
                    finally
                    {
                        global::System.Windows.Forms.Application.CurrentCulture = cultureTemp;
                    }
                }
                else
                {
                    // For non-date types, the boolean combo's text replaces the first value
                    // whenever that combo is visible.
                    value1 = control.tbValue1.Text;
                    if (control.comboBoxBoolean.Visibility == Visibility.Visible)
                        value1 = control.comboBoxBoolean.Text;

                    value2 = control.tbValue2.Text;
                }

                // The placeholder header used for "no column" is mapped back to an empty column
                // name, the inverse of the mapping in AddLevel.
                string column = control.comboBoxColumnRun.Header.ToString();
                if (column == StiWpfDataBuilderEx.NoColumn)
                    column = string.Empty;
                filters.Add(new StiFilter(itemTemp, column, conditionTemp, value1, value2, dataTypeTemp, expression));
            }
        }

        /// <summary>
        /// Appends one row per filter without clearing the existing rows. The expression is trimmed
        /// and its outer braces removed, so "{Orders.Total}" becomes "Orders.Total" before it is
        /// shown.
        /// </summary>
        public void BuildFilters(StiFiltersCollection filters)
        {
            foreach (StiFilter filter in filters)
            {
                string item = null;
                string condition = null;
                string column = filter.Column;
                string exp = filter.Expression;
                string val1 = filter.Value1;
                string val2 = filter.Value2;
                string type = null;

                exp = exp.Trim();
                if (exp.StartsWith("{", StringComparison.InvariantCulture))
                    exp = exp.Substring(1);
                if (exp.EndsWith("}", StringComparison.InvariantCulture))
                    exp = exp.Substring(0, exp.Length - 1);

                // The item text must be the same localized label that AddLevel puts into the mode
                // combo, so that FillFilters can recognise it later.
                switch (filter.Item)
                {
                    case StiFilterItem.Value:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;

                    case StiFilterItem.Expression:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                        break;
                }

                condition = StiFilterHelper.ConvertConditionToString(filter.Condition);
                type = StiFilterHelper.ConvertDataTypeToString(filter.DataType);

                AddLevel(item, condition, column, val1, val2, type, exp);
            }
        }

        /// <summary>
        /// Adds a blank row: Value mode, EqualTo, String type, no column and empty values.
        /// </summary>
        private void AddLevel()
        {
            AddLevel(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"), StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                string.Empty, string.Empty, string.Empty, StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);
        }

        /// <summary>
        /// Builds one row control from display strings and appends it to the list. Combo selections
        /// are set by matching these strings against the localized items, so callers must pass
        /// localized text.
        /// </summary>
        private void AddLevel(string item, string condition, string column, string value1, string value2, string dataType, string expression)
        {
            StiFilterZoneControl control = new StiFilterZoneControl(this.Report, this);

                        // The tree is not built here; the first click on the column button builds
                        // it through ComboBoxColumnRunClick.
                        control.comboBoxColumnRun.Click += ComboBoxColumnRunClick;

            // The button's Tag carries the row so the click handler can find which row to build
            // the tree for.
            control.comboBoxColumnRun.Tag = control;
            control.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            control.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            control.comboBoxItem.Text = item;

            // An empty column is shown as the no-column placeholder, which FillFilters turns back
            // into an empty string.
            if (string.IsNullOrEmpty(column))
                column = StiWpfDataBuilderEx.NoColumn;
            
            control.comboBoxColumnRun.Header = column;
            control.textBoxExpression.Text = expression;

            // The data-type items are added before SelectedItem is set, because the selection only
            // takes when a matching item already exists.
            control.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            control.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            control.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            control.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            control.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"));
            control.comboBoxDataType.SelectedItem = dataType;
            control.comboBoxCondition.SelectedItem = condition;

            // Date values are written under the English culture. Any exception is swallowed, and
            // the previous culture is restored either way.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                CultureInfo cInf = global::System.Windows.Forms.Application.CurrentCulture;
                try
                {
                    global::System.Windows.Forms.Application.CurrentCulture = Stimulsoft.Base.StiCultureInfo.GetEN();

                    control.textBoxValue1.Text = value1;
                    control.textBoxValue2.Text = value2;
                }
                catch { }
                finally
                {
                    global::System.Windows.Forms.Application.CurrentCulture = cInf;
                }

            }
            else
            {
                // The first value goes to both the text box and the boolean combo, so whichever
                // one the row shows already holds it.
                control.tbValue1.Text = value1;
                control.comboBoxBoolean.Text = value1;
                control.tbValue2.Text = value2;
            }

            this.listBoxFilters.Items.Add(control.itemView);

            RefreshButtonStates();
        }

        /// <summary>
        /// Rebuilds a row's column tree from scratch. The no-column root is added first so it sits
        /// at index 0 and can serve as the fallback selection.
        /// </summary>
        private void BuildTreeView(StiFilterZoneControl filterZoneControl)
        {
            filterZoneControl.treeView.Items.Clear();
            filterZoneControl.treeView.BeginInit();
            StiTreeViewItem itemRoot = new StiTreeViewItem();
            itemRoot.Header = StiWpfDataBuilderEx.GetNodeContent(StiWpfDataBuilderEx.NoColumn, StiControlsWpfImages.Dictionary.Close());
            filterZoneControl.treeView.Items.Add(itemRoot);
            filterZoneControl.treeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeViewExpanded));
            filterZoneControl.treeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeViewCollapsed));

            // Business objects are built from their top parent so the tree shows the full
            // hierarchy down to the edited object.
            if (DataSource != null)
                dataBuilder.BuildDataSource(DataSource, filterZoneControl.treeView.Items);
            else if (BusinessObject != null)
                dataBuilder.BuildBusinessObject(BusinessObject.GetTopParentBusinessObject(), filterZoneControl.treeView.Items, 
                    this.Report.Dictionary, true, true);

            //selection
            bool selected = false;
            // The row's current column is preselected. If it is the placeholder or cannot be
            // found, the no-column root is selected instead.
            string column = filterZoneControl.comboBoxColumnRun.Header.ToString();
            if (column != StiWpfDataBuilderEx.NoColumn)
            {
                selected = StiTreeViewHelper.SelectNode(column, filterZoneControl.treeView.Items, report);
            }

            if (!selected) ((StiTreeViewItem)filterZoneControl.treeView.Items[0]).IsSelected = true;

            // Removing the handler before adding it keeps a rebuilt tree from firing the
            // double-click handler twice.
            filterZoneControl.treeView.MouseDoubleClick -= TreeViewMouseDoubleClick;
            filterZoneControl.treeView.MouseDoubleClick += TreeViewMouseDoubleClick;

            // Closes the BeginInit batch opened at the start of the method.
            filterZoneControl.treeView.EndInit();
        }
        #endregion

        #region Events

        private void listBoxFilters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshButtonStates();
        }

        /// <summary>
        /// Only data-column nodes give a column; double-clicking any other node sets the
        /// placeholder. For a data source, the aliased path loses everything up to its first dot,
        /// so "Orders.Customer.Name" becomes "Customer.Name", and a path without a dot is kept
        /// whole (index -1 + 1 = 0). For a business object, the plain path is used unchanged.
        /// Unchecking the button closes the drop-down.
        /// </summary>
        private void TreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StiTreeView view = sender as StiTreeView;
            StiTreeViewItem fullItem = view.SelectedItem as StiTreeViewItem;
            string column = StiWpfDataBuilderEx.NoColumn;

            if (fullItem.Tag is StiDataColumn)
            {
                
                string columnPath = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(fullItem);
                int index = columnPath.IndexOf(".", StringComparison.InvariantCulture);
                if (BusinessObject != null)
                    column = StiWpfDataBuilderEx.GetColumnPathFromNode(fullItem);
                else
                    column = columnPath.Substring(index + 1);
            }

            StiFilterZoneControl dropDownButton = view.Tag as StiFilterZoneControl;
            dropDownButton.comboBoxColumnRun.Header = column;
            dropDownButton.comboBoxColumnRun.IsChecked = false;
        }

        private void ButtonAddLevelClick(object sender, RoutedEventArgs e)
        {
            AddLevel();
        }

        /// <summary>
        /// Removes the selected row and reinserts it one place higher (index 2 goes to 1), then
        /// reselects it so repeated clicks keep moving the same row.
        /// </summary>
        private void ButtonMoveUpClick(object sender, RoutedEventArgs e)
        {
            int position = this.listBoxFilters.SelectedIndex;
            if (position > 0)
            {
                int index = position;
                var item = this.listBoxFilters.Items[index] as StiListBoxItemWithDelete;
                this.listBoxFilters.Items.RemoveAt(index);

                index--;
                this.listBoxFilters.Items.Insert(index, item);
                this.listBoxFilters.SelectedIndex = index;

                RefreshButtonStates();
            }
        }

        /// <summary>
        /// Mirrors moving up: the last row cannot move down, and the row is reselected at its new
        /// position.
        /// </summary>
        private void ButtonMoveDownClick(object sender, RoutedEventArgs e)
        {
            int position = this.listBoxFilters.SelectedIndex;
            if ((position >= 0) && (position < (this.listBoxFilters.Items.Count - 1)) && (this.listBoxFilters.Items.Count > 1))
            {
                var item = this.listBoxFilters.Items[position] as StiListBoxItemWithDelete;
                this.listBoxFilters.Items.RemoveAt(position);

                position++;
                this.listBoxFilters.Items.Insert(position, item);
                this.listBoxFilters.SelectedIndex = position;

                RefreshButtonStates();
            }
        }

        /// <summary>
        /// The handler unsubscribes itself, so each row builds its tree only on the first click;
        /// UpdateDSBOInSortZoneControls reattaches it.
        /// </summary>
        private void ComboBoxColumnRunClick(object sender, RoutedEventArgs e)
        {
            DropDownButton dropDownButton = sender as DropDownButton;
            dropDownButton.Click -= ComboBoxColumnRunClick;
            BuildTreeView(dropDownButton.Tag as StiFilterZoneControl);
        }

		/// <summary>
		/// Expanded is a routed event, so OriginalSource is the node actually expanded, not the
		/// tree. Children are loaded only for data-object nodes.
		/// </summary>
		private void TreeViewExpanded(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem item = e.OriginalSource as StiTreeViewItem;
            object tag = item.Tag;
            if (tag != null)
            {
                if ((tag is StiDataSource) || (tag is StiBusinessObject) ||
                    (tag is StiDataRelation) || (tag is StiDataColumn) || (tag is PropertyInfo))
                {
                    dataBuilder.ExpandedDataObject(item, true, true);
                }
            }
        }

        /// <summary>
        /// Category nodes (matched by InternalTag) and data source, business object or relation
        /// nodes are emptied on collapse. A placeholder child is added so each one still shows an
        /// expander and reloads its children on the next expand. Column and property nodes keep
        /// their children.
        /// </summary>
        private void TreeViewCollapsed(object sender, RoutedEventArgs e)
        {
            bool cleanNode = false;
            StiTreeViewItem item = e.OriginalSource as StiTreeViewItem;

            object tag = item.InternalTag;
            if (tag != null)
            {
                string tagStr = tag as string;
                if (tagStr != null && (tagStr == "DataSources" || tagStr == "BusinessObjects"))
                    cleanNode = true;
            }
            else
            {
                tag = item.Tag;
                if (tag != null)
                {
                    if ((tag is StiDataSource) || (tag is StiBusinessObject) ||
                        (tag is StiDataRelation))
                    {
                        cleanNode = true;
                    }
                }
            }

            if (cleanNode)
            {
                item.Items.Clear();
                StiEmptyTreeViewItem emptyItem = new StiEmptyTreeViewItem();
                item.Items.Add(emptyItem);
            }
        }

        #endregion

        /// <summary>
        /// In the designer, setup stops right after InitializeComponent, so localization and images
        /// are skipped there.
        /// </summary>
        public StiColumnsFilters()
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Localize();

            // Selection is set after Localize, because the engine combo is empty until Localize
            // fills it.
            this.comboBoxFilterEngine.SelectedIndex = 0; 

            DoScaling();
            RefreshButtonStates();
        }

        /// <summary>
        /// Only stores the source; existing rows and their trees are not touched.
        /// </summary>
        public void SetDataSourceOrBusinessObject(StiDataSource ds, StiBusinessObject bo)
        {
            DataSource = ds;
            BusinessObject = bo;
        }

        /// <summary>
        /// Stores the new source and reattaches each row's click handler, so its tree is rebuilt
        /// from the new source on the next click. Removing before adding avoids a duplicate handler
        /// on rows whose tree was never built.
        /// </summary>
        public void UpdateDSBOInSortZoneControls(StiDataSource ds, StiBusinessObject bo)
        {
            DataSource = ds;
            BusinessObject = bo;
            foreach (var item in listBoxFilters.Items)
            {
                StiFilterZoneControl filterZoneControl = (StiFilterZoneControl)((StiListBoxItemWithDelete)item).Tag;
                filterZoneControl.comboBoxColumnRun.Click -= ComboBoxColumnRunClick;
                filterZoneControl.comboBoxColumnRun.Click += ComboBoxColumnRunClick;
            }
        }
    }
}

#pragma warning restore 1591
