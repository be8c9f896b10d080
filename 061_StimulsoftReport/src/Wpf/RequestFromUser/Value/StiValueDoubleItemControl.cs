/*
 * Builds the input control for a float, double or decimal report variable, nullable or not, in the
 * dialog that asks the user for report parameters. The constructor fills a drop-down list of key
 * and label pairs from either data-column rows or the variable's dialog items. It then picks the
 * starting text or list entry from the variable's selection mode and default value. When a list
 * item changes, the text box is updated and SelectedValue is raised. Value reads the selected
 * item's key, or else the text, and parses it into the variable's numeric type.
 */
#region Using
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
    [DesignTimeVisible(false)]
    public partial class StiValueDoubleItemControl : UserControl, IStiValueItemControl
    {
        #region IStiValueItemControl
        /// <summary>
        /// Read through Variable on each call, so it is only valid once the constructor has
        /// assigned Variable.
        /// </summary>
        private bool AllowUserValues
        {
            get
            {
                return Variable.DialogInfo.AllowUserValues;
            }
        }

        public object Value
        {
            get
            {
                // A nullable variable whose box is in its null state yields null before any text
                // or list item is looked at.
                if (this.textBox.ShowNullState == Visibility.Visible && this.textBox.IsNullState)
                    return null;

                var text = this.textBox.Text;

                // A selected list item wins over typed text: its key, or an empty string for a
                // null key, is what gets parsed.
                var listBox = (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator)?.ListBox;
                if (listBox != null)
                {
                    var itemBox = listBox.SelectedItem as StiDialogInfoValue;
                    if (itemBox != null)
                    {
                        text = itemBox.Key != null ? itemBox.Key.ToString() : "";
                    }
                    else
                    {
                        // Items from the creator's own wrapper type carry their StiDialogInfoValue
                        // in Value, so the key is read one level down.
                        var itemSelector = listBox.SelectedItem as StiRequestFromUserDropDownButtonCreator.StiDialogInfoValueTemp;
                        if (itemSelector != null)
                        {
                            text = itemSelector.Value.Key != null ? itemSelector.Value.Key.ToString() : "";
                        }
                    }
                }

                // Parsing follows the variable's declared type; decimal?, or any other type, falls
                // through to the final decimal parse.
                if (this.variableType == typeof(float))
                    return StiValueHelper.TryToFloat(text);

                if (this.variableType == typeof(double))
                    return StiValueHelper.TryToDouble(text);

                if (this.variableType == typeof(decimal))
                    return StiValueHelper.TryToDecimal(text);

                if (this.variableType == typeof(double?))
                    return StiValueHelper.TryToDouble(text);

                if (this.variableType == typeof(float?))
                    return StiValueHelper.TryToFloat(text);

                return StiValueHelper.TryToDecimal(text);
            }
        }

        public StiRequestFromUserType RequestFromUserType
        {
            get
            {
                // Maps the stored variable type to its request kind; any type not listed,
                // including decimal?, maps to ValueNullableDecimal.
                if (this.variableType == typeof(float))
                    return StiRequestFromUserType.ValueFloat;

                if (this.variableType == typeof(float?))
                    return StiRequestFromUserType.ValueNullableFloat;

                if (this.variableType == typeof(double))
                    return StiRequestFromUserType.ValueDouble;

                if (this.variableType == typeof(double?))
                    return StiRequestFromUserType.ValueNullableDouble;

                if (this.variableType == typeof(decimal))
                    return StiRequestFromUserType.ValueDecimal;

                return StiRequestFromUserType.ValueNullableDecimal;
            }
        }

        public StiVariable Variable { get; private set; }
        #endregion

        #region Events
        public event EventHandler SelectedValue;
        /// <summary>
        /// Expects a StiDialogInfoValue and raises SelectedValue with that item's key as the
        /// sender.
        /// </summary>
        private void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(((StiDialogInfoValue)sender).Key, EventArgs.Empty);
        }

        /// <summary>
        /// Raises SelectedValue for whatever the drop-down creator reports as its current value;
        /// nothing is raised when that is null.
        /// </summary>
        public void InvokeSelectedValue()
        {
            var creator = (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator);
            var value = creator.GetActualValue();
            if (value != null)
                this.InvokeSelectedValue(value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Narrows the list to the items linked to a value chosen in another control. An item is
        /// kept when any of its bindings, once converted, equals selectedObject. The keys set makes
        /// sure an item with several matching bindings is added only once.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var dialogInfoItems = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);

            var keys = new HashSet<double>();
            var internalList = new List<StiDialogInfoValue>();

            foreach (StiDoubleDialogInfoItem item in dialogInfoItems)
            {
                foreach (var valueDb in item.ValueBinding)
                {
                    if (StiHelpValueBinding.ChangeTypeValueBinding(valueDb).Equals(selectedObject))
                    {
                        if (!keys.Contains(item.Key))
                        {
                            keys.Add(item.Key);

                            internalList.Add(new StiDialogInfoValue(item.Key, item.Value, valueDb, Variable.DialogInfo.AllowUserValues));
                        }
                    }
                }
            }

            var internalCreator = (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator);
            internalCreator.SetListValues(internalList);
            // With matches, the first one is selected, which goes through
            // DropDownButton_ItemChanged; with none, the text is cleared.
            if (internalList.Count > 0)
                internalCreator.ListBox.SelectedIndex = 0;
            else
                this.textBox.Text = string.Empty;
        }

        /// <summary>
        /// Picks the starting text in a fixed order of precedence: an expression, the value from a
        /// previous run, a data-column entry, then the stored value. A null or blank result becomes
        /// "0", so this never returns null.
        /// </summary>
        private string GetDefaultValue(Dictionary<string, object> dataColumnsVariables, Hashtable variablesCurrentValues)
        {
            string resValue;
            if (Variable.InitBy == StiVariableInitBy.Expression)
            {
                resValue = StiParameterHelper.ParseVariableExpression(Variable, this.report, Variable.Value);
            }
            else if (variablesCurrentValues != null && variablesCurrentValues.ContainsKey(Variable.Name))
            {
                resValue = variablesCurrentValues[Variable.Name]?.ToString();
            }
            else if (dataColumnsVariables != null && dataColumnsVariables.ContainsKey(Variable.Name))
            {
                resValue = dataColumnsVariables[Variable.Name]?.ToString();
            }
            else
            {
                resValue = Variable.Value;
            }

            if (string.IsNullOrWhiteSpace(resValue))
                resValue = "0";

            return resValue;
        }

        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // A null item only switches on the null state when the box can show it; no event is
            // raised in that case.
            if (e.NewValue == null)
            {
                if (this.textBox.ShowNullState == Visibility.Visible)
                    this.textBox.IsNullState = true;
            }
            else
            {
                var value = e.NewValue as StiDialogInfoValue;
                if (value != null)
                    this.textBox.Text = value.ToString();
                else
                    this.textBox.Text = e.NewValue.ToString();

                // SelectedValue is raised after the text has been updated.
                this.InvokeSelectedValue(e.NewValue);
            }
        }
        #endregion

        #region Fields
        private StiReport report;
        private Type variableType;
        #endregion

        /// <summary>
        /// Chains to the main constructor with no previous values, so GetDefaultValue skips that
        /// source.
        /// </summary>
        public StiValueDoubleItemControl(Dictionary<string, object> dataColumnsVariables, StiVariable variable, StiReport report) : this(dataColumnsVariables, variable, report, null)
        {
        }

        public StiValueDoubleItemControl(Dictionary<string, object> dataColumnsVariables, StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            InitializeComponent();

            // Any alignment other than these three leaves the text box's own alignment unchanged.
            switch (report.ParameterAlignment)
            {
                case Base.Drawing.StiHorAlignment.Left:
                    this.textBox.TextAlignment = System.Windows.TextAlignment.Left;
                    break;

                case Base.Drawing.StiHorAlignment.Center:
                    this.textBox.TextAlignment = System.Windows.TextAlignment.Center;
                    break;

                case Base.Drawing.StiHorAlignment.Right:
                    this.textBox.TextAlignment = System.Windows.TextAlignment.Right;
                    break;
            }

            this.report = report;
            Variable = variable;
            // A ParameterWidth of zero or less falls back to 230; handlers of the global event at
            // the end may still change it.
            Width = report.ParameterWidth > 0 ? report.ParameterWidth : 230;
            Height = 28;

            var creator = StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton);
            creator.ItemChanged += DropDownButton_ItemChanged;

            // Stays null when there was no previous value for this variable. Otherwise it records
            // whether that value was null, and it later drives the null state.
            bool? oldVariableIsNull = null;
            if (variablesCurrentValues != null && variablesCurrentValues.ContainsKey(variable.Name))
                oldVariableIsNull = variablesCurrentValues[variable.Name] == null;

            // int.MinValue marks that no list item matched the default value.
            int selectIndex = int.MinValue;
            var defaultValue = this.GetDefaultValue(dataColumnsVariables, variablesCurrentValues);

            this.variableType = variable.Type;
            // With this set to false, column rows are parsed as double, and dialog items are
            // requested as double.
            bool needDecimalValues = false;

            var values = new List<StiDialogInfoValue>();

            if (dataColumnsVariables != null && dataColumnsVariables.ContainsKey(variable.Name))
            {
                var variableValues = dataColumnsVariables[variable.Name] as List<string[]>;

                if (variableValues != null && variableValues.Count > 0)
                {
                    values = new List<StiDialogInfoValue>();
                    foreach (var valueVar in variableValues)
                    {
                        // Each column row becomes one item: element 0 is parsed as the key,
                        // falling back to 0 when it cannot be parsed, and element 2 is the label.
                        var value = new StiDialogInfoValue
                        {
                            AllowUserValues = this.AllowUserValues
                        };

                        if (needDecimalValues)
                        {
                            if (!decimal.TryParse(valueVar[0], out decimal decimalValue))
                                decimalValue = 0;

                            value.Key = decimalValue;
                        }
                        else
                        {
                            if (!double.TryParse(valueVar[0], out double doubleValue))
                                doubleValue = 0;

                            value.Key = doubleValue;
                        }

                        value.Value = valueVar[2];

                        values.Add(value);
                    }
                }
            }
            else
            {
                var requestFromUserType = needDecimalValues ? typeof(decimal) : typeof(double);

                var dialogInfoItems = variable.DialogInfo.GetAndParseDialogInfoItems(requestFromUserType, null, null, report);
                if (dialogInfoItems != null)
                {
                    if (dialogInfoItems.Count > 0)
                    {
                        values = new List<StiDialogInfoValue>();

                        for (var index = 0; index < dialogInfoItems.Count; index++)
                        {
                            // Hidden-binding filtering and ordering are applied before the item at
                            // index is read, so keys and labels come from the filtered, ordered
                            // list.
                            dialogInfoItems = StiFilterDialogInfoHelper.FilterByHiddenBindingVariable(report, this.Variable, dialogInfoItems);
                            dialogInfoItems = variable.DialogInfo.OrderBy(dialogInfoItems);

                            var infoValue = new StiDialogInfoValue
                            {
                                Value = dialogInfoItems[index].Value,
                                AllowUserValues = this.AllowUserValues,
                                Key = dialogInfoItems[index].KeyObject
                            };

                            values.Add(infoValue);

                            // Keys are compared as strings. For example, a key of 5 matches a
                            // default of "5" but not "5.0". If several items match, the last one
                            // wins.
                            if (infoValue.Key?.ToString() == defaultValue)
                                selectIndex = values.Count - 1;
                        }
                    }
                }
            }

            creator.SetListValues(values);

            // Without any list values the drop-down button is hidden and only the text box is
            // left.
            if (values == null || values.Count == 0)
                this.dropDownButton.Visibility = Visibility.Collapsed;

            this.textBox.IsReadOnly = !this.AllowUserValues;
            // The null state is offered only for nullable types and only when users may enter
            // their own values.
            this.textBox.ShowNullState = this.AllowUserValues && (variable.Type == typeof(float?) || variable.Type == typeof(double?) || variable.Type == typeof(decimal?)) ? Visibility.Visible : Visibility.Collapsed;

            switch (variable.Selection)
            {
                case StiSelectionMode.Value:
                    {
                        // Selecting the matched index fires ItemChanged, which fills the text.
                        // Otherwise the default text is shown, and since GetDefaultValue never
                        // returns null, that branch always runs here.
                        if (selectIndex != int.MinValue)
                        {
                            creator.ListBox.SelectedIndex = selectIndex;
                        }
                        else if (defaultValue != null)
                        {
                            this.textBox.Text = defaultValue;
                        }

                        if (this.textBox.ShowNullState == Visibility.Visible)
                            this.textBox.IsNullState = oldVariableIsNull ?? (this.Variable.Value == null || this.Variable.Value == "null");

                        break;
                    }

                case StiSelectionMode.FirstItem:
                    {
                        var listBox = creator.ListBox;

                        if (listBox.Items.Count > 0)
                            listBox.SelectedIndex = 0;

                        break;
                    }

                // A non-nullable box that allows user values shows the default value instead of a
                // null state.
                case StiSelectionMode.NullValue:
                    {
                        if (this.textBox.ShowNullState == Visibility.Visible)
                            this.textBox.IsNullState = true;
                        else if (this.AllowUserValues)
                            this.textBox.Text = defaultValue;

                        break;
                    }
            }

            // Global handlers get a chance to change the width before the control is shown.
            var args = new Events.StiNewRequestFromUserDialogCreatingEventArgs(variable, this.Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.Width = args.Width;
        }
    }
}
