/*
 * Provides a TimeSpan prompt for a report variable, built from a time input with an optional null
 * state and a drop-down of preset values. The constructor fills the presets from rows in
 * DataColumnsVariables or from the variable's parsed, filtered and ordered dialog items. It then
 * sets the initial time according to the variable's selection mode. Picking a preset, or toggling
 * the null state, raises SelectedValue so other prompts can react. FilterValues narrows the
 * presets to items bound to a value chosen elsewhere. The drop-down button creator, stored in the
 * button's Tag, is shared by all of these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Extensions;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
    [DesignTimeVisible(false)]
    public partial class StiValueTimeSpanItemControl : UserControl, IStiValueItemControl
    {
        private CultureInfo cultureInfo;

        #region IStiValueItemControl
        /// <summary>
        /// Returns null while the input shows the null state; otherwise it returns the current
        /// time.
        /// </summary>
        public object Value
        {
            get
            {
                return dateTimeInput1.IsNullState ? null : dateTimeInput1.Value;
            }
        }

        public StiRequestFromUserType RequestFromUserType
        {
            get
            {
                // Any type other than exactly TimeSpan is reported as the nullable variant.
                return Variable.Type == typeof(TimeSpan) ? StiRequestFromUserType.ValueTimeSpan : StiRequestFromUserType.ValueNullableTimeSpan;
            }
        }

        public StiVariable Variable { get; private set; }

        public StiReport Report { get; }
        #endregion

        #region IStiValueItemControl.Methods
        /// <summary>
        /// Keeps only the dialog items that have a binding equal to selectedObject, then selects
        /// the first one that remains. The key set stops a duplicate key from being listed twice.
        /// For example, two items both keyed 01:00 whose bindings both match produce a single
        /// entry.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            List<StiDialogInfoItem> items = this.Variable.DialogInfo.GetDialogInfoItems(this.Variable.Type, null);
            var keys = new HashSet<TimeSpan>();
            var valuesList = new List<StiDialogInfoValue>();
            foreach (StiTimeSpanDialogInfoItem item in items)
            {
                foreach (object valueBinding in item.ValueBinding)
                {
                    if (StiHelpValueBinding.ChangeTypeValueBinding(valueBinding).Equals(selectedObject) && !keys.Contains(item.Key))
                    {
                        keys.Add(item.Key);
                        valuesList.Add(new StiDialogInfoValue(item.Key, item.Value, valueBinding, (bool?)this.Variable.DialogInfo.AllowUserValues));
                    }
                }
            }
            (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).SetListValues(valuesList);
            if (valuesList.Count > 0)
                (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).ListBox.SelectedIndex = 0;
        }

        public event EventHandler SelectedValue;

        /// <summary>
        /// The chosen value itself is passed as the sender; EventArgs carry nothing.
        /// </summary>
        private void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the value the creator currently holds and raises the event only when it is not
        /// null.
        /// </summary>
        public void InvokeSelectedValue()
        {
            var obj = (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).GetActualValue();
            if (obj != null)
                this.InvokeSelectedValue(obj);
        }
        #endregion

        private bool AllowUserValues => Variable.DialogInfo.AllowUserValues;

        /// <summary>
        /// The null checkbox is offered only for TimeSpan? variables that also accept user input.
        /// </summary>
        private bool IsShowNullState => AllowUserValues && Variable.Type == typeof(TimeSpan?);

        /// <summary>
        /// The variable starts in the null state when its stored value is null or the "null"
        /// literal.
        /// </summary>
        private bool IsNullState => Variable.Value == null || Variable.Value == "null";

        /// <summary>
        /// A null selection clears the input only when the null state is visible. A preset sets the
        /// time and, when user values are not allowed, shows the preset's label instead. TimeOnly
        /// and TimeSpan values set the time directly. In every case the label is written back to
        /// the variable.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (e.NewValue == null)
            {
                if (dateTimeInput1.ShowNullState == Visibility.Visible)
                    dateTimeInput1.IsNullState = true;
            }

            else if (e.NewValue is StiDialogInfoValue value)
            {
                dateTimeInput1.Value = (TimeSpan)value.Key;
                if (!AllowUserValues)
                    dateTimeInput1.Text = e.Label;

                this.InvokeSelectedValue((TimeSpan)value.Key);
            }

            else if (e.NewValue is TimeOnly timeOnly)
            {
                // TimeOnly is converted through a DateTime so that only its time of day becomes
                // the TimeSpan.
                dateTimeInput1.Value = timeOnly.ToDateTime().TimeOfDay;
                this.InvokeSelectedValue(timeOnly.ToDateTime().TimeOfDay);
            }

            else if (e.NewValue is TimeSpan timeSpan)
            {
                dateTimeInput1.Value = timeSpan;
                this.InvokeSelectedValue(timeSpan);
            }

            StiVariableHelper.SetVariableLabel(this.Report, Variable, e.Label);
        }

        /// <summary>
        /// Returns the label of the first entry whose key, converted with TryToTimeSpan, equals
        /// key. It returns null when the list is null or nothing matches.
        /// </summary>
        private string GetLabelForKey(List<StiDialogInfoValue> list, TimeSpan key)
        {
            if (list == null)
                return null;

            foreach (var item in list)
            {
                if (item.Key != null)
                {
                    var dt = key;
                    if (dt == StiValueHelper.TryToTimeSpan(item.Key))
                        return item.Value;
                }
            }
            return null;
        }

        public StiValueTimeSpanItemControl(Dictionary<string, object> DataColumnsVariables, StiReport report, StiVariable variable)
            : this(DataColumnsVariables, report, variable, null)
        {
        }

        /// <summary>
        /// variablesCurrentValues, when given, holds values already entered for variables. It is
        /// applied after the stored and expression values, so it has the final say.
        /// </summary>
        public StiValueTimeSpanItemControl(Dictionary<string, object> DataColumnsVariables, StiReport report, StiVariable variable, Hashtable variablesCurrentValues)
        {
            this.InitializeComponent();

            this.Width = report.ParameterWidth > 0 ? report.ParameterWidth : 230;
            this.Height = 28;
            this.Variable = variable;
            this.Report = report;

            switch (report.ParameterAlignment)
            {
                case StiHorAlignment.Left:
                    dateTimeInput1.HorizontalContentAlignment = HorizontalAlignment.Left;
                    break;

                case StiHorAlignment.Center:
                    dateTimeInput1.HorizontalContentAlignment = HorizontalAlignment.Center;
                    break;

                case StiHorAlignment.Right:
                    dateTimeInput1.HorizontalContentAlignment = HorizontalAlignment.Right;
                    break;
            }

            // Toggling the null checkbox raises SelectedValue with the creator's current value, so
            // dependent prompts refresh.
            this.dateTimeInput1.NullStateChanged += new System.EventHandler((sender, e) =>
            {
                this.InvokeSelectedValue();
            });

            dateTimeInput1.VerticalContentAlignment = VerticalAlignment.Center;
            dateTimeInput1.IsReadOnly = variable.ReadOnly;
            dateTimeInput1.ShowNullState = IsShowNullState.ToVisibility();
            dateTimeInput1.IsNullState = IsNullState;
            // The dialog mask chooses the time display format.
            dateTimeInput1.Format = StiTimeFormatHelper.ConvertStringToTimeFormat(variable.DialogInfo.Mask);

            var buttonCreator = StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton);
            buttonCreator.ItemChanged += DropDownButton_ItemChanged;

            // This culture is used both to parse the dialog items and to format the presets.
            cultureInfo = StiCultureInfo.GetByName(report.GetParsedCulture(), true);
            var valuesList = new List<StiDialogInfoValue>();
            if (DataColumnsVariables != null && DataColumnsVariables.ContainsKey(variable.Name))
            {
                var valuesBD = DataColumnsVariables[variable.Name] as List<string[]>;
                if (valuesBD != null)
                {
                    foreach (var itemBD in valuesBD)
                    {
                        // An unparsable cell such as "abc" becomes 00:00:00 rather than being
                        // skipped. The label is taken from index 2.
                        if (!TimeSpan.TryParse(itemBD[0], out var tpValue))
                            tpValue = TimeSpan.Zero;

                        var value = new StiDialogInfoValue(tpValue, itemBD[2]);
                        value.AllowUserValues = AllowUserValues;
                        valuesList.Add(value);
                    }
                }
            }
            else
            {
                // The dialog items are parsed with the report culture. Items hidden by a binding
                // variable are then dropped, and the rest are sorted by the dialog's ordering.
                var listTimeInfoItems = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(TimeSpan), cultureInfo, null, report);
                listTimeInfoItems = StiFilterDialogInfoHelper.FilterByHiddenBindingVariable(this.Report, this.Variable, listTimeInfoItems);
                listTimeInfoItems = variable.DialogInfo.OrderBy(listTimeInfoItems);

                foreach (StiTimeSpanDialogInfoItem item in listTimeInfoItems)
                {
                    var valueDialogInfo = new StiDialogInfoValue(item.Key, item.Value)
                    {
                        IsDateTime = true,
                        AllowUserValues = this.AllowUserValues,
                        Culture = cultureInfo
                    };

                    valuesList.Add(valueDialogInfo);
                }
            }

            (dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).SetListValues(valuesList);
            // With no presets the drop-down button is collapsed, leaving only the time input.
            if (valuesList == null || valuesList.Count == 0)
                dropDownButton.Visibility = Visibility.Collapsed;

            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    // A null stored value resets the input to its default time.
                    if (variable.ValueObject == null)
                        dateTimeInput1.Value = default;

                    else if (variable.ValueObject is TimeSpan timeSpan)
                    {
                        dateTimeInput1.Value = timeSpan;
                        var label = GetLabelForKey(valuesList, timeSpan);
                        // When only presets are allowed, the input shows the matching preset's
                        // first label instead of the raw time.
                        if (!AllowUserValues && label != null) dateTimeInput1.Text = StiVariableLabelsHelper.GetFirstLabel(label);
                    }

                    if (variable.InitBy == StiVariableInitBy.Expression)
                    {
                        try
                        {
                            // The variable's expression is evaluated as text inside braces, using
                            // a temporary text component on the first page. A result such as
                            // "01:30:00" is parsed to 1 hour 30 minutes; any other result leaves
                            // the input unchanged.
                            object result = StiScriptHelper.ParseTextValue(@"{" + Variable.Value + @"}", new StiText { Name = @"**VariableRequestFromUser**", Page = this.Report.Pages[0] });
                            if (result != null && TimeSpan.TryParse(result.ToString(), out var dt))
                            {
                                dateTimeInput1.Value = dt;
                            }
                        }
                        catch
                        {
                            // If evaluation throws, the report's current value for the variable is
                            // used, but only when it is already a TimeSpan.
                            if (report[variable.Name] is TimeSpan)
                                dateTimeInput1.Value = (TimeSpan)report[variable.Name];
                        }

                        var label = GetLabelForKey(valuesList, dateTimeInput1.Value);
                        if (!AllowUserValues && label != null) dateTimeInput1.Text = StiVariableLabelsHelper.GetFirstLabel(label);
                    }
                    else if (dateTimeInput1.ShowNullState == Visibility.Visible && variable.ValueObject == null)
                        dateTimeInput1.IsNullState = true;

                    // A stored null forces the null state; any other value clears it and, if it is
                    // a TimeSpan, replaces the time.
                    if (variablesCurrentValues != null && variablesCurrentValues.ContainsKey(variable.Name))
                    {
                        var value = variablesCurrentValues[variable.Name];
                        if (value == null)
                        {
                            dateTimeInput1.IsNullState = true;
                        }
                        else
                        {
                            dateTimeInput1.IsNullState = false;
                            if (value is TimeSpan ts)
                            {
                                dateTimeInput1.Value = ts;
                            }
                        }
                    }
                    break;

                case StiSelectionMode.First:
                    // With presets, the first one is selected; without them, the input falls back
                    // to null when that state is available.
                    if (valuesList.Count > 0)
                        (dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).ListBox.SelectedIndex = 0;

                    else if (dateTimeInput1.ShowNullState == Visibility.Visible)
                        dateTimeInput1.IsNullState = true;

                    break;

                // Nothing leaves the default time, unless a null state can be shown.
                case StiSelectionMode.Nothing:
                    if (dateTimeInput1.ShowNullState == Visibility.Visible)
                        dateTimeInput1.IsNullState = true;

                    break;
            }

            // Global handlers may change the width, and their result is applied last so it
            // overrides ParameterWidth.
            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, this.Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.Width = args.Width;
        }
    }
}
