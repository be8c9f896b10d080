/*
 * Presents a time-span value request for one report variable. A time picker holds the value, a
 * drop-down button offers preset values, and a "not assigned" check box stands for null. The
 * constructor fills the preset list, either from cached data-column rows keyed by the variable
 * name or from the variable's dialog items. It then seeds the picker from the variable's value or
 * its evaluated expression. Picking a preset copies its key into the picker and raises
 * SelectedValue, FilterValues narrows the presets to one bound value, and Value reads back either
 * null or the picker time.
 */
namespace Stimulsoft.Report.SL.RequestFromUser.Value
{
    using static Stimulsoft.Base.SL.Extensions;
    using static Stimulsoft.Controls.Wpf.Extensions;
    using Stimulsoft.Controls.SL;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Engine;
    using Stimulsoft.Report.Events;
    using Stimulsoft.Report.Viewer;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    internal sealed partial class StiValueTimeSpanItemControl : UserControl, IStiValueItemControl
    {
        public object Value
        {
            get
            {
                // Null comes back only when the check box is shown and checked, and it is shown
                // only for TimeSpan? variables that allow user values; every other variable
                // returns the picker time.
                if (this.checkBoxNotAssigned.Visibility == Visibility.Visible && this.checkBoxNotAssigned.IsChecked) return null;
                return this.timePicker.CurrentTime;
            }
        }

        public StiRequestFromUserType RequestFromUserType
        {
            get
            {
                // Only an exact TimeSpan type maps to TimeSpanValue; any other type, including
                // TimeSpan?, maps to NullableTimeSpanValue.
                return this.variable.Type == typeof(TimeSpan)
                    ? StiRequestFromUserType.TimeSpanValue
                    : StiRequestFromUserType.NullableTimeSpanValue;
            }
        }

        public StiVariable Variable
        {
            get { return this.variable; }
        }

        public void FilterValues(object valueSelected)
        {
            // Keeps only the items whose converted value binding equals valueSelected and replaces
            // the list with them, selecting the first match. With no match the list becomes empty
            // and no index is set.
            List<StiDialogInfoItem> items = this.variable.DialogInfo.GetDialogInfoItems(this.variable.Type);
            List<StiDialogInfoValue> values = new List<StiDialogInfoValue>();
            foreach (StiTimeSpanDialogInfoItem item in items)
            {
                if (StiHelpValueBinding.ChangeTypeValueBinding(item.ValueBinding).Equals(valueSelected))
                {
                    StiDialogInfoValue value = new StiDialogInfoValue(item.Key, item.Value, item.ValueBinding);
                    values.Add(value);
                }
            }
            this.dropDownButton.SetListValues(values);
            if (values.Count > 0)
            {
                this.dropDownButton.listBox.SelectedIndex = 0;
            }
        }

        private readonly StiRequestFromUserDropDownButton dropDownButton;
        Stimulsoft.Report.Dictionary.StiVariable variable;

        #region SelectedValue
        public event EventHandler SelectedValue;
        private void InvokeSelectedValue(object sender)
        {
            if (this.SelectedValue != null) SelectedValue(sender, EventArgs.Empty);
        }
        #endregion

        void DropDownButtonItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            var value = e.NewValue as StiDialogInfoValue;

            // A null value or a null key means "no value": the check box is ticked if shown, and
            // neither the picker nor SelectedValue is touched.
            if (value == null || value.Key == null)
            {
                if (this.checkBoxNotAssigned.Visibility == Visibility.Visible)
                {
                    this.checkBoxNotAssigned.IsChecked = true;
                }
                return;
            }

            if (this.checkBoxNotAssigned.Visibility == Visibility.Visible)
            {
                this.checkBoxNotAssigned.IsChecked = false;
            }

            // The key is unboxed straight to TimeSpan, so it must hold one; handlers receive the
            // chosen list value as sender.
            this.timePicker.CurrentTime = (TimeSpan)value.Key;
            InvokeSelectedValue(e.NewValue);
        }

        private void CheckBoxNotAssignedCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            // The picker is disabled while "not assigned" is checked, because Value then ignores
            // the picker time.
            this.timePicker.IsEnabled = !this.checkBoxNotAssigned.IsChecked;
        }

        internal StiValueTimeSpanItemControl(StiSLViewerControl viewerControl, Stimulsoft.Report.Dictionary.StiVariable variable, StiReport report)
        {
            this.InitializeComponent();

            this.variable = variable;
            viewerControl.tooltipService.SetSimpleToolTip(this.checkBoxNotAssigned, Base.Localization.StiLocalization.Get("Report", "NotAssigned"), PlacementMode.Bottom);

            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, (int)this.timePicker.Width);
            // Global handlers may change args.Width, and the picker takes whatever width comes
            // back.
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.timePicker.Width = args.Width;

            this.dropDownButton = new StiRequestFromUserDropDownButton();
            var d = this.dropDownButton.DropDownButton;

            // Moves the popup left by the picker width less the 26-pixel button width, so it lines
            // up with the picker's left edge; for a width of 150 the offset is -124.
            d.AdditionalHorizontalOffset = -args.Width + 26;
            d.AdditionalVerticalOffset = 2;
            d.Height = 22;
            d.Width = 26;
            d.Margin = new Thickness(-1);

            this.borderDropDown.Child = d;

            this.dropDownButton.ItemChanged += new StiRequestFromUserInfoValueEventHandlers(this.DropDownButtonItemChanged);

            List<StiDialogInfoValue> values = new List<StiDialogInfoValue>();

            if (StiSLViewerControl.dataColumnsVariables != null &&
                StiSLViewerControl.dataColumnsVariables.ContainsKey(variable.Name))
            {
                // Element 0 of each row is parsed as the time, falling back to zero if it will not
                // parse, and element 2 is the label, so each row needs at least three elements.
                var dataValues = StiSLViewerControl.dataColumnsVariables[variable.Name] as List<string[]>;

                if (dataValues != null)
                {
                    foreach (var dataValue in dataValues)
                    {
                        TimeSpan newTimeSpan;

                        if (!TimeSpan.TryParse(dataValue[0], out newTimeSpan)) newTimeSpan = TimeSpan.Zero;

                        var dialogValue = new StiDialogInfoValue(newTimeSpan, dataValue[2]);

                        values.Add(dialogValue);
                    }
                }
            }
            else
            {
                var items = variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpan));
                foreach (StiTimeSpanDialogInfoItem item in items)
                {
                    var value = new StiDialogInfoValue(item.Key, item.Value, item.ValueBinding);
                    values.Add(value);
                }
            }

            // The variable's stored TimeSpan is the starting value; an expression result below
            // replaces it.
            if (variable.ValueObject is TimeSpan) this.timePicker.CurrentTime = (TimeSpan)variable.ValueObject;

            if (variable.InitBy == StiVariableInitBy.Expression)
            {
                try
                {
                    // The expression is parsed in the context of a temporary text component on the
                    // first page, so the report needs at least one page; the braces make the
                    // parser evaluate the value as an expression.
                    var text = new StiText { Name = "**VariableRequestFromUser**", Page = report.Pages[0] };
                    var obj = StiParser.ParseTextValue("{" + variable.Value + "}", text);
                    if (obj is TimeSpan) this.timePicker.CurrentTime = (TimeSpan)obj;
                }
                catch
                {
                    // If parsing throws, the report's current value for the variable is used
                    // instead and cast to TimeSpan.
                    if (report[variable.Name] != null)
                        this.timePicker.CurrentTime = (TimeSpan)report[variable.Name];
                }
            }

            this.dropDownButton.SetListValues(values);
            if (values.Count == 0)
            {
                // With no presets the drop-down button is hidden entirely.
                this.borderDropDown.Visibility = Visibility.Collapsed;
            }

            this.checkBoxNotAssigned.Visibility = (variable.DialogInfo.AllowUserValues &&
                variable.Type == typeof(TimeSpan?)).ToVisibility();

            // Without user values the picker is read-only, and values can come only from the
            // preset list.
            this.timePicker.IsEnabled = variable.DialogInfo.AllowUserValues;
        }
    }
}
