/*
 * Builds the Avalonia editor for one string report variable: a text box or masked text box, an
 * optional "null" check box, and a drop-down list of the variable's dialog items. The constructor
 * loads the XAML parts, hooks the drop-down's ItemChanged, picks the start text or list selection,
 * and sets read-only and null states. Picking a list item copies its text into the box and raises
 * SelectedValue. Typing clears the list selection, so Value falls back to the typed text. Every
 * write the code makes to the text box is wrapped in lockText, so it does not count as typing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Data;
using Stimulsoft.Report.Dictionary.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Controls;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    public class StiValueStringItemControl : UserControl, IStiValueItemControl
    {
        #region Fields
        private StiVariable variable;
        private TextBox textBox;
        /// <summary>
        /// Copied from DialogInfo.AllowUserValues in the constructor; when false the text box is
        /// read-only and an unmatched FromVariable value is not shown.
        /// </summary>
        private bool allowUserValues;
        /// <summary>
        /// While true, TextBox_TextChanged returns at once, so text set by code keeps the current
        /// list selection.
        /// </summary>
        private bool lockText;
        /// <summary>
        /// Stays null unless the variable allows a nullable string; Value and the check-box handler
        /// test for that.
        /// </summary>
        private CheckBox checkBoxNullState;
        internal Grid rootGrid;
        internal StiDropDownButton dropDownButton;
        #endregion

        #region Properties
        public object Value
        {
            // Checks run in this order: a checked null box gives null, then the list's actual
            // value, then the raw text.
            get
            {
                //if variable allow nullable string and checkBox state is checked return null
                if (checkBoxNullState != null && checkBoxNullState.IsChecked.GetValueOrDefault())
                    return null;

                //if combobox contains values return values 
                var buttonTag = (StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag;
                if (buttonTag.ListBox != null)
                {
                    //take object behind SelectedItem
                    if (buttonTag.ListBox.SelectedItem != null)
                        return buttonTag.GetActualValue();
                    // With Selection set to First, the list's actual value is returned even when
                    // no item is selected, for example after typing cleared the selection.
                    if (buttonTag.ListBox.Items != null && Variable.Selection == StiSelectionMode.First)
                        return buttonTag.GetActualValue();
                }

                return textBox.Text;
            }
        }

        public StiVariable Variable
        {
            get
            {
                return variable;
            }
            private set
            {
                variable = value;
            }
        }

        public StiReport Report
        {
            get;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds the list from the dialog items whose value binding matches the array built from
        /// selectedObject. Each key is added once: if key "A" matches through two bindings, only
        /// the first binding is kept. Each item must be a StiStringDialogInfoItem, or the foreach
        /// cast throws.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var dialogInfoItems = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);
            var hash = new HashSet<string>();
            var comboxBoxItems = new List<StiDialogInfoValue>();
            var array = StiVariableBindingHelper.GetArray(selectedObject);

            foreach (StiStringDialogInfoItem item in dialogInfoItems)
            {
                foreach (var valueBinding in item.ValueBinding)
                {
                    if (StiVariableBindingHelper.IsEqualBinding(valueBinding, array) && !hash.Contains(item.Key))
                    {
                        hash.Add(item.Key);
                        comboxBoxItems.Add(new StiDialogInfoValue(item.Key, item.Value, valueBinding, Variable.DialogInfo.AllowUserValues));
                    }
                }
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(comboxBoxItems);
            // A non-empty result selects its first entry; an empty one clears the text under
            // lockText so the cleared box is not treated as user input.
            if (comboxBoxItems.Count > 0)
            {
                ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
            }
            else
            {
                lockText = true;
                textBox.Text = string.Empty;
                lockText = false;
            }
        }

        public event EventHandler SelectedValue;

        private void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Invoke event SelectedValue with the actual value of the drop-down list, if there is one
        /// </summary>
        public void InvokeSelectedValue()
        {
            var value = ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).GetActualValue();
            if (value != null) InvokeSelectedValue(value);
        }

        /// <summary>
        /// Creates a 180-wide plain box when no mask is set, otherwise a MaskedTextBox. Inserting
        /// at index 0 places it before the XAML children in rootGrid. Reads Variable, so the
        /// constructor must set it first.
        /// </summary>
        private void CreateTextBox(StiVariable variable)
        {
            if (string.IsNullOrEmpty(variable.DialogInfo.Mask))
            {
                this.textBox = new TextBox
                {
                    Width = 180,
                    MinHeight = 30,
                    Height = 30,
                    FontSize = 12
                };
                rootGrid.Children.Insert(0, textBox);
            }
            else
            {
                this.textBox = new MaskedTextBox()
                {
                    Width = 180,
                    Mask = variable.DialogInfo.Mask
                };
                rootGrid.Children.Insert(0, textBox);
            }

            // The check box goes into the same default grid cell as the text box and is added
            // last, so it sits over its left edge. The 28 left padding keeps the text clear of it.
            if (Variable.AllowNullableString)
            {
                this.checkBoxNullState = new CheckBox()
                {
                    Margin = new Thickness(5, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Left
                };
                this.checkBoxNullState.IsCheckedChanged += new EventHandler<RoutedEventArgs>(this.CheckBoxNullState_CheckedUnckecked);
                this.textBox.Padding = new Thickness(28, 7, 0, 0);

                rootGrid.Children.Add(this.checkBoxNullState);
            }

            this.textBox.TextChanged += new EventHandler<TextChangedEventArgs>(this.TextBox_TextChanged);
        }

        /// <summary>
        /// Order of precedence: an Expression init is parsed from the stored value; otherwise an
        /// entry in variablesCurrentValues wins, even if it is null; otherwise the variable's own
        /// value, with null turned into an empty string.
        /// </summary>
        private string GetDefaultValue(Hashtable variablesCurrentValues)
        {
            var defValue = string.IsNullOrEmpty(this.Variable.Value) ? string.Empty : this.Variable.Value;

            if (this.Variable.InitBy == StiVariableInitBy.Expression)
                return StiParameterHelper.ParseVariableExpression(this.Variable, this.Report, defValue);
            if (variablesCurrentValues.ContainsKey(this.Variable.Name))
                return variablesCurrentValues[this.Variable.Name]?.ToString();
            return defValue;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lockText == true) return;

            // Any user edit drops the list selection, so Value no longer returns the earlier list
            // item.
            if (((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox == null)
                return;
            
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedItem = null;
        }

        /// <summary>
        /// A null new value clears the text without raising SelectedValue. A StiDialogInfoValue
        /// raises with its Key; any other object raises with itself. lockText stops the text write
        /// from clearing the selection just made.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            lockText = true;
            if (e.NewValue == null)
            {
                textBox.Text = string.Empty;
            }
            else
            {
                var value = e.NewValue as StiDialogInfoValue;
                if (value != null)
                {
                    textBox.Text = value.GetString(null, value.AllowUserValues);
                    InvokeSelectedValue(value.Key);
                }
                else
                {
                    textBox.Text = e.NewValue.ToString();
                    InvokeSelectedValue(e.NewValue);
                }
            }
            lockText = false;
        }

        private void CheckBoxNullState_CheckedUnckecked(object sender, RoutedEventArgs e)
        {
            if (checkBoxNullState == null)
                return;

            // A checked box disables editing; Value then returns null whatever the text holds.
            this.textBox.IsEnabled = !this.checkBoxNullState.IsChecked.GetValueOrDefault();

            InvokeSelectedValue();
        }
        #endregion

        #region Constructors
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.rootGrid = nameScope.Find<Grid>("rootGrid");
                this.dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");
            }
        }

        /// <summary>
        /// Uses a fresh variable, a fresh report and an empty current-values table.
        /// </summary>
        public StiValueStringItemControl() : this(new StiVariable(), new StiReport(), new Hashtable())
        {
        }

        public StiValueStringItemControl(StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            this.Variable = variable;
            this.Report = report;

            InitializeComponent();

            // The handler is attached before any list values are set. The code below reads the
            // creator back from dropDownButton.Tag, so this call must come first.
            StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton).ItemChanged += new StiRequestFromUserInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            var value = GetDefaultValue(variablesCurrentValues);
            this.allowUserValues = variable.DialogInfo.AllowUserValues;

            CreateTextBox(variable);

            //get items for values
            var items = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(string), null, null, report);
            var list = new List<StiDialogInfoValue>();
            if (items.Count > 0)
            {
                items = variable.DialogInfo.OrderBy(items);
                // Index of the item whose key equals the start value, or -1. With keys "a","b","c"
                // and value "b" it ends at 1. With duplicate keys the last match wins.
                int key = -1;
                foreach (StiStringDialogInfoItem item in items)
                {
                    var v = new StiDialogInfoValue(item.Key, item.Value)
                    {
                        AllowUserValues = this.allowUserValues
                    };
                    list.Add(v);
                    if (item.Key == value)
                        key = list.Count - 1;
                }
                ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).Variable = variable;
                ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(list);

                switch (variable.Selection)
                {
                    case StiSelectionMode.First:
                        ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
                        break;

                    case StiSelectionMode.Nothing:
                        ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedItem = null;
                        break;

                    case StiSelectionMode.FromVariable:
                        // No matching key: the start value appears as text only if user values are
                        // allowed; otherwise the box and list stay empty.
                        if (key != -1)
                        {
                            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = key;
                            break;
                        }
                        if (allowUserValues)
                        {
                            lockText = true;
                            textBox.Text = value;
                            lockText = false;
                        }
                        break;
                }
            }
            else
            {
                // No dialog items: the drop-down is hidden and the start value is shown as plain
                // text.
                this.dropDownButton.IsVisible = false;
                lockText = true;
                textBox.Text = value;
                lockText = false;
            }
            // The box starts checked when the variable's value is null or the literal string
            // "null".
            if (checkBoxNullState != null)
                checkBoxNullState.IsChecked = this.Variable.Value == null || this.Variable.Value == "null";

            textBox.IsReadOnly = !allowUserValues;
        }

        /// <summary>
        /// Same lookup as the private overload, but XAML loading can be skipped, and a missing name
        /// scope sets both fields to null. The constructor's call without arguments binds to the
        /// private overload.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if(loadXaml){ AvaloniaXamlLoader.Load(this); }
            var nameScope = this.FindNameScope();
            this.rootGrid = nameScope?.Find<Grid>("rootGrid");
            this.dropDownButton = nameScope?.Find<StiDropDownButton>("dropDownButton");
        }
        #endregion Constructors
    }
}
