/*
 * Builds the WPF input for a date or time report variable that the user fills in before the report
 * runs. It shows either a read-only text box fed from a drop-down of predefined items or, when the
 * variable allows user values, a date-time picker with an optional null check. The constructor
 * lays out the control, loads and sorts the variable's dialog items into the drop-down, sets the
 * picker format, then seeds the shown value from the variable's selection mode and any value kept
 * earlier in the session. Drop-down picks pass through DropDownButton_ItemChanged into the picker
 * or the text box and raise SelectedValue, while picker events keep the isNotAssigned flag and the
 * format in step. Value reads that shared state back, converting to DateOnly or TimeOnly when the
 * variable's type asks for it.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DateTimePickerFormat = System.Windows.Forms.DateTimePickerFormat;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
    /// <summary>
    /// Interaction logic for StiValueDateTimeItemControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiValueDateTimeItemControl : UserControl, IStiValueItemControl
    {
        #region IStiValueItemControl

        private bool isDateTime = false;
        /// <summary>
        /// Report culture resolved in the constructor and passed to the dialog items, drop-down
        /// values and picker format, so it has to be set before ConvertItems and SetCustomFormat
        /// run there.
        /// </summary>
        private CultureInfo culture = null;
        /// <summary>
        /// Item last picked from the drop-down while the text box is shown; when it is not null,
        /// Value returns its Key instead of the picker date, and a null pick clears it again.
        /// </summary>
        private StiDialogInfoValue lastInfoValue = null;
        /// <summary>
        /// True while no value is chosen, which makes Value return null. SetCustomFormat and a
        /// non-null drop-down pick clear it, the null-check handler sets it to the opposite of
        /// IsNullState, and a FromVariable start with a null value or a stored null sets it.
        /// </summary>
        private bool isNotAssigned = false;

        private bool AllowUserValues
        {
            get
            {
                return Variable.DialogInfo.AllowUserValues;
            }
        }

        /// <summary>
        /// True only for the four nullable date and time types; plain DateTime, DateTimeOffset,
        /// DateOnly and TimeOnly give false.
        /// </summary>
        private bool IsNullState => Variable.Type == typeof(DateTime?) || Variable.Type == typeof(DateTimeOffset?) || Variable.Type == typeof(DateOnly?) || Variable.Type == typeof(TimeOnly?);

        /// <summary>
        /// The picker's null check is shown only when user values are allowed and the variable is
        /// nullable or its value, read as an expression, is null.
        /// </summary>
        private bool IsShowNullState => AllowUserValues && (IsNullState || ((StiExpression)Variable).Value == null);

        public object Value
        {
            get
            {
                // Returns null when the null check is shown but IsNullState is false, or when
                // isNotAssigned is set; in this control IsNullState true means the picker holds a
                // value, as the constructor sets it from a non-null variable value.
                if (dateTimePicker.ShowNullState == Visibility.Visible && !dateTimePicker.IsNullState ||
                    isNotAssigned)
                    return null;

                if (dateTimePicker.Visibility == Visibility.Visible && isNotAssigned)
                {
                    if (GetDateTimeType(Variable) == StiDateTimeType.Date)
                    {
                        if (Variable.Type == typeof(DateOnly) || Variable.Type == typeof(DateOnly?))
                            return DateOnly.FromDateTime(dateTimePicker.CurrentlySelectedDate);

                        return new DateTime(dateTimePicker.CurrentlySelectedDate.Year, dateTimePicker.CurrentlySelectedDate.Month, dateTimePicker.CurrentlySelectedDate.Day);
                    }
                    else if (GetDateTimeType(Variable) == StiDateTimeType.Time)
                    {
                        if (Variable.Type == typeof(TimeOnly) || Variable.Type == typeof(TimeOnly?))
                            return TimeOnly.FromDateTime(dateTimePicker.CurrentlySelectedDate);
                    }

                    return dateTimePicker.CurrentlySelectedDate;
                }

                // A drop-down pick made while the text box is shown wins over the picker date,
                // giving back the item's key object as built in ConvertItems.
                if (lastInfoValue != null)
                    return lastInfoValue.Key;

                // For the Date kind the time part is dropped, so a picker value at 14:30 on some
                // day gives that day at 00:00, or a DateOnly of that day for DateOnly variables.
                if (GetDateTimeType(Variable) == StiDateTimeType.Date)
                {
                    if (Variable.Type == typeof(DateOnly) || Variable.Type == typeof(DateOnly?))
                        return DateOnly.FromDateTime(dateTimePicker.CurrentlySelectedDate.Date);

                    return dateTimePicker.CurrentlySelectedDate.Date;
                }
                else if (GetDateTimeType(Variable) == StiDateTimeType.Time)
                {
                    if (Variable.Type == typeof(TimeOnly) || Variable.Type == typeof(TimeOnly?))
                        return TimeOnly.FromDateTime(dateTimePicker.CurrentlySelectedDate);
                }

                // Any other case, including DateTimeOffset variables whose kind is neither Date
                // nor Time, returns the picker's DateTime unchanged.
                return dateTimePicker.CurrentlySelectedDate;
            }
        }

        public StiRequestFromUserType RequestFromUserType
        {
            get
            {
                // Only non-nullable DateTime maps to ValueDateTime; every other type, DateOnly,
                // TimeOnly and DateTimeOffset included, reports ValueNullableDateTime.
                if (Variable.Type == typeof(DateTime))
                    return StiRequestFromUserType.ValueDateTime;
                else
                {
                    return StiRequestFromUserType.ValueNullableDateTime;
                }
            }
        }

        public StiVariable Variable
        {
            get;
            private set;
        }

        public StiReport Report { get; }
        #endregion

        #region SelectedValue Event
        public event EventHandler SelectedValue;

        void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Raises SelectedValue with the drop-down's actual value as sender, and raises nothing
        /// when that value is null; the creator is read back from dropDownButton.Tag.
        /// </summary>
        public void InvokeSelectedValue()
        {
            var item = ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).GetActualValue();
            if (item != null)
                InvokeSelectedValue(item);
        }

        #endregion

        /// <summary>
        /// Rebuilds the drop-down from dialog items whose ValueBinding contains selectedObject, so
        /// a choice made elsewhere narrows this list. Each item key is added at most once even when
        /// several bound values match, and the first remaining entry is selected.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var list = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);

            var alreadyAddedKeys = new HashSet<DateTime>();

            var values = new List<StiDialogInfoValue>();
            foreach (StiDateTimeDialogInfoItem dialogInfoItem in list)
            {
                foreach (var key in dialogInfoItem.ValueBinding.Cast<object>())
                {
                    // Matching uses object.Equals, so a bound value has to have the same runtime
                    // type and value as selectedObject; a boxed int never equals a boxed long.
                    if (key.Equals(selectedObject) && !alreadyAddedKeys.Contains(dialogInfoItem.Key))
                    {
                        alreadyAddedKeys.Add(dialogInfoItem.Key);
                        values.Add(
                            new StiDialogInfoValue(dialogInfoItem.Key, dialogInfoItem.Value, key, culture));
                    }
                }
            }

            var dropDownButtonCreator = (StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag;
            dropDownButtonCreator.SetListValues(values);
            if (values.Count > 0)
                dropDownButtonCreator.ListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Applies a drop-down pick to whichever input is visible. With the picker, a null pick
        /// turns the null check off when it is shown and raises nothing; otherwise the picked key
        /// is unboxed to DateTime, loaded into the picker and SelectedValue is raised with the
        /// pick.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (dateTimePicker.Visibility == Visibility.Visible)
            {
                if (e.NewValue == null)
                {
                    if (dateTimePicker.ShowNullState == Visibility.Visible)
                        dateTimePicker.IsNullState = false;
                }
                else
                {
                    if (e.NewValue is StiDialogInfoValue)
                        dateTimePicker.CurrentlySelectedDate = (DateTime)((StiDialogInfoValue)e.NewValue).Key;
                    else
                        dateTimePicker.CurrentlySelectedDate = (DateTime)e.NewValue;
                    InvokeSelectedValue(e.NewValue);
                }
            }
            else
            {
                // Stored even when null, so clearing the drop-down also stops Value from returning
                // an earlier key.
                lastInfoValue = (StiDialogInfoValue)e.NewValue;
                if (e.NewValue == null)
                {
                    textBoxDate.Text = string.Empty;
                }
                else
                {
                    isNotAssigned = false;
                    textBoxDate.Text = lastInfoValue.Value;
                    // In text-box mode the item's label, not its key, is the sender of
                    // SelectedValue.
                    InvokeSelectedValue(lastInfoValue.Value);
                }
            }

            // Runs for every pick, null included, so the report's label for the variable follows
            // the drop-down's label.
            StiVariableHelper.SetVariableLabel(this.Report, Variable, e.Label);
        }

        /// <summary>
        /// Ticking the null check marks the value assigned, enables the drop-down and reapplies the
        /// format; unticking marks it unassigned and disables the drop-down, so Value then returns
        /// null.
        /// </summary>
        private void DateTimePicker_IsNullStateChanged(object sender, EventArgs e)
        {
            isNotAssigned = !dateTimePicker.IsNullState;
            dropDownButton.IsEnabled = dateTimePicker.IsNullState;
            if (dateTimePicker.IsNullState)
                SetCustomFormat(Variable);
        }

        /// <summary>
        /// Reapplies the format on every date change; because SetCustomFormat also clears
        /// isNotAssigned, picking a date counts as assigning a value.
        /// </summary>
        private void DateTimePicker_SelectedDateChanged(object sender, DateSelectedChangedRoutedEventArgs e)
        {
            SetCustomFormat(Variable);
        }

        /// <summary>
        /// DateOnly and TimeOnly types fix the kind; every other type, DateTime and DateTimeOffset
        /// included, uses the kind chosen in the dialog settings.
        /// </summary>
        private StiDateTimeType GetDateTimeType(StiVariable variable)
        {
            if (variable.Type == typeof(DateOnly) || variable.Type == typeof(DateOnly?))
                return StiDateTimeType.Date;

            if (variable.Type == typeof(TimeOnly) || variable.Type == typeof(TimeOnly?))
                return StiDateTimeType.Time;

            return variable.DialogInfo.DateTimeType;
        }

        /// <summary>
        /// TimeOnly variables take the dialog mask as the picker format directly and keep the
        /// current custom format when the mask is empty or blank; all other types get a format
        /// built from the kind, the report culture and the mask.
        /// </summary>
        private void SetCustomFormat(StiVariable variable)
        {
            dateTimePicker.Format = DateTimePickerFormat.Custom;

            if (variable.Type == typeof(TimeOnly) || variable.Type == typeof(TimeOnly?))
            {
                if (!string.IsNullOrWhiteSpace(variable.DialogInfo.Mask))
                    dateTimePicker.CustomFormat = variable.DialogInfo.Mask;
            }
            else
                StiDateTimeFormatHelper.SetDateTimePickerFormat(dateTimePicker, GetDateTimeType(variable), culture, GetTimeFormat(variable));

            // Setting the format counts as assigning a value, so it has to run before any code
            // that sets isNotAssigned to true; the constructor calls it before the selection
            // switch for that reason.
            isNotAssigned = false;
        }

        private string GetTimeFormat(StiVariable variable)
        {
            return variable.DialogInfo.Mask;
        }

        /// <summary>
        /// Wraps each parsed item as a date-time drop-down value keyed by its KeyObject and tagged
        /// with the report culture; every item in the list must be a StiDateTimeDialogInfoItem, or
        /// the cast throws.
        /// </summary>
        private List<StiDialogInfoValue> ConvertItems(Type type, List<StiDialogInfoItem> list)
        {
            var result = new List<StiDialogInfoValue>();
            for (int index = 0; index < list.Count; index++)
            {
                result.Add(
                    new StiDialogInfoValue
                    {
                        IsDateTime = true,
                        Value = list[index].Value,
                        Key = ((StiDateTimeDialogInfoItem)list[index]).KeyObject,
                        Culture = culture
                    });
            }

            return result;
        }

        /// <summary>
        /// Finds the drop-down label for a value, first by plain Equals and then, for the four date
        /// and time types, by converting each item key to the value's own type. DateTimeOffset
        /// values compare in UTC, so a value of 10:00+02:00 matches an item key that converts to
        /// 08:00+00:00. Returns null for a null list or key, or when nothing matches, so callers
        /// fall back to a formatted string.
        /// </summary>
        private string GetLabelForKey(List<StiDialogInfoValue> list, object key)
        {
            if (list == null || key == null) return null;

            foreach (var item in list)
            {
                // Items without a key are skipped rather than compared.
                if (item.Key == null) continue;

                if (item.Key.Equals(key)) return item.Value;

                if (key is DateTime)
                {
                    if ((DateTime)key != StiValueHelper.TryToDateTime(item.Key))
                        continue;

                    return item.Value;
                }
                else if (key is DateTimeOffset)
                {
                    if (((DateTimeOffset)key).ToUniversalTime() != StiValueHelper.TryToDateTimeOffset(item.Key).ToUniversalTime())
                        continue;

                    return item.Value;
                }
                else if (key is DateOnly)
                {
                    if ((DateOnly)key != StiValueHelper.TryToDateOnly(item.Key))
                        continue;

                    return item.Value;
                }
                else if (key is TimeOnly)
                {
                    if ((TimeOnly)key != StiValueHelper.TryToTimeOnly(item.Key))
                        continue;

                    return item.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the control from the variable's dialog settings and seeds its starting value.
        /// variablesCurrentValues holds values entered earlier, keyed by variable name, and in
        /// FromVariable mode wins over the variable's own value.
        /// </summary>
        public StiValueDateTimeItemControl(Dictionary<string, object> DataColumnsVariables, StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            InitializeComponent();

            #region PrameterAlignment
            // Any other alignment leaves both inputs at their default text alignment.
            switch (report.ParameterAlignment)
            {
                case StiHorAlignment.Left:
                    textBoxDate.TextAlignment = TextAlignment.Left;
                    dateTimePicker.TextAlignment = TextAlignment.Left;
                    break;

                case StiHorAlignment.Right:
                    textBoxDate.TextAlignment = TextAlignment.Right;
                    dateTimePicker.TextAlignment = TextAlignment.Right;
                    break;

                case StiHorAlignment.Center:
                    textBoxDate.TextAlignment = TextAlignment.Center;
                    dateTimePicker.TextAlignment = TextAlignment.Center;
                    break;
            }

            // A ParameterWidth of zero or less falls back to 230 and the height is fixed at 28;
            // handlers of the creating event at the end may still change the width.
            this.Width = report.ParameterWidth > 0 ? report.ParameterWidth : 230;
            this.Height = 28;
            #endregion

            // Later code reads this creator back from dropDownButton.Tag, and its ItemChanged
            // feeds DropDownButton_ItemChanged.
            var dropDownButtonCreator = StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton);
            dropDownButtonCreator.ItemChanged += DropDownButton_ItemChanged;
            this.Variable = variable;
            this.Report = report;
            isDateTime = variable.Type == typeof(DateTime) || variable.Type == typeof(DateTime?) ||
                variable.Type == typeof(DateTimeOffset) || variable.Type == typeof(DateTimeOffset?) ||
                variable.Type == typeof(DateOnly) || variable.Type == typeof(DateOnly?) ||
                variable.Type == typeof(TimeOnly) || variable.Type == typeof(TimeOnly?);

            var allowUserValues = variable.DialogInfo.AllowUserValues;
            // Exactly one input is visible: the text box when user values are not allowed,
            // otherwise the picker. The text box is never typed into and only shows labels or
            // formatted values.
            textBoxDate.IsReadOnly = true;
            textBoxDate.Visibility = (!allowUserValues).ToVisibility();
            dateTimePicker.Visibility = allowUserValues.ToVisibility();

            this.culture = StiCultureInfo.GetByName(report.GetParsedCulture(), true);

            // Items are parsed as DateTime with the report culture whatever the variable type,
            // then sorted by the dialog's order setting before being wrapped for the drop-down.
            var list = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(DateTime), culture, null, report);
            list = variable.DialogInfo.OrderBy(list);

            var items = ConvertItems(variable.Type, list);

            ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).SetListValues(items);

            SetCustomFormat(variable);

            // With no predefined items the drop-down is hidden, leaving only the visible input.
            if (items.Count == 0)
                dropDownButton.Visibility = Visibility.Collapsed;

            dateTimePicker.ShowNullState = IsShowNullState ? Visibility.Visible : Visibility.Collapsed;

            // Starts as the dialog's kind; the expression branch may switch it to Date for
            // DateOnly variables before the picker text is formatted.
            var format = Variable.DialogInfo.DateTimeType;

            switch (variable.Selection)
            {
                // The null check, where shown, is turned off and the text box cleared, so no value
                // starts selected.
                case StiSelectionMode.Nothing:
                    if (dateTimePicker.ShowNullState == Visibility.Visible)
                        dateTimePicker.IsNullState = false;

                    if (textBoxDate.ShowNullState == Visibility.Visible)
                        textBoxDate.IsNullState = false;

                    textBoxDate.Text = string.Empty;
                    break;
                // Selects the top sorted item when there is one.
                case StiSelectionMode.First:
                    var lb = ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).ListBox;
                    if (lb.Items.Count > 0)
                        lb.SelectedIndex = 0;
                    break;
                case StiSelectionMode.FromVariable:
                    // A null value leaves the control unassigned, so Value returns null until the
                    // user picks something.
                    if (variable.ValueObject == null)
                    {
                        dateTimePicker.Format = DateTimePickerFormat.Custom;
                        textBoxDate.Text = "";
                        isNotAssigned = true;
                    }
                    else
                    {
                        // Each branch loads the picker and shows the matching item label, or the
                        // value formatted for its kind when no item matches; DateOnly and TimeOnly
                        // use fixed Date and Time formats instead of the dialog's kind.
                        if (variable.ValueObject is DateTime)
                        {
                            var dt = (DateTime)variable.ValueObject;
                            dateTimePicker.CurrentlySelectedDate = dt;
                            string format1 = StiDateTimeFormatHelper.GetDateTimeFormat(format, null);
                            var lab = GetLabelForKey(items, dt);
                            textBoxDate.Text = lab ?? dt.ToString(format1);
                        }

                        else if (variable.ValueObject is DateTimeOffset)
                        {
                            var dto = (DateTimeOffset)variable.ValueObject;
                            dateTimePicker.CurrentlySelectedDate = StiValueHelper.TryToDateTime(dto);
                            string format1 = StiDateTimeFormatHelper.GetDateTimeFormat(format, null);
                            var lab = GetLabelForKey(items, dto);
                            textBoxDate.Text = lab ?? dto.ToString(format1);
                        }

                        else if (Variable.ValueObject is DateOnly)
                        {
                            var dt = (DateOnly)Variable.ValueObject;
                            dateTimePicker.CurrentlySelectedDate = StiValueHelper.TryToDateTime(dt);
                            string format1 = StiDateTimeFormatHelper.GetDateTimeFormat(StiDateTimeType.Date, null);
                            var lab = GetLabelForKey(items, dt);
                            textBoxDate.Text = lab ?? dt.ToString(format1);
                        }

                        else if (Variable.ValueObject is TimeOnly)
                        {
                            var dt = (TimeOnly)Variable.ValueObject;
                            dateTimePicker.CurrentlySelectedDate = StiValueHelper.TryToDateTime(dt);
                            string format1 = StiDateTimeFormatHelper.GetDateTimeFormat(StiDateTimeType.Time, null);
                            var lab = GetLabelForKey(items, dt);
                            textBoxDate.Text = lab ?? dt.ToString(format1);
                        }
                    }

                    // For expression-initialised variables the expression is evaluated against a
                    // throwaway text component on the first page, and a result that parses as a
                    // date replaces the picker value set above.
                    if (variable.InitBy == StiVariableInitBy.Expression)
                    {
                        try
                        {
                            var t = new StiText { Name = "**VariableRequestFromUser**", Page = this.Report.Pages[0] };
                            var val = StiScriptHelper.ParseTextValue("{" + Variable.Value + "}", t);
                            DateTime dateTimeVal = DateTime.Now;
                            // DateTime.TryParse uses the current thread culture; a result that
                            // fails to parse leaves the picker unchanged.
                            if (val != null && DateTime.TryParse(val.ToString(), out dateTimeVal))
                            {
                                if (Variable.Type == typeof(DateOnly) || Variable.Type == typeof(DateOnly?))
                                {
                                    // A DateOnly variable keeps only the day and switches the
                                    // display format to Date.
                                    dateTimeVal = new DateTime(dateTimeVal.Year, dateTimeVal.Month, dateTimeVal.Day);
                                    format = StiDateTimeType.Date;
                                }

                                dateTimePicker.CurrentlySelectedDate = dateTimeVal;
                            }
                        }
                        catch
                        {
                            // If evaluation throws, the report's current value for the variable is
                            // used; if that cast to DateTime also throws, the picker falls back to
                            // its MinDate.
                            try
                            {
                                if (report[variable.Name] != null)
                                    dateTimePicker.CurrentlySelectedDate = (DateTime)report[variable.Name];
                            }
                            catch
                            {
                                dateTimePicker.CurrentlySelectedDate = dateTimePicker.MinDate;
                            }
                        }

                        // The text box is refreshed from the picker whether or not the expression
                        // succeeded.
                        var dtFormat = StiDateTimeFormatHelper.GetDateTimeFormat(format, null);
                        var label = GetLabelForKey(items, dateTimePicker.CurrentlySelectedDate);
                        textBoxDate.Text = label ?? dateTimePicker.CurrentlySelectedDate.ToString(dtFormat);
                    }

                    // With the null check shown, IsNullState true means a value is present, so it
                    // is set only when the variable has a value object and its Value is not the
                    // text "null".
                    if (dateTimePicker.ShowNullState == Visibility.Visible)
                        dateTimePicker.IsNullState =
                            variable.ValueObject != null &&
                            !(variable.Value == "null");

                    // A value entered earlier in this session overrides the variable's own value.
                    // A stored null turns the picker to its null state when the check box is
                    // shown, and otherwise leaves the value unassigned.
                    if (variablesCurrentValues.ContainsKey(variable.Name))
                    {
                        if (variablesCurrentValues[variable.Name] == null)
                        {
                            if (dateTimePicker.ShowNullState == Visibility.Visible)
                                dateTimePicker.IsNullState = false;
                            else
                                isNotAssigned = true;
                        }
                        else
                        {
                            // A stored value always sets IsNullState, even when the null check is
                            // hidden, and is converted to DateTime for the picker.
                            dateTimePicker.IsNullState = true;
                            dateTimePicker.CurrentlySelectedDate =
                                StiValueHelper.TryToDateTime(variablesCurrentValues[variable.Name]);
                            isNotAssigned = false;
                            var dtFormat = StiDateTimeFormatHelper.GetDateTimeFormat(format, null);
                            var lab = GetLabelForKey(items, dateTimePicker.CurrentlySelectedDate);
                            textBoxDate.Text = lab ?? dateTimePicker.CurrentlySelectedDate.ToString(dtFormat);
                        }
                    }

                    break;
            }

            // The drop-down starts enabled only when IsNullState is true, the same rule
            // DateTimePicker_IsNullStateChanged keeps afterwards.
            dropDownButton.IsEnabled = dateTimePicker.IsNullState;

            // Global handlers get the variable and proposed width and may return a different
            // width, which is applied last.
            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);

            Width = args.Width;
        }
    }
}
