/*
 * Edits a report component's conditional formatting in a dialog: each condition becomes one row
 * control in the zcConditions list, and each row holds one or more filter item controls.
 * BuildConditions turns the passed collection into rows when the window opens. FillConditions
 * turns the rows back into StiCondition or StiMultiCondition objects, writing them into the same
 * collection, only when OK is pressed. Rows and filter items find each other through Tag
 * references set when they are created, and the add and remove buttons rely on those links. Each
 * filter item gets a data tree from the report dictionary, where a double-click picks a column
 * path.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Interaction logic for StiConditionsEditorWindow.xaml
	/// </summary>
	public partial class StiConditionsEditorWindow : Window
	{
		#region Fields
        /// <summary>
        /// Supplies the data dictionary for the column trees and the designer control used to pack
        /// and unpack expressions.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// The collection passed in by the caller; it is cleared and refilled on OK, so the caller
        /// sees the edits without receiving a new object.
        /// </summary>
        private StiConditionsCollection conditions;
        private StiComponent component;
        /// <summary>
        /// True only when the component is a StiText; FillConditions ANDs the row checkbox with it,
        /// so other components never keep an assign expression.
        /// </summary>
        private bool allowExpression;
		#endregion

		#region Properties
        /// <summary>
        /// Placeholder shown in a column box when no column is chosen, the localized "No" in square
        /// brackets; GetFilterCondition turns it back into an empty column, so both sides must use
        /// this same text.
        /// </summary>
        private string NoCondition
        {
            get
            {
                return "[" + StiLocalization.Get("Report", "No") + "]";
            }
        }
		#endregion

		#region Methods
		public StiConditionsEditorWindow(StiReport report, StiConditionsCollection conditions, StiComponent component)
		{
            // The theme is loaded before InitializeComponent so the XAML controls pick up its
            // resources when they are created.
            StiThemesHelper.LoadTheme(this);
            this.Name = StiWindowHelper.GetName(this);

			this.InitializeComponent();

            this.report = report;
            this.conditions = conditions;
            this.component = component;
            this.allowExpression = component is StiText;

            // Settings are loaded before the window's stored settings are applied, because
            // StiWindowSettings reads from them.
            this.Localize();
            StiSettings.Load();
            StiWindowSettings.Load(this);

            // Each AddLevel call selects the row it just added, so after building the last row is
            // selected; the next line moves the selection back to the first row.
            this.BuildConditions(conditions);
            if (zcConditions.Items.Count > 0) zcConditions.SelectedIndex = 0;
		}

		private void Localize()
		{
			this.Title = StiLocalization.Get("FormConditions", "title");

            // A WPF access key is marked with an underscore, so the ampersand mnemonic in the
            // localized text is turned into one; the labels below simply drop it.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

			this.labelAddCondition.Text = StiLocalization.Get("FormConditions", "AddCondition").Replace("&","");
			this.labelRemoveCondition.Text = StiLocalization.Get("FormConditions", "RemoveCondition").Replace("&","");

		}
				
		/// <summary>
		/// Fills a filter item's tree with a "no column" node first, then the dictionary data, and
		/// selects the node that matches the current column text.
		/// </summary>
		private void BuildTreeView(StiConditionItemZoneControl conditionControl)
		{
            TreeViewItem noneNode = new TreeViewItem();
            noneNode.Header = StiTreeViewHelper.GetNodeContent(NoCondition, "Close.png");
            conditionControl.TreeView.Items.Add(noneNode);

            StiWpfDataBuilder builder = new StiWpfDataBuilder();
            NodeTreeViewItem root = new NodeTreeViewItem();
            // The root node is passed by reference and may come back null, which is why the null
            // check below is needed before it is added.
            builder.BuildDataSource(null, ref root, false);
            builder.Build(conditionControl.TreeView.Items, report.Dictionary, true, false);

            if (root != null && root.Items.Count > 0)
            {
                conditionControl.TreeView.Items.Add(root);
                // The placeholder text means no column, so the "no column" node at index 0 is
                // selected.
                if (conditionControl.cbColumn.Text == this.NoCondition)
                {
                    ((TreeViewItem)conditionControl.TreeView.Items[0]).IsSelected = true;
                }
                else
                {
                    // A column path such as "Customers.Name" is split into segments and matched
                    // level by level, starting from the node at index 1.
                    var strs = conditionControl.cbColumn.Text.Split('.');
                    var itemToSelect = SelectNode(conditionControl.TreeView.Items[1] as TreeViewItem, strs, 0);
                    if (itemToSelect != null) itemToSelect.IsSelected = true;
                }
            }

            // A double-click in the tree writes the chosen column into the filter item; see
            // TreeView_MouseDoubleClick.
            conditionControl.TreeView.MouseDoubleClick += this.TreeView_MouseDoubleClick;
		}

        /// <summary>
        /// Builds one StiFilter from the text of a filter item's combo boxes and fields, mapping
        /// localized display strings back to enum values.
        /// </summary>
        private StiFilter GetFilterCondition(StiConditionItemZoneControl control)
        {
            StiFilterItem itemType = StiFilterItem.Value;
            StiFilterCondition condition = StiFilterCondition.EqualTo;

            String value1 = control.tbValue1.Text;
            if (control.comboBoxBoolean.Visibility == Visibility.Visible) value1 = control.comboBoxBoolean.Text;
            String value2 = control.tbValue2.Text;

            // The expression is stored wrapped in braces; BuildConditions strips one leading and
            // one trailing brace when loading, so the two sides match.
            String expressionValue = "{" + control.tbExpression.Text + "}";
            String columnValue = control.cbColumn.Text;
            // The placeholder is mapped back to an empty column name, reversing what
            // AddLevelFilterCondition does on load.
            if (columnValue == this.NoCondition) columnValue = string.Empty;
            StiFilterDataType dataType = StiFilterDataType.String;

            // Item kinds are told apart by comparing against the localized display strings; if the
            // text matches neither, the item stays Value and the braced expression is kept.
            if (control.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
            {
                itemType = StiFilterItem.Value;
                expressionValue = string.Empty;
            }
            else if (control.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
            {
                itemType = StiFilterItem.Expression;
                value1 = value2 = string.Empty;
            }

            // The condition text is turned back into its enum by StiFilterHelper, the reverse of
            // ConvertConditionToString used in BuildConditions.
            condition = StiFilterHelper.ConvertStringToCondition(control.cbCondition.Text);
            if ((control.cbCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween")) &&
                (control.cbCondition.Text != StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"))) value2 = string.Empty;

            // The values passed to the new filter are read here: from the date pickers for
            // DateTime, and otherwise from the text boxes, with the boolean combo box taking over
            // value1 when it is visible.
            dataType = StiFilterHelper.ConvertStringToDataType(control.cbDataType.Text);
            if (dataType == StiFilterDataType.DateTime)
            {
                // The thread culture is switched to en-US while the picker text is read, so dates
                // come out in one fixed format whatever the user's locale.
                var curr = System.Windows.Forms.Application.CurrentCulture;
                try
                {
                    System.Windows.Forms.Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
                    value1 = control.dtpValue1.Text;
                    value2 = control.dtpValue2.Text;
                }
                finally
                {
                    // Restored in finally so an exception while reading cannot leave the
                    // application on the en-US culture.
                    System.Windows.Forms.Application.CurrentCulture = curr;
                }
            }
            else
            {
                value1 = control.tbValue1.Text;
                if (control.comboBoxBoolean.Visibility == Visibility.Visible) value1 = control.comboBoxBoolean.Text;
                value2 = control.tbValue2.Text;
            }

            return new StiFilter(itemType, columnValue, condition, value1, value2, dataType, expressionValue);
        }

        /// <summary>
        /// Rebuilds the collection from the rows on screen, keeping their list order; a row with
        /// exactly one filter item becomes a plain StiCondition, and any other count, zero
        /// included, becomes a StiMultiCondition.
        /// </summary>
        public void FillConditions(StiConditionsCollection conditions)
        {
            // Clearing first means the rows replace the old conditions instead of being appended
            // to them.
            conditions.Clear();

            // Rows are read from the first list item to the last.
            for (int index = 0; index < this.zcConditions.Items.Count; index++)
            {
                StiConditionZoneControl conditionControl = this.zcConditions.Items[index] as StiConditionZoneControl;
                Color foreColor = conditionControl.tbTextColor.SelectedColor;
                Color backColor = conditionControl.tbBackColor.SelectedColor;
                System.Drawing.Font font = conditionControl.SelectedFont;
                bool enabled = conditionControl.cbEnabled.IsChecked ?? false;
                // The checkbox only counts when the component allows expressions, so a row on a
                // non-text component never saves CanAssignExpression as true.
                bool canAssignExpression = (conditionControl.checkBoxCanAssignExpression.IsChecked ?? false) && this.allowExpression;
                // The assign expression text is unpacked with the designer control, reversing the
                // PackExpression call used when the row was loaded.
                var assignExpression = StiExpressionPacker.UnPackExpression(conditionControl.textBoxAssignExpression.Text, report.Designer.DesignerControl, false);

                if (conditionControl.panelConditions.Items.Count == 1)
                {
                    var filter = GetFilterCondition(conditionControl.panelConditions.Items[0] as StiConditionItemZoneControl);
                    conditions.Add(new StiCondition(
                        filter.Item, filter.Column, filter.Condition, filter.Value1, filter.Value2, filter.DataType,
                        StiExpressionPacker.UnPackExpression(filter.Expression, report.Designer.DesignerControl, false),
                        StiColorHelper.WpfColorToColor(foreColor), StiColorHelper.WpfColorToColor(backColor), font, enabled, canAssignExpression, assignExpression));
                }
                else
                {
                    var conditionMulti = new StiMultiCondition(
                        StiColorHelper.WpfColorToColor(foreColor),
                        StiColorHelper.WpfColorToColor(backColor),
                        font,
                        enabled,
                        (conditionControl.radioButtonAnd.IsChecked ?? false) ? StiFilterMode.And : StiFilterMode.Or,
                        (conditionControl.checkBoxCanAssignExpression.IsChecked ?? false) && this.allowExpression,
                        StiExpressionPacker.UnPackExpression(conditionControl.textBoxAssignExpression.Text, report.Designer.DesignerControl, false));

                    // Each filter item is converted in panel order, and its expression is unpacked
                    // before it is added to the multi-condition.
                    foreach (StiConditionItemZoneControl filterItem in conditionControl.panelConditions.Items)
                    {
                        var filter = GetFilterCondition(filterItem);
                        filter.Expression.Value = StiExpressionPacker.UnPackExpression(filter.Expression.Value, report.Designer.DesignerControl, false);
                        conditionMulti.Filters.Add(filter);
                    }

                    conditions.Add(conditionMulti);
                }
            }
        }

        /// <summary>
        /// Creates one row per condition, in collection order. Multi-conditions get one filter item
        /// per filter, and plain conditions use the single-filter AddLevel overload.
        /// </summary>
        public void BuildConditions(StiConditionsCollection conditions)
        {
            foreach (StiCondition condition in conditions)
            {
                var foreColor = condition.TextColor;
                var backColor = condition.BackColor;
                var font = condition.Font;
                var enabled = condition.Enabled;

                if (condition is StiMultiCondition)
                {
                    // Creates the row first so each filter item control can be linked to it
                    // through its Tag and added to its panel.
                    var conditionControl = this.AddLevel(foreColor, backColor, font, enabled, ((StiMultiCondition)condition).FilterMode, condition.CanAssignExpression, condition.AssignExpression);
                    foreach (StiFilter filterItem in ((StiMultiCondition)condition).Filters)
                    {
                        string expressionValue = "";
                        string itemValue = "";
                        string conditionValue = "";
                        string dataTypeValue = "";

                        // Trimming and then removing one leading "{" and one trailing "}" gives
                        // the bare expression, for example "{Sum(x)}" becomes "Sum(x)".
                        expressionValue = filterItem.Expression.Value.Trim();
                        if (expressionValue.StartsWith("{", StringComparison.InvariantCulture)) expressionValue = expressionValue.Substring(1);
                        if (expressionValue.EndsWith("}", StringComparison.InvariantCulture)) expressionValue = expressionValue.Substring(0, expressionValue.Length - 1);
                        expressionValue = StiExpressionPacker.PackExpression(expressionValue, report.Designer.DesignerControl, false);

                        // Maps the enum to the same localized strings that GetFilterCondition
                        // compares against, so a loaded row saves back to the same item kind.
                        switch (filterItem.Item)
                        {
                            case StiFilterItem.Value:
                                itemValue = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                                break;

                            case StiFilterItem.Expression:
                                itemValue = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                                break;
                        }

                        conditionValue = StiFilterHelper.ConvertConditionToString(filterItem.Condition);
                        dataTypeValue = StiFilterHelper.ConvertDataTypeToString(filterItem.DataType);
                        expressionValue = StiExpressionPacker.PackExpression(expressionValue, report.Designer.DesignerControl, false);
                        StiConditionItemZoneControl filterItemControl = this.AddLevelFilterCondition(itemValue, conditionValue, filterItem.Column, filterItem.Value1, filterItem.Value2, dataTypeValue, expressionValue);
                        this.BuildTreeView(filterItemControl);
                        // The Tag link to the owning row lets the remove button find the panel
                        // this item belongs to.
                        filterItemControl.Tag = conditionControl;
                        conditionControl.panelConditions.Items.Add(filterItemControl);

                        // The row grows by each added item's height so every filter item fits in
                        // the row.
                        conditionControl.Height += filterItemControl.Height;
                    }
                    
                    // Called after all filter items are added so the row's state reflects its
                    // final set of items.
                    conditionControl.UpdateStates();
                }
                else
                {
                    string itemValue = null;
                    string conditionValue = null;

                    // A non-multi condition is read through its StiFilter fields; column, values,
                    // expression, item, condition and data type all come from there.
                    string column = (condition as StiFilter).Column;
                    string expressionValue = (condition as StiFilter).Expression;
                    string value1 = (condition as StiFilter).Value1;
                    string value2 = (condition as StiFilter).Value2;
                    string dataTypeValue = null;

                    expressionValue = expressionValue.Trim();
                    if (expressionValue.StartsWith("{", StringComparison.InvariantCulture)) expressionValue = expressionValue.Substring(1);
                    if (expressionValue.EndsWith("}", StringComparison.InvariantCulture)) expressionValue = expressionValue.Substring(0, expressionValue.Length - 1);
                    expressionValue = StiExpressionPacker.PackExpression(expressionValue, report.Designer.DesignerControl, false);

                    switch ((condition as StiFilter).Item)
                    {
                        case StiFilterItem.Value:
                            itemValue = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                            break;

                        case StiFilterItem.Expression:
                            itemValue = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                            break;
                    }

                    conditionValue = StiFilterHelper.ConvertConditionToString((condition as StiFilter).Condition);
                    dataTypeValue = StiFilterHelper.ConvertDataTypeToString((condition as StiFilter).DataType);

                    // A plain condition is shown as a row holding one filter item, with the And
                    // mode set by that overload.
                    this.AddLevel(itemValue, conditionValue, column, value1, value2, dataTypeValue, expressionValue, foreColor, backColor, font, enabled, condition.CanAssignExpression, StiExpressionPacker.PackExpression(condition.AssignExpression, report.Designer.DesignerControl, false));
                }
            }
        }

        /// <summary>
        /// A node header is a StackPanel holding either a single TextBlock or two children whose
        /// second is the TextBlock (an icon then text); the text of either layout is returned,
        /// otherwise null.
        /// </summary>
        string GetTextFromNode(TreeViewItem item)
        {
            var stack = item.Header as StackPanel;
            if (stack != null)
            {
                if (stack.Children.Count == 1 && stack.Children[0] is TextBlock)
                {
                    return (stack.Children[0] as TextBlock).Text;
                }
                if (stack.Children.Count == 2 && stack.Children[1] is TextBlock)
                {
                    return (stack.Children[1] as TextBlock).Text;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks down the tree one path segment per level and returns the deepest node matched. For
        /// "Customers.Name", Customers is found at level 0, then Name at level 1, and since 1 + 1
        /// &gt;= 2 Name is returned. If Name were missing, the Customers node itself would be
        /// returned.
        /// </summary>
        TreeViewItem SelectNode(TreeViewItem node, string[] strs, int index)
        {
            TreeViewItem itemToSelect = null;
            foreach (TreeViewItem itemNode in node.Items)
            {
                // Node text is passed through CorrectName before comparing, because the column
                // path holds corrected names, not the display text.
                if (StiNameValidator.CorrectName(GetTextFromNode(itemNode)) == strs[index])
                {
                    itemToSelect = itemNode;
                    break;
                }
            }

            // No child matches this segment, so the node reached so far is the best match.
            if (itemToSelect == null) return node;
            if (index + 1 >= strs.Length) return itemToSelect;

            return SelectNode(itemToSelect, strs, ++index);
        }

        /// <summary>
        /// Adds a blank row with the default filter (Value, equal to, String, no column) in red
        /// text on a transparent background, Arial 8, enabled.
        /// </summary>
        private void AddLevel()
        {
            this.AddLevel(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"), StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), 
                string.Empty, string.Empty, string.Empty, StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty, System.Drawing.Color.Red, 
                System.Drawing.Color.Transparent, new System.Drawing.Font("Arial", 8), true, false, string.Empty);
        }

        /// <summary>
        /// Creates an empty row with its formatting and mode, appends it to the list and selects
        /// it; the caller adds the filter items.
        /// </summary>
        private StiConditionZoneControl AddLevel(System.Drawing.Color textColor, System.Drawing.Color backColor, System.Drawing.Font font, bool enabled, StiFilterMode filterMode, bool canAssignExpression, string assignExpression)
        {
            var conditionControl = new StiConditionZoneControl(this.report, this.allowExpression);
            
            conditionControl.toolButtonAddLevel.Click += this.OnToolButtonAddLevel_Click;
            // The button's Tag points back to its row so the shared click handler knows which row
            // to add a filter item to.
            conditionControl.toolButtonAddLevel.Tag = conditionControl;

            conditionControl.tbTextColor.SelectedColor = StiColorHelper.ColorToWpfColor(textColor);
            conditionControl.tbBackColor.SelectedColor = StiColorHelper.ColorToWpfColor(backColor);
            conditionControl.SelectedFont = font;
            conditionControl.cbEnabled.IsChecked = enabled;
            // Each style toggle is set by testing its bit in the font's style flags; Bold | Italic
            // turns on the first two only.
            conditionControl.tbFontStyleBold.IsChecked = (font.Style & System.Drawing.FontStyle.Bold) > 0;
            conditionControl.tbFontStyleItalic.IsChecked = (font.Style & System.Drawing.FontStyle.Italic) > 0;
            conditionControl.tbFontStyleUnderline.IsChecked = (font.Style & System.Drawing.FontStyle.Underline) > 0;
            conditionControl.checkBoxCanAssignExpression.IsChecked = canAssignExpression;
            // The flag is true only while the text is assigned and is cleared right after, so any
            // code in the row that checks it sees this change as coming from code.
            conditionControl.lockCanAssignExpression = true;
            conditionControl.textBoxAssignExpression.Text = assignExpression;
            conditionControl.lockCanAssignExpression = false;

            // Exactly one of the radio buttons is checked for And or Or; any other mode value
            // leaves both unchecked.
            conditionControl.radioButtonAnd.IsChecked = filterMode == StiFilterMode.And;
            conditionControl.radioButtonOr.IsChecked = filterMode == StiFilterMode.Or;

            this.zcConditions.Items.Add(conditionControl);
            this.zcConditions.SelectedIndex = this.zcConditions.Items.Count - 1;

            return conditionControl;
        }

        /// <summary>
        /// Creates a row and its single filter item, links the two, selects the new row and lets
        /// the row update its state.
        /// </summary>
        private void AddLevel(string item, string condition, string column, string value1, string value2, string dataType, string expression, System.Drawing.Color textColor, System.Drawing.Color backColor, System.Drawing.Font font, bool enabled, bool canAssignExpression, string assignExpression)
        {
            var conditionControl = this.AddLevel(textColor, backColor, font, enabled, StiFilterMode.And, canAssignExpression, assignExpression);

            var filterItemControl = this.AddLevelFilterCondition(item, condition, column, value1, value2, dataType, expression);
            this.BuildTreeView(filterItemControl);
            filterItemControl.Tag = conditionControl;
            conditionControl.panelConditions.Items.Add(filterItemControl);
            this.zcConditions.SelectedIndex = this.zcConditions.Items.Count - 1;
            conditionControl.UpdateStates();
        }

        /// <summary>
        /// Creates one filter item control, fills its combo boxes with the localized options and
        /// sets their text and values.
        /// </summary>
        private StiConditionItemZoneControl AddLevelFilterCondition(string item, string condition, string column, string value1, string value2, string dataType, string expression)
        {
            var filterItemControl = new StiConditionItemZoneControl(this.report);
            filterItemControl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
            filterItemControl.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));

            filterItemControl.cbItem.Text = item;

            // A null or empty column shows the placeholder, which the tree builder and
            // GetFilterCondition both recognize.
            if ((column == null) || (column.Length == 0)) column = this.NoCondition;

            filterItemControl.cbColumn.Text = column;
            filterItemControl.tbExpression.Text = expression;

            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));

            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));

            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            filterItemControl.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));

            filterItemControl.cbCondition.Text = condition;

            filterItemControl.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            filterItemControl.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            filterItemControl.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            filterItemControl.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            filterItemControl.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"));

            filterItemControl.cbDataType.Text = dataType;

            // DateTime values are parsed into the pickers under en-US, the same culture
            // GetFilterCondition uses to read them back.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var currentCulture = System.Windows.Forms.Application.CurrentCulture;
                try
                {
                    try
                    {
                        System.Windows.Forms.Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
                        filterItemControl.dtpValue1.Text = value1;
                        filterItemControl.dtpValue2.Text = value2;
                    }
                    catch
                    {
                    }
                }
                finally 
                {
                    System.Windows.Forms.Application.CurrentCulture = currentCulture;    
                }
            }
            else
            {
                filterItemControl.tbValue1.Text = value1;
                // value1 is written to both the text box and the boolean combo box, so whichever
                // the control shows for the data type holds it.
                filterItemControl.comboBoxBoolean.Text = value1;
                filterItemControl.tbValue2.Text = value2;
            }

            filterItemControl.toolButtonRemoveLevel.Click += this.OnToolButtonRemoveLevel_Click;
            // The remove button's Tag is the item control itself, and the item's Tag is its row;
            // the remove handler follows both links.
            filterItemControl.toolButtonRemoveLevel.Tag = filterItemControl;

            return filterItemControl;
        }

        /// <summary>
        /// Writes the selected column path into the filter item that owns this tree; any node that
        /// is not a data column writes the placeholder instead.
        /// </summary>
        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var tree = sender as TreeView;
            TreeViewItem selectedNode = tree.SelectedItem as TreeViewItem;

            string data = NoCondition;
            if (selectedNode.Tag is StiDataColumn)
            {
                // The path is built from the node chain with aliases, in the same dotted form that
                // BuildTreeView splits to find the node again.
                data = StiWpfDataBuilder.GetColumnPathFromNodeWithAlias(selectedNode);
            }

            // The tree's Tag gives the filter item it belongs to.
            StiConditionItemZoneControl cc = tree.Tag as StiConditionItemZoneControl;
            cc.cbColumn.Text = data;
            cc.cbColumnRun.IsChecked = false;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) this.Close();
        }

        /// <summary>
        /// Settings are reloaded before the window's stored settings are saved into them, and then
        /// written back.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiWindowSettings.Save(this);
            StiSettings.Save();
        }

        /// <summary>
        /// Adds a default filter item (Value, equal to, String, no column) to the row stored in the
        /// clicked button's Tag.
        /// </summary>
        void OnToolButtonAddLevel_Click(object sender, RoutedEventArgs e)
        {
            var filterItemControl = this.AddLevelFilterCondition(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"), StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), 
                string.Empty, string.Empty, string.Empty, StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);

            var conditionControl = (sender as Button).Tag as StiConditionZoneControl;

            this.BuildTreeView(filterItemControl);
            conditionControl.panelConditions.Items.Add(filterItemControl);
            filterItemControl.Tag = conditionControl;
        }
        /// <summary>
        /// Removes the filter item found through the button's Tag from its row's panel; the row
        /// itself stays even when no items remain.
        /// </summary>
        void OnToolButtonRemoveLevel_Click(object sender, EventArgs e)
        {
            StiConditionItemZoneControl filterItemControl = (sender as Button).Tag as StiConditionItemZoneControl;
            StiConditionZoneControl conditionControl = filterItemControl.Tag as StiConditionZoneControl;
            conditionControl.panelConditions.Items.Remove(filterItemControl);
        }

        private void tbAddCondition_Click(object sender, RoutedEventArgs e)
        {
            this.AddLevel();
        }

        /// <summary>
        /// Removes the selected row and selects its neighbor. With 3 rows and row 2 removed, the
        /// count drops to 2, so index 2 moves back to 1. When the last remaining row is removed,
        /// the index becomes -1, which clears the selection.
        /// </summary>
        private void tbRemoveCondition_Click(object sender, RoutedEventArgs e)
        {
            if (this.zcConditions.SelectedIndex != -1)
            {
                int selectedIndex = zcConditions.SelectedIndex;
                this.zcConditions.Items.RemoveAt(this.zcConditions.SelectedIndex);
                if (selectedIndex >= this.zcConditions.Items.Count) selectedIndex--;
                if (selectedIndex < this.zcConditions.Items.Count) this.zcConditions.SelectedIndex = selectedIndex;
            }
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // The undo point is saved before the collection is changed, so undo restores the
            // conditions as they were before this edit.
            this.component.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Conditions"));

            this.FillConditions(this.conditions);
            // The designer is refreshed after the new conditions are written so it shows them;
            // setting DialogResult then closes the dialog.
            StiWpfDesignerUpdate.Update(this.component.Report.Designer);
            DialogResult = true;
        }

        /// <summary>
        /// Moves the selected row up by removing it and inserting it one place earlier, for example
        /// from index 2 to 1, and keeps it selected.
        /// </summary>
        private void tbMoveUp_Click(object sender, RoutedEventArgs e)
        {
            if (this.zcConditions.SelectedIndex > 0)
            {
                int index = this.zcConditions.SelectedIndex;
                Control item = this.zcConditions.Items[index] as Control;
                this.zcConditions.Items.RemoveAt(index);
                index--;
                this.zcConditions.Items.Insert(index, item);
                this.zcConditions.SelectedIndex = index;
            }
        }

        private void tbMoveDown_Click(object sender, RoutedEventArgs e)
        {
            int index = this.zcConditions.SelectedIndex;
            // Runs only when a row is selected and is not the last one, so the insert at index + 1
            // stays within the list.
            if ((index >= 0) && (index < this.zcConditions.Items.Count - 1) && (this.zcConditions.Items.Count > 1))
            {
                Control item = this.zcConditions.Items[index] as Control;
                this.zcConditions.Items.RemoveAt(index);
                index++;
                this.zcConditions.Items.Insert(index, item);
                this.zcConditions.SelectedIndex = index;
            }
        }
		
		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			// Closing with false leaves the collection untouched, because FillConditions runs only
			// on OK.
			DialogResult = false;
		}
		#endregion
	}
}
