/*
 * Edits a TimeSpan report variable with a time-span picker, plus an optional drop-down of
 * predefined values that is embedded inside the picker. The constructor sets up the picker from
 * the variable (read-only, null state, mask format). It then loads the dialog items, filters them
 * by hidden binding, orders them and converts them to StiDialogInfoValue for the drop-down. After
 * that it applies the initial selection and moves the button into the picker. Both drop-down
 * choices and the picker losing focus write the picker's value back to the report variable through
 * StiVariableHelper. FilterValues replaces the drop-down list with the items whose bindings match
 * a selected object. The picker's null state maps to a null Value.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Extensions;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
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
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters.Value
{
    [ToolboxItem(false)]
    public class StiValueTimeSpanItemControl : UserControl, IStiValueItemControl, IStiVariableControl
    {
        #region Fields
        /// <summary>
        /// Resolved from the report's parsed culture in the constructor before any items are
        /// loaded. ConvertItems and FilterValues both attach it to the values they build.
        /// </summary>
        private CultureInfo cultureInfo;
        private IContainer components;
        private StiParameterDropDownButtonV2 dropDownButton;
        private StiTimeSpanPicker timeSpanPicker;
        #endregion

        #region Methods.Event
        /// <summary>
        /// Raised only by the drop-down handler, and the chosen TimeSpan is passed as the sender.
        /// </summary>
        public event EventHandler SelectedValue;
        #endregion

        #region Methods
        /// <summary>
        /// Invokes selected value
        /// </summary>
        public void InvokeSelectedValue()
        {
            // Writes the current Value, which may be null, to the report variable without raising
            // SelectedValue. It is called when the picker loses focus.
            StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }

        private void InvokeSelectedValue(object sender)
        {
            // The sender argument carries the selected value, not this control.
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }
        #endregion

        #region IVariableControl
        public void FilterValues(object selectedObject)
        {
            // Uses GetDialogInfoItems directly, so the hidden-binding filter and ordering applied
            // in the constructor are not applied here.
            var dialogInfoItems = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);
            var keys = new HashSet<TimeSpan>();
            var filteredDialogInfoItems = new List<StiDialogInfoValue>();
            var bindingValues = StiVariableBindingHelper.GetArray(selectedObject);

            foreach (StiTimeSpanDialogInfoItem dialogInfoItem in dialogInfoItems)
            {
                foreach (var value in dialogInfoItem.ValueBinding)
                {
                    // The key set keeps each TimeSpan key at most once, even when several of its
                    // bindings match or items repeat a key. The first matching binding wins.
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

        /// <summary>
        /// A null state is offered only for a nullable TimeSpan variable that accepts user values.
        /// </summary>
        private bool IsShowNullState => this.AllowUserValues && this.Variable.Type == typeof(TimeSpan?);

        /// <summary>
        /// The picker starts empty when the variable's value is null or the text "null".
        /// </summary>
        private bool IsNullState => this.Variable.Value == null || this.Variable.Value == "null";

        public bool IsValueSpecified
        {
            get
            {
                return !this.timeSpanPicker.IsNullState;
            }
        }

        public object Value
        {
            get
            {
                // In null state, Value is null and IsValueSpecified is false. Otherwise it is the
                // picker's TimeSpan.
                if (this.timeSpanPicker.IsNullState)
                    return null;

                return this.timeSpanPicker.Value;
            }
        }

        public StiVariable Variable { get; }

        public StiReport Report { get; }
        #endregion

        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();

            // A null choice clears the picker only when a null state is allowed. Otherwise the
            // picker keeps its value.
            if (e.NewValue == null)
            {
                if (this.timeSpanPicker.ShowNullState)
                    this.timeSpanPicker.IsNullState = true;
            }
            else
            {
                if (e.NewValue is StiDialogInfoValue dialogInfoValue)
                {
                    this.timeSpanPicker.Value = (TimeSpan)dialogInfoValue.Key;

                    // When users cannot type values, the item's label is shown in place of the
                    // formatted time.
                    if (!this.AllowUserValues)
                        this.timeSpanPicker.Text = e.Label;

                    InvokeSelectedValue((TimeSpan)dialogInfoValue.Key);
                }
                else
                {
                    // A TimeOnly choice is reduced to its time of day through a DateTime, for
                    // example 14:30 becomes 14:30:00.
                    if (e.NewValue is TimeOnly timeOnly)
                    {
                        this.timeSpanPicker.Value = timeOnly.ToDateTime().TimeOfDay;
                        InvokeSelectedValue(timeOnly.ToDateTime().TimeOfDay);
                    }
                    else if (e.NewValue is TimeSpan timeSpan)
                    {
                        this.timeSpanPicker.Value = timeSpan;
                        InvokeSelectedValue(timeSpan);
                    }
                }
            }

            // Runs for every choice, including unrecognized value types, so the label and the
            // current Value are always written back.
            StiVariableHelper.SetVariableLabel(Report, Variable, e.Label);
            StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }

        private void MoveDropDownButtonToEditBox()
        {
            // Skipped when the button is hidden because there are no items, so the picker keeps
            // its own icon.
            if (this.timeSpanPicker == null || !this.dropDownButton.Visible)
                return;

            this.dropDownButton.Parent.Controls.Remove(this.dropDownButton);
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.IsComboButton = true;
            this.timeSpanPicker.Controls.Add(this.dropDownButton);
            this.timeSpanPicker.ShowIcon = false;
        }

        private List<StiDialogInfoValue> ConvertItems(List<StiDialogInfoItem> list)
        {
            var dialogInfoValues = new List<StiDialogInfoValue>();

            for (var i = 0; i < list.Count; i++)
            {
                // Each item is cast to StiTimeSpanDialogInfoItem to read its typed Key, and every
                // value is marked IsDateTime and given the control's culture.
                dialogInfoValues.Add(new StiDialogInfoValue
                {
                    IsDateTime = true,
                    Value = list[i].Value,
                    Key = ((StiTimeSpanDialogInfoItem)list[i]).Key,
                    Culture = this.cultureInfo
                });
            }

            return dialogInfoValues;
        }

        /// <summary>
        /// Returns the label of the first item whose key converts to an equal TimeSpan. A null list
        /// or no match gives null, and callers then skip the read-only label display.
        /// </summary>
        private string GetLabelForKey(List<StiDialogInfoValue> list, TimeSpan key)
        {
            if (list == null)
                return null;

            foreach (var item in list)
            {
                if (item.Key != null)
                {
                    if (key == item.Key.TryToTimeSpan())
                        return item.Value;
                }
            }

            return null;
        }

        private void SetVariableSelection(List<StiDialogInfoValue> list, Hashtable current)
        {
            switch (this.Variable.Selection)
            {
                // FirstItem returns directly, so expression evaluation and the current-values
                // override below apply only to FromVariableValue.
                case StiSelectionMode.FirstItem:
                    {
                        if (list.Count > 0)
                        {
                            var key = list[0].Key;

                            if (key is TimeSpan timeSpan)
                            {
                                this.timeSpanPicker.Value = timeSpan;

                                if (!this.AllowUserValues && list[0].Value != null)
                                {
                                    this.timeSpanPicker.ReadOnly = true;
                                    this.timeSpanPicker.SimpleTextBox = true;
                                    this.timeSpanPicker.Text = StiVariableLabelsHelper.GetFirstLabel(list[0].Value);
                                }
                            }

                            this.timeSpanPicker.IsNullState = false;
                        }
                        else
                        {
                            // With no items there is no first value to select, so the picker is
                            // disabled.
                            this.timeSpanPicker.Enabled = false;
                        }
                    }
                    return;

                case StiSelectionMode.FromVariableValue:
                    {
                        var key = this.Variable.ValueObject;

                        if (key == null)
                        {
                            // A null variable value resets the picker to zero but leaves the null
                            // state as set in the constructor.
                            this.timeSpanPicker.Value = default;
                        }
                        else if (key is TimeSpan timeSpan)
                        {
                            this.timeSpanPicker.Value = timeSpan;
                            string label = GetLabelForKey(list, timeSpan);

                            if (!this.AllowUserValues && label != null)
                            {
                                this.timeSpanPicker.ReadOnly = true;
                                this.timeSpanPicker.SimpleTextBox = true;
                                this.timeSpanPicker.Text = StiVariableLabelsHelper.GetFirstLabel(label);
                            }

                            // A TimeSpan value clears the null state, even if the variable's value
                            // text was "null".
                            this.timeSpanPicker.IsNullState = false;
                        }
                    }
                    break;

                default:
                    return;
            }

            if (this.Variable.InitBy == StiVariableInitBy.Expression)
            {
                try
                {
                    // The report's evaluated variable is tried first. If it is null, the raw value
                    // is wrapped in braces and parsed as an expression. The result's text must
                    // parse as a TimeSpan to be applied.
                    var value = this.Report[this.Variable.Name];

                    if (value == null)
                    {
                        var text = StiParameterHelper.CreateExpressionParserText(this.Report);
                        value = StiScriptHelper.ParseTextValue(@"{" + this.Variable.Value + "}", text);
                    }

                    if (value != null)
                    {
                        if (TimeSpan.TryParse(value.ToString(), out TimeSpan timeSpanValue))
                        {
                            this.timeSpanPicker.Value = timeSpanValue;
                            this.timeSpanPicker.IsNullState = false;
                        }
                    }
                }
                catch
                {
                    // If evaluation throws, the report value is cast directly to TimeSpan when it
                    // is present.
                    if (this.Report[this.Variable.Name] != null)
                    {
                        this.timeSpanPicker.Value = (TimeSpan)this.Report[this.Variable.Name];
                        this.timeSpanPicker.IsNullState = false;
                    }
                }

                // The label is looked up from the picker's final value, so a label match makes the
                // picker read-only with the label text.
                string label = GetLabelForKey(list, this.timeSpanPicker.Value);

                if (!this.AllowUserValues && label != null)
                {
                    this.timeSpanPicker.ReadOnly = true;
                    this.timeSpanPicker.SimpleTextBox = true;
                    this.timeSpanPicker.Text = StiVariableLabelsHelper.GetFirstLabel(label);
                }
            }

            // Values already chosen for this variable take precedence over everything above. A
            // stored null forces the null state, and Enabled becomes true because the key is
            // present. Any other value is parsed from its text, and an unparsable one keeps the
            // previous picker value.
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

                    var value = current[this.Variable.Name]?.ToString();

                    if (TimeSpan.TryParse(value, out TimeSpan ts))
                    {
                        this.timeSpanPicker.Value = ts;
                        this.timeSpanPicker.IsNullState = false;
                    }
                }
            }
        }

        public StiValueTimeSpanItemControl(StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            InitializeComponent();

            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.Variable = variable;
            this.Report = report;

            this.timeSpanPicker.TextAlign = StiParameterHelper.GetHorizontalAlignment(report.ParameterAlignment);
            this.timeSpanPicker.ReadOnly = variable.ReadOnly;
            // Null-state availability is set before IsNullState, so the initial null value can be
            // shown.
            this.timeSpanPicker.ShowNullState = IsShowNullState;
            this.timeSpanPicker.IsNullState = IsNullState;
            this.timeSpanPicker.IgnoreReadOnlyColors = true;

            // The dialog mask is converted into the picker's display format.
            this.timeSpanPicker.Format = StiTimeFormatHelper.ConvertStringToTimeFormat(variable.DialogInfo.Mask);

            this.timeSpanPicker.LostFocus += (a, e) =>
            {
                InvokeSelectedValue();
            };

            // The culture must be resolved before items are parsed and converted, because both use
            // it.
            this.cultureInfo = StiCultureInfo.GetByName(report.GetParsedCulture(), true);
            var list = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(TimeSpan), this.cultureInfo, null, report);

            list = StiFilterDialogInfoHelper.FilterByHiddenBindingVariable(this.Report, this.Variable, list);
            list = variable.DialogInfo.OrderBy(list);

            var listValues = ConvertItems(list);

            // IsKeyResult follows whether user values are allowed.
            this.dropDownButton.IsKeyResult = AllowUserValues;
            this.dropDownButton.Variable = variable;
            this.dropDownButton.ListValues = listValues;
            // The button is shown only when there are items. MoveDropDownButtonToEditBox relies on
            // this, so it must run after this line.
            this.dropDownButton.Visible = listValues.Count != 0;

            // Runs after the list is built because it looks up labels from that same list.
            SetVariableSelection(listValues, variablesCurrentValues);

            MoveDropDownButtonToEditBox();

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
            this.timeSpanPicker = new StiTimeSpanPicker();
            this.dropDownButton = new StiParameterDropDownButtonV2();
            this.SuspendLayout();
            // 
            // timeSpanPicker
            // 
            this.timeSpanPicker.ControlTheme = null;
            this.timeSpanPicker.Dock = DockStyle.Fill;
            this.timeSpanPicker.Location = new Point(2, 2);
            this.timeSpanPicker.Name = "timeSpanPicker";
            this.timeSpanPicker.ShowNullState = false;
            this.timeSpanPicker.Size = new Size(151, 24);
            this.timeSpanPicker.TabIndex = 10;
            this.timeSpanPicker.Text = "   .  :  :  .";
            this.timeSpanPicker.Value = TimeSpan.Parse("00:00:00");
            // 
            // dropDownButton
            // 
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.ControlTheme = null;
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new Point(153, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new Size(20, 24);
            this.dropDownButton.TabIndex = 6;
            this.dropDownButton.ItemChanged += new StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // StiValueTimeSpanItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.timeSpanPicker);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiValueTimeSpanItemControl";
            this.Padding = new Padding(2, 2, 2, 2);
            this.Size = new Size(175, 28);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
