using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Extensions;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Helpers;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters.Value
{
    /// <summary>
    /// Edits a date parameter through a picker in the variable's DateTimeType and mask, with an
    /// optional drop-down of predefined values. The picker offers an empty state only when the
    /// variable is DateTime? and user values are allowed.
    /// </summary>
    [ToolboxItem(false)]
    public class StiValueDateTimeItemControl : UserControl, IStiValueItemControl, IStiVariableControl
    {
        #region Fields
        private CultureInfo cultureInfo;
        private IContainer components;
        private Panel panelDropDown;
        private StiParameterDropDownButtonV2 dropDownButton;
        private StiDateTimePicker dateTimePicker;
        #endregion

        #region Methods.Event
        public event EventHandler SelectedValue;
        #endregion

        #region Methods
        public void InvokeSelectedValue()
        {
            StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }

        /// <summary>
        /// Subscribers receive the chosen date as the sender, not this control.
        /// </summary>
        private void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }
        #endregion

        #region IVariableControl
        /// <summary>
        /// Keeps only items whose value binding matches the selected object; a key is added once.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var dialogInfoItems = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);
            var keys = new HashSet<DateTime>();
            var filteredDialogInfoItems = new List<StiDialogInfoValue>();
            var bindingValues = StiVariableBindingHelper.GetArray(selectedObject);

            foreach (StiDateTimeDialogInfoItem dialogInfoItem in dialogInfoItems)
            {
                foreach (var value in dialogInfoItem.ValueBinding)
                {
                    if (value.IsEqualBinding(bindingValues) && !keys.Contains(dialogInfoItem.Key))
                    {
                        keys.Add(dialogInfoItem.Key);
                        filteredDialogInfoItems.Add(new StiDialogInfoValue(dialogInfoItem.Key, dialogInfoItem.Value,
                            value, this.cultureInfo));
                    }
                }
            }

            this.dropDownButton.ListValues = filteredDialogInfoItems;
        }
        #endregion

        #region Properties
        private bool AllowUserValues => this.Variable.DialogInfo.AllowUserValues;

        private bool IsShowNullState => this.AllowUserValues && this.Variable.Type == typeof(DateTime?);

        private bool IsNullState => this.Variable.Value == null || this.Variable.Value == "null";

        /// <summary>
        /// Returns null while the picker is empty; a Date-only variable gets midnight of the
        /// picked day.
        /// </summary>
        public object Value
        {
            get
            {
                if (this.dateTimePicker.IsNullState)
                    return null;

                if (this.Variable.DialogInfo.DateTimeType == StiDateTimeType.Date)
                    return this.dateTimePicker.Value.Date;

                return this.dateTimePicker.Value;
            }
        }

        public StiVariable Variable { get; }

        public StiReport Report { get; }
        #endregion

        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();

            if (e.NewValue == null)
            {
                if (this.dateTimePicker.ShowNullState)
                    this.dateTimePicker.IsNullState = true;
            }
            else if (e.NewValue is StiDialogInfoValue dialogInfoValue)
            {
                SetPickerValue((DateTime)dialogInfoValue.Key);
                InvokeSelectedValue((DateTime)dialogInfoValue.Key);
            }
            else if (e.NewValue is DateTime dateTime)
            {
                SetPickerValue(dateTime);
                InvokeSelectedValue(dateTime);
            }

            StiVariableHelper.SetVariableLabel(Report, Variable, e.Label);
            StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }

        private List<StiDialogInfoValue> ConvertItems(List<StiDialogInfoItem> list)
        {
            var dialogInfoValues = new List<StiDialogInfoValue>();

            foreach (var item in list)
            {
                dialogInfoValues.Add(new StiDialogInfoValue
                {
                    IsDateTime = true,
                    Value = item.Value,
                    Key = ((StiDateTimeDialogInfoItem)item).Key,
                    Culture = this.cultureInfo
                });
            }

            return dialogInfoValues;
        }

        /// <summary>
        /// Sets the starting value: the first item, or the variable's value (an expression is
        /// evaluated by the report); an entry in current overrides both.
        /// </summary>
        private void SetVariableSelection(List<StiDialogInfoValue> list, Hashtable current)
        {
            switch (this.Variable.Selection)
            {
                case StiSelectionMode.FirstItem:
                    if (list.Count > 0 && list[0].Key is DateTime first)
                        SetPickerValue(first);
                    else
                        this.dateTimePicker.Enabled = false;
                    return;

                case StiSelectionMode.FromVariableValue:
                    var key = this.Variable.InitBy == StiVariableInitBy.Expression
                        ? this.Report[this.Variable.Name]
                        : this.Variable.ValueObject;

                    if (key is DateTime dateTime)
                        SetPickerValue(dateTime);
                    break;

                default:
                    return;
            }

            if (current.ContainsKey(this.Variable.Name))
            {
                if (current[this.Variable.Name] is DateTime value)
                    SetPickerValue(value);
                else if (current[this.Variable.Name] == null)
                    this.dateTimePicker.IsNullState = true;
            }
        }

        /// <summary>
        /// A date outside the picker's range (an empty DateTime is 0001-01-01) leaves the picker at
        /// its current value, as a range bound that is no date does.
        /// </summary>
        private void SetPickerValue(DateTime value)
        {
            if (value < this.dateTimePicker.MinDate || value > this.dateTimePicker.MaxDate)
                return;

            this.dateTimePicker.Value = value;
            this.dateTimePicker.IsNullState = false;
        }

        public StiValueDateTimeItemControl(StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            InitializeComponent();

            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.Variable = variable;
            this.Report = report;

            this.dateTimePicker.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            this.dateTimePicker.ReadOnly = variable.ReadOnly;
            // With user values disallowed the picker is disabled, but the drop-down still sets it.
            this.dateTimePicker.Enabled = AllowUserValues;
            this.dateTimePicker.ShowNullState = IsShowNullState;
            this.dateTimePicker.IsNullState = IsNullState;
            StiDateTimeFormatHelper.SetDateTimePickerFormat(this.dateTimePicker, variable.DialogInfo.DateTimeType, null, variable.DialogInfo.Mask);

            this.dateTimePicker.LostFocus += (a, e) => InvokeSelectedValue();

            this.cultureInfo = StiCultureInfo.GetByName(report.GetParsedCulture(), true);
            var list = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(DateTime), this.cultureInfo, null, report);

            list = StiFilterDialogInfoHelper.FilterByHiddenBindingVariable(this.Report, this.Variable, list);
            list = variable.DialogInfo.OrderBy(list);

            var listValues = ConvertItems(list);

            this.dropDownButton.ShowFullBorder = true;
            this.dropDownButton.IsKeyResult = true;
            this.dropDownButton.Variable = variable;
            this.dropDownButton.ListValues = listValues;
            this.dropDownButton.Visible = this.panelDropDown.Visible = listValues.Count != 0;

            SetVariableSelection(listValues, variablesCurrentValues);

            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.dateTimePicker = new StiDateTimePicker();
            this.panelDropDown = new Panel();
            this.dropDownButton = new StiParameterDropDownButtonV2();
            ((ISupportInitialize)(this.dateTimePicker)).BeginInit();
            this.SuspendLayout();
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Dock = DockStyle.Fill;
            this.dateTimePicker.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new Point(2, 2);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new Size(147, 24);
            this.dateTimePicker.TabIndex = 10;
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new Point(149, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new Size(4, 24);
            // 
            // dropDownButton
            // 
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new Point(153, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new Size(20, 24);
            this.dropDownButton.TabIndex = 6;
            this.dropDownButton.ItemChanged += new StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // StiValueDateTimeItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiValueDateTimeItemControl";
            this.Padding = new Padding(2, 2, 2, 2);
            this.Size = new Size(175, 28);
            ((ISupportInitialize)(this.dateTimePicker)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
