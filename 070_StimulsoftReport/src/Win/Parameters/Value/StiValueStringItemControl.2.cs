/*
 * Provides a WinForms editor for a string report variable: a text box, masked when the variable's
 * dialog info has a mask, plus an optional drop-down list of predefined entries docked inside it.
 * The constructor works out a starting value, loads the dialog items, filters, orders and converts
 * them into list entries, and then applies the variable's selection mode; when there are no items,
 * the drop-down is hidden. List choices, null-state toggles and focus loss all end in
 * InvokeSelectedValue, which raises SelectedValue and writes the label and value back to the
 * report variable. The lockText flag wraps programmatic writes to the text so that
 * TextBox_TextChanged does not clear the list selection. lastSelectedKey keeps the last chosen key
 * so that Value can return it when typed values are not allowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Helpers;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters.Controls;

namespace Stimulsoft.Report.Win.Parameters.Value
{
    [ToolboxItem(false)]
    public class StiValueStringItemControl : UserControl, IStiValueItemControl, IStiVariableControl
    {
        #region Fields.Methods
        /// <summary>
        /// Key of the most recently chosen list entry. Value returns it when user values are off
        /// and neither the list box nor the First-mode rule gives an answer.
        /// </summary>
        private object lastSelectedKey;
        #endregion

        #region Fields.Controls
        private StiControlBase textBox;        
        /// <summary>
        /// True while code writes textBox.Text itself, so TextBox_TextChanged does not reset the
        /// drop-down selection.
        /// </summary>
        private bool lockText;
        /// <summary>
        /// Pending entry set by SetVariableSelection. InvokeSelectedValue uses it once when there
        /// is no list box and then clears it.
        /// </summary>
        private StiDialogInfoValue selectedItem;
        #endregion

        #region Properties
        public bool IsValueSpecified
        {
            get
            {
                return !textBox.IsNullState;
            }
        }

        /// <summary>
        /// Resolves in this order: null state gives null; if a list box exists, its selected
        /// entry's key, or else the typed text; in First mode with entries, the first entry's key
        /// when user values are off or the text matches that entry's Value; then lastSelectedKey
        /// when user values are off; otherwise the text.
        /// </summary>
        public object Value
        {
            get
            {
                if (textBox.IsNullState)
                    return null;

                if (dropDownButton.ListBox != null)
                {
                    var selectedItemTemp = dropDownButton.ListBox.SelectedItem as StiDialogInfoValue;

                    if (selectedItemTemp != null)
                        return selectedItemTemp.Key;

                    return textBox.Text;
                }

                if (dropDownButton.ListValues != null &&
                    dropDownButton.ListValues.Count > 0 &&
                    Variable.Selection == StiSelectionMode.First)
                {
                    if (!AllowUserValues || dropDownButton.ListValues[0].Value == textBox.Text)
                        return dropDownButton.ListValues[0].Key;
                }

                if (lastSelectedKey != null && !AllowUserValues)
                    return lastSelectedKey;

                return textBox.Text;
            }
        }

        /// <summary>
        /// Rebuilds the drop-down entries from the dialog items whose value bindings match the
        /// selected object. A key is added at most once, carrying the first binding that matched
        /// it. Each item is cast to a string dialog item, and its ValueBinding is cast to a list of
        /// objects.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            List<Stimulsoft.Report.Dictionary.StiDialogInfoItem> dialogInfoItemList = this.Variable.DialogInfo.GetDialogInfoItems(typeof(string), (CultureInfo)null, (string[])null);
            HashSet<string> stringSet = new HashSet<string>();
            List<StiDialogInfoValue> items = new List<StiDialogInfoValue>();
            object[] array = StiVariableBindingHelper.GetArray(selectedObject);

            foreach (StiStringDialogInfoItem dialogInfoItem in dialogInfoItemList)
            {
                foreach (object obj in (List<object>)((StiDialogInfoItem)dialogInfoItem).ValueBinding)
                {
                    if (StiVariableBindingHelper.IsEqualBinding(obj, array) && !stringSet.Contains(dialogInfoItem.Key))
                    {
                        stringSet.Add(dialogInfoItem.Key);
                        items.Add(new StiDialogInfoValue(dialogInfoItem.Key, ((StiDialogInfoItem)dialogInfoItem).Value, obj, new bool?(this.AllowUserValues)));
                    }
                }
            }
            this.dropDownButton.ListValues = items;
        }

        public Dictionary.StiVariable Variable { get; }

        public StiReport Report { get; }
        #endregion

        #region Events
        public event EventHandler SelectedValue;

        /// <summary>
        /// Has two paths. With no list box, a pending selectedItem is consumed once, supplying both
        /// key and label; otherwise the text is used. With a list box, the selected entry's first
        /// label is copied into the text, and its key, or the text if nothing is selected, is
        /// raised and remembered.
        /// </summary>
        public void InvokeSelectedValue()
        {
            if (this.dropDownButton.ListBox == null)
            {
                if (this.selectedItem != null)
                {
                    SelectedValue?.Invoke(selectedItem.Key, EventArgs.Empty);
                    StiVariableHelper.SetVariableLabel(Report, Variable, this.selectedItem?.Value);
                    lastSelectedKey = selectedItem.Key;
                    this.selectedItem = null;
                }
                else
                {
                    SelectedValue?.Invoke(textBox.Text, EventArgs.Empty);
                    StiVariableHelper.SetVariableLabel(Report, Variable, textBox.Text);
                }
            }
            else
            {
                var selectedItem = dropDownButton.ListBox.SelectedItem as StiDialogInfoValue;

                // Without this flag, the text write below would trigger ResetSelection and clear
                // the entry that was just read.
                lockText = true;
                if (selectedItem != null)
                {
                    var text = selectedItem.GetString(default(CultureInfo), selectedItem.AllowUserValues.GetValueOrDefault(false));
                    textBox.Text = StiVariableLabelsHelper.GetFirstLabel(text);
                }
                lockText = false;

                var key = selectedItem != null ? selectedItem.Key : textBox.Text;
                var value = selectedItem != null ? selectedItem.Value : textBox.Text;

                lastSelectedKey = key;
                SelectedValue?.Invoke(key, EventArgs.Empty);
                // In null state the label is blanked rather than taken from the entry or the text.
                StiVariableHelper.SetVariableLabel(Report, Variable, textBox.IsNullState ? "" : value);
            }
            // Runs after lastSelectedKey is updated, so Value already reflects this choice.
            StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }
        #endregion

        private bool AllowUserValues => Variable.DialogInfo.AllowUserValues;

        /// <summary>
        /// Treats both a real null and the literal text "null" in the stored value as null state.
        /// </summary>
        private bool IsNullState => this.Variable.Value == (string)null || this.Variable.Value == "null";

        /// <summary>
        /// Precedence: expression-initialised variables parse their stored value as an expression
        /// and ignore current values; otherwise a current value stored under the variable's name
        /// wins, and it may be null; otherwise the stored value is used, with null or empty giving
        /// an empty string. Example: stored "x" with current values {Name: 5} gives "5".
        /// </summary>
        private string GetDefaultValue(Hashtable variablesCurrentValues)
        {
            var defaultValue = string.IsNullOrEmpty(Variable.Value) ? string.Empty : Variable.Value;
            if (Variable.InitBy == StiVariableInitBy.Expression)
                return StiParameterHelper.ParseVariableExpression(Variable, Report, defaultValue);

            if (variablesCurrentValues.ContainsKey(Variable.Name))
                return variablesCurrentValues[Variable.Name]?.ToString();

            return defaultValue;
        }

        /// <summary>
        /// Builds a masked box when a mask exists and a plain box otherwise. Both are read-only
        /// when user values are off and multiline for TextValue variables. The handlers repaint the
        /// button on focus and hover, push the value on focus loss, and follow null-state changes.
        /// </summary>
        private void CreateTextBox(string defaultValue)
        {
            bool isTextValue = Variable.Type == typeof(TextValue);
            if (IsMaskedTextBoxRequired())
            {
                textBox = new StiMaskedTextBox
                {
                    TextAlign = StiParameterHelper.GetHorizontalAlignment(Report.ParameterAlignment),
                    IgnoreReadOnlyColors = true,
                    ReadOnly = !AllowUserValues,
                    ShowNullState = Variable.AllowNullableString,
                    Multiline = isTextValue,
                    Mask = Variable.DialogInfo.Mask
                };
            }
            else 
            {
                textBox = new StiTextBox
                {
                    TextAlign = StiParameterHelper.GetHorizontalAlignment(Report.ParameterAlignment),
                    IgnoreReadOnlyColors = true,
                    ReadOnly = !AllowUserValues,
                    ShowNullState = Variable.AllowNullableString,
                    Multiline = isTextValue,
                };
            }
            textBox.Text = defaultValue;
            textBox.ShowNullState = Variable.AllowNullableString;
            textBox.IsNullState = IsNullState;
            textBox.Dock = DockStyle.Fill;
            this.textBox.TabIndex = 0;
            // Two separate NullStateChanged handlers are attached: this one pushes the value, and
            // a later one enables or disables the drop-down.
            textBox.NullStateChanged += (s, e) => this.InvokeSelectedValue();
            textBox.GotFocus += (s, e) => this.dropDownButton.Invalidate();
            textBox.LostFocus += (s, e) =>
            {
                this.dropDownButton.Invalidate();
                this.InvokeSelectedValue();
            };
            textBox.MouseEnter += (o, e) => this.dropDownButton.Invalidate();
            textBox.MouseLeave += (o, e) => this.dropDownButton.Invalidate();
            textBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            // When typed values are not allowed, clicking the read-only text opens the list
            // instead, unless the box is null or the button is hidden.
            textBox.MouseDown += (o, e) =>
                                 {
                                     if (!AllowUserValues && !textBox.IsNullState && this.dropDownButton.Visible)
                                     {
                                         dropDownButton.InvokeMouseDown();
                                     }
                                 };
            textBox.NullStateChanged += (s, e) => this.dropDownButton.Enabled = !textBox.IsNullState;
            this.Controls.Add(textBox);
            textBox.BringToFront();
        }

        private bool IsMaskedTextBoxRequired()
        {
            return !string.IsNullOrEmpty(Variable.DialogInfo.Mask);
        }

        /// <summary>
        /// Returns the input unchanged when it is empty or the mask is blank. Otherwise
        /// MaskedTextProvider fills the mask's editable positions in order and shows prompt
        /// characters in unfilled ones. Example: mask "000-00" with "12345" gives "123-45", and
        /// with "12" gives "12_-__".
        /// </summary>
        public string FormatWithMask(string input, string mask)
        {
            if (string.IsNullOrEmpty(input) || string.IsNullOrWhiteSpace(mask))
            {
                return input;
            }

            var maskedTextProvider = new MaskedTextProvider(mask);
            maskedTextProvider.Set(input);
            return maskedTextProvider.ToDisplayString();
        }

        /// <summary>
        /// Moves the button into the text box, docked right as a combo button. Right padding equal
        /// to the button width keeps text from running under it. This is skipped when the button is
        /// hidden because there are no entries.
        /// </summary>
        private void MoveDropDownButtonToEditBox()
        {
            if (this.textBox == null || !dropDownButton.Visible)
                return;

            this.dropDownButton.Parent.Controls.Remove(this.dropDownButton);
            this.textBox.Controls.Add(this.dropDownButton);
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.IsComboButton = true;
            if (this.textBox is StiTextBox)
            {
                (this.textBox as StiTextBox).RightPadding = dropDownButton.Width;
            }
            if (this.textBox is StiMaskedTextBox)
            {
                (this.textBox as StiMaskedTextBox).RightPadding = dropDownButton.Width;
            }
        }

        /// <summary>
        /// Keeps string items as they are. Expression and expression-range items are rebuilt as
        /// string items whose keys are parsed against the report; range items also get KeyObjectTo.
        /// Display text is the original item's Value formatted with the mask. Items of any other
        /// type are dropped.
        /// </summary>
        private List<StiDialogInfoValue> ConvertItems(List<StiDialogInfoItem> list)
        {
            var items = new List<StiDialogInfoValue>();

            foreach (var item in list)
            {
                var stringItem = item as StiStringDialogInfoItem;

                var expressionItem = item as StiExpressionDialogInfoItem;

                if (expressionItem != null)
                {
                    stringItem = new StiStringDialogInfoItem();
                    stringItem.Checked = expressionItem.Checked;
                    stringItem.Label = expressionItem.Label;
                    stringItem.KeyObject = StiReportParser.Parse(expressionItem.KeyObject as string, Report, false, null, true, false);
                }

                var expressionRangeItem = item as StiExpressionRangeDialogInfoItem;

                if (expressionRangeItem != null)
                {
                    stringItem = new StiStringDialogInfoItem();
                    stringItem.Checked = expressionRangeItem.Checked;
                    stringItem.Label = expressionRangeItem.Label;
                    stringItem.KeyObject = StiReportParser.Parse(expressionRangeItem.KeyObject as string, Report, false, null, true, false);
                    stringItem.KeyObjectTo = StiReportParser.Parse(expressionRangeItem.KeyObjectTo as string, Report, false, null, true, false);
                }

                if (stringItem != null)
                {                 
                    var valueText = FormatWithMask(item.Value, Variable.DialogInfo.Mask);
                    var addItem = new StiDialogInfoValue(stringItem.Key, valueText, null, AllowUserValues);
                    items.Add(addItem);
                }
            }

            return items;
        }

        /// <summary>
        /// First mode shows entry 0 if the list is non-empty. FromVariable shows the default text
        /// when typing is allowed; otherwise it shows the entry whose key matches the default, or
        /// empty text. Other modes leave the text as CreateTextBox set it.
        /// </summary>
        private void SetVariableSelection(List<StiDialogInfoValue> list, string defaultValue)
        {
            switch (Variable.Selection)
            {
                case StiSelectionMode.First:
                    {
                        if (list.Count > 0)
                        {
                            lockText = true;
                            selectedItem = list[0];
                            lastSelectedKey = selectedItem?.Key;
                            textBox.Text = StiVariableLabelsHelper.GetFirstLabel(selectedItem.GetString(default(CultureInfo), AllowUserValues));
                            textBox.IsNullState = false;
                            lockText = false;
                        }

                        break;
                    }

                case StiSelectionMode.FromVariable:
                    {
                        lockText = true;
                        if (AllowUserValues)
                        {
                            textBox.Text = defaultValue;
                            // Null state applies only when nullable strings are allowed and the
                            // variable's object value is null.
                            textBox.IsNullState = Variable.AllowNullableString && Variable.ValueObject == null;
                        }
                        else
                        {
                            // Keys are compared by their string form. Example: default "2" matches
                            // an entry whose key is the number 2 or the string "2".
                            var item = list.Find(i => i?.Key?.ToString() == defaultValue);
                            if (item != null)
                            {
                                selectedItem = item;
                                lastSelectedKey = selectedItem?.Key;
                                textBox.Text = StiVariableLabelsHelper.GetFirstLabel(item.GetString(default(CultureInfo),
                                    AllowUserValues));
                                textBox.IsNullState = false;
                            }
                            else
                            {
                                textBox.Text = string.Empty;
                                textBox.IsNullState = false;
                            }
                        }
                        lockText = false;
                        break;
                    }
            }
        }
        /// <summary>
        /// Moves focus to this control before pushing the chosen value to the variable.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();
            this.InvokeSelectedValue();
        }

        /// <summary>
        /// Typing after a list choice clears the drop-down selection, so Value falls back to the
        /// typed text. This does nothing with no list box or during programmatic writes.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.dropDownButton.ListBox == null ||
                this.lockText)
            {
                return;
            }
            this.dropDownButton.ResetSelection();
        }
        /// <summary>
        /// The default value is computed before the text box is created, because both CreateTextBox
        /// and SetVariableSelection use it. Items are filtered by hidden binding variables and then
        /// ordered before conversion.
        /// </summary>
        public StiValueStringItemControl(StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            this.InitializeComponent();
            bool isTextValue = variable.Type == typeof(TextValue);
            // A report ParameterWidth of zero or less falls back to the default width, and
            // TextValue variables get three rows of height.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = isTextValue ? StiUX.DefaultParameterHeight * 3 : StiUX.DefaultParameterHeight;
            this.Variable = variable;
            this.Report = report;

            var defaultValue = GetDefaultValue(variablesCurrentValues);
            var list = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(string), null, null, report);

            if (list.Count > 0)
            {                
                list = StiFilterDialogInfoHelper.FilterByHiddenBindingVariable(Report, Variable, list);

                list = this.Variable.DialogInfo.OrderBy(list);

                this.CreateTextBox(defaultValue);
                // The search box appears only for more than ten entries, for example at eleven but
                // not at ten.
                dropDownButton.ShowSearching = list.Count > 10;
                dropDownButton.ItemChanged += (a, e) => InvokeSelectedValue();
                var items = this.ConvertItems(list);
                this.dropDownButton.ListValues = items;

                this.SetVariableSelection(items, defaultValue);
            }
            else
            {
                this.CreateTextBox(defaultValue);
                this.dropDownButton.Visible = false;
                // With no entries, a multiline TextValue box puts its caret at the start; lockText
                // brackets the selection change.
                lockText = true;
                if (isTextValue)
                {
                    if (IsMaskedTextBoxRequired())
                    {
                        (textBox as StiMaskedTextBox).Select(0, 0);
                    }
                    else
                    {
                        (textBox as StiTextBox).Select(0, 0);
                    }
                }
                lockText = false;
            }

            // Runs after the button's visibility is decided, so a hidden button is left where it
            // was.
            this.MoveDropDownButtonToEditBox();
            this.Width = StiParameterHelper.NewRequestProcessing(variable, Width);
        }

        #region Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Owns the entry list: ListValues holds the entries, and ListBox, when present, holds the
        /// current selection that Value and InvokeSelectedValue read.
        /// </summary>
        private StiParameterDropDownButtonV2 dropDownButton;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dropDownButton = new StiParameterDropDownButtonV2();
            this.SuspendLayout();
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
            this.dropDownButton.TabIndex = 3;
            this.dropDownButton.ItemChanged += new Stimulsoft.Report.Win.Parameters.Controls.StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // StiValueStringItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiValueStringItemControl";
            this.Padding = new Padding(2, 2, 2, 2);
            this.Size = new System.Drawing.Size(175, 28);
            ResumeLayout(false);
        }

        #endregion
    }
}
