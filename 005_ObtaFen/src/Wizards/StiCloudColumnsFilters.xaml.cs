/*
 * A WPF user control that edits a list of report filters, one StiCloudFilterZoneControl row per
 * filter, stacked in panelFilters. BuildFilters turns a StiFiltersCollection into rows through
 * AddLevel, and FillFilters clears a collection and refills it from the rows in panel order. Each
 * row's column picker builds its tree only when first opened: the first click on its drop-down
 * button fills the tree from the current data source or business object, and a double-click on a
 * node writes the chosen column path into the button header. RefreshChecked keeps a single row
 * checked, and RefreshButtonStates enables the move buttons, filter mode combo and filter-on
 * checkbox from the row count and that selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using WinForms = System.Windows.Forms;
using System.Reflection;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using DropDownButton = Stimulsoft.Report.Wpf.ControlsV2.DropDownButton;

namespace ObtaFen.Wizards
{
    /// <summary>
    /// Interaction logic for StiCloudColumnsFilters.xaml
    /// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiCloudColumnsFilters : UserControl
    {       
		#region Properties
        /// <summary>
        /// Passed to every row created in AddLevel.
        /// </summary>
        public StiWindow OwnerWindow { get; set; }

        /// <summary>
        /// Created in the constructor and shared by all rows, both to fill column trees and to load
        /// tree children on demand when a node expands.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilder;

        /// <summary>
        /// When both this and businessObject are set, BuildTreeView uses the data source and
        /// ignores the business object.
        /// </summary>
        private StiDataSource dataSource;
        /// <summary>
        /// Only replaces the two fields, so a row whose tree is already built keeps its old tree;
        /// UpdateDSBOInSortZoneControls also re-arms the rows so they rebuild.
        /// </summary>
        public void SetDataSourceOrBusinessObject(StiDataSource ds, StiBusinessObject bo)
        {
            this.dataSource = ds;
            this.businessObject = bo;
        }

        /// <summary>
        /// Null when the parameterless constructor is used; it is handed on unchanged to each new
        /// row.
        /// </summary>
        internal StiDesignerControl designerControl = null; 

        [System.ComponentModel.Browsable(false)]
        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
            }
        }

        private StiBusinessObject businessObject;
        [System.ComponentModel.Browsable(false)]
        public StiBusinessObject BusinessObject
        {
            get
            {
                return this.businessObject;
            }
            set
            {
                this.businessObject = value;
            }
        }

        StiReport report;
        /// <summary>
        /// Getter falls back in order: an explicitly set report, then the data source dictionary's
        /// report, then the business object's, else null.
        /// </summary>
        internal StiReport Report
        {
            private get
            {
                if (this.report != null) return this.report;
                if (this.dataSource != null) return this.dataSource.Dictionary.Report;
                if (this.businessObject != null) return this.businessObject.Dictionary.Report;

                return null;
            }
            set
            {
                this.report = value;
            }
        }

        #endregion
        
		#region Methods
        /// <summary>
        /// Used by XAML and the designer; the row-related designer control and owner window stay
        /// null.
        /// </summary>
        public StiCloudColumnsFilters() : 
        this(null, null)
        {
        }

        public StiCloudColumnsFilters(StiDesignerControl designerControl, StiWindow ownerWindow)
        {
            this.InitializeComponent();
            // In design mode nothing past InitializeComponent runs, so dataBuilder stays null and
            // the combo boxes stay empty.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;

            OwnerWindow = ownerWindow;

            this.dataBuilder = new StiCloudDataBuilderEx();
            DoScale();
            Localize();

            // Depends on Localize having added the two engine entries first, so index 0 is the
            // report-engine entry.
            this.comboBoxFilterEngine.SelectedIndex = 0;
            // With no rows yet this disables both move buttons, the filter mode combo and the
            // filter-on checkbox.
            RefreshButtonStates();
        }

        private void Localize()
        {
            // Strips any ampersand and colon from the localized text before showing it.
            this.buttonAddLevel.Content = StiLocalization.Get("FormBand", "AddFilter").Replace("&", string.Empty).Replace(":", "");
            this.labelFilterMode.Text = StiLocalization.Get("PropertyMain", "FilterMode").Replace(":", "");
            this.checkBoxFilterOn.Content = StiLocalization.Get("PropertyMain", "FilterOn");

            // Entries are added in this order, so And is index 0 and Or is index 1.
            this.comboBoxFilterMode.Items.Add(StiLocalization.Get("Report", "FilterAnd"));
            this.comboBoxFilterMode.Items.Add(StiLocalization.Get("Report", "FilterOr"));

            this.comboBoxFilterEngine.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterEngineReportEngine"));
            this.comboBoxFilterEngine.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterEngineSQLQuery"));
        }

        private void DoScale()
        {
            this.buttonMoveUp.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());
            this.buttonMoveDown.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
        }

        /// <summary>
        /// A control that is not in the panel is ignored, but button states are still refreshed.
        /// </summary>
        internal void RemoveFilter(Control control)
        {
            int index = this.panelFilters.Children.IndexOf(control);
            if (index != -1)
            {
                panelFilters.Children.RemoveAt(index);
            }
            RefreshButtonStates();
        }

        internal void RefreshChecked(Control control)
        {
            // A non-zone control skips the unchecking loop and only refreshes button states.
            StiCloudFilterZoneControl zone = control as StiCloudFilterZoneControl;
            
            if (zone != null)
            {
                // The typed foreach casts every child, so the panel must hold only zone controls
                // or the loop throws InvalidCastException.
                foreach (StiCloudFilterZoneControl ctrl in this.panelFilters.Children)
                {
                    if (ctrl != control)
                    {
                        ctrl.IsChecked = false;
                    }
                }
            }

            RefreshButtonStates();
        }

        /// <summary>
        /// Returns the position of the first checked row, or -1 if none is checked; for rows
        /// [unchecked, checked, checked] it returns 1.
        /// </summary>
        internal int GetSelectedIndex()
        {
            int index = 0;

            foreach (StiCloudFilterZoneControl ctrl in panelFilters.Children)
            {
                if (ctrl.IsChecked) return index;
                index++;
            }

            return -1;
        }

        private void RefreshButtonStates()
        {
            int index = GetSelectedIndex();
            // With three rows and row 1 selected both buttons enable; row 0 disables Up, row 2
            // disables Down.
            if (index == -1 || this.panelFilters.Children.Count == 0)
            {
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
            else
            {
                this.buttonMoveUp.IsEnabled = index > 0;
                this.buttonMoveDown.IsEnabled = index < (this.panelFilters.Children.Count - 1);
            }

            // And/Or mode only matters once there are at least two filters to combine.
            this.comboBoxFilterMode.IsEnabled = (this.panelFilters.Children.Count > 1);
            this.checkBoxFilterOn.IsEnabled = (this.panelFilters.Children.Count > 0);
        }

        /// <summary>
        /// Row order becomes filter order, because the collection is cleared and then filled by
        /// walking the panel children in sequence.
        /// </summary>
        public void FillFilters(StiFiltersCollection filters)
        {
            filters.Clear();
            
            foreach (StiCloudFilterZoneControl filterControl in this.panelFilters.Children)
            {
                StiFilterItem item = StiFilterItem.Value;
                StiFilterCondition condition = StiFilterCondition.EqualTo;
                string value1 = filterControl.tbValue1.Text;
                string value2 = filterControl.tbValue2.Text;
                if (filterControl.comboBoxBoolean.Visibility == Visibility.Visible)
                    value1 = filterControl.comboBoxBoolean.Text;

                // Braces wrap the expression text here; BuildFilters strips one brace from each
                // end when loading it back.
                string expression = "{" + filterControl.textBoxExpression.Text + "}";

                StiFilterDataType dataType = StiFilterDataType.String;

                // The item kind is found by comparing the combo text with localized strings; if
                // neither matches, item stays Value and the braced expression is kept.
                if (filterControl.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
                {
                    item = StiFilterItem.Value;
                    expression = string.Empty;
                }
                else if (filterControl.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
                {
                    item = StiFilterItem.Expression;
                    value1 = value2 = string.Empty;
                }

                // Converts the shown condition text back to the enum through StiFilterHelper, the
                // reverse of ConvertConditionToString in BuildFilters.
                condition = StiFilterHelper.ConvertStringToCondition(filterControl.comboBoxCondition.Text);
                if (filterControl.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") && filterControl.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"))
                    value2 = string.Empty;
                
                dataType = StiFilterHelper.ConvertStringToDataType(filterControl.comboBoxDataType.Text);
                // DateTime rows read both values from textBoxValue1 and textBoxValue2; all other
                // types read tbValue1 and tbValue2, with the Boolean combo text replacing value1
                // while that combo is visible.
                if (dataType == StiFilterDataType.DateTime)
                {
                    // The current WinForms culture is saved, switched to en-US while the date
                    // boxes are read, and restored in finally even if reading throws.
                    var cultureInfo = WinForms.Application.CurrentCulture;
                    try
                    {
                        WinForms.Application.CurrentCulture = new CultureInfo("en-US", false);
						value1= filterControl.textBoxValue1.Text;
						value2 = filterControl.textBoxValue2.Text;
					}
                    finally
                    {
                        WinForms.Application.CurrentCulture = cultureInfo;
                    }
				}

				else
				{
					value1 = filterControl.tbValue1.Text;
                    if (filterControl.comboBoxBoolean.Visibility == Visibility.Visible)
                        value1 = filterControl.comboBoxBoolean.Text;

					value2 = filterControl.tbValue2.Text;
				}

				// The column comes from the drop-down header; the NoColumn placeholder is stored
				// as an empty column.
				var header = filterControl.comboBoxColumnRun.Header.ToString();
                if (header == StiCloudDataBuilderEx.NoColumn) header = string.Empty;

                filters.Add(new StiFilter(item, header, condition, value1, value2, dataType, expression));
            }
        }

        /// <summary>
        /// Appends rows after any that already exist; it does not clear the panel, so calling it
        /// twice shows every filter twice.
        /// </summary>
        public void BuildFilters(StiFiltersCollection filters)
        {
            foreach (StiFilter filter in filters)
            {
                string strItem = null;
                string strCondition = null;
                string strColumn = filter.Column;
                // Trim below needs a non-null Expression; a null would throw
                // NullReferenceException.
                string strExpression = (string)filter.Expression;
                string strValue1 = filter.Value1;
                string strValue2 = filter.Value2;
                string strDataType = null;

                strExpression = strExpression.Trim();

                // Removes one outer brace on each side, so "{Customers.Name}" becomes
                // "Customers.Name", the form FillFilters wraps again.
                if (strExpression.StartsWith("{", System.StringComparison.InvariantCulture)) strExpression = strExpression.Substring(1);
                if (strExpression.EndsWith("}", System.StringComparison.InvariantCulture)) strExpression = strExpression.Substring(0, strExpression.Length - 1);
                
                // An item that is neither Value nor Expression leaves strItem null, and the row's
                // item combo gets null text.
                switch (filter.Item)
                {
                    case StiFilterItem.Value:
                        strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;

                    case StiFilterItem.Expression:
                        strItem = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                        break;
                }

                // Condition and data type become localized text because AddLevel sets the row
                // combos by text.
                strCondition = StiFilterHelper.ConvertConditionToString(filter.Condition);
                strDataType = StiFilterHelper.ConvertDataTypeToString(filter.DataType);
                AddLevel(strItem, strCondition, strColumn, strValue1, strValue2, strDataType, strExpression);
            }
        }

        /// <summary>
        /// Adds a blank row: Value item, EqualTo condition, no column, String data type, empty
        /// values and expression.
        /// </summary>
        private void AddLevel()
        {
            AddLevel(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"), StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), string.Empty,
                string.Empty, string.Empty, StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);
        }

        /// <summary>
        /// Stores the new source and re-arms every row's column button so its tree is rebuilt from
        /// the new source on next open.
        /// </summary>
        internal void UpdateDSBOInSortZoneControls(StiDataSource dataSource, StiBusinessObject businessObject)
        {
            this.dataSource = dataSource;
            this.businessObject = businessObject;

            foreach (StiCloudFilterZoneControl filterControl in this.panelFilters.Children)
            {
                // Removing first keeps a row that still holds the handler from getting two; rows
                // that already detached it after a build get it back.
                filterControl.comboBoxColumnRun.Click -= new RoutedEventHandler(ComboBoxColumnRunClick);
                filterControl.comboBoxColumnRun.Click += new RoutedEventHandler(ComboBoxColumnRunClick);
            }
        }

        /// <summary>
        /// Builds one row, fills its combos from the given strings, wires its tree and column
        /// button, appends it to the panel, then refreshes button states.
        /// </summary>
        private void AddLevel(string item, string condition, string column, string value1, string value2, string dataType, string expression)
        {
            StiCloudFilterZoneControl filterZoneControl = new StiCloudFilterZoneControl(this.designerControl, this.OwnerWindow, this.Report, this)
            {
                Margin = new Thickness(0, 6, 0, 0)
            };

        
            // AddHandler on the tree catches the Expanded and Collapsed events bubbling up from
            // any of its items.
            filterZoneControl.treeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeViewExpanded));
            filterZoneControl.treeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeViewCollapsed));
            filterZoneControl.comboBoxColumnRun.Click += new RoutedEventHandler(ComboBoxColumnRunClick);
            // The Tag links the button back to its row so ComboBoxColumnRunClick knows which tree
            // to build.
            filterZoneControl.comboBoxColumnRun.Tag = filterZoneControl;

            filterZoneControl.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            filterZoneControl.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            // Works only if the text equals one of the two localized entries just added.
            filterZoneControl.comboBoxItem.Text = item;
            // An empty column is shown as the NoColumn placeholder; FillFilters maps it back to
            // empty.
            if (string.IsNullOrEmpty(column)) column = StiCloudDataBuilderEx.NoColumn;
            filterZoneControl.comboBoxColumnRun.Header = column;
            filterZoneControl.textBoxExpression.Text = expression;

            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            filterZoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"));

            filterZoneControl.comboBoxDataType.Text = dataType;
            filterZoneControl.comboBoxCondition.Text = condition;
            // DateTime rows write the date text boxes under the en-US culture; any exception is
            // swallowed by the empty catch and the saved culture is restored in finally.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var cultureInfo = WinForms.Application.CurrentCulture;
                try
                {
                    WinForms.Application.CurrentCulture = new CultureInfo("en-US", false);
                    filterZoneControl.textBoxValue1.Text = value1;
                    filterZoneControl.textBoxValue2.Text = value2;
                }
                catch
                {
                }
                finally
                {
                    WinForms.Application.CurrentCulture = cultureInfo;
                }
            }
            else
            {
                // value1 goes to both the text box and the Boolean combo, so whichever one the row
                // displays already holds it.
                filterZoneControl.tbValue1.Text = value1;
                filterZoneControl.comboBoxBoolean.Text = value1;

                filterZoneControl.tbValue2.Text = value2;
            }
            this.panelFilters.Children.Add(filterZoneControl);

            RefreshButtonStates();
        }
        
        /// <summary>
        /// Clears the tree, adds the NoColumn placeholder as the first node, then appends the data
        /// source or the top parent business object, and finally selects the node for the current
        /// header.
        /// </summary>
        private void BuildTreeView(StiCloudFilterZoneControl filterZoneControl)
        {
            filterZoneControl.treeView.Items.Clear();

            filterZoneControl.treeView.BeginInit();
            StiTreeViewItem item = new StiTreeViewItem
            {
                Header = StiCloudDataBuilderEx.GetNodeContent(StiCloudDataBuilderEx.NoColumn, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Close()))
            };

            filterZoneControl.treeView.Items.Add(item);

            if (this.dataSource != null)
            {
                this.dataBuilder.BuildDataSource(this.dataSource, filterZoneControl.treeView.Items, false);
            }
            else if (this.businessObject != null)
            {
                this.dataBuilder.BuildBusinessObject(
                    this.BusinessObject.GetTopParentBusinessObject(),
                    filterZoneControl.treeView.Items,
                    Report.Dictionary,
                    true,
                    true);
            }

            // If the header is the placeholder or SelectNode finds no match, the placeholder at
            // index 0 is selected instead.
            bool selected = false;
            var header = filterZoneControl.comboBoxColumnRun.Header.ToString();
            if (header != StiCloudDataBuilderEx.NoColumn)
            {
                selected = StiTreeViewHelper.SelectNode(header, filterZoneControl.treeView.Items, this.report);
            }
            
            if (!selected) 
                ((filterZoneControl.treeView.Items[0] as StiTreeViewItem)).IsSelected = true;

            // A double-click on a node commits the selected column to the row.
            filterZoneControl.treeView.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(TreeViewMouseDoubleClick);

            filterZoneControl.treeView.EndInit();
        }

        /// <summary>
        /// A node that is not a data column, such as the placeholder or a table, sets the column
        /// back to NoColumn.
        /// </summary>
        private void TreeViewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            StiTreeView treeView = sender as StiTreeView;
            StiTreeViewItem item = treeView.SelectedItem as StiTreeViewItem;
            string strColumn = StiCloudDataBuilderEx.NoColumn;

            // For a data source the aliased path loses everything up to its first dot, so
            // "Orders.Customer.Name" becomes "Customer.Name"; with no dot, IndexOf gives -1 and
            // Substring(0) keeps the whole path.
            if (item.Tag is StiDataColumn)
            {
                string strColumnPath = StiCloudDataBuilderEx.GetColumnPathFromNodeWithAlias(item);
                int index = strColumnPath.IndexOf(".", System.StringComparison.InvariantCulture);
                if (this.BusinessObject != null)
                {
                    // For business objects the path from GetColumnPathFromNode with false is used
                    // whole.
                    strColumn = StiCloudDataBuilderEx.GetColumnPathFromNode(item, false);
                }
                else
                {
                    strColumn = strColumnPath.Substring(index + 1);
                }
            }

            // Expects the tree's Tag to hold its row; the header is updated and the drop-down
            // button unchecked.
            StiCloudFilterZoneControl zone = treeView.Tag as StiCloudFilterZoneControl;
            zone.comboBoxColumnRun.Header = strColumn;
            zone.comboBoxColumnRun.IsChecked = false;
        }


		#region Handlers
        private void buttonAddLevelClick(object sender, RoutedEventArgs e)
        {
            AddLevel();
        }

        /// <summary>
        /// Moves the checked row one place up by removing it and reinserting it at index - 1; the
        /// row keeps IsChecked, so the selection follows it, e.g. from 2 to 1.
        /// </summary>
        private void buttonMoveUpClick(object sender, RoutedEventArgs e)
        {
            int index = GetSelectedIndex();
            if (index > 0)
            {
                int destIndex = index;
                Control item = panelFilters.Children[destIndex] as Control;
                panelFilters.Children.RemoveAt(destIndex);
                destIndex--;
                panelFilters.Children.Insert(destIndex, item);
                RefreshButtonStates();
            }
        }

        private void buttonMoveDownClick(object sender, RoutedEventArgs e)
        {
            int index = GetSelectedIndex();
            // Only a checked row that is not last moves; it is reinserted one place lower.
            if (index >= 0 && index < panelFilters.Children.Count - 1 && this.panelFilters.Children.Count > 1)
            {
                Control item = panelFilters.Children[index] as Control;
                panelFilters.Children.RemoveAt(index);
                index++;
                panelFilters.Children.Insert(index, item);
                RefreshButtonStates();
            }
        }

        /// <summary>
        /// Detaches itself so the tree is built on the first click only;
        /// UpdateDSBOInSortZoneControls attaches it again.
        /// </summary>
        private void ComboBoxColumnRunClick(object sender, RoutedEventArgs e)
        {
            DropDownButton comboBoxColumnRun = sender as DropDownButton;
            comboBoxColumnRun.Click -= new RoutedEventHandler(this.ComboBoxColumnRunClick);

            BuildTreeView(comboBoxColumnRun.Tag as StiCloudFilterZoneControl);
        }

        /// <summary>
        /// Children of data sources, business objects, relations, columns and properties are loaded
        /// on demand when the node expands.
        /// </summary>
        private void TreeViewExpanded(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem treeViewItem = e.OriginalSource as StiTreeViewItem;
            object tag = treeViewItem.Tag;
            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject ||
                    tag is StiDataRelation || tag is StiDataColumn ||
                    tag is PropertyInfo)
                {
                    this.dataBuilder.ExpandedDataObject(treeViewItem, true, true);
                }
            }
        }

        /// <summary>
        /// Collapsing the DataSources or BusinessObjects group, or a data source, business object
        /// or relation node, drops its loaded children and leaves one empty placeholder item, so
        /// the next expand loads them again.
        /// </summary>
        private void TreeViewCollapsed(object sender, RoutedEventArgs e)
        {
            bool update = false;
            StiTreeViewItem treeViewItem = e.OriginalSource as StiTreeViewItem;
            object internalTag = treeViewItem.InternalTag;
            // Group nodes are found by their InternalTag string; other nodes are matched by the
            // type of their Tag.
            if (internalTag != null)
            {
                string strKey = internalTag as string;
                if (strKey != null)
                {
                    if (strKey == "DataSources" || strKey == "BusinessObjects")
                    {
                        update = true;
                    }
                }
            }
            else
            {
                object tag = treeViewItem.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        update = true;
                    }
                }
            }
            if (update)
            {
                treeViewItem.Items.Clear();
                StiEmptyTreeViewItem item = new StiEmptyTreeViewItem();
                treeViewItem.Items.Add(item);
            }
        }
		#endregion
		#endregion
    }
}
