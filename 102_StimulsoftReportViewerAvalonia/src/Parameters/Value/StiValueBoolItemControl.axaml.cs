/*
 * A user control for picking a boolean report parameter through a check box and a drop-down list
 * of predefined dialog items. The constructor loads the markup, attaches a drop-down creator to
 * the button, fills the list from the variable's parsed and ordered dialog items, and sets the
 * starting check state from the variable's selection mode. Choosing a list item updates the check
 * box and raises SelectedValue. FilterValues rebuilds the list from items whose value bindings
 * match an object chosen elsewhere. Every member that reads the list casts the button's Tag to the
 * creator.
 */
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer.Avalonia.Controls;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    public class StiValueBoolItemControl : UserControl, IStiValueItemControl
    {
        #region Fields.Override
        /// <summary>
        /// True only when user values are allowed and the variable's type is bool?; it decides
        /// whether the check box may be set to the indeterminate (null) state.
        /// </summary>
        private bool isNullStateAllowed;
        internal CheckBox checkBoxValue;
        internal StiDropDownButton dropDownButton;
        #endregion

        #region Properties.Override
        /// <summary>
        /// Boxes the checked state as a bool, or returns null when the check box is indeterminate.
        /// </summary>
        public object Value =>
            this.checkBoxValue.IsChecked.HasValue ? this.checkBoxValue.IsChecked.GetValueOrDefault() : null;

        public StiVariable Variable { get; private set; }
        #endregion

        #region Events.Override
        public event System.EventHandler SelectedValue;

        private void InvokeSelectedValue(object sender)
        {
            this.SelectedValue?.Invoke(sender, System.EventArgs.Empty);
        }

        public void InvokeSelectedValue()
        {
            // Reads the creator's current value; SelectedValue is not raised when that value is
            // null.
            var value = ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).GetActualValue();

            if (value != null)
                InvokeSelectedValue(value);
        }

        public void FilterValues(object selectedObject)
        {
            var dialogInfoItems = this.Variable.DialogInfo.GetDialogInfoItems(this.Variable.Type) as List<StiDialogInfoItem>;
            // Holds keys already added, so an item with several matching bindings is listed once.
            // Example: key true with bindings [A, A] and selectedObject A gives one entry.
            var exits = new HashSet<bool>();
            var listItems = new List<StiDialogInfoValue>();

            foreach (StiBoolDialogInfoItem dialogInfoItem in dialogInfoItems)
            {
                foreach (var valueBinding in dialogInfoItem.ValueBinding as List<object>)
                {
                    var bindValue = StiHelpValueBinding.ChangeTypeValueBinding(valueBinding);
                    if (bindValue.Equals(selectedObject) && !exits.Contains(dialogInfoItem.Key))
                    {
                        exits.Add(dialogInfoItem.Key);
                        // Passes only the binding that matched, not the item's whole binding list.
                        listItems.Add(new StiDialogInfoValue(dialogInfoItem.Key, dialogInfoItem.Value, valueBinding, this.Variable.DialogInfo.AllowUserValues));
                    }
                }
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(listItems);
            // Selects the first filtered entry; an empty result leaves the selection as it is.
            if (listItems.Count > 0)
                ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
        }

        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // Only a bool choice changes the check box and raises SelectedValue; any other value
            // clears it to null when the null state is allowed, and otherwise leaves it unchanged.
            if (e.NewValue is bool)
            {
                this.checkBoxValue.IsChecked = (bool)e.NewValue;
                InvokeSelectedValue(e.NewValue);
            }
            else
            {
                if (this.isNullStateAllowed)
                    this.checkBoxValue.IsChecked = null;
            }
        }
        #endregion

        #region Instance constructor
        /// <summary>
        /// Builds the control with a new empty variable and a new report.
        /// </summary>
        public StiValueBoolItemControl()
            : this(new StiVariable(), new StiReport()) { }
        #endregion

        #region Methods
        /// <summary>
        /// If the control has no name scope, both fields stay unset.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.checkBoxValue = nameScope.Find<CheckBox>("checkBoxValue");
                this.dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");
            }
        }

        public StiValueBoolItemControl(StiVariable variable, StiReport report)
        {
            this.Variable = variable; 
            InitializeComponent();
            // This subscription is what lets a drop-down choice set the check box.
            StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton).ItemChanged += this.dropDownButton_ItemChanged;            
            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            // Items are parsed as bool with the report as context, then reordered by the dialog
            // info's sort settings.
            var dialogInfoItems = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(bool), report: report) as List<StiDialogInfoItem>;
            dialogInfoItems = variable.DialogInfo.OrderBy(dialogInfoItems) as List<StiDialogInfoItem>;
            List<StiDialogInfoValue> listItems = new List<StiDialogInfoValue>();
            foreach (StiBoolDialogInfoItem dialogInfoItem in dialogInfoItems)
            {
                var listItem = new StiDialogInfoValue(dialogInfoItem.Key, dialogInfoItem.Value, (List<object>)dialogInfoItem.ValueBinding, Variable.DialogInfo.AllowUserValues)
                {
                    AllowUserValues = allowUserValues
                };
                listItems.Add(listItem);
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(listItems);
            // With nothing to offer, the drop-down button is hidden and only the check box is
            // left.
            if (listItems == null || listItems.Count == 0)
                this.dropDownButton.IsVisible = false;

            this.isNullStateAllowed = allowUserValues && variable.Type == typeof(bool?);
            var isNullStateAllowed = this.isNullStateAllowed;
            switch (variable.Selection)
            {
                case StiSelectionMode.Nothing:
                    // Nothing mode leaves the default state unless null is allowed, in which case
                    // the box starts indeterminate.
                    if (isNullStateAllowed)
                        this.checkBoxValue.IsChecked = null;
                    break;
                case StiSelectionMode.First:
                    // First mode selects the first list entry; with an empty list it falls back to
                    // indeterminate when that is allowed.
                    if (listItems != null && listItems.Count > 0)
                        ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedItem = listItems[0];
                    else if (isNullStateAllowed)
                        this.checkBoxValue.IsChecked = null;
                    break;
                case StiSelectionMode.FromVariable:
                    bool? value = null;

                    // The stored value is taken first; an expression that evaluates to a bool
                    // overrides it.
                    if (variable.ValueObject is bool)
                    {
                        var v_ValueObject = (bool)variable.ValueObject;
                        value = v_ValueObject;
                    }
                    if (variable.InitBy == StiVariableInitBy.Expression)
                    {
                        try
                        {
                            var text = new StiText();
                            text.Name = "**VariableRequestFromUser**";
                            text.Page = report.Pages[0];
                            // The expression is wrapped in braces and evaluated against a
                            // temporary text component placed on the first page.
                            var valueObj = StiParser.ParseTextValue("{" + variable.Value + "}", text);
                            if (valueObj is bool)
                            {
                                var v_valueObj = (bool)valueObj;
                                value = v_valueObj;
                            }
                        }
                        catch
                        {
                            // If evaluation throws, the report's current value of the variable is
                            // used instead.
                            if (report[variable.Name] != null)
                            {
                                value = (bool)report[variable.Name];
                            }
                        }
                    }
                    // Example: with value null and the null state not allowed, the box ends up
                    // unchecked (false).
                    if (isNullStateAllowed && value == null)
                        this.checkBoxValue.IsChecked = null;
                    else
                        this.checkBoxValue.IsChecked = value.GetValueOrDefault();
                    break;
            }
        }

        /// <summary>
        /// With loadXaml false the markup is not loaded again, but the named parts are still looked
        /// up.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml) //allow or disable loading from xaml by request; 
                AvaloniaXamlLoader.Load(this);
            this.checkBoxValue = (CheckBox)this.FindNameScope()?.Find<CheckBox>("checkBoxValue");
            this.dropDownButton = (StiDropDownButton)this.FindNameScope()?.Find<StiDropDownButton>("dropDownButton");
        }
        #endregion
    }
}
