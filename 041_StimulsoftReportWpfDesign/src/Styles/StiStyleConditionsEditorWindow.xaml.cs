/*
 * Edits a style's list of conditions as rows of a list box, one row per condition. The constructor
 * keeps a reference to the caller's collection and turns each condition into a row through
 * AddLevelCondition. The user can add, reorder and delete rows, and the move buttons are enabled
 * or disabled after each change. Only the OK button writes the rows back, clearing the same
 * collection and refilling it from the row controls. Cancel leaves the collection untouched, and
 * closing in either case saves the window's size and position.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Report;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using System.Collections.Generic;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign.Styles
{
    /// <summary>
    /// Логика взаимодействия для StiStyleConditionsEditorWindow.xaml
    /// </summary>
    public partial class StiStyleConditionsEditorWindow : StiWindow
    {
        #region Events

        /// <summary>
        /// Appends a blank row at the end of the list: only the Placement check box is ticked,
        /// every operation is EqualTo, the nested level is 1 and the component type is Text.
        /// </summary>
        private void tbAddCondition_Click(object sender, RoutedEventArgs e)
        {
            var uc = AddLevelCondition(StiStyleConditionType.Placement,
                StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo,
                StiStyleComponentPlacement.None,
                1,
                StiStyleComponentType.Text,
                StiStyleLocation.None,
                string.Empty);

            // The list holds the row's view item, not the control itself; FillConditions later
            // reaches the control through that item's Tag.
            listBoxConditions.Items.Add(uc.itemView);
            RefreshButtonStates();
        }

        /// <summary>
        /// Swaps the selected row with the one above it by removing it and inserting it one slot
        /// higher. For example, with index 2 the row is reinserted at index 1.
        /// </summary>
        private void tbMoveUp_Click(object sender, RoutedEventArgs e)
        {
            int index = listBoxConditions.SelectedIndex;
            // The first row (index 0) and the no-selection case (-1) both fail this test, so
            // nothing moves.
            if (index > 0)
            {
                var item = listBoxConditions.Items[index] as StiListBoxItemWithDelete;
                listBoxConditions.Items.RemoveAt(index);
                index--;
                listBoxConditions.Items.Insert(index, item);
                RefreshButtonStates();
            }
        }

        /// <summary>
        /// Moves the selected row one slot down. For example, with three rows and index 1 the row
        /// goes to index 2, while index 2, the last row, is blocked by the guard.
        /// </summary>
        private void tbMoveDown_Click(object sender, RoutedEventArgs e)
        {
            int index = listBoxConditions.SelectedIndex;
            if (index >= 0 && index < listBoxConditions.Items.Count - 1 && listBoxConditions.Items.Count > 1)
            {
                var item = listBoxConditions.Items[index] as StiListBoxItemWithDelete;
                listBoxConditions.Items.RemoveAt(index);
                index++;
                listBoxConditions.Items.Insert(index, item);
                RefreshButtonStates();
            }
        }

        /// <summary>
        /// The rows must be copied into the collection before DialogResult is set, because setting
        /// it closes the dialog.
        /// </summary>
        private void buttonOk_Click(object sender, RoutedEventArgs e)                
        {
            FillConditions(conditions);
            this.DialogResult = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The fallback size of 656 by 300 matches the one the constructor passes when loading
            // the state, so saving and restoring agree.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(656, 300));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Removes a row's view item from the list. An item that is not in the list is ignored, but
        /// the buttons are refreshed either way.
        /// </summary>
        internal void RemoveFilter(StiListBoxItemWithDelete item)
        {
            var index = listBoxConditions.Items.IndexOf(item);
            if (index != -1)
            {
                listBoxConditions.Items.RemoveAt(index);
            }

            RefreshButtonStates();
        }
        private void DoScaling()
        {
            tbMoveUp.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            tbMoveDown.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();
        }

        private void Localize()
        {
            // Each localized text has every "&" removed, which strips any access-key markers
            // before the text is shown.
            Title = StiLocalization.Get("FormConditions", "title").Replace("&", "");
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            tbAddCondition.Content = StiLocalization.Get("FormConditions", "AddCondition").Replace("&", "");
        }

        /// <summary>
        /// Rebuilds the caller's collection from the current rows, replacing whatever it held
        /// before.
        /// </summary>
        public void FillConditions(StiStyleConditionsCollection conditions)
        {
            conditions.Clear();

            // The rows are read from first to last, so the collection keeps list order. For
            // example, rows A, B, C are written as A, B, C. BuildConditions reads the
            // collection forward, so any change to either loop's direction changes the order the
            // style receives.
            for (int index = 0; index < listBoxConditions.Items.Count; index++)
            {
                StiListBoxItemWithDelete item = (StiListBoxItemWithDelete)listBoxConditions.Items[index];
                // A row whose Tag holds no condition control is skipped and adds no condition.
                if (item.Tag is StiStyleConditionZoneControl)
                {
                    var newCond = item.Tag as StiStyleConditionZoneControl;
                    // The type starts at zero, so a row with no boxes ticked gives a condition
                    // with no flags. Each ticked box ORs in one flag; for example, ticking
                    // Placement and Location gives Placement | Location.
                    StiStyleConditionType type = 0;

                    // IsChecked is nullable, and a null (indeterminate) box counts as unticked.
                    if (newCond.checkBoxComponentType.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.ComponentType;

                    if (newCond.checkBoxPlacement.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.Placement;

                    if (newCond.checkBoxPlacementNestedLevel.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.PlacementNestedLevel;

                    if (newCond.checkBoxLocation.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.Location;

                    if (newCond.checkBoxName.IsChecked.GetValueOrDefault())
                        type |= StiStyleConditionType.ComponentName;

                    // The arguments go in this order: the five operations (placement, nested
                    // level, component type, location, name), then the four values, then the name
                    // text. BuildConditions passes the same fields to AddLevelCondition in the
                    // same order, so a condition survives a load and save unchanged.
                    var cond = new StiStyleCondition(type,
                        ConvertStringToCondition(newCond.comboBoxOperationPlacement.Text),
                        ConvertStringToCondition(newCond.comboBoxOperationPlacementNestedLevel.Text),
                        ConvertStringToCondition(newCond.comboBoxOperationComponentType.Text),
                        ConvertStringToCondition(newCond.comboBoxOperationLocation.Text),
                        ConvertStringToCondition(newCond.comboBoxOperationName.Text),
                        newCond.Placement,
                        newCond.PlacementNestedLevel,
                        newCond.ComponentType,
                        newCond.Location,
                        newCond.textBoxName.Text
                        );

                    conditions.Add(cond);
                }
            }
        }

        /// <summary>
        /// Adds one row per condition, in collection order, after any rows already in the list. The
        /// constructor calls it once, on an empty list.
        /// </summary>
        public void BuildConditions(StiStyleConditionsCollection conditions)
        {
            foreach (StiStyleCondition cond in conditions)
            {
                var uc = AddLevelCondition(cond.Type,
                    cond.OperationPlacement,
                    cond.OperationPlacementNestedLevel,
                    cond.OperationComponentType,
                    cond.OperationLocation,
                    cond.OperationComponentName,
                    cond.Placement,
                    cond.PlacementNestedLevel,
                    cond.ComponentType,
                    cond.Location,
                    cond.ComponentName);

                listBoxConditions.Items.Add(uc.itemView);
            }
        }

        /// <summary>
        /// Enables the move buttons only where a move is possible. For example, with three rows and
        /// index 0, Up is off and Down is on; with index 2, Up is on and Down is off.
        /// </summary>
        private void RefreshButtonStates()
        {
            int index = listBoxConditions.SelectedIndex;

            // A selection of -1 disables both buttons, so the move handlers are never offered
            // without a row selected.
            if (index == -1 || listBoxConditions.Items.Count == 0)
            {
                tbMoveUp.IsEnabled = false;
                tbMoveDown.IsEnabled = false;
            }
            else
            {
                tbMoveUp.IsEnabled = index > 0;
                tbMoveDown.IsEnabled = index < listBoxConditions.Items.Count - 1;
            }
        }

        /// <summary>
        /// Maps an operation to the localized label shown in a combo box. ConvertStringToCondition
        /// reverses this using the same localization keys, so the two methods must stay in step.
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
            // An operation not listed above gives an empty string, which leaves the combo box with
            // no text.
            return string.Empty;
        }

        /// <summary>
        /// Reads an operation back from a combo box's text by comparing it with each localized
        /// label in turn. The first label that matches decides the operation.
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

            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"))
                return StiStyleConditionOperation.BeginningWith;

            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"))
                return StiStyleConditionOperation.EndingWith;

            return StiStyleConditionOperation.EndingWith;
        }

        /// <summary>
        /// Creates the control for one row, with the values passed to its constructor and the
        /// window itself as owner. It then ticks the check boxes from the type flags and fills the
        /// five operation combo boxes. The caller must add the returned control's itemView to the
        /// list for the row to appear.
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
            var uc = new StiStyleConditionZoneControl(placement, placementNestedLevel, componentType, location, this);

            // Each box is ticked when its flag is set in type. For example, Placement | Location
            // ticks the Placement and Location boxes and leaves the other three unticked.
            uc.checkBoxPlacement.IsChecked = ((int)type & (int)StiStyleConditionType.Placement) > 0;
            uc.checkBoxPlacementNestedLevel.IsChecked = ((int)type & (int)StiStyleConditionType.PlacementNestedLevel) > 0;
            uc.checkBoxComponentType.IsChecked = ((int)type & (int)StiStyleConditionType.ComponentType) > 0;
            uc.checkBoxLocation.IsChecked = ((int)type & (int)StiStyleConditionType.Location) > 0;
            uc.checkBoxName.IsChecked = ((int)type & (int)StiStyleConditionType.ComponentName) > 0;


            // Placement offers only equality tests, and so do component type and location below.
            uc.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            uc.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            uc.comboBoxOperationPlacement.Text = ConvertConditionToString(operationPlacement);

            // Nested level is a number, so it also offers the four ordering comparisons, six
            // operations in all.
            uc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            uc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            uc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            uc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            uc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            uc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            uc.comboBoxOperationPlacementNestedLevel.Text = ConvertConditionToString(operationPlacementNestedLevel);

            uc.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            uc.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            uc.comboBoxOperationComponentType.Text = ConvertConditionToString(operationComponentType);

            uc.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            uc.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            uc.comboBoxOperationLocation.Text = ConvertConditionToString(operationLocation);

            // The component name is text, so it offers the four text-matching operations next to
            // equal and not equal.
            uc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            uc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            uc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            uc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            uc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            uc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            uc.comboBoxOperationName.Text = ConvertConditionToString(operationName);

            // The name is stored in the text box even when its box is unticked. FillConditions
            // reads it back in either case.
            uc.textBoxName.Text = componentName;

            return uc;
        }
        #endregion

        #region Properties
        /// <summary>
        /// This is the caller's own collection, not a copy: FillConditions clears and refills it,
        /// so the caller sees the edits once OK is pressed.
        /// </summary>
        StiStyleConditionsCollection conditions;
        #endregion

        public StiStyleConditionsEditorWindow(StiStyleConditionsCollection conditions)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops after building the visual tree, so no
            // window state, localization or condition data is loaded there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = StiHelpProvider.Report.StyleDesignerConditions;
            // The window's state is restored before the rows are built, with 656 by 300 as the
            // fallback size.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(656, 300), true);

            this.conditions = conditions;

            DoScaling();
            Localize();

            // The rows are built after Localize, and the combo boxes compare their text against
            // the same localized labels.
            BuildConditions(conditions);

            // No row is selected yet, so this starts both move buttons disabled.
            RefreshButtonStates();
        }
    }
}
