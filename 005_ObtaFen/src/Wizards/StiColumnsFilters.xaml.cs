/*
 * Edits a report's filter list as one row per filter, each row an StiFilterZoneControl held in
 * listBoxFilters. BuildFilters turns an StiFiltersCollection into rows through AddLevel, and
 * FillFilters clears a collection and refills it from the rows, so list order becomes filter
 * order. Each row's column button builds its data tree on the first click, from DataSource if set
 * and otherwise from BusinessObject. Double-clicking a tree node writes the column path back into
 * the row. Dates are written and parsed while an English culture is swapped into
 * Application.CurrentCulture and restored in a finally block, so both directions use the same
 * format.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using ImageSize = Stimulsoft.Base.StiImageSize;
using Application = System.Windows.Forms.Application;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;

namespace ObtaFen.Wizards
{
    [DesignTimeVisible(false)]
    public sealed partial class StiColumnsFilters : UserControl
    {
        #region Fields
        /// <summary>
        /// Passed to every StiFilterZoneControl that AddLevel creates; null when the parameterless
        /// constructor is used.
        /// </summary>
        internal StiDesignerControl designerControl = null;

        /// <summary>
        /// Created in the constructor; it fills each row's tree view and expands data nodes on
        /// demand.
        /// </summary>
        private StiWpfDataBuilderEx dataBuilder;
        /// <summary>
        /// Explicit report set through Report; when null, the Report getter falls back to the data
        /// source or business object dictionary.
        /// </summary>
        private StiReport report;
        
        /// <summary>
        /// Gets or sets the owner StiWindow.
        /// </summary>
        /// <value>The owner StiWindow.</value>
        public StiWindow OwnerWindow { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// An item that is not in the list (IndexOf gives -1) is ignored, but visibility is
        /// refreshed either way.
        /// </summary>
        internal void RemoveFilter(StiListBoxItemWithDelete item)
        {
            int index = listBoxFilters.Items.IndexOf(item);
            if (index != -1)
                listBoxFilters.Items.RemoveAt(index);

            RefreshButtonStates();
        }

        /// <summary>
        /// Row count drives visibility. With 0 rows only the empty-state panel shows, with 1 row
        /// the list shows, and the And/Or mode combo appears only from 2 rows on.
        /// </summary>
        private void RefreshButtonStates()
        {
            panelFiltersEmptyData.Visibility = (listBoxFilters.Items.Count == 0).ToVisibility();
            listBoxFilters.Visibility = (listBoxFilters.Items.Count != 0).ToVisibility();
            comboBoxFilterMode.Visibility = (listBoxFilters.Items.Count > 1).ToVisibility();
        }

        /// <summary>
        /// Clears the collection first, so it is replaced wholesale by one StiFilter per row, in
        /// list order; each row's Tag is cast to its zone control.
        /// </summary>
        public void FillFilters(StiFiltersCollection filters)
        {
            filters.Clear();

            foreach (StiListBoxItemWithDelete item in listBoxFilters.Items)
            {
                var zoneControl = (StiFilterZoneControl)item.Tag;
                // Placeholder defaults; both are reassigned below.
                StiFilterItem filteritem = StiFilterItem.Value;
                StiFilterCondition filtercondition = StiFilterCondition.EqualTo;

                string firstValue = zoneControl.tbValue1.Text;
                string secondValue = zoneControl.tbValue2.Text;

                if (zoneControl.comboBoxBoolean.Visibility == Visibility.Visible)
                    firstValue = zoneControl.comboBoxBoolean.Text;

                else if (zoneControl.comboBoxVariable.Visibility == Visibility.Visible)
                    firstValue = zoneControl.comboBoxVariable.Text;

                // The expression is stored wrapped in braces, e.g. "Price > 5" becomes "{Price >
                // 5}"; BuildFilters strips them again.
                string expressionValue = "{" + zoneControl.textBoxExpression.Text + "}";

                StiFilterDataType filterDataType = StiFilterDataType.String;

                // The item kind is matched by localized display text, so it only matches when the
                // combo holds the same StiLocalization strings that AddLevel adds.
                if (zoneControl.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
                {
                    filteritem = StiFilterItem.Value;
                    // A Value filter keeps no expression.
                    expressionValue = string.Empty;
                }

                else if (zoneControl.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
                {
                    filteritem = StiFilterItem.Expression;
                    firstValue = secondValue = string.Empty;
                }


                //Condition
                filtercondition =
                    StiFilterHelper.ConvertStringToCondition(zoneControl.comboBoxCondition.Text);


                if (zoneControl.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") &&
                    zoneControl.comboBoxCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"))
                {
                    secondValue = string.Empty;
                }

                //DataType
                filterDataType =
                    StiFilterHelper.ConvertStringToDataType(zoneControl.comboBoxDataType.Text);

                // Both branches below assign firstValue and secondValue from the row's editors,
                // and these are the values passed to StiFilter.
                if (filterDataType == StiFilterDataType.DateTime)
                {
                    // ToShortDateString follows the current culture. Forcing English here gives
                    // the format that AddLevel's DateTime.Parse reads under the same culture, and
                    // finally restores the user's culture even if reading the pickers throws.
                    var oldCurrentCulture = Application.CurrentCulture;
                    try
                    {
                        Application.CurrentCulture = StiCultureInfo.GetEN(false);
                        firstValue = zoneControl.textBoxValue1.CurrentlySelectedDate.ToShortDateString();
                        secondValue = zoneControl.textBoxValue2.CurrentlySelectedDate.ToShortDateString();
                    }
                    finally
                    {
                        Application.CurrentCulture = oldCurrentCulture;
                    }
                }
                else
                {
                    // The text box value is used unless the boolean combo or the variable combo is
                    // visible; the boolean combo is checked first.
                    firstValue = zoneControl.tbValue1.Text;
                    if (zoneControl.comboBoxBoolean.Visibility == Visibility.Visible)
                        firstValue = zoneControl.comboBoxBoolean.Text;

                    else if (zoneControl.comboBoxVariable.Visibility == Visibility.Visible)
                        firstValue = zoneControl.comboBoxVariable.Text;

                    secondValue = zoneControl.tbValue2.Text;
                }

                // The header holds either a column path or the NoColumn placeholder; the
                // placeholder is stored as an empty string, the reverse of AddLevel.
                string column = zoneControl.comboBoxColumnRun.Header.ToString();

                if (column == StiWpfDataBuilderEx.NoColumn)
                    column = string.Empty;

                var filter = new StiFilter(
                    filteritem,
                    column,
                    filtercondition,
                    firstValue,
                    secondValue,
                    filterDataType,
                    expressionValue);

                filters.Add(filter);
            }
        }

        /// <summary>
        /// Builds filters.
        /// </summary>
        public void BuildFilters(StiFiltersCollection filters)
        {
            // Rows are appended to those already in the list; the list is not cleared here.
            foreach (StiFilter filter in filters)
            {
                string itemValue = null;
                string condition = null;
                string column = filter.Column;
                string expressionValue = (string)filter.Expression;
                string firstValue = filter.Value1;
                string secondValue = filter.Value2;
                string dataType = null;

                // After trimming, one leading "{" and one trailing "}" are removed, e.g. " {Price
                // > 5} " becomes "Price > 5", undoing FillFilters' wrapping.
                expressionValue = expressionValue.Trim();

                if (expressionValue.StartsWith("{", StringComparison.InvariantCulture))
                    expressionValue = expressionValue.Substring(1);

                if (expressionValue.EndsWith("}", StringComparison.InvariantCulture))
                    expressionValue = expressionValue.Substring(0, expressionValue.Length - 1);

                // An Item matching neither case leaves itemValue null, so the row's item combo
                // gets no selection.
                switch (filter.Item)
                {
                    case StiFilterItem.Value:
                        {
                            itemValue = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                            break;
                        }
                    case StiFilterItem.Expression:
                        {
                            itemValue = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                            break;
                        }
                }

                // The enums are turned into localized display strings because AddLevel selects
                // combo entries by text.
                condition = StiFilterHelper.ConvertConditionToString(filter.Condition);
                dataType = StiFilterHelper.ConvertDataTypeToString(filter.DataType);

                AddLevel(itemValue, condition, column, firstValue, secondValue, dataType, expressionValue);
            }

            // The same visibility rules as RefreshButtonStates, without the filter mode combo.
            this.panelFiltersEmptyData.Visibility = (listBoxFilters.Items.Count == 0).ToVisibility();
            this.listBoxFilters.Visibility = (listBoxFilters.Items.Count != 0).ToVisibility();
        }

        /// <summary>
        /// Adds filters.
        /// </summary>
        private void AddLevel()
        {
            // A new empty row: Value item, EqualTo condition, no column, empty values and
            // expression, String data type.
            AddLevel(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                string.Empty,
                string.Empty,
                string.Empty,
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"),
                string.Empty);
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public StiDataSource DataSource { get; set; }

        [Browsable(false)]
        public StiBusinessObject BusinessObject { get; set; }

        /// <summary>
        /// Resolution order: the explicit report field, then the DataSource's dictionary report,
        /// then the BusinessObject's; null when none is available.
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
            set { report = value; }
        }
        #endregion

        #region Methods.Localize
        private void Localize()
        {
            this.labelFiltersEmptyData.Text = StiLocalization.Get("FormBand", "NoFilters");
            // Removes every ampersand and colon from the localized caption before showing it on
            // the button.
            this.buttonAddLevel.Content = StiLocalization.Get("FormBand", "AddFilter").Replace("&", string.Empty).Replace(":", "");
            this.labelFilterMode.Text = StiLocalization.Get("PropertyMain", "FilterMode").Replace(":", "");
            this.checkBoxFilterOn.Content = StiLocalization.Get("PropertyMain", "FilterOn");

            // The filter mode entries are added in And, then Or order.
            this.comboBoxFilterMode.Items.Add(StiLocalization.Get("Report", "FilterAnd"));
            this.comboBoxFilterMode.Items.Add(StiLocalization.Get("Report", "FilterOr"));
        }
        #endregion

        #region Methods
        private void DoScaling()
        {
            // Loads the large filter image for the empty-state panel, choosing the image by DPI
            // scale.
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.Filter(ImageSize.Large), imageFiltersEmptyData, Stimulsoft.Base.StiScaleImageMode.GetImageIndexFromDpiScale, false);
        }
        #endregion

        /// <summary>
        /// Chains to the main constructor with no designer control and no owner window.
        /// </summary>
        public StiColumnsFilters() : this(null, null)
        {
        }

        public StiColumnsFilters(StiDesignerControl designerControl, StiWindow ownerWindow)
        {
            InitializeComponent();
            // In design mode the method returns here, so dataBuilder stays null and the control is
            // neither localized nor scaled.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            OwnerWindow = ownerWindow;

            dataBuilder = new StiWpfDataBuilderEx();

            DoScaling();
            Localize();
            RefreshButtonStates();
        }

        /// <summary>
        /// Only stores both references. Rows whose trees are already built keep them; see
        /// UpdateDSBOInSortZoneControls for re-arming rows.
        /// </summary>
        public void SetDataSourceOrBusinessObject(StiDataSource ds, StiBusinessObject bo)
        {
            DataSource = ds;
            BusinessObject = bo;
        }


        /// <summary>
        /// Stores the new source and re-arms every row's one-shot column click handler. Removing
        /// first keeps a row that still has its handler from getting it twice, so the next click
        /// rebuilds that row's tree from the new source.
        /// </summary>
        internal void UpdateDSBOInSortZoneControls(StiDataSource dataSource, StiBusinessObject businessObject)
        {
            DataSource = dataSource;
            BusinessObject = businessObject;

            foreach (StiListBoxItemWithDelete item in listBoxFilters.Items)
            {
                var zoneControl = (StiFilterZoneControl)item.Tag;

                zoneControl.comboBoxColumnRun.Click -= ComboBoxColumnRun_Click;
                zoneControl.comboBoxColumnRun.Click += ComboBoxColumnRun_Click;
            }
        }

        /// <summary>
        /// Builds one row from display strings: item kind, condition, column, two values, data type
        /// and expression. The strings must match the localized combo entries for the selections to
        /// take effect.
        /// </summary>
        private void AddLevel(string item, string condition, string column, string value1, string value2, string dataType, string expression)
        {
            #region Создание элемента
            // The row receives the Report resolved at creation time.
            var zoneControl = new StiFilterZoneControl(designerControl, OwnerWindow, Report, this);

            zoneControl.treeView.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeView_Expanded));
            zoneControl.treeView.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeView_Collapsed));

            // The Tag links the column button back to its zone control, so ComboBoxColumnRun_Click
            // knows which row's tree to build.
            zoneControl.comboBoxColumnRun.Click += ComboBoxColumnRun_Click;
            zoneControl.comboBoxColumnRun.Tag = zoneControl;

            zoneControl.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            zoneControl.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            // Selected by text; a text that is not in the list leaves nothing selected.
            zoneControl.comboBoxItem.SelectedItem = item;

            // An empty column is shown as the NoColumn placeholder, which FillFilters turns back
            // into an empty string.
            if (string.IsNullOrEmpty(column))
                column = StiWpfDataBuilderEx.NoColumn;

            zoneControl.comboBoxColumnRun.Header = column;
            zoneControl.textBoxExpression.Text = expression;


            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            zoneControl.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"));
            zoneControl.comboBoxDataType.SelectedItem = dataType;

            // The condition is also selected by its localized text.
            zoneControl.comboBoxCondition.SelectedItem = condition;

            // Dates are parsed under the same English culture FillFilters writes them with. If
            // either value fails to parse (e.g. an empty second value), the empty catch skips the
            // remaining assignment. Value1 is assigned first, so a bad value2 still leaves value1
            // set.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var oldCurrentCulture = Application.CurrentCulture;
                try
                {
                    Application.CurrentCulture = StiCultureInfo.GetEN(false);
                    zoneControl.textBoxValue1.CurrentlySelectedDate = DateTime.Parse(value1);
                    zoneControl.textBoxValue2.CurrentlySelectedDate = DateTime.Parse(value2);
                }
                catch
                {
                }
                finally
                {
                    Application.CurrentCulture = oldCurrentCulture;
                }
            }
            else
            {
                // Value1 goes into all three first-value editors, so whichever one the row shows
                // already holds it.
                zoneControl.tbValue1.Text = value1;
                zoneControl.comboBoxBoolean.Text = value1;
                zoneControl.comboBoxVariable.Text = value1;
                zoneControl.tbValue2.Text = value2;
            }


            // The variable combo lists only the report's non-category variables of type string. It
            // then selects value1, falling back to plain text when value1 is not such a variable
            // name.
            zoneControl.comboBoxVariable.Items.Clear();
            if (Report != null)
            {
                foreach (StiVariable var in Report.Dictionary.Variables)
                {
                    if (!var.IsCategory && var.Type == typeof(string))
                        zoneControl.comboBoxVariable.Items.Add(var.Name);
                }
            }
            zoneControl.comboBoxVariable.SelectedItem = value1;
            if (zoneControl.comboBoxVariable.SelectedItem == null)
                zoneControl.comboBoxVariable.Text = value1;

            #endregion

            // The row added is the zone control's itemView. FillFilters and
            // UpdateDSBOInSortZoneControls cast each row's Tag to StiFilterZoneControl.
            // Drag-and-drop lets the user reorder rows, which changes filter order.
            listBoxFilters.Items.Add(zoneControl.itemView);
            listBoxFilters.InitDragDrop(zoneControl.itemView);
            RefreshButtonStates();
        }

        /// <summary>
        /// Rebuilds the row's tree: a NoColumn node first, then the DataSource's columns, or else
        /// those of the business object's top parent. It then reselects the row's current column,
        /// falling back to the first node.
        /// </summary>
        private void BuildTreeView(StiFilterZoneControl filterZoneControl)
        {
            filterZoneControl.treeView.Items.Clear();
            filterZoneControl.treeView.BeginInit();

            var noColumnItemNode = new StiTreeViewItem();
            noColumnItemNode.Header = StiWpfDataBuilderEx.GetNodeContent(StiWpfDataBuilderEx.NoColumn, StiControlsWpfImages.Dictionary.Close().ToImage());
            filterZoneControl.treeView.Items.Add(noColumnItemNode);

            if (DataSource != null)
                dataBuilder.BuildDataSource(DataSource, filterZoneControl.treeView.Items, false);
            else if (BusinessObject != null)
                dataBuilder.BuildBusinessObject(BusinessObject.GetTopParentBusinessObject(), filterZoneControl.treeView.Items, Report.Dictionary, true, true);

            bool isSelected = false;
            string currentName = filterZoneControl.comboBoxColumnRun.Header.ToString();
            if (currentName != StiWpfDataBuilderEx.NoColumn)
                isSelected = StiTreeViewHelper.SelectNode(currentName, filterZoneControl.treeView.Items, report);

            if (!isSelected)
                ((StiTreeViewItem)filterZoneControl.treeView.Items[0]).IsSelected = true;

            filterZoneControl.treeView.MouseDoubleClick += TreeViewMous_DoubleClick;

            filterZoneControl.treeView.EndInit();
        }

        /// <summary>
        /// A node that is not a data column yields the NoColumn placeholder. For a data source the
        /// aliased path loses everything up to its first dot, e.g. "Orders.Customer.Name" becomes
        /// "Customer.Name". A path without a dot (pos -1) is kept whole. Business objects use the
        /// path without alias.
        /// </summary>
        private void TreeViewMous_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            var treeView = sender as StiTreeView;
            var selectedItem = treeView.SelectedItem as StiTreeViewItem;

            string path = StiWpfDataBuilderEx.NoColumn;
            if (selectedItem.Tag is StiDataColumn)
            {
                string pathWithAlias = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(selectedItem);
                int pos = pathWithAlias.IndexOf(".", StringComparison.InvariantCulture);
                if (BusinessObject != null)
                    path = StiWpfDataBuilderEx.GetColumnPathFromNode(selectedItem, false);
                else
                    path = pathWithAlias.Substring(pos + 1);
            }

            // The tree view's Tag is expected to hold its zone control. Unchecking the drop-down
            // button follows the header update.
            var zoneControl = treeView.Tag as StiFilterZoneControl;
            zoneControl.comboBoxColumnRun.Header = path;
            zoneControl.comboBoxColumnRun.IsChecked = false;
        }

        #region Events
        private void ButtonAddLevel_Click(object sender, RoutedEventArgs e)
        {
            AddLevel();
        }

        /// <summary>
        /// Nothing moves for the first row (pos 0). E.g. the row at 2 is removed and reinserted at
        /// 1.
        /// </summary>
        private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxFilters.SelectedItem == null) return;
            int pos = listBoxFilters.Items.IndexOf(listBoxFilters.SelectedItem);
            if (pos > 0)
            {
                int ipos = pos;
                Control moveItem = listBoxFilters.Items[ipos] as Control;
                listBoxFilters.Items.RemoveAt(ipos);
                ipos--;
                listBoxFilters.Items.Insert(ipos, moveItem);
                RefreshButtonStates();
            }
        }

        /// <summary>
        /// The last row cannot move down. E.g. the row at 1 of 3 is removed and reinserted at 2.
        /// </summary>
        private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxFilters.SelectedItem == null) return;
            int pos = listBoxFilters.Items.IndexOf(listBoxFilters.SelectedItem);
            if ((pos >= 0) && (pos < listBoxFilters.Items.Count - 1) && listBoxFilters.Items.Count > 1)
            {
                Control moveItem = listBoxFilters.Items[pos] as Control;
                listBoxFilters.Items.RemoveAt(pos);
                pos++;
                listBoxFilters.Items.Insert(pos, moveItem);
                RefreshButtonStates();
            }
        }

        /// <summary>
        /// One-shot: the handler removes itself, so each row builds its tree only on the first
        /// click until UpdateDSBOInSortZoneControls re-arms it.
        /// </summary>
        private void ComboBoxColumnRun_Click(object sender, RoutedEventArgs e)
        {
            var dropDownButton = sender as DropDownButton;
            dropDownButton.Click -= ComboBoxColumnRun_Click;

            BuildTreeView(dropDownButton.Tag as StiFilterZoneControl);
        }

        /// <summary>
        /// Data source, business object, relation, column and property nodes are filled by
        /// dataBuilder when expanded.
        /// </summary>
        private void TreeView_Expanded(object sender, RoutedEventArgs e)
        {
            var treeViewItem = e.OriginalSource as StiTreeViewItem;

            var tag = treeViewItem.Tag;
            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                    dataBuilder.ExpandedDataObject(treeViewItem, true, true);
            }
        }

        /// <summary>
        /// Collapsing a DataSources or BusinessObjects group, or a data source, business object or
        /// relation node, drops its children. A single empty item keeps the node expandable, so the
        /// next expansion reaches TreeView_Expanded. Column and property nodes keep their children.
        /// </summary>
        private void TreeView_Collapsed(object sender, RoutedEventArgs e)
        {
            var needReexpand = false;

            var treeViewItem = e.OriginalSource as StiTreeViewItem;
            var internalTag = treeViewItem.InternalTag;

            if (internalTag != null)
            {
                var internalTagString = internalTag as string;
                if (internalTagString != null && (internalTagString == "DataSources" || internalTagString == "BusinessObjects"))
                    needReexpand = true;
            }
            else
            {
                var tag = treeViewItem.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                        needReexpand = true;
                }
            }

            if (needReexpand)
            {
                treeViewItem.Items.Clear();
                var emptyItem = new StiEmptyTreeViewItem();
                treeViewItem.Items.Add(emptyItem);
            }
        }

        #endregion

    }
}
