/*
 * Edits a Guid-typed report variable in the viewer's parameter panel. The constructor loads the
 * XAML layout, fills the drop-down with the variable's parsed dialog items, and sets the starting
 * selection or text from the variable's selection mode. Picking an item writes its key into the
 * text box and raises SelectedValue, and Value reads that text back as a Guid. For nullable Guid
 * variables that accept typed values, a checkbox is added to the root grid. It enables the text
 * box and decides whether Value returns null.
 */
using Avalonia.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Metadata;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    public class StiValueGuidItemControl : UserControl, IStiValueItemControl
    {
        private bool allowUserValues;
        private CheckBox checkBoxNullState;
        internal Grid rootGrid;
        internal TextBox textBox;
        internal StiDropDownButton dropDownButton;
        internal Button buttonNewGuid;

        #region Properties
        public object Value
        {
            get
            {
                // An unchecked null-state checkbox makes the value null whatever the text holds. A
                // null (indeterminate) IsChecked does not match `== false`, so it falls through to
                // parsing.
                if (checkBoxNullState != null && checkBoxNullState.IsChecked == false) return null;
                // Text that does not parse as a Guid gives Guid.Empty, not null or an exception.
                // For example, "abc" returns Guid.Empty.
                if (Guid.TryParse(this.textBox.Text, out var result)) return result;
                else result = Guid.Empty;
                return result;
            }
        }

        public StiVariable Variable { get; private set; }
        #endregion

        public event EventHandler SelectedValue;

        private void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }
        /// <summary>
        /// Raises SelectedValue with the drop-down's current value as the sender, and raises
        /// nothing when that value is null.
        /// </summary>
        public void InvokeSelectedValue()
        {
            var value = ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).GetActualValue();
            if (value != null) InvokeSelectedValue(value);
        }

        /// <summary>
        /// Rebuilds the drop-down list so it holds only items that have at least one value binding
        /// equal to selectedObject after ChangeTypeValueBinding converts it.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var itemsOld = this.Variable.DialogInfo.GetDialogInfoItems(this.Variable.Type, null, null);

            HashSet<Guid> keysAll = new HashSet<Guid>();
            List<StiDialogInfoValue> valuesItems = new List<StiDialogInfoValue>();
            // The foreach casts every item to StiGuidDialogInfoItem, so an item of another type
            // throws InvalidCastException.
            foreach (StiGuidDialogInfoItem item in itemsOld)
            {
                foreach (object binding in item.ValueBinding)
                {
                    var bindingValue = StiHelpValueBinding.ChangeTypeValueBinding(binding);
                    // keysAll keeps each key to one entry even when several bindings match. The
                    // entry keeps the first matching binding.
                    if (bindingValue.Equals(selectedObject) && !keysAll.Contains(item.Key))
                    {
                        keysAll.Add(item.Key);
                        valuesItems.Add(new StiDialogInfoValue(item.Key, item.Value, binding, this.Variable.DialogInfo.AllowUserValues));
                    }
                }
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(valuesItems);

            // With matches, the first one is selected. With none, the text is cleared, so Value
            // then yields Guid.Empty.
            if (valuesItems.Count > 0)
            {
                ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
            }
            else
            {
                textBox.Text = string.Empty;
            }
        }

        private void ButtonNewGuid_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the text with a freshly generated random Guid.
            this.textBox.Text = Guid.NewGuid().ToString();
        }

        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // A null selection sets the null-state checkbox checked and raises no SelectedValue.
            if (e.NewValue == null)
            {
                if (this.checkBoxNullState != null)
                {
                    this.checkBoxNullState.IsChecked = true;
                }
            }
            else
            {
                if (e.NewValue is StiDialogInfoValue itemValueObjectSelected)
                {
                    // A dialog item shows its Key, and any other value is unboxed as a Guid
                    // directly. A non-Guid value would throw on the cast.
                    this.textBox.Text = ((Guid)itemValueObjectSelected.Key).ToString();
                }
                else
                {
                    this.textBox.Text = ((Guid)e.NewValue).ToString();
                }
                InvokeSelectedValue(e.NewValue);
            }
        }

        private void CheckBoxNullState_CheckedUnckecked(object sender, RoutedEventArgs e)
        {
            if (this.checkBoxNullState == null) return;
            // Checked enables the text box and unchecked disables it, which matches Value
            // returning null while unchecked.
            this.textBox.IsEnabled = this.checkBoxNullState.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Loads the layout and resolves the named parts. The constructor uses textBox,
        /// dropDownButton and buttonNewGuid right afterwards, so these lookups must succeed.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.rootGrid = nameScope.Find<Grid>("rootGrid");
                this.textBox = nameScope.Find<TextBox>("textBox");
                this.dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");
                this.buttonNewGuid = nameScope.Find<Button>("buttonNewGuid");
            }
        }

        /// <summary>
        /// Builds the control over a new, empty StiVariable and StiReport.
        /// </summary>
        public StiValueGuidItemControl() : this(new StiVariable(), new StiReport())
        {
            
        }
        public StiValueGuidItemControl(StiVariable variable, StiReport report)
        {
            #region Init Control
            InitializeComponent();
            // Init stores the creator in the drop-down's Tag, which every later Tag cast reads
            // back. This must therefore run before any of them.
            StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton).ItemChanged += this.DropDownButton_ItemChanged;
            this.buttonNewGuid.Content = StiReportViewerImages.SystemParts.SmallRefresh().ToImage();
            #endregion

            #region Init parameters
            this.Variable = variable;
            #endregion

            #region GetValue
            StiDialogInfoValue selectedValue = null;
            string expression = variable.Value;
            // The stored value string is matched against item keys below.
            this.allowUserValues = variable.DialogInfo.AllowUserValues;
            #endregion

            #region Create items
            List<StiDialogInfoValue> dialogInfoValues = new List<StiDialogInfoValue>();
            var dialogInfoItems = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(Guid), null, null, report);

            if (dialogInfoItems != null && dialogInfoItems.Count > 0)
            {
                foreach (StiGuidDialogInfoItem item in dialogInfoItems)
                {
                    var div = new StiDialogInfoValue(item.Key, item.Value)
                    {
                        AllowUserValues = this.allowUserValues
                    };

                    dialogInfoValues.Add(div);
                    // The match is an exact string comparison against the key's ToString, so
                    // differently formatted text selects no item.
                    if (item.Key.ToString() == expression)
                    {
                        selectedValue = div;
                    }
                }

            }
            else
            {
                // With no items the drop-down is hidden, but an empty list is still set below.
                this.dropDownButton.IsVisible = false;
            }
            #endregion

            #region Set DataSource
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(dialogInfoValues);
            #endregion

            // Without user values the text can only come from the list, and the new-Guid button is
            // hidden.
            if (!this.allowUserValues)
            {
                this.textBox.IsReadOnly = true;
                this.buttonNewGuid.IsVisible = false;
            }

            // The checkbox exists only for a nullable Guid that accepts typed values. Every later
            // use checks it for null.
            if (this.allowUserValues && variable.Type == typeof(Guid?))
            {
                this.checkBoxNullState = new CheckBox
                {
                    Margin = new global::Avalonia.Thickness(5, 0, 0, 0),
                    VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center,
                    HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Left
                };
                this.checkBoxNullState.IsCheckedChanged += CheckBoxNullState_CheckedUnckecked;

                // Left padding of 28 leaves room for the checkbox, which sits at the left edge of
                // the same grid.
                this.textBox.Padding = new global::Avalonia.Thickness(28, 7,0,0);
                this.rootGrid.Children.Add(this.checkBoxNullState);
            }

            #region Set value
            switch (variable.Selection)
            {
                // A matched item is selected. Otherwise the raw expression is shown as text, and
                // empty text then checks the checkbox.
                case StiSelectionMode.FromVariable:
                    if (selectedValue != null)
                    {
                        ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedItem = selectedValue;
                    }
                    else if (expression != null)
                    {
                        this.textBox.Text = expression;
                    }

                    if (string.IsNullOrEmpty(this.textBox.Text) && checkBoxNullState != null)
                    {
                        this.checkBoxNullState.IsChecked = true;
                    }
                    break;

                // Selects the first item when there is one. With no items it checks the null-state
                // checkbox instead.
                case StiSelectionMode.First:
                    if (dialogInfoValues != null && dialogInfoValues.Count > 0)
                    {
                        ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
                    }
                    else
                    {
                        if (this.checkBoxNullState != null)
                        {
                            this.checkBoxNullState.IsChecked = true;
                        }
                    }
                    break;

                // With a checkbox, it is checked. Without one, the expression is shown only when
                // typed values are allowed.
                case StiSelectionMode.Nothing:
                    if(this.checkBoxNullState != null)
                    {
                        this.checkBoxNullState.IsChecked = true;
                    }
                    else
                    {
                        if(allowUserValues)this.textBox.Text = expression;
                    }
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Resolves the named parts, loading XAML only when asked. Each lookup yields null instead
        /// of throwing when there is no name scope.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                    AvaloniaXamlLoader.Load(this);
            }
        
            this.rootGrid = this.FindNameScope()?.Find<Grid>("rootGrid");
            this.textBox = this.FindNameScope()?.Find<TextBox>("textBox");
            this.dropDownButton = this.FindNameScope()?.Find<StiDropDownButton>("dropDownButton");
            this.buttonNewGuid = this.FindNameScope()?.Find<Button>("buttonNewGuid");
        }
    }
}
