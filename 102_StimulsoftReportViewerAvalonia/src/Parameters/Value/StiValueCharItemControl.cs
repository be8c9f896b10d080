/*
 * Edits a single char value for a report variable in an Avalonia parameter panel. The constructor
 * loads the XAML, attaches a drop-down creator to the button (read back later through its Tag),
 * fills the list from the variable's dialog info items and sets a start value by the selection
 * mode. Picking a list item writes its key into the text box and raises SelectedValue.
 * FilterValues rebuilds the list from items whose bindings match another control's choice. For
 * char? with user values allowed, an added check box marks the value as null.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using SDrawing = System.Drawing;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    public partial class StiValueCharItemControl : UserControl, IStiValueItemControl
    {

        public object Value
        {
            get
            {
                // The null check box exists only for char? with user values allowed; while it is
                // checked, Value is null whatever the text says.
                if (checkBoxNullState != null &&
                    checkBoxNullState.IsChecked.GetValueOrDefault())
                {
                    return null;
                }

                // Only the first character counts, so "abc" gives 'a'; empty text gives a space,
                // not null.
                return string.IsNullOrEmpty(textBox.Text) ? ' ' : textBox.Text.ToCharArray()[0];
            }
        }

        public StiVariable Variable { get; private set; }

        private bool allowUserValues;
        private CheckBox checkBoxNullState;

        public event EventHandler SelectedValue;
        private void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }

        public void InvokeSelectedValue()
        {
            // The creator is stored in the button's Tag by Init in the constructor, so this cast
            // relies on construction having finished.
            var dropDownButtonCreator = (StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag;
            var value = dropDownButtonCreator.GetActualValue();
            // A null actual value raises no event.
            if (value != null)
                InvokeSelectedValue(value);
        }

        public void FilterValues(object selectedObject)
        {
            // Items are fetched by the variable's type with no report here, while the constructor
            // parses them against the report.
            var items = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);

            var uniqueValues = new HashSet<char>();
            var values = new List<StiDialogInfoValue>();

            foreach (StiCharDialogInfoItem item in items)
            {
                foreach (var value in item.ValueBinding)
                {
                    // Each binding value is converted before comparing with the selected object;
                    // an item is kept when any of its bindings matches.
                    if (StiHelpValueBinding.ChangeTypeValueBinding(value).Equals(selectedObject))
                    {
                        // Only the first match per key is kept, so two matching items with key 'A'
                        // give one list entry.
                        if (!uniqueValues.Contains(item.Key))
                        {
                            uniqueValues.Add(item.Key);

                            // The entry stores the single binding value that matched, not the
                            // item's whole binding list.
                            values.Add(new StiDialogInfoValue( item.Key,
                                                               item.Value,
                                                               value,
                                                               Variable.DialogInfo.AllowUserValues));
                        }
                    }
                }
            }
            
            var dropDownButtonCreator = (StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag;
            dropDownButtonCreator.SetListValues(values);

            // With no matches the text box is cleared, so Value falls back to a space.
            if (values.Count > 0)
                dropDownButtonCreator.ListBox.SelectedIndex = 0;
            else
                textBox.Text = string.Empty;
        }

        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // A null new value only sets the null state when the check box exists, and raises no
            // SelectedValue event.
            if (e.NewValue == null)
            {
                if (checkBoxNullState != null)
                    checkBoxNullState.IsChecked = true;
            }
            else
            {
                if (checkBoxNullState != null)
                    checkBoxNullState.IsChecked = false;

                // Dialog entries show their char key, not their display label.
                if (e.NewValue is StiDialogInfoValue dialogInfoValue)
                    textBox.Text = dialogInfoValue.Key.ToString();
                else
                    textBox.Text = e.NewValue.ToString();

                InvokeSelectedValue(e.NewValue);
            }
        }

        private void CheckBoxNullState_CheckedUnckecked(object sender, RoutedEventArgs e)
        {
            if (checkBoxNullState == null) return;
            // The text box is disabled while the null state is checked, so typed text cannot
            // override it.
            textBox.IsEnabled = !checkBoxNullState.IsChecked.GetValueOrDefault();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                rootGrid = nameScope.Find<Grid>("rootGrid");
                textBox = nameScope.Find<TextBox>("textBox");
                dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");
            }
        }

        /// <summary>
        /// Delegates to the main constructor with a new empty variable and report.
        /// </summary>
        public StiValueCharItemControl()
            : this(
            new StiVariable(),
            new StiReport())
        {
        }
        public StiValueCharItemControl(StiVariable variable, StiReport report)
        {

            InitializeComponent();

            // ItemChanged is wired before any selection is made, so selections set later by this
            // constructor go through DropDownButton_ItemChanged.
            var dropDownButtonCreator = StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton);
            dropDownButtonCreator.ItemChanged += DropDownButton_ItemChanged;

            this.Variable = variable;

            StiDialogInfoValue selectedValue = null;
            string currentValue = variable.Value;

            #region Dialog Info Values
            allowUserValues = variable.DialogInfo.AllowUserValues;
            var values = new List<StiDialogInfoValue>();

            var items = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(char), null, null, report);
            if (items != null && items.Count > 0)
            {
                foreach (StiCharDialogInfoItem item in items)
                {
                    var value = new StiDialogInfoValue(item.Key,
                        item.Value,
                        item.ValueBinding,
                        Variable.DialogInfo.AllowUserValues)
                    {
                        AllowUserValues = allowUserValues,
                    };

                    values.Add(value);

                    // The key is compared as text with the stored value, so key 'B' matches a
                    // current value of "B".
                    if (item.Key.ToString() == currentValue)
                        selectedValue = value;
                }
            }

            dropDownButtonCreator.SetListValues(values);

            // With no dialog items the drop-down is hidden and only the text box remains.
            if (values.Count == 0)
                this.dropDownButton.IsVisible = false;
            #endregion

            #region Null State
            if (allowUserValues && variable.Type == typeof(char?))
            {
                this.checkBoxNullState = new CheckBox
                {
                    Margin = new Thickness(5, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Left
                };
                this.checkBoxNullState.IsCheckedChanged += CheckBoxNullState_CheckedUnckecked;

                // The wide left padding leaves room for the check box, which sits in the same grid
                // over the text box.
                this.textBox.Padding = new Thickness(28, 7, 0, 0);

                this.rootGrid.Children.Add(checkBoxNullState);
            }
            #endregion

            // Without user values the text box is read-only, so only list picks can change it.
            textBox.IsReadOnly = !allowUserValues;

            #region Selection
            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    #region Value
                    if (selectedValue != null)
                    {
                        dropDownButtonCreator.ListBox.SelectedItem = selectedValue;
                    }
                    else if (currentValue != null)
                    {
                        this.textBox.Text = currentValue;
                    }

                    // If FromVariable leaves the text empty and a null check box exists, the value
                    // starts as null.
                    if (string.IsNullOrEmpty(textBox.Text) && checkBoxNullState != null)
                        checkBoxNullState.IsChecked = true;
                    #endregion
                    break;

                case StiSelectionMode.First:
                    #region First
                    if (values != null && values.Count > 0)
                    {
                        dropDownButtonCreator.ListBox.SelectedIndex = 0;
                    }
                    else
                    {
                        if (checkBoxNullState != null)
                            checkBoxNullState.IsChecked = true;
                    }

                    break;
                #endregion

                case StiSelectionMode.Nothing:
                    #region Null
                    if (checkBoxNullState != null)
                        checkBoxNullState.IsChecked = true;
                    else
                    {
                        // Without a null check box, Nothing shows the raw current value only when
                        // user values are allowed; otherwise the text stays empty.
                        if (allowUserValues)
                            this.textBox.Text = currentValue;
                    }
                    #endregion
                    break;
            }
            #endregion
        }
    }
}
