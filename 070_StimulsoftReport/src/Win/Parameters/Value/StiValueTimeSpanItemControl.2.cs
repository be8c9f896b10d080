/*
 * A WinForms user control that edits a TimeSpan report parameter with a time-span picker, which
 * can host a drop-down of predefined values inside it. The constructor reads the dialog items
 * using the report's culture, filters them by hidden binding variable, orders them and converts
 * them to drop-down values. SetVariableSelection then picks the starting value, either from the
 * first item or from the stored value, the evaluated expression and the current-values table.
 * Value is null while the picker is in null state. Losing focus or choosing a drop-down item
 * writes the value back to the report variable. FilterValues rebuilds the drop-down from items
 * whose bindings match another parameter's selection.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using System.ComponentModel.Design;
using Stimulsoft.Report.Dictionary.Helpers;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Win.Parameters.Controls;
using Stimulsoft.Base.Extensions;

namespace Stimulsoft.Report.Win.Parameters.Value
{
    /// <summary>
    /// A standard report parameter control for variables of the TimeSpan type
    /// </summary>
    [ToolboxItem(false)]
    public class StiValueTimeSpanItemControl : UserControl, IStiValueItemControl
    {
        #region IStiVariableControl
        /// <summary>
        /// Gets a value indicating that value is specified in this control
        /// </summary>
        public bool IsValueSpecified =>!this.timeSpanPicker.IsNullState;
        
        /// <summary>
        /// Gets a value selected in the control
        /// </summary>
        public object Value
        {
            get
            {
                // Returning null in null state lets a nullable TimeSpan variable receive null
                // instead of the picker's leftover time.
                if (this.timeSpanPicker.IsNullState)
                    return null;

                return this.timeSpanPicker.Value;
            }
        }

        /// <summary>
        /// Gets the variable for which the control is created
        /// </summary>
        public StiVariable Variable { get; }

        /// <summary>
        /// Gets the report for which the control is created
        /// </summary>
        public StiReport Report { get; }
        #endregion

        #region IStiValueItemControl
        public event EventHandler SelectedValue;

        /// <summary>
        /// Invoke the event that the value in the control is selected
        /// </summary>
        public void InvokeSelectedValue()
        {
            // This public overload only stores the value in the variable and does not raise
            // SelectedValue. The private overload below raises the event.
            StiVariableHelper.SetVariableValue(this.Report, Variable, this.Value);
        }

        private void InvokeSelectedValue(object sender)
        {
            // The sender passed on is the chosen TimeSpan, not this control.
            this.SelectedValue?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Filter values
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var dialogInfoItems = this.Variable.DialogInfo.GetDialogInfoItems(this.Variable.Type, null, null);

            var valuesAdded = new HashSet<TimeSpan>();
            var dialogInfoValues = new List<StiDialogInfoValue>();
            var currentVariableValues = StiVariableBindingHelper.GetArray(selectedObject);

            foreach (StiTimeSpanDialogInfoItem item in dialogInfoItems)
            {
                // Each item's ValueBinding is treated as a List<object> and compared with the
                // values taken from selectedObject. valuesAdded keeps each key once: an item whose
                // bindings A and B both match is listed only one time.
                foreach (var bindingValue in (List<object>)item.ValueBinding)
                {
                    if (!StiVariableBindingHelper.IsEqualBinding(bindingValue, currentVariableValues) || valuesAdded.Contains(item.Key))
                        continue;

                    valuesAdded.Add(item.Key);
                    dialogInfoValues.Add(new StiDialogInfoValue(item.Key, item.Value, bindingValue, this.cultureInfo));
                }
            }

            this.dropDownButton.ListValues = dialogInfoValues;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Allows the user to enter his own values
        /// </summary>
        private bool AllowUserValues => this.Variable.DialogInfo.AllowUserValues;

        /// <summary>
        /// Gets a value which indicates that a null state should be shown on parameter
        /// </summary>
        private bool IsShowNullState => this.AllowUserValues && this.Variable.Type == typeof(TimeSpan?);

        /// <summary>
        /// Gets a value which indicates that variable is a null state
        /// </summary>
        private bool IsNullState => this.Variable.Value == null || this.Variable.Value == "null";

        #endregion

        #region Handlers
        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {            
            this.Focus();            
            // A null choice sets null state only if the picker shows one; otherwise the picker
            // keeps its current time. The label and value are still written at the end.
            if (e.NewValue == null)
            {
                if (this.timeSpanPicker.ShowNullState) this.timeSpanPicker.IsNullState = true;
            }
            else if (e.NewValue is StiDialogInfoValue value)
            {
                this.timeSpanPicker.Value = (System.TimeSpan)value.Key;
                // When users may not type values, the picker shows the item's label instead of the
                // formatted time.
                if (!this.AllowUserValues) this.timeSpanPicker.Text = e.Label;
                InvokeSelectedValue((TimeSpan)value.Key);
            }
            else if (e.NewValue is TimeOnly timeOnly)
            {
                // A TimeOnly choice is stored as its time of day.
                this.timeSpanPicker.Value = timeOnly.ToDateTime().TimeOfDay;
                InvokeSelectedValue(timeOnly.ToDateTime().TimeOfDay);
            }
            else if (e.NewValue is TimeSpan timeSpan)
            {
                this.timeSpanPicker.Value = timeSpan;
                InvokeSelectedValue(timeSpan);
            }

            // This runs after every branch. For an unrecognised value type, the picker's unchanged
            // value is what gets stored.
            StiVariableHelper.SetVariableLabel(this.Report, Variable, e.Label);
            StiVariableHelper.SetVariableValue(this.Report, Variable, this.Value);
        }
        #endregion

        #region Move button to edit box
        void MoveDropDownButtonToEditBox()
        {
            // The move is skipped when the button is hidden, so the picker then keeps its own
            // icon.
            if (this.timeSpanPicker == null || !this.dropDownButton.Visible) return;

            this.dropDownButton.Parent.Controls.Remove(this.dropDownButton);
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.IsComboButton = true;
            this.timeSpanPicker.Controls.Add(dropDownButton);
            // The icon is hidden because the embedded combo button takes its place.
            this.timeSpanPicker.ShowIcon = false;
        }
        #endregion

        /// <summary>
        /// Built from the report's parsed culture and passed to every drop-down value.
        /// </summary>
        private CultureInfo cultureInfo;

        /// <summary>
        /// Each item is cast to StiTimeSpanDialogInfoItem to get its Key. IsDateTime is set on
        /// every converted value.
        /// </summary>
        private List<StiDialogInfoValue> ConvertItems(List<StiDialogInfoItem> list)
        {
            var result = new List<StiDialogInfoValue>();

            for (int index = 0; index < list.Count; index++)
            {
                result.Add(new StiDialogInfoValue()
                {
                    IsDateTime = true,
                    Value = list[index].Value,
                    Key = ((StiTimeSpanDialogInfoItem)list[index]).Key,
                    Culture = this.cultureInfo
                });
            }
            return result;
        }

        /// <summary>
        /// Returns the label of the first item whose key converts to the same TimeSpan through
        /// TryToTimeSpan. Items with null keys are skipped, and null is returned for a null list or
        /// when nothing matches.
        /// </summary>
        private string GetLabelForKey(List<StiDialogInfoValue> list, TimeSpan key)
        {
            if (list == null)
                return null;

            foreach (var item in list)
            {
                if (item.Key == null)
                    continue;

                if (key == StiValueHelper.TryToTimeSpan(item.Key))
                    return item.Value;
            }
            return null;
        }

        /// <summary>
        /// In First mode the picker takes the first key. In FromVariable mode the stored value is
        /// applied first, then the evaluated expression, then the current-values table, so each
        /// later source overrides the earlier ones.
        /// </summary>
        private void SetVariableSelection(List<StiDialogInfoValue> list, Hashtable current)
        {
            switch (this.Variable.Selection)
            {
                case StiSelectionMode.First:
                    {
                        // An empty list disables the picker. A first key that is not a TimeSpan
                        // leaves the picker value unchanged but still clears the null state.
                        if (list.Count > 0)
                        {
                            var obj = list[0].Key;
                            if (obj is System.TimeSpan)
                            {
                                var tempDate = (System.TimeSpan)obj;
                                this.timeSpanPicker.Value = tempDate;

                                // When user values are not allowed, the picker becomes a read-only
                                // plain text box showing the item's first label.
                                if (!AllowUserValues && list[0].Value != null)
                                {
                                    this.timeSpanPicker.ReadOnly = true;
                                    this.timeSpanPicker.SimpleTextBox = true;
                                    this.timeSpanPicker.Text = StiVariableLabelsHelper.GetFirstLabel(list[0].Value);
                                }
                            }

                            this.timeSpanPicker.IsNullState = false;
                        }
                        else this.timeSpanPicker.Enabled = false;

                        break;
                    }

                case StiSelectionMode.FromVariable:
                    {
                        // A null stored value resets the picker to zero but leaves its null state
                        // untouched.
                        if (this.Variable.ValueObject == null)
                            this.timeSpanPicker.Value = new TimeSpan();
                        else
                        {
                            var obj = this.Variable.ValueObject;
                            if (obj is System.TimeSpan)
                            {
                                var tempDate = (System.TimeSpan)obj;
                                this.timeSpanPicker.Value = tempDate;

                                var label = GetLabelForKey(list, tempDate);
                                if (!AllowUserValues && label != null)
                                {
                                    this.timeSpanPicker.ReadOnly = true;
                                    this.timeSpanPicker.SimpleTextBox = true;
                                    this.timeSpanPicker.Text = StiVariableLabelsHelper.GetFirstLabel(label);
                                }

                                this.timeSpanPicker.IsNullState = false;
                            }
                        }

                        if (this.Variable.InitBy == StiVariableInitBy.Expression)
                        {
                            try
                            {
                                // The report's current value is tried first. If it is null, the
                                // expression text is wrapped in braces and parsed with the
                                // report's parser text.
                                var value = this.Report[this.Variable.Name];
                                if (value == null)
                                {
                                    var text = StiParameterHelper.CreateExpressionParserText(this.Report);
                                    value = StiScriptHelper.ParseTextValue("{" + this.Variable.Value + "}", text);
                                }

                                TimeSpan val;
                                // The result is parsed from its string form, so a value printing
                                // as "01:30:00" becomes one hour thirty minutes. Unparsable
                                // results leave the picker as it was.
                                if (value != null && System.TimeSpan.TryParse(value.ToString(), out val))
                                {
                                    this.timeSpanPicker.Value = val;
                                    this.timeSpanPicker.IsNullState = false;
                                }
                            }
                            catch
                            {
                                // If evaluation throws, the report's value is cast directly to
                                // TimeSpan.
                                if (this.Report[this.Variable.Name] != null)
                                {
                                    this.timeSpanPicker.Value = (TimeSpan)this.Report[this.Variable.Name];
                                    this.timeSpanPicker.IsNullState = false;
                                }
                            }

                            // The label lookup uses the picker's final value after expression
                            // evaluation, not the stored variable value.
                            var label = GetLabelForKey(list, this.timeSpanPicker.Value);
                            if (!AllowUserValues && label != null)
                            {
                                this.timeSpanPicker.ReadOnly = true;
                                this.timeSpanPicker.SimpleTextBox = true;
                                this.timeSpanPicker.Text = StiVariableLabelsHelper.GetFirstLabel(label);
                            }
                        }

                        // An entry for this variable in the current-values table overrides
                        // everything above. A null entry leaves the picker enabled in null state.
                        if (current.ContainsKey(this.Variable.Name))
                        {
                            if (current[this.Variable.Name] == null)
                            {
                                this.timeSpanPicker.Enabled = current.ContainsKey(this.Variable.Name);
                                this.timeSpanPicker.IsNullState = true;
                            }
                            else
                            {
                                this.timeSpanPicker.Enabled = true;
                                this.timeSpanPicker.IsNullState = false;
                                // A non-null entry clears the null state even when its text fails
                                // to parse, in which case the previous time is kept.
                                var text = current[this.Variable.Name]?.ToString();
                                TimeSpan val;
                                if (TimeSpan.TryParse(text, out val))
                                {
                                    this.timeSpanPicker.Value = val;
                                    this.timeSpanPicker.IsNullState = false;
                                }
                            }
                        }
                        break;
                    }
            }
        }

        #region StiValueTimeSpanItemControl
        public StiValueTimeSpanItemControl(StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            this.InitializeComponent();
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.Variable = variable;
            this.Report = report;

            // Read-only comes from the variable and null state from its value. The display format
            // is derived from the dialog mask.
            this.timeSpanPicker.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            this.timeSpanPicker.ReadOnly = variable.ReadOnly;
            this.timeSpanPicker.ShowNullState = IsShowNullState;
            this.timeSpanPicker.IsNullState = IsNullState;
            this.timeSpanPicker.IgnoreReadOnlyColors = true;
            this.timeSpanPicker.Format = StiTimeFormatHelper.ConvertStringToTimeFormat(variable.DialogInfo.Mask);
            // Every loss of focus writes the picker's value into the report variable.
            this.timeSpanPicker.LostFocus += (sender, e) => InvokeSelectedValue();

            this.cultureInfo = StiCultureInfo.GetByName(report.GetParsedCulture(), true);
            var list = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(TimeSpan), this.cultureInfo, null, report);

            // Items are filtered by the hidden binding variable and ordered per the dialog
            // settings before conversion, so the drop-down order matches this list.
            list = StiFilterDialogInfoHelper.FilterByHiddenBindingVariable(this.Report, this.Variable, list);
            list = variable.DialogInfo.OrderBy(list);

            var listValues = this.ConvertItems(list);

            // IsKeyResult follows AllowUserValues.
            this.dropDownButton.IsKeyResult = this.AllowUserValues;
            this.dropDownButton.Variable = variable;
            this.dropDownButton.ListValues = listValues;
            // This visibility is what MoveDropDownButtonToEditBox checks, so it must be set before
            // that call below.
            this.dropDownButton.Visible = listValues.Count != 0;

            this.SetVariableSelection(listValues, variablesCurrentValues);
            MoveDropDownButtonToEditBox();
            // The final width adjustment runs last, after the button has been moved into the
            // picker.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);
        }
        #endregion

        #region Methods
        ///// <summary>
        ///// Cleans up any resources being used.
        ///// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        ///// <summary>
        ///// Required method for Designer support - do not modify
        ///// the contents of this method with the code editor.
        ///// </summary>
        private void InitializeComponent()
        {
            this.timeSpanPicker = new StiTimeSpanPicker();
            this.dropDownButton = new StiParameterDropDownButtonV2();
            this.SuspendLayout();
            //
            // timeSpanPicker
            //
            this.timeSpanPicker.ControlTheme = null;
            this.timeSpanPicker.Dock = DockStyle.Fill;
            this.timeSpanPicker.Location = new System.Drawing.Point(2, 2);
            this.timeSpanPicker.Name = "timeSpanPicker";
            this.timeSpanPicker.ShowNullState = false;
            this.timeSpanPicker.Size = new System.Drawing.Size(151, 24);
            this.timeSpanPicker.TabIndex = 10;
            this.timeSpanPicker.Text = "   .  :  :  .";
            this.timeSpanPicker.Value = System.TimeSpan.Parse("00:00:00");
            //
            // dropDownButton
            //
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.ControlTheme = null;
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new System.Drawing.Point(153, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new System.Drawing.Size(20, 24);
            this.dropDownButton.TabIndex = 6;
            this.dropDownButton.ItemChanged += DropDownButton_ItemChanged;
            //
            // StiValueTimeSpanItemControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.timeSpanPicker);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiValueTimeSpanItemControl";
            this.Padding = new Padding(2,2,2,2);
            this.Size = new System.Drawing.Size(175, 28);
            this.ResumeLayout(false);
        }
        #endregion

        #region Components
        private IContainer components;
        private StiTimeSpanPicker timeSpanPicker;
        private StiParameterDropDownButtonV2 dropDownButton;
        #endregion
    }
}
