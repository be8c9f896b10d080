/*
 * Lets a user pick or type an integer-family value for a report variable, through a drop-down list
 * of dialog items plus a text box, and for nullable types with user values allowed, a null-state
 * check box. The constructor builds the list from the variable's dialog info and pre-selects an
 * item or text depending on the selection mode. Choosing a list item raises ItemChanged, which
 * fills the text box and applies the value to the report through InvokeSelectedValue, then raises
 * SelectedValue. FilterValues rebuilds the list from items whose binding matches a selected
 * object, and firstCreation, set by the constructor, lets only its first call keep the default
 * item. Value reads the text or selected key and casts it to the variable's type.
 */
using System;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Helpers;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Item = Stimulsoft.Report.Dictionary.StiLongDialogInfoItem;


namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    public partial class StiValueLongItemControl : UserControl, IStiValueItemControl
    {
        #region Fields
        /// <summary>
        /// Set once from variable.Type in the constructor; Value uses it to choose the cast applied
        /// to the parsed number.
        /// </summary>
        private Type variableType;
        private bool allowUserValues;
        private StiReport report;
        /// <summary>
        /// Set to true at the end of the constructor and cleared by the first FilterValues call, so
        /// only that call may reselect the default item.
        /// </summary>
        private bool firstCreation;
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                // Checking the null-state box makes the value null, whatever the text or list
                // shows. The box exists only for nullable types with user values allowed.
                if (checkBoxNullState != null && checkBoxNullState.IsChecked == true) return null;

                string strVal = null;
                // Text is read when there is no visible list or when typed values are allowed;
                // otherwise the selected list item decides.
                if ((!dropDownButton.IsVisible) || (this.Variable.DialogInfo.AllowUserValues))
                {
                    strVal = textBox.Text;
                }
                else
                {
                    if (dropDownButton.IsVisible)
                    {
                        // The creator stored in Tag owns the list box; its selected item may be a
                        // plain StiDialogInfoValue or a StiDialogInfoValueTemp wrapper, checked in
                        // turn.
                        var item = ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).ListBox.SelectedItem as StiDialogInfoValue;
                        if (item != null)
                        {
                            strVal = item.Key?.ToString();
                        }
                        else
                        {
                            if (dropDownButton.IsVisible)
                            {
                                // When neither item type is selected, the text box content is used
                                // as a fallback.
                                var temp = ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).ListBox.SelectedItem as StiRequestFromUserDropDownButtonCreator.StiDialogInfoValueTemp;
                                if (temp != null)
                                    strVal = temp.Value.Key?.ToString();
                                else
                                    strVal = textBox.Text;
                            }
                            else
                            {
                                strVal = textBox.Text;
                            }
                        }
                    }
                }

                // The long from TryToLong is cast in the default unchecked context, so
                // out-of-range input wraps; for example 70000 becomes the short 4464.
                if (variableType == typeof(short) || variableType == typeof(short?))
                    return (short)StiValueHelper.TryToLong(strVal);

                if (variableType == typeof(int) || variableType == typeof(int?))
                    return (int)StiValueHelper.TryToLong(strVal);

                if (variableType == typeof(long) || variableType == typeof(long?))
                    return (long)StiValueHelper.TryToLong(strVal);

                if (variableType == typeof(sbyte) || variableType == typeof(sbyte?))
                    return (sbyte)StiValueHelper.TryToLong(strVal);

                if (variableType == typeof(ushort) || variableType == typeof(ushort?))
                    return (ushort)StiValueHelper.TryToLong(strVal);

                if (variableType == typeof(uint) || variableType == typeof(uint?))
                    return (uint)StiValueHelper.TryToLong(strVal);

                if (variableType == typeof(ulong) || variableType == typeof(ulong?))
                    return (ulong)StiValueHelper.TryToLong(strVal);

                // Any type not matched above, including byte and byte?, falls through to a byte
                // cast; for example 300 becomes 44.
                return (byte)StiValueHelper.TryToLong(strVal);
            }
        }

        public StiVariable Variable { get; private set; }
        #endregion

        #region Methods
        private CheckBox checkBoxNullState;
        public event EventHandler SelectedValue;
        private void InvokeSelectedValue(object sender)
        {
            // The current Value is applied to the variable in the report; the returned flag
            // reports whether that succeeded.
            bool isApply = StiVariableHelper.ApplyVariableValue(this.report, this.Variable, this.Value);
            // Handlers receive a null sender when the value was applied, and the selected key or
            // value when it was not.
            SelectedValue?.Invoke(isApply ? null : sender, EventArgs.Empty);
        }
        public void InvokeSelectedValue()
        {
            // The creator's current value is taken; when it is null nothing is applied and
            // SelectedValue is not raised.
            var obj = ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).GetActualValue();
            if (obj != null)
                InvokeSelectedValue(obj);
        }

        public void FilterValues(object selectedObject)
        {
            // Dialog info is refreshed first so the items reflect the report's current state
            // before filtering.
            StiVariableHelper.RefreshDialogInfo(this.report, this.Variable);
            var itemsList = this.Variable.DialogInfo.GetDialogInfoItems(this.Variable.Type);

            // A key is added only once even when several of its binding values match the selected
            // objects.
            var keysHashSet = new System.Collections.Generic.HashSet<long>();
            System.Collections.Generic.List<StiDialogInfoValue> correctValues = new System.Collections.Generic.List<StiDialogInfoValue>();
            var selectedObjectsArray = StiVariableBindingHelper.GetArray(selectedObject);
            // Computed before the loop so each matching key can be compared with the default by
            // its string form; this call may also check the null-state box.
            string defaultValue = GetDefaultValue();

            int index = -1;
            foreach (Item item in itemsList)
            {
                foreach (var bindingValues in item.ValueBinding)
                {
                    if (StiVariableBindingHelper.IsEqualBinding(bindingValues, selectedObjectsArray) && !keysHashSet.Contains(item.Key))
                    {
                        keysHashSet.Add(item.Key);
                        correctValues.Add(new StiDialogInfoValue(item.Key, item.Value, bindingValues, this.Variable.DialogInfo.AllowUserValues));
                        // Records the position of the default key in the filtered list, not in the
                        // full item list.
                        if (item.Key.ToString() == defaultValue)
                            index = correctValues.Count - 1;
                    }
                }
            }

            ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).SetListValues(correctValues);
            // Visibility follows the unfiltered item count, so the button stays visible even when
            // no item matches the filter.
            dropDownButton.IsVisible = itemsList.Count > 0;

            if (firstCreation)
            {
                firstCreation = false;
            }
            else
            {
                // Later calls discard the default position and fall back to the first matching
                // item below.
                index = -1;
            }

            if (index == -1 && correctValues.Count > 0)
            {
                // For example, with three matches and no default match, the first item is
                // selected.
                index = 0;
            }

            if (index != -1)
            {
                ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).ListBox.SelectedIndex = index;
            }
            else
            {
                // With no matching items the typed text is cleared rather than left stale.
                textBox.Text = string.Empty;
            }
        }

        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // A null selection checks the null-state box when it exists, which disables the text
            // box; the text itself is left unchanged.
            if (e.NewValue == null)
            {
                if (checkBoxNullState != null)
                    checkBoxNullState.IsChecked = true;
            }
            else if (e.NewValue is StiDialogInfoValue itemValue)
            {
                // The item's display text is shown while its key, not the text, is passed on for
                // applying.
                textBox.Text = itemValue.ToString();
                InvokeSelectedValue(itemValue.Key);
            }
            else
            {
                textBox.Text = e.NewValue.ToString();
                InvokeSelectedValue(e.NewValue);
            }
        }

        private string GetDefaultValue()
        {
            // Starts from the variable's stored string value; for expression-initialized variables
            // the expression is evaluated against the report instead.
            string defVal = Variable.Value;
            // Side effect: a null stored value pre-checks the null-state box, which is why callers
            // must create the box first.
            if (Variable.ValueObject == null && checkBoxNullState != null) checkBoxNullState.IsChecked = true;
            if (Variable.InitBy == StiVariableInitBy.Expression)
                defVal = StiParameterHelper.ParseVariableExpression(Variable, report, defVal);
            return defVal;
        }
        #endregion

        #region Handlers
        private void CheckBoxNullState_CheckedUnckecked(object sender, global::Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (checkBoxNullState == null) return;

            // The text box is enabled only while the box is unchecked; an indeterminate state also
            // enables it.
            textBox.IsEnabled = checkBoxNullState.IsChecked != true;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Delegates to the main constructor with a new empty variable and report.
        /// </summary>
        public StiValueLongItemControl()
            : this(new StiVariable(), new StiReport())
        {
        }
        public StiValueLongItemControl(StiVariable variable, StiReport report)
        {
            InitializeComponent();

            // Init attaches the creator to dropDownButton.Tag, which every later cast of Tag
            // relies on, so it must run before any list access.
            StiRequestFromUserDropDownButtonCreator.Init(dropDownButton).ItemChanged += DropDownButton_ItemChanged;

            this.report = report;
            this.Variable = variable;
            int index = -1;

            this.allowUserValues = variable.DialogInfo.AllowUserValues;
            this.variableType = variable.Type;
            if (this.allowUserValues)
            {
                // The null-state box is created only for nullable integer types and only when
                // typed values are allowed.
                if (variable.Type == typeof(short?) ||
                    variable.Type == typeof(int?) ||
                    variable.Type == typeof(long?) ||
                    variable.Type == typeof(sbyte?) ||
                    variable.Type == typeof(ushort?) ||
                    variable.Type == typeof(uint?) ||
                    variable.Type == typeof(ulong?) ||
                    variable.Type == typeof(byte?))
                {
                    checkBoxNullState = new CheckBox
                    {
                        Margin = new global::Avalonia.Thickness(5, 0, 0, 0),
                        VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center,
                        HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Left
                    };
                    checkBoxNullState.IsCheckedChanged += CheckBoxNullState_CheckedUnckecked;
                    // The left padding of 28 leaves room for the check box drawn over the start of
                    // the text box.
                    textBox.Padding = new global::Avalonia.Thickness(28, 7, 0, 0);
                    rootGrid.Children.Add(checkBoxNullState);
                }
            }

            // Must follow the check box creation above, since GetDefaultValue may check that box.
            string defVal = GetDefaultValue();
            var correctValues = new System.Collections.Generic.List<StiDialogInfoValue>();
            // Items are requested as long here, whereas FilterValues requests them with the
            // variable's own type.
            var allValues = variable.DialogInfo.GetDialogInfoItems(typeof(long));
            if (allValues != null && allValues.Count > 0)
            {
                foreach (Item item in allValues)
                {
                    var value = new StiDialogInfoValue(item.Key, item.Value)
                    {
                        AllowUserValues = this.allowUserValues
                    };
                    correctValues.Add(value);

                    // Each item maps to exactly one list entry, so its position in allValues is
                    // also its position in the list box.
                    if (item.Key.ToString() == defVal)
                        index = allValues.IndexOf(item);
                }
            }

            this.firstCreation = true;
            ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).SetListValues(correctValues);

            // Selection modes other than these two leave both the list and the text box empty.
            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    {
                        if (index != -1)
                        {
                            ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).ListBox.SelectedIndex = index;
                        }
                        else if (defVal != null)
                        {
                            textBox.Text = defVal;
                        }
                        // Re-applies the null state after selection, since selecting an item may
                        // have changed it through ItemChanged.
                        if (variable.ValueObject == null && checkBoxNullState != null)
                            checkBoxNullState.IsChecked = true;
                        break;
                    }
                case StiSelectionMode.First:
                    {
                        // The first item is preferred; the default text is used only when the list
                        // is empty and typing is allowed.
                        if (correctValues != null && correctValues.Count > 0)
                            ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).ListBox.SelectedIndex = 0;
                        else if (this.allowUserValues)
                            textBox.Text = defVal;
                        break;
                    }
            }

            // Without user values the text box only displays the chosen item, so the list is the
            // only way to change the value.
            this.textBox.IsReadOnly = !this.allowUserValues;
        }

        /// <summary>
        /// Loads the XAML and binds the named controls to fields; the constructor must call it
        /// before using rootGrid, textBox or dropDownButton.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.rootGrid = nameScope.Find<Grid>("rootGrid");
                this.textBox = nameScope.Find<TextBox>("textBox");
                this.dropDownButton = nameScope.Find<Stimulsoft.Report.Viewer.Avalonia.Controls.StiDropDownButton>("dropDownButton");
            }
        }

        #endregion
    }
}
