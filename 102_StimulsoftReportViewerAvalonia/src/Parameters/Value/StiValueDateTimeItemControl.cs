/*
 * Lets the user give a date-time value for a report variable, either through a date picker when
 * the variable allows user values or through a read-only text box filled from a drop-down list of
 * predefined items. The constructor builds the list from the variable's dialog items and creates a
 * null check box for nullable types. It then seeds the first value from the first item, or from
 * the variable, its expression and the table of current values. The drop-down's ItemChanged
 * handler copies the chosen item into the visible control and raises SelectedValue. Value reads
 * the result back, and FilterValues narrows the list to items bound to another selection.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    public class StiValueDateTimeItemControl : UserControl, IStiValueItemControl
    {
        #region Methods
        /// <summary>
        /// True when the value should count as not assigned. The null check box or a null variable
        /// value sets it, and every call to SetCustomFormat clears it again.
        /// </summary>
        private bool isNotAssigned { get; set; }
        /// <summary>
        /// Set only for DateTime and DateTime? variables. SetCustomFormat applies the picker format
        /// only when it is true, so DateTimeOffset variables keep the picker's own format.
        /// </summary>
        private bool isDateTime = false;
        /// <summary>
        /// Stays null when the report has no parsed culture name or the name is not a valid
        /// culture.
        /// </summary>
        private CultureInfo culture = null;
        /// <summary>
        /// Last item chosen from the drop-down in read-only mode. Value returns its Key in place of
        /// the picker date.
        /// </summary>
        private StiDialogInfoValue lastInfoValue = null;

        private bool IsDateTimeOffset => this.Variable.Type == typeof(DateTimeOffset) || this.Variable.Type == typeof(DateTimeOffset?);

        public event EventHandler SelectedValue;

        private void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }
        #endregion Methods

        #region IStiValueItemControl
        public object Value
        {
            get
            {
                // Picker visibility equals the variable's AllowUserValues as set in the
                // constructor, so this picks editable mode versus read-only list mode.
                if (dateTimePicker.IsVisible)
                {
                    // A value that is not assigned reports null; otherwise the picked date is
                    // returned by the else branch below.
                    if (isNotAssigned && 
                        (
                        (checkBoxNullState != null && checkBoxNullState.IsChecked == false) ||
                        isNotAssigned))
                    {
                        return null;
                    }
                    else
                    {
                        // For Date-only variables the time part is dropped, so a pick at 14:30 on
                        // some day returns that day at 00:00.
                        if (this.Variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                        {
                            var date = dateTimePicker.SelectedDate.GetValueOrDefault().DateTime;
                            return new DateTime(date.Year, date.Month, date.Day);
                        }
                        return dateTimePicker.SelectedDate.GetValueOrDefault().DateTime;
                    }
                }
                else
                {
                    if (lastInfoValue != null)
                    {
                        return lastInfoValue.Key;
                    }

                    // With no selected date, GetValueOrDefault gives a default DateTimeOffset, so
                    // DateTime.MinValue is returned.
                    return dateTimePicker.SelectedDate.GetValueOrDefault().DateTime;
                }
            }
        }

        public void InvokeSelectedValue()
        {
            // Relies on the drop-down's Tag holding the creator the constructor initialised. The
            // event is raised only when the creator reports a current item.
            var item = ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).GetActualValue();
            if (item != null)
                this.InvokeSelectedValue(item);
        }

        public void FilterValues(object selectedObject)
        {
            // Items are read for the variable's own type with no culture, unlike the constructor,
            // which parses them as DateTime with the report culture.
            var dialogInfoItems = this.Variable.DialogInfo.GetDialogInfoItems(this.Variable.Type, null, null);
            // Keys already listed, so an item appears once even if several of its bound values
            // equal selectedObject.
            HashSet<DateTime> insertedItems = new HashSet<DateTime>();
            List<StiDialogInfoValue> dialogValues = new List<StiDialogInfoValue>();

            // The foreach casts each item to StiDateTimeDialogInfoItem, so the list must hold only
            // that type.
            foreach (StiDateTimeDialogInfoItem item in dialogInfoItems)
            {
                foreach (object val in item.ValueBinding)
                {
                    if (val.Equals(selectedObject))
                    {
                        if (!insertedItems.Contains(item.Key))
                        {
                            insertedItems.Add(item.Key);
                            dialogValues.Add(new StiDialogInfoValue(item.Key, item.Value, val, this.culture));
                        }
                    }
                }
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(dialogValues);

            // Selecting index 0 picks the first match. With no matches the list is left empty and
            // nothing is selected.
            if (dialogValues.Count > 0)
            {
                ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reapplies the culture-aware picker format and clears isNotAssigned, so any path that
        /// calls it marks the value as assigned.
        /// </summary>
        private void SetCustomFormat(StiVariable variable)
        {
            if (isDateTime)
            {
                StiDateTimeFormatHelper.SetDateTimePickerFormat(dateTimePicker, variable.DialogInfo.DateTimeType, this.culture);
            }

            isNotAssigned = false;
        }
        #endregion IStiValueItemControl

        #region Handlers
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (dateTimePicker.IsVisible)
            {
                // In picker mode a null item only checks the null box and returns without raising
                // SelectedValue.
                if (e.NewValue == null)
                {
                    if (checkBoxNullState != null)
                    {
                        checkBoxNullState.IsChecked = true;
                    }
                    return;
                }
                if (e.NewValue is StiDialogInfoValue)
                {
                    // Keys are cast through DateTime, so the key must be a boxed DateTime. The
                    // conversion to DateTimeOffset uses the local offset for local or unspecified
                    // kinds and zero for UTC.
                    dateTimePicker.SelectedDate = (DateTimeOffset)(DateTime)((StiDialogInfoValue)e.NewValue).Key;
                }
                else
                {
                    dateTimePicker.SelectedDate = (DateTimeOffset)(DateTime)e.NewValue;
                }

                this.InvokeSelectedValue(e.NewValue);
            }
            else
            {
                // The cast expects read-only mode to receive only StiDialogInfoValue items or
                // null. The null case clears the text and raises nothing.
                lastInfoValue = (StiDialogInfoValue)e.NewValue;
                if (e.NewValue == null)
                {
                    textBoxDate.Text = string.Empty;
                    return;
                }
                textBoxDate.Text = lastInfoValue.Value;
                // Here the event carries the item's display text, whereas picker mode passes the
                // item itself.
                this.InvokeSelectedValue(lastInfoValue.Value);
            }
        }

        private void CheckBoxNullState_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            if (checkBoxNullState == null)
            {
                return;
            }
            // A missing IsChecked counts as unchecked. Unchecking reapplies the format through
            // SetCustomFormat.
            isNotAssigned = checkBoxNullState.IsChecked.GetValueOrDefault();
            dropDownButton.IsEnabled = isNotAssigned;
            if (!isNotAssigned)
            {
                SetCustomFormat(Variable);
            }
        }

        private void DateTimePicker_SelectedDateChanged(object sender, DatePickerSelectedValueChangedEventArgs e)
        {
            // Any date change reapplies the format and so clears isNotAssigned.
            SetCustomFormat(Variable);
        }
        #endregion Handlers

        #region StiVariableControl
        public StiVariable Variable { get; private set; }

        /// <summary>
        /// Builds the control around a new empty variable and report with no current values.
        /// </summary>
        public StiValueDateTimeItemControl()
            : this(new StiVariable(), new StiReport(), new Hashtable())
        {
        }

        public StiValueDateTimeItemControl(StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            // Must run first, because every later step uses the controls found by name here. The
            // parameterless call binds to the private overload, which always loads the XAML.
            this.InitializeComponent();

            // Init returns the creator whose ItemChanged drives DropDownButton_ItemChanged. The
            // later casts of dropDownButton.Tag expect that same creator.
            StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton).ItemChanged += DropDownButton_ItemChanged;

            this.Variable = variable;
            isDateTime = variable.Type == typeof(DateTime) || variable.Type == typeof(DateTime?);
            bool editable = variable.DialogInfo.AllowUserValues;

            textBoxDate.IsReadOnly = true;
            // Exactly one of the text box and the picker is visible. Value and
            // DropDownButton_ItemChanged use picker visibility to tell the two modes apart.
            textBoxDate.IsVisible = !editable;
            dateTimePicker.IsVisible = editable;
            var cultureName = report.GetParsedCulture();

            if (!string.IsNullOrEmpty(cultureName))
            {
                // An invalid culture name throws here and is swallowed, leaving culture null.
                try
                {
                    this.culture = new CultureInfo(cultureName);
                }
                catch { }
            }

            // Items are always parsed as DateTime, so the key is always taken from a date-time
            // item, which includes DateTimeOffset variables.
            var items = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(DateTime), this.culture, null, report);
            // OrderBy applies the dialog's sort to the parsed items before they fill the list.
            items = variable.DialogInfo.OrderBy(items);
            var dialogValues = new List<StiDialogInfoValue>();
            for (int i = 0; i < items.Count; i++)
            {
                var value = new StiDialogInfoValue
                {
                    IsDateTime = true,
                    Value = items[i].Value,
                    Key = ((StiDateTimeDialogInfoItem)items[i]).Key,
                    Culture = this.culture
                };
                dialogValues.Add(value);
            }

            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(dialogValues);
            // Runs before the selection switch, so a null variable value further down can still
            // set isNotAssigned back to true.
            SetCustomFormat(variable);

            // With no predefined items the drop-down is hidden, while the picker or text box stays
            // usable.
            if (dialogValues.Count == 0)
            {
                this.dropDownButton.IsVisible = false;
            }

            if (editable)
            {
                // Only nullable types get the check box, placed at the left of panelData with a
                // 5-unit margin. The text box padding and the picker's month text are shifted 28
                // units right, in line with the box's place at that edge.
                if (variable.Type == typeof(DateTime?) || variable.Type == typeof(DateTimeOffset?))
                {
                    checkBoxNullState = new CheckBox
                    {
                        Margin = new global::Avalonia.Thickness(5, 0, 0, 0),
                        VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center,
                        HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Left
                    };
                    this.panelData.Children.Add(checkBoxNullState);
                    if (dateTimePicker != null)
                    {
                        dateTimePicker.TemplateApplied += DateTimePicker_TemplateApplied;
                    }
                    textBoxDate.Padding = new global::Avalonia.Thickness(28, 7, 0, 0);
                    checkBoxNullState.IsCheckedChanged += CheckBoxNullState_CheckedUnchecked;
                }
            }

            switch (variable.Selection)
            {
                case StiSelectionMode.First:
                    // With no items, First leaves nothing to pick, so the picker is disabled.
                    if (dialogValues.Count > 0)
                    {
                        if (dialogValues[0].Key is DateTime)
                        {
                            dateTimePicker.SelectedDate = (DateTimeOffset)(DateTime)dialogValues[0].Key;
                        }
                        else
                        {
                            object key = dialogValues[0].Key;
                            // DateTimeOffset keys go to the picker as local time. The text box
                            // shows the offset value formatted by the DateTimeType pattern with no
                            // culture.
                            if (key is DateTimeOffset)
                            {
                                DateTimeOffset dt = (DateTimeOffset)key;

                                dateTimePicker.SelectedDate = dt.LocalDateTime;

                                string format = StiDateTimeFormatHelper.GetDateTimeFormat(variable.DialogInfo.DateTimeType, null);

                                this.textBoxDate.Text = dt.ToString(format);
                            }
                        }
                    }
                    else
                        dateTimePicker.IsEnabled = false;
                    break;

                case StiSelectionMode.FromVariable:
                    // A null value leaves the picker untouched and marks the value not assigned,
                    // so Value returns null in picker mode.
                    if (variable.ValueObject == null)
                    {
                        this.textBoxDate.Text = "";
                        this.isNotAssigned = true;
                    }
                    else if (variable.ValueObject is DateTime)
                    {
                        dateTimePicker.SelectedDate = (DateTimeOffset)(DateTime)variable.ValueObject;
                        string format = StiDateTimeFormatHelper.GetDateTimeFormat(variable.DialogInfo.DateTimeType, null);
                        this.textBoxDate.Text = ((DateTime)variable.ValueObject).ToString(format);
                    }
                    else
                    {
                        object dt = variable.ValueObject;
                        if (dt is DateTimeOffset)
                        {
                            DateTimeOffset dto = (DateTimeOffset)dt;
                            dateTimePicker.SelectedDate = (DateTimeOffset)StiValueHelper.TryToDateTime(dto);

                            string format = StiDateTimeFormatHelper.GetDateTimeFormat(variable.DialogInfo.DateTimeType, null);
                            this.textBoxDate.Text = dto.ToString(format);
                        }
                    }

                    // For expression-initialised variables the expression is evaluated with a
                    // temporary text component on the first page. Its result is turned into text
                    // and parsed back with DateTime.TryParse under the current culture, and only a
                    // successful parse overrides the picker.
                    if (variable.InitBy == StiVariableInitBy.Expression)
                    {
                        try
                        {
                            StiText text = new StiText();
                            text.Name = "**VariableRequestFromUser**";
                            text.Page = report.Pages[0];

                            var obj = Report.Engine.StiParser.ParseTextValue("{" + variable.Value + "}", text);
                            DateTime parseDateTime = DateTime.Now;

                            if (obj != null && DateTime.TryParse(obj.ToString(), out parseDateTime))
                            {
                                dateTimePicker.SelectedDate = (DateTimeOffset)parseDateTime;
                            }
                        }
                        catch
                        {
                            // Any exception, including one from a report with no pages, falls back
                            // to the report's stored value for the variable, which must be a
                            // DateTime when not null.
                            if (report[variable.Name] != null)
                                dateTimePicker.SelectedDate = (DateTimeOffset)(DateTime)report[variable.Name];
                        }
                    }

                    if (checkBoxNullState != null)
                    {
                        // The box is checked when the variable has no value or its value text is
                        // the word null.
                        checkBoxNullState.IsChecked = variable.ValueObject == null || variable.Value == "null";
                    }

                    // Entries in variablesCurrentValues take priority over everything above. A
                    // stored null checks the box, while any other value unchecks it and is
                    // converted with Convert.ToDateTime.
                    if (variablesCurrentValues.ContainsKey(variable.Name))
                    {
                        if (variablesCurrentValues[variable.Name] == null)
                        {
                            if (checkBoxNullState != null)
                            {
                                checkBoxNullState.IsChecked = true;
                            }
                        }
                        else
                        {
                            if (checkBoxNullState != null)
                            {
                                checkBoxNullState.IsChecked = false;
                            }
                            dateTimePicker.SelectedDate = (DateTimeOffset)Convert.ToDateTime(variablesCurrentValues[variable.Name]);
                        }
                    }
                    break;
            }

            if (checkBoxNullState != null)
            {
                dropDownButton.IsEnabled = checkBoxNullState.IsChecked ?? false;
            }
        }

        #endregion StiVariableControl

        #region Controls
        internal Grid panelData;
        internal StiDatePicker dateTimePicker;
        internal TextBox textBoxDate;
        internal StiDropDownButton dropDownButton;
        private CheckBox checkBoxNullState;

        private void DateTimePicker_TemplateApplied(object sender, global::Avalonia.Controls.Primitives.TemplateAppliedEventArgs e)
        {
            // Looks up the month text part in the picker's applied template. If the template lacks
            // it, nothing changes.
            var textBlock = e.NameScope.Find<TextBlock>("PART_MonthTextBlock");
            if (textBlock != null)
            {
                textBlock.Margin = new global::Avalonia.Thickness(28, 0, 0, 0);
            }
        }

        /// <summary>
        /// Loads the XAML and binds the named parts. Without a name scope every field stays null.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();

            if (nameScope != null)
            {
                this.panelData = nameScope.Find<Grid>("panelData");
                this.dateTimePicker = nameScope.Find<StiDatePicker>("dateTimePicker");
                this.textBoxDate = nameScope.Find<TextBox>("textBoxDate");
                this.dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");
            }
        }

        /// <summary>
        /// Public variant that can skip loading the XAML. Each lookup yields null when no name
        /// scope exists.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();

            this.panelData = nameScope?.Find<Grid>("panelData");
            this.dateTimePicker = nameScope?.Find<StiDatePicker>("dateTimePicker");
            this.textBoxDate = nameScope?.Find<TextBox>("textBoxDate");
            this.dropDownButton = nameScope?.Find<StiDropDownButton>("dropDownButton");
        }
        #endregion Controls
    }
}
