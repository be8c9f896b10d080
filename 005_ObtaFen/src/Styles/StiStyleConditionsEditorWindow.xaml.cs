/*
 * Edits a style's list of conditions in a WPF dialog. On construction, each condition in the given
 * collection becomes a row with check boxes, operation combo boxes and a name box. On OK, the same
 * collection is cleared and rebuilt from those rows in their on-screen order. Operations pass
 * between enum and row as localized labels, so ConvertConditionToString and
 * ConvertStringToCondition must use the same localization keys. The designer control is used only
 * to mark its report as modified after OK, and RemoveFilter takes single rows out of the list box.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Help;
using ObtaFen.Helpers;

#endregion
namespace ObtaFen.Styles
{
    /// <summary>
    /// Interaction logic for StiStyleConditionsEditorWindow.xaml
    /// </summary>
    public sealed partial class StiStyleConditionsEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Read only on OK, to flag the report as modified; it stays null when the constructor
        /// returns early in design mode.
        /// </summary>
        private StiDesignerControl designerControl = null;
        /// <summary>
        /// The caller's own collection, which FillConditions clears and refills in place, so edits
        /// reach the caller only through OK.
        /// </summary>
        private StiStyleConditionsCollection conditions = null;
        #endregion

        #region Methods
        public StiStyleConditionsEditorWindow(StiDesignerControl designerControl, StiStyleConditionsCollection conditions)
        {
            this.InitializeComponent();
            // Under the visual designer the rest of setup is skipped, so both fields stay null and
            // no rows are built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.StyleDesignerConditions;

            this.designerControl = designerControl;
            this.conditions = conditions;

            this.Localize();

            // Fills the list box from the caller's collection, one row per condition in collection
            // order.
            this.BuildConditions(conditions);
        }

        public void Localize()
        {
            // Every '&' is removed from the localized text before it is shown.
            this.Title = StiLocalization.Get("FormConditions", "title").Replace("&", string.Empty);
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            // The ':' is also stripped here, so a label such as "Add Condition:" would show as
            // "Add Condition".
            this.buttonAddCondition.Content = StiLocalization.Get("FormConditions", "AddCondition").Replace("&", string.Empty).Replace(":", "");
        }

        internal void RemoveFilter(StiListBoxItemWithDelete item)
        {
            // IndexOf returns -1 for an item that is not in the list, and then nothing is removed.
            int index = this.listBoxConditions.Items.IndexOf(item);
            if (index != -1)
                this.listBoxConditions.Items.RemoveAt(index);
        }

        public void FillConditions(StiStyleConditionsCollection conditions)
        {
            // Clearing first makes the collection hold exactly the current rows, and an empty list
            // box leaves it empty.
            conditions.Clear();

            // Items are walked from first to last, so the conditions are added to the collection
            // in their order in the list box. With rows A, B, C on screen, the saved collection
            // is A, B, C.
            for (int index = 0; index < this.listBoxConditions.Items.Count; index++)
            {
                // Only StiListBoxItemWithDelete items are read; anything else in the list is
                // skipped.
                if (this.listBoxConditions.Items[index] is StiListBoxItemWithDelete)
                {
                    StiListBoxItemWithDelete item = (StiListBoxItemWithDelete)this.listBoxConditions.Items[index];
                    // The row's Tag is expected to hold the zone control that AddLevelCondition
                    // created for it.
                    StiStyleConditionZoneControl zoneControl = (StiStyleConditionZoneControl)item.Tag;

                    // The flags start at zero and each checked box ORs in one flag, so checking
                    // Placement and Location gives Placement | Location. A null IsChecked counts
                    // as unchecked through GetValueOrDefault.
                    StiStyleConditionType type = new StiStyleConditionType();
                    if (zoneControl.checkBoxComponentType.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.ComponentType;

                    if (zoneControl.checkBoxPlacement.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.Placement;

                    if (zoneControl.checkBoxPlacementNestedLevel.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.PlacementNestedLevel;

                    if (zoneControl.checkBoxLocation.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.Location;

                    if (zoneControl.checkBoxName.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.ComponentName;

                    // Every operation and value is stored, including those whose check box is off,
                    // so they are kept for later edits even though only the flagged parts are set
                    // in type. Each combo text goes back to an enum through
                    // ConvertStringToCondition.
                    StiStyleCondition condition = new StiStyleCondition(type,
                        this.ConvertStringToCondition(zoneControl.comboBoxOperationPlacement.Text),
                        this.ConvertStringToCondition(zoneControl.comboBoxOperationPlacementNestedLevel.Text),
                        this.ConvertStringToCondition(zoneControl.comboBoxOperationComponentType.Text),
                        this.ConvertStringToCondition(zoneControl.comboBoxOperationLocation.Text),
                        this.ConvertStringToCondition(zoneControl.comboBoxOperationName.Text),
                        zoneControl.Placement, zoneControl.PlacementNestedLevel, zoneControl.ComponentType, zoneControl.Location,
                        zoneControl.textBoxName.Text);

                    conditions.Add(condition);
                }
            }
        }

        public void BuildConditions(StiStyleConditionsCollection conditions)
        {
            // Each condition becomes a row through AddLevelCondition and is appended, so the row
            // order matches the collection order.
            foreach (StiStyleCondition condition in conditions)
            {
                StiStyleConditionZoneControl zoneControl = this.AddLevelCondition(
                    condition.Type,
                    condition.OperationPlacement,
                    condition.OperationPlacementNestedLevel,
                    condition.OperationComponentType,
                    condition.OperationLocation,
                    condition.OperationComponentName,
                    condition.Placement,
                    condition.PlacementNestedLevel,
                    condition.ComponentType,
                    condition.Location,
                    condition.ComponentName);

                this.listBoxConditions.Items.Add(zoneControl.listBoxItem);
            }

            // The first row is selected when any exist; an empty collection leaves nothing
            // selected.
            if (this.listBoxConditions.Items.Count > 0)
                ((StiListBoxItemWithDelete)this.listBoxConditions.Items[0]).IsSelected = true;
        }


        /// <summary>
        /// Maps an operation to the same localized label that the combo boxes list, so the row
        /// shows the stored operation.
        /// </summary>
        private string ConvertConditionToString(StiStyleConditionOperation operation)
        {
            switch (operation)
            {
                case StiStyleConditionOperation.EqualTo:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo");

                case StiStyleConditionOperation.NotEqualTo:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo");

                case StiStyleConditionOperation.GreaterThan:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan");

                case StiStyleConditionOperation.GreaterThanOrEqualTo:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo");

                case StiStyleConditionOperation.LessThan:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan");

                case StiStyleConditionOperation.LessThanOrEqualTo:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo");

                case StiStyleConditionOperation.Containing:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining");

                case StiStyleConditionOperation.NotContaining:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining");

                case StiStyleConditionOperation.BeginningWith:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith");

                case StiStyleConditionOperation.EndingWith:
                    return StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith");

            }
            // An operation outside the ten cases gives an empty string, and the combo box then
            // shows no text.
            return string.Empty;
        }

        /// <summary>
        /// Compares the text with each localized label in turn and returns the first match.
        /// </summary>
        private StiStyleConditionOperation ConvertStringToCondition(string operation)
        {
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"))
                return StiStyleConditionOperation.EqualTo;

            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"))
                return StiStyleConditionOperation.NotEqualTo;

            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"))
                return StiStyleConditionOperation.GreaterThan;

            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"))
                return StiStyleConditionOperation.GreaterThanOrEqualTo;

            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"))
                return StiStyleConditionOperation.LessThan;

            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"))
                return StiStyleConditionOperation.LessThanOrEqualTo;

            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"))
                return StiStyleConditionOperation.Containing;

            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"))
                return StiStyleConditionOperation.NotContaining;

            // Any text that matches none of the nine labels checked so far, including an empty
            // string, falls through to EndingWith. For example, empty combo text is read back as
            // EndingWith.
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"))
                return StiStyleConditionOperation.BeginningWith;

            else return StiStyleConditionOperation.EndingWith;
        }


        /// <summary>
        /// Builds one row from a condition's parts and wires it to this window, but does not add it
        /// to the list box; each caller appends the returned listBoxItem itself.
        /// </summary>
        private StiStyleConditionZoneControl AddLevelCondition(
            StiStyleConditionType type,
            StiStyleConditionOperation operationPlacement,
            StiStyleConditionOperation operationPlacementNestedLevel,
            StiStyleConditionOperation operationComponentType,
            StiStyleConditionOperation operationLocation,
            StiStyleConditionOperation operationName,
            StiStyleComponentPlacement placement,
            int placementNestedLevel,
            StiStyleComponentType componentType,
            StiStyleLocation location,
            string componentName)
        {
            // The zone control takes the placement, nested level, component type and location
            // values directly, plus this window as its owner.
            StiStyleConditionZoneControl zoneControl = new StiStyleConditionZoneControl(placement, placementNestedLevel, componentType, location, this);

            // Each check box is set by masking one flag, so a type of Placement | Location checks
            // exactly those two boxes.
            zoneControl.checkBoxPlacement.IsChecked = (type & StiStyleConditionType.Placement) > 0;
            zoneControl.checkBoxPlacementNestedLevel.IsChecked = (type & StiStyleConditionType.PlacementNestedLevel) > 0;
            zoneControl.checkBoxComponentType.IsChecked = (type & StiStyleConditionType.ComponentType) > 0;
            zoneControl.checkBoxLocation.IsChecked = (type & StiStyleConditionType.Location) > 0;
            zoneControl.checkBoxName.IsChecked = (type & StiStyleConditionType.ComponentName) > 0;


            // Placement, component type and location each offer only equal and not equal.
            zoneControl.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zoneControl.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            // Setting Text after the items are added shows the label for the stored operation.
            zoneControl.comboBoxOperationPlacement.Text = this.ConvertConditionToString(operationPlacement);

            zoneControl.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zoneControl.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            // The nested level is a number, so it also gets the four ordering comparisons.
            zoneControl.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            zoneControl.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            zoneControl.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            zoneControl.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            zoneControl.comboBoxOperationPlacementNestedLevel.Text = this.ConvertConditionToString(operationPlacementNestedLevel);

            zoneControl.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zoneControl.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zoneControl.comboBoxOperationComponentType.Text = this.ConvertConditionToString(operationComponentType);

            zoneControl.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zoneControl.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zoneControl.comboBoxOperationLocation.Text = this.ConvertConditionToString(operationLocation);

            zoneControl.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zoneControl.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            // The component name is text, so it gets the four text operations instead of ordering
            // comparisons.
            zoneControl.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            zoneControl.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            zoneControl.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            zoneControl.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            zoneControl.comboBoxOperationName.Text = this.ConvertConditionToString(operationName);

            zoneControl.textBoxName.Text = componentName;

            // This runs for every row created here, whether the row is built from the collection
            // or added by the button.
            this.listBoxConditions.InitDragDrop(zoneControl.listBoxItem);

            return zoneControl;
        }


        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without calling FillConditions, so the caller's collection is left as
            // it was.
            if (e.Key == Key.Escape)
            {
                // Marking the key as handled stops other handlers from also reacting to this
                // Escape.
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonAddCondition_Click(object sender, RoutedEventArgs e)
        {
            // A new row starts with only Placement checked, every operation EqualTo, placement
            // None, nested level 1, component type Text, location None and an empty name.
            var zoneControl = this.AddLevelCondition(StiStyleConditionType.Placement, StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo, StiStyleComponentPlacement.None, 1, StiStyleComponentType.Text, StiStyleLocation.None, string.Empty);
            this.listBoxConditions.Items.Add(zoneControl.listBoxItem);
            // The new row is selected so it is the active one right after adding.
            zoneControl.listBoxItem.IsSelected = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without writing anything back, the same way as Escape.
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled first, so a second click before the window closes does not
            // refill the collection again.
            this.buttonOK.IsEnabled = false;

            // The rows are written into the caller's collection only here.
            this.FillConditions(this.conditions);

            // The modified flag is set only when the designer has a report loaded.
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            // Setting DialogResult to true on a window opened with ShowDialog closes it and
            // reports acceptance to the caller.
            this.DialogResult = true;
        }
        #endregion
    }
}
