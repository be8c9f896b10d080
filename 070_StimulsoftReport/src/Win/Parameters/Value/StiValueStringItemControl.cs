/*
 * A WinForms user control that edits a string report variable through a text box, with an optional
 * drop-down of predefined values. The constructor works out the starting value, turns the
 * variable's dialog items into drop-down entries, builds a plain or masked text box, applies the
 * initial selection and then docks the button inside the text box. Item changes, focus loss and
 * null-state toggles all go through InvokeSelectedValue, which raises SelectedValue and writes the
 * label and Value back to the report variable. The lockText flag marks text written by code, so
 * that TextChanged does not clear the drop-down selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Helpers;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters.Controls;

namespace Stimulsoft.Report.Win.Parameters.Value;

[ToolboxItem(false)]
public class StiValueStringItemControl : UserControl, IStiValueItemControl, IStiVariableControl
{
    #region Fields
    /// <summary>
    /// Key of the most recently chosen item. Value returns it when user values are not allowed and
    /// the drop-down has no list box.
    /// </summary>
    private object lastSelectedKey;
    private StiControlBase textBox;
    /// <summary>
    /// True while code writes textBox.Text, so that TextBox_TextChanged leaves the drop-down
    /// selection alone.
    /// </summary>
    private bool lockText = false;
    /// <summary>
    /// Item picked by SetVariableSelection. InvokeSelectedValue reports it once when there is no
    /// list box and then clears it, so later calls report the typed text.
    /// </summary>
    private StiDialogInfoValue selectedItem = null;
    /// <summary>
    /// Null when variablesCurrentValues had no entry for this variable; otherwise true when the
    /// stored value was null. When set, it takes precedence over the variable's own null check in
    /// IsNullState.
    /// </summary>
    private bool? submittedNullState;
    #endregion

    #region Properties
    public bool IsValueSpecified => !textBox.IsNullState;
    
    public object Value
    {
        // The key is chosen in this order: list box selection, then the first item under First
        // selection, then lastSelectedKey, then raw text. For example, with a first item keyed "A"
        // and labelled "Alpha" and user values allowed, the text "Alpha" gives "A" and the text
        // "Beta" gives "Beta".
        get
        {
            if (textBox.IsNullState)
                return null;

            // While a list box exists, a selected entry supplies its key; with no selection the
            // typed text is returned, even when user values are not allowed.
            if (dropDownButton.ListBox != null)
            {
                var item = dropDownButton.ListBox.SelectedItem as StiDialogInfoValue;
                if (item != null)
                    return item.Key;
                
                return textBox.Text;
            }

            if (dropDownButton.ListValues != null && 
                dropDownButton.ListValues.Count > 0 && 
                Variable.Selection == StiSelectionMode.First)
            {
                // With user values allowed, the first key is used only if the text still equals
                // that item's value; otherwise the edited text falls through.
                if (!AllowUserValues || dropDownButton.ListValues[0].Value == textBox.Text)
                    return dropDownButton.ListValues[0].Key;
            }

            if (lastSelectedKey != null && !AllowUserValues)
                return lastSelectedKey;

            return textBox.Text;
        }
    }

    public StiVariable Variable { get; }

    public StiReport Report { get; }
    #endregion

    #region Methods
    /// <summary>
    /// Rebuilds the drop-down so it holds only items whose ValueBinding matches the bindings of
    /// selectedObject. Each key is added once, together with the first binding that matched it.
    /// </summary>
    public void FilterValues(object selectedObject)
    {
        var address = Variable.DialogInfo.GetDialogInfoItems(typeof(string), null, null);
        var addressKeys = new HashSet<string>();
        var newListValues = new List<StiDialogInfoValue>();

        var boundingVars = StiVariableBindingHelper.GetArray(selectedObject);

        foreach (StiStringDialogInfoItem varItem in address)
        {
            foreach (var dicVarInfo in varItem.ValueBinding)
            {
                if (StiVariableBindingHelper.IsEqualBinding(dicVarInfo, boundingVars) && !addressKeys.Contains(varItem.Key))
                {
                    addressKeys.Add(varItem.Key);
                    newListValues.Add(new StiDialogInfoValue(varItem.Key, varItem.Value, dicVarInfo, AllowUserValues));
                }
            }
        }

        dropDownButton.ListValues = newListValues;
    }

    public event EventHandler SelectedValue;
    /// <summary>
    /// Without a list box, the pending selectedItem or the text is reported. With a list box, the
    /// selected item's first label is written into the text box first. In both cases the final
    /// SetVariableValue reads Value, so it runs after lastSelectedKey has been updated.
    /// </summary>
    public void InvokeSelectedValue()
    {
        if (dropDownButton.ListBox == null)
        {
            if (selectedItem != null)
            {
                SelectedValue?.Invoke(selectedItem.Key, EventArgs.Empty);
                StiVariableHelper.SetVariableLabel(Report, Variable, selectedItem?.Value);
                lastSelectedKey = selectedItem.Key;
                selectedItem = null;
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
            // Guards the text write so that TextChanged does not reset the very selection being
            // reported.
            lockText = true;
            if (selectedItem != null)
            {
                var value = selectedItem.GetString(null, selectedItem.AllowUserValues ?? false);
                textBox.Text = StiVariableLabelsHelper.GetFirstLabel(value);
            }
            lockText = false;

            var key = selectedItem != null ? selectedItem.Key : textBox.Text;
            var label = selectedItem != null ? selectedItem.Value : textBox.Text;
            
            lastSelectedKey = key;
            SelectedValue?.Invoke(key, EventArgs.Empty);
            // A null-state box gets an empty label, although the key is still raised as the event
            // sender.
            StiVariableHelper.SetVariableLabel(Report, Variable, textBox.IsNullState ? "" : label);
        }
        StiVariableHelper.SetVariableValue(Report, Variable, Value);
    }
    #endregion
    
    #region Properties
    private bool AllowUserValues => Variable.DialogInfo.AllowUserValues;
    
    /// <summary>
    /// C# binds || tighter than ??, so a submitted state wins outright. Otherwise a null variable
    /// value or the literal text "null" counts as null.
    /// </summary>
    private bool IsNullState => submittedNullState ?? Variable.Value == null || Variable.Value == "null";

    #endregion
    
    #region Methods
    
    #region Get items
    
    /// <summary>
    /// Expression-initialised variables are always evaluated, ignoring submitted values. Otherwise
    /// a submitted current value wins, and it may be null. Failing both, the variable's Value is
    /// used, with null turned into an empty string.
    /// </summary>
    private string GetDefaultValue(Hashtable variablesCurrentValues)
    {
        var defaultValue = string.IsNullOrEmpty(Variable.Value) ? string.Empty : Variable.Value;

        if (Variable.InitBy == StiVariableInitBy.Expression)
            return StiParameterHelper.ParseVariableExpression(Variable, Report, defaultValue);

        if (variablesCurrentValues != null && variablesCurrentValues.ContainsKey(Variable.Name))
            return variablesCurrentValues[Variable.Name]?.ToString();
        
        return defaultValue;
    }
    #endregion
    
    #region Create control
    
    /// <summary>
    /// Uses a masked box when the dialog info has a mask, and a multiline box for TextValue
    /// variables. The box is read-only when user values are not allowed, so the list is then the
    /// only way to change the value.
    /// </summary>
    private void CreateTextBox(string defaultValue)
    {
        var isMultiline = Variable.Type == typeof(TextValue);

        if (IsMaskedTextBoxRequired())
        {
            textBox = new StiMaskedTextBox
            {
                TextAlign = StiParameterHelper.GetHorizontalAlignment(Report.ParameterAlignment),
                Mask = Variable.DialogInfo.Mask,
                IgnoreReadOnlyColors = true,
                ReadOnly = AllowUserValues == false,
                ShowNullState = Variable.AllowNullableString,
                Multiline = isMultiline
            };
        }
        else
        {
            textBox = new StiTextBox
            {
                TextAlign = StiParameterHelper.GetHorizontalAlignment(Report.ParameterAlignment),
                IgnoreReadOnlyColors = true,
                ReadOnly = AllowUserValues == false,
                ShowNullState = Variable.AllowNullableString,
                Multiline = isMultiline,
            };
        }

        textBox.Text = defaultValue;
        textBox.ShowNullState = Variable.AllowNullableString;
        textBox.IsNullState = IsNullState;
        textBox.Dock = DockStyle.Fill;
        textBox.TabIndex = 0;

        // Toggling null re-reports the value at once, and losing focus commits whatever was typed.
        textBox.NullStateChanged += (a, c) => InvokeSelectedValue();
        textBox.GotFocus += (a, c) => dropDownButton.Invalidate();
        textBox.LostFocus += (a, c) => { dropDownButton.Invalidate(); InvokeSelectedValue(); };
        textBox.MouseEnter += (a, c) => dropDownButton.Invalidate();
        textBox.MouseLeave += (a, c) => dropDownButton.Invalidate();
        textBox.TextChanged += TextBox_TextChanged;
     
        // In a read-only box with a visible button, a click on the text opens the list as the
        // button would.
        textBox.MouseDown += (a, c) =>
        {
            if (!AllowUserValues && 
                !textBox.IsNullState && 
                dropDownButton.Visible)
            {
                dropDownButton.InvokeMouseDown();
            }
        };

        // The list cannot be opened while the value is null.
        textBox.NullStateChanged += (a, c) => dropDownButton.Enabled = !textBox.IsNullState;
        
        Controls.Add(textBox);
        // Bringing the Fill-docked box to the front makes it lay out last, so it takes only the
        // space left beside the right-docked button.
        textBox.BringToFront();
    }
    
    private bool IsMaskedTextBoxRequired()
    {
        return !string.IsNullOrEmpty(Variable.DialogInfo.Mask);
    }
    
    /// <summary>
    /// Returns the input unchanged when it is empty or there is no mask. Otherwise it shows the
    /// input through the mask, so the mask "000-000" turns "123456" into "123-456".
    /// </summary>
    public string FormatWithMask(string input, string mask)
    {
        if (string.IsNullOrEmpty(input) || string.IsNullOrWhiteSpace(mask))
            return input;

        var maskedProvider = new MaskedTextProvider(mask);
        
        maskedProvider.Set(input);
        
        return maskedProvider.ToDisplayString();
    }

    /// <summary>
    /// Reparents the visible button into the text box as a combo button. The right padding equals
    /// the button width so that text does not run underneath it. Nothing happens when there are no
    /// items, because the button is then hidden.
    /// </summary>
    private void MoveDropDownButtonToEditBox()
    {
        if (textBox == null || dropDownButton.Visible == false)
            return;
            
        dropDownButton.Parent.Controls.Remove(dropDownButton);
        textBox.Controls.Add(dropDownButton);
        dropDownButton.Dock = DockStyle.Right;
        dropDownButton.IsComboButton = true;

        if (textBox is StiTextBox textBoxHost)
            textBoxHost.RightPadding = dropDownButton.Width;

        if (textBox is StiMaskedTextBox maskedTextBoxHost)
            maskedTextBoxHost.RightPadding = dropDownButton.Width;
    }
    
    #endregion
    
    #region Convert
    /// <summary>
    /// Expression and expression-range items are evaluated into string items, so their keys are
    /// parsed values. The displayed value still comes from the original item, formatted with the
    /// mask. Items of any other type are skipped.
    /// </summary>
    private List<StiDialogInfoValue> ConvertItems(List<StiDialogInfoItem> list)
    {
        var newItems = new List<StiDialogInfoValue>();
        
        foreach (var item in list)
        {
            var dialogInfoItem = item as StiStringDialogInfoItem;
            
            if (item is StiExpressionDialogInfoItem expItem)
            {
                dialogInfoItem = new StiStringDialogInfoItem
                {
                    Checked = expItem.Checked,
                    Label = expItem.Label,
                    KeyObject = StiReportParser.Parse(expItem.KeyObject as string, Report, false, null, onlyEvalExpressions: true)
                };
            }
            
            if (item is StiExpressionRangeDialogInfoItem expRangeItem)
            {
                dialogInfoItem = new StiStringDialogInfoItem
                {
                    Checked = expRangeItem.Checked,
                    Label = expRangeItem.Label,
                    KeyObject = StiReportParser.Parse(expRangeItem.KeyObject as string, Report, false, null, onlyEvalExpressions: true),
                    KeyObjectTo = StiReportParser.Parse(expRangeItem.KeyObjectTo as string, Report, false, null, onlyEvalExpressions: true),
                };
            }
            
            if (dialogInfoItem != null)
            {
                var value = FormatWithMask(item.Value, Variable.DialogInfo.Mask);
                var dialogInfoValue = new StiDialogInfoValue(dialogInfoItem.Key, value, null, AllowUserValues);
                newItems.Add(dialogInfoValue);
            }
        }
        
        return newItems;
    }
    
    /// <summary>
    /// First picks the first item. FromVariable shows the default text when user values are
    /// allowed; otherwise it looks for the item whose key text equals the default and leaves the
    /// text empty if none matches. Any other mode leaves the text box as it was created.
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
                    textBox.Text = StiVariableLabelsHelper.GetFirstLabel(selectedItem.GetString(null, AllowUserValues));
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
                    textBox.IsNullState = Variable.AllowNullableString && Variable.ValueObject == null;
                }
                else
                {
                    var valueItem = list.Find(i => i?.Key?.ToString() == defaultValue);
                    
                    if (valueItem != null)
                    {
                        selectedItem = valueItem;
                        lastSelectedKey = selectedItem?.Key;
                        textBox.Text = StiVariableLabelsHelper.GetFirstLabel(valueItem.GetString(null, AllowUserValues));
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
    #endregion
    
    #region Handlers
    private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
    {
        Focus();
        InvokeSelectedValue();
    }
    
    /// <summary>
    /// Once the user types, the list selection is dropped, so Value falls back to the text.
    /// </summary>
    private void TextBox_TextChanged(object sender, EventArgs e)
    {
        if (dropDownButton.ListBox == null || lockText)
            return;
        
        dropDownButton.ResetSelection();
    }
    #endregion
    
    #endregion
    
    #region Constructors
    /// <summary>
    /// The caller's current values decide submittedNullState before the text box is built, because
    /// CreateTextBox reads IsNullState.
    /// </summary>
    public StiValueStringItemControl(StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
    {
        InitializeComponent();

        var isMultiline = variable.Type == typeof(TextValue);
        
        Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
        // Multiline text variables get three rows of the default height.
        Height = (isMultiline ? StiUX.DefaultParameterHeight * 3 : StiUX.DefaultParameterHeight);
        Variable = variable;
        Report = report;

        if (variablesCurrentValues != null && variablesCurrentValues.ContainsKey(variable.Name))
            submittedNullState = variablesCurrentValues[variable.Name] == null;

        #region Get items

        var defaultValue = GetDefaultValue(variablesCurrentValues);

        var list = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(string), null, null, report);
        
        if (list.Count > 0)
        {
            list = StiFilterDialogInfoHelper.FilterByHiddenBindingVariable(Report, Variable, list);
            list = variable.DialogInfo.OrderBy(list);

            // The text box must exist before SetVariableSelection writes to it.
            CreateTextBox(defaultValue);
            
            // Search is offered only for lists of more than ten items.
            dropDownButton.ShowSearching = list.Count > 10;
            dropDownButton.ItemChanged += (a, c) => InvokeSelectedValue();
            
            var newList = ConvertItems(list);
            dropDownButton.ListValues = newList;

            SetVariableSelection(newList, defaultValue);
        }
        else
        {
            CreateTextBox(defaultValue);
            // With no items the button is hidden, which also stops MoveDropDownButtonToEditBox.
            dropDownButton.Visible = false;
            
            lockText =true;
            // Puts the caret at the start of a multiline box instead of leaving it at the end of
            // the default text.
            if (isMultiline)
            {
                if (IsMaskedTextBoxRequired())
                    ((StiMaskedTextBox)textBox).Select(0, 0);
                else
                    ((StiTextBox)textBox).Select(0, 0);
            }
            lockText = false;
        }
        #endregion

        MoveDropDownButtonToEditBox();
        
        Width = StiParameterHelper.NewRequestProcessing(variable, Width);
        
    }
    #endregion

    #region Destructor
    /// <summary>
    /// Disposes designer components before the base control releases its children.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        
        base.Dispose(disposing);
    }
    #endregion

    private IContainer components = null;
    private StiParameterDropDownButtonV2 dropDownButton;

    #region InitializeComponent
    /// <summary>
    /// Designer layout: a 20-pixel button docked right, which the constructor later moves into the
    /// text box.
    /// </summary>
    private void InitializeComponent()
	{
            dropDownButton = new StiParameterDropDownButtonV2();
            SuspendLayout();
            // 
            // dropDownButton
            // 
            dropDownButton.AutoSize = false;
            dropDownButton.ControlTheme = null;
            dropDownButton.Dock = DockStyle.Right;
            dropDownButton.DrawBorder = true;
            dropDownButton.InputBorder = true;
            dropDownButton.Location = new Point(153, 2);
            dropDownButton.Name = "dropDownButton";
            dropDownButton.Size = new Size(20, 24);
            dropDownButton.TabIndex = 3;
            dropDownButton.ItemChanged += DropDownButton_ItemChanged;

            // 
            // StiValueStringItemControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dropDownButton);
            Name = "StiValueStringItemControl";
            Padding = new Padding(2, 2, 2, 2);
            Size = new Size(175, 28);
            ResumeLayout(false);
        }
	#endregion InitializeComponent
    }
