/*
 * Shows one numeric report variable as an editable text box, a drop-down list of the variable's
 * dialog values and, for nullable types that allow user input, a checkbox that switches between no
 * value and a typed value. The constructor loads the XAML, registers the drop-down creator held in
 * dropDownButton.Tag, fills its list and picks a starting value from the variable's selection
 * mode. Each pick in the list writes its key into the text box and raises SelectedValue. Value
 * parses the text as float, double or decimal depending on the variable type.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    public class StiValueDoubleItemControl : UserControl, IStiValueItemControl
    {
        #region IStiValueItemControl

        public object Value
        {
            get
            {
                // An unchecked null-state checkbox means no value. The checkbox exists only for
                // nullable types that allow user values, so every other variable always parses its
                // text.
                if (this.checkBoxNullState != null && (this.checkBoxNullState.IsChecked == false))
                    return null;

                var strText = this.textBox.Text;

                // A failed TryParse leaves the default, so empty or bad text returns 0 rather than
                // null. Types other than float and double fall through to decimal.
                if (this.variableType == typeof(float) || this.variableType == typeof(float?))
                {
                    float.TryParse(strText, out float resultFloat);
                    return resultFloat;
                }

                if (this.variableType == typeof(double) || this.variableType == typeof(double?))
                {
                    double.TryParse(strText, out double resultDouble);
                    return resultDouble;
                }

                decimal.TryParse(strText, out decimal decimalDecimal);
                return decimalDecimal;
            }
        }

        public StiVariable Variable { get; private set; }

        /// <summary>
        /// Taken from variable.Type in the constructor; Value uses it to pick which numeric type to
        /// parse into.
        /// </summary>
        private Type variableType;

        #endregion

        public event EventHandler SelectedValue;

        private bool allowUserValues;

        private CheckBox checkBoxNullState;

        internal Grid rootGrid;

        internal TextBox textBox;

        internal StiDropDownButton dropDownButton;

        #region Methods

        /// <summary>
        /// The sender must be a StiDialogInfoValue. Handlers receive its Key as the sender and no
        /// event data.
        /// </summary>
        private void InvokeSelectedValue(object sender)
        {
            this.SelectedValue?.Invoke(((StiDialogInfoValue)sender).Key, EventArgs.Empty);
        }

        public void InvokeSelectedValue()
        {
            // The creator object is stored in dropDownButton.Tag, so this works only after the
            // constructor has run Init on the button.
            var value = ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).GetActualValue();
            if (value != null)
                this.InvokeSelectedValue(value);
        }

        /// <summary>
        /// Rebuilds the list so it keeps only items whose bound values match selectedObject.
        /// Matching compares the converted binding value with Equals, so a boxed double does not
        /// equal a boxed decimal of the same amount.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            // Get all item values
            var dialogInfoItems = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);

            // The HashSet allows checking for unique keys
            var keys = new HashSet<double>();

            var values = new List<StiDialogInfoValue>();

            // Every item is cast to StiDoubleDialogInfoItem, and its ValueBinding is cast to
            // List<object>, so other item or binding types throw.
            foreach (StiDoubleDialogInfoItem valueItem in dialogInfoItems)
            {
                var allUserValuesList = (List<object>)valueItem.ValueBinding;

                foreach (var valueItemObj in allUserValuesList)
                {
                    // An item is added at most once even when several of its bound values match.
                    // For example, bindings {1, 1} with selectedObject 1 add that key a single
                    // time.
                    if (StiHelpValueBinding.ChangeTypeValueBinding(valueItemObj).Equals(selectedObject) && !keys.Contains(valueItem.Key))
                    {
                        keys.Add(valueItem.Key);

                        values.Add(new StiDialogInfoValue(valueItem.Key, valueItem.Value, valueItemObj, Variable.DialogInfo.AllowUserValues));
                    }
                }
            }

            // Filter the values
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(values);

            // A non-empty result selects its first entry; an empty one clears the typed text.
            if (values.Count > 0)
                ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
            else
                this.textBox.Text = string.Empty;
        }
        #endregion

        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // A cleared selection checks the null-state checkbox when present and raises no event.
            if (e.NewValue == null)
            {
                if (this.checkBoxNullState != null)
                    this.checkBoxNullState.IsChecked = true;
            }
            else
            {
                // List entries show their key; any other object shows its ToString text.
                var value = e.NewValue as StiDialogInfoValue;
                if (value != null)
                    this.textBox.Text = value.Key.ToString();
                else
                    this.textBox.Text = e.NewValue.ToString();

                this.InvokeSelectedValue(e.NewValue);
            }
        }

        private void CheckBoxNullState_CheckedUnckecked(object sender, RoutedEventArgs e)
        {
            if (this.checkBoxNullState == null)
                return;

            // A checked box enables the text box; an unchecked box disables it, and Value then
            // returns null.
            this.textBox.IsEnabled = this.checkBoxNullState.IsChecked.GetValueOrDefault();
        }

        #region Constructors

        /// <summary>
        /// The ?. lookups leave the fields null if no name scope is found after loading.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            this.rootGrid = this.FindNameScope()?.Find<Grid>("rootGrid");
            this.textBox = this.FindNameScope()?.Find<TextBox>("textBox");
            this.dropDownButton = this.FindNameScope()?.Find<StiDropDownButton>("dropDownButton");
        }

        /// <summary>
        /// Chains to the main constructor with a new variable and a new report.
        /// </summary>
        public StiValueDoubleItemControl()
            : this(new StiVariable(), new StiReport())
        {
        }

        public StiValueDoubleItemControl(StiVariable variable, StiReport report)
        {
            this.InitializeComponent();

            this.Variable = variable;

            // Init must run before any use of dropDownButton.Tag as the creator.
            StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton).ItemChanged += new StiRequestFromUserInfoValueEventHandlers(this.DropDownButton_ItemChanged);

            // int.MinValue marks that no list key matched the variable's current value.
            int selectedIndex = int.MinValue;

            var selectedValue = variable.Value;
            this.allowUserValues = variable.DialogInfo.AllowUserValues;
            this.variableType = variable.Type;

            const int IS_NULLABLE = 0;
            // IS_NULLABLE is the constant 0, so items are always requested as double.
            Type requestType = IS_NULLABLE == 0 ? typeof(double) : typeof(decimal);
            var dialogInfoItems = variable.DialogInfo.GetAndParseDialogInfoItems(requestType, null, null, report);

            // Determint when to show dropDownButton

            List<StiDialogInfoValue> values = new List<StiDialogInfoValue>();
            if (dialogInfoItems != null && dialogInfoItems.Count > 0)
            {
                values = new List<StiDialogInfoValue>();
                // The loop follows DialogInfo.Values and indexes dialogInfoItems with the same
                // index, so there must be at least as many parsed items as values.
                for (int index = 0; index < variable.DialogInfo.Values.Length; index++)
                {
                    var item = new StiDialogInfoValue
                    {
                        AllowUserValues = this.allowUserValues,
                        Value = variable.DialogInfo.Values[index],
                        Key = dialogInfoItems[index].KeyObject
                    };

                    values.Add(item);

                    // The key is compared as text with the stored value, and a later match
                    // overwrites an earlier one. For example, keys 1, 2.5, 2.5 with value "2.5"
                    // give selectedIndex 2.
                    if (item.Key?.ToString() == selectedValue)
                        selectedIndex = values.Count - 1;
                }
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(values);

            // Decide to show the dropDownButton
            if (values == null || values.Count == 0)
                this.dropDownButton.IsVisible = false;

            // Without user values the text changes only through list picks.
            this.textBox.IsReadOnly = !this.allowUserValues;

            #region Add Null state for all Nullable type

            // Nullable.GetUnderlyingType is non-null only for Nullable<T>, so double? gets the
            // checkbox and double does not.
            if (this.allowUserValues && variable.Type != null && Nullable.GetUnderlyingType(variable.Type) != null)
            {
                this.checkBoxNullState = new CheckBox
                {
                    Margin = new global::Avalonia.Thickness(5, 0, 0, 0),
                    VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center,
                    HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Left
                };
                this.checkBoxNullState.IsCheckedChanged += new EventHandler<RoutedEventArgs>(this.CheckBoxNullState_CheckedUnckecked);
                // The left padding leaves room for the checkbox, which is placed in the same grid.
                this.textBox.Padding = new global::Avalonia.Thickness(28, 7, 0, 0);

                this.rootGrid.Children.Add(this.checkBoxNullState);
            }

            #endregion

            #region Set Default value

            StiSelectionMode valueSelectionMode = variable.Selection;

            switch (valueSelectionMode)
            {
                case StiSelectionMode.FromVariable:
                    {
                        // A matching list entry is selected first. Only when none matches is the
                        // raw stored text copied into the box.
                        if (selectedIndex != int.MinValue)
                            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = selectedIndex;
                        else if (selectedValue != null)
                            this.textBox.Text = selectedValue;

                        // An empty text box with a checkbox present ends up with the box checked.
                        if (string.IsNullOrEmpty(this.textBox.Text) &&
                            this.checkBoxNullState != null)
                            this.checkBoxNullState.IsChecked = true;
                    }
                    break;

                case StiSelectionMode.First:
                    {
                        // Selects the first list entry when there is one; otherwise the control
                        // keeps its defaults.
                        if (values.Count > 0)
                            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
                    }
                    break;

                case StiSelectionMode.Nothing:
                    {
                        // With a checkbox, checking it is the only step. Without one, the stored
                        // value is shown only when users may type.
                        if (this.checkBoxNullState != null)
                            this.checkBoxNullState.IsChecked = true;
                        else if (this.allowUserValues)
                            this.textBox.Text = selectedValue;
                    }
                    break;
            }

            #endregion
        }

        #endregion
    }
}
