/*
 * Runs a dialog for editing a style's list of conditions, showing each condition as a zone control
 * stacked in the zcConditions panel. The constructor keeps the caller's collection, and the Loaded
 * handler turns it into zones through BuildConditions and AddLevelCondition. The user can then
 * add, remove, check and reorder zones, with RefreshButtonStates keeping the move buttons in step
 * with the checked zone. OK writes every zone back into that same collection through
 * FillConditions; Cancel and Escape close without touching it. Each operation is shown as
 * localized text in a combo box and read back by comparing that text against the same localized
 * strings.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Wpf.ControlsV2;

#endregion

namespace ObtaFen.Components
{
    #region StiCloudStyleConditionEditorForm
    public sealed partial class StiCloudStyleConditionsEditorWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        /// <summary>
        /// The collection being edited, kept by reference: it is read once when the window loads,
        /// then cleared and refilled in place when OK is pressed, so the caller sees the result in
        /// its own object.
        /// </summary>
        private StiStyleConditionsCollection conditions;
        #endregion

        public StiCloudStyleConditionsEditorWindow(StiDesignerControl designerControl, StiStyleConditionsCollection conditions)
        {
            this.InitializeComponent();

            // Inside the XAML visual designer the constructor stops after InitializeComponent, so
            // the fields stay null and no localization lookups run.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = "user-manual/report_internals_appearance_style_designer_conditions.htm";
            this.designerControl = designerControl;
            this.conditions = conditions;

            // Runs after the fields are set, so the title and button texts are in place before the
            // window is shown.
            this.Localize();
        }

        #region Methods
        public void Localize()
        {
            // Every '&' is removed from the localized text, so a string such as '&OK' is shown as
            // 'OK'.
            this.Title = StiLocalization.Get("FormConditions", "title").Replace("&", string.Empty);
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelAddCondition.Text = StiLocalization.Get("FormConditions", "AddCondition").Replace("&", string.Empty);
        }

        /// <summary>
        /// A control that is not in the panel is ignored, but the buttons are still refreshed.
        /// Removing the checked zone leaves nothing selected, and both move buttons then turn off.
        /// </summary>
        internal void RemoveFilter(Control control)
        {
            var index = this.zcConditions.Children.IndexOf(control);
            if (index != -1)
                this.zcConditions.Children.RemoveAt(index);

            this.RefreshButtonStates();
        }

        /// <summary>
        /// Keeps at most one zone checked by unchecking every other zone, whatever the new state of
        /// the given control. The foreach cast expects every child of the panel to be a zone
        /// control.
        /// </summary>
        internal void RefreshChecked(Control control)
        {
            if (control is StiCloudStyleConditionZoneControl)
            {
                foreach (StiCloudStyleConditionZoneControl control2 in this.zcConditions.Children)
                {
                    if (control2 != control) control2.IsChecked = false;
                }
            }
            this.RefreshButtonStates();
        }

        /// <summary>
        /// Returns the position of the first checked zone, or -1 when none is checked. For zones
        /// [unchecked, checked, unchecked] the loop returns 1. Every child is cast to a zone
        /// control.
        /// </summary>
        internal int GetSelectedIndex()
        {
            var index = 0;
            foreach (var control in this.zcConditions.Children)
            {
                if (((StiCloudStyleConditionZoneControl)control).IsChecked) return index;
                index++;
            }

            return -1;
        }

        /// <summary>
        /// Replaces the whole collection with one condition per zone control, and non-zone children
        /// are skipped. The loop runs from the first child to the last, so the top zone becomes
        /// the first condition in the collection.
        /// </summary>
        public void FillConditions(StiStyleConditionsCollection conditions)
        {
            // Clearing first makes the collection match the panel exactly: an empty panel gives an
            // empty collection, and any earlier conditions are dropped.
            conditions.Clear();
            for (var index = 0; index < this.zcConditions.Children.Count; index++)
            {
                if (this.zcConditions.Children[index] is StiCloudStyleConditionZoneControl)
                {
                    var zone = this.zcConditions.Children[index] as StiCloudStyleConditionZoneControl;
                    // The condition type is built as bit flags, one per ticked check box. Ticking
                    // ComponentType and Name gives ComponentType | ComponentName; with nothing
                    // ticked the type stays 0.
                    StiStyleConditionType type = 0;
                    if (zone.checkBoxComponentType.IsChecked == true) type |= StiStyleConditionType.ComponentType;
                    if (zone.checkBoxPlacement.IsChecked == true) type |= StiStyleConditionType.Placement;
                    if (zone.checkBoxPlacementNestedLevel.IsChecked == true) type |= StiStyleConditionType.PlacementNestedLevel;
                    if (zone.checkBoxLocation.IsChecked == true) type |= StiStyleConditionType.Location;
                    if (zone.checkBoxName.IsChecked == true) type |= StiStyleConditionType.ComponentName;

                    // Operations come back from the combo box texts through
                    // ConvertStringToCondition. Placement, nested level, component type and
                    // location come from the zone's properties, and the name from its text box.
                    var condition = new StiStyleCondition(
                        type,
                        this.ConvertStringToCondition(zone.comboBoxOperationPlacement.Text),
                        this.ConvertStringToCondition(zone.comboBoxOperationPlacementNestedLevel.Text),
                        this.ConvertStringToCondition(zone.comboBoxOperationComponentType.Text),
                        this.ConvertStringToCondition(zone.comboBoxOperationLocation.Text),
                        this.ConvertStringToCondition(zone.comboBoxOperationName.Text),
                        zone.Placement,
                        zone.PlacementNestedLevel,
                        zone.ComponentType,
                        zone.Location,
                        zone.textBoxName.Text
                    );

                    conditions.Add(condition);
                }
            }
        }

        /// <summary>
        /// Appends one zone per condition in collection order and does not clear the panel first.
        /// Because FillConditions reads the panel in the same order, a load followed by OK keeps
        /// the conditions in their order.
        /// </summary>
        public void BuildConditions(StiStyleConditionsCollection conditions)
        {
            foreach (StiStyleCondition condition in conditions)
            {
                var control = this.AddLevelCondition(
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
                    condition.ComponentName
                );
                this.zcConditions.Children.Add(control);
            }
        }

        /// <summary>
        /// Only the checked zone can be moved. With three zones and the last one checked (index 2),
        /// Move Up is enabled and Move Down is disabled; with none checked, both are disabled.
        /// </summary>
        private void RefreshButtonStates()
        {
            var selectedIndex = this.GetSelectedIndex();
            if (selectedIndex == -1 || this.zcConditions.Children.Count == 0)
            {
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
                return;
            }
            this.buttonMoveUp.IsEnabled = selectedIndex > 0;
            this.buttonMoveDown.IsEnabled = selectedIndex < this.zcConditions.Children.Count - 1;
        }

        /// <summary>
        /// Turns an operation into the localized text shown in the combo boxes. An operation not
        /// listed here gives an empty string, which leaves the combo text blank.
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
            // Reached only for operations without a case above.
            return string.Empty;
        }

        /// <summary>
        /// The reverse of ConvertConditionToString: it compares the text against each localized
        /// name in turn, calling StiLocalization.Get on every comparison. The match depends on both
        /// methods using the same current language.
        /// </summary>
        private StiStyleConditionOperation ConvertStringToCondition(string operation)
        {
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"))
            {
                return StiStyleConditionOperation.EqualTo;
            }
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"))
            {
                return StiStyleConditionOperation.NotEqualTo;
            }
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"))
            {
                return StiStyleConditionOperation.GreaterThan;
            }
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"))
            {
                return StiStyleConditionOperation.GreaterThanOrEqualTo;
            }
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"))
            {
                return StiStyleConditionOperation.LessThan;
            }
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"))
            {
                return StiStyleConditionOperation.LessThanOrEqualTo;
            }
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"))
            {
                return StiStyleConditionOperation.Containing;
            }
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"))
            {
                return StiStyleConditionOperation.NotContaining;
            }
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"))
            {
                return StiStyleConditionOperation.BeginningWith;
            }
            // Any text that matches none of the nine names above ends up here, including empty or
            // blank text, so an unmatched combo reads back as EndingWith.
            return StiStyleConditionOperation.EndingWith;

        }

        /// <summary>
        /// Only creates and sets up a zone; the caller must add it to zcConditions. Each check box
        /// is ticked when its flag is present in type. Placement, component type and location offer
        /// equal and not equal, the nested level adds the four comparisons, and the name adds the
        /// four text operations. Each combo's text is set straight from the converted operation,
        /// whether or not that text is in its item list.
        /// </summary>
        private StiCloudStyleConditionZoneControl AddLevelCondition(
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
            // The window passes itself to each zone it creates, alongside the placement, nested
            // level, component type and location values.
            return new StiCloudStyleConditionZoneControl(placement, placementNestedLevel, componentType, location, this)
            {
                checkBoxPlacement = { IsChecked = ((type & StiStyleConditionType.Placement) > 0) },
                checkBoxPlacementNestedLevel = { IsChecked = ((type & StiStyleConditionType.PlacementNestedLevel) > 0) },
                checkBoxComponentType = { IsChecked = ((type & StiStyleConditionType.ComponentType) > 0) },
                checkBoxLocation = { IsChecked = ((type & StiStyleConditionType.Location) > 0) },
                checkBoxName = { IsChecked = ((type & StiStyleConditionType.ComponentName) > 0) },
                comboBoxOperationPlacement =
                {
                    Items =
                    {
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo")
                    },
                    Text = this.ConvertConditionToString(operationPlacement)
                },
                comboBoxOperationPlacementNestedLevel =
                {
                    Items =
                    {
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo")
                    },
                    Text = this.ConvertConditionToString(operationPlacementNestedLevel)
                },
                comboBoxOperationComponentType =
                {
                    Items =
                    {
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo")
                    },
                    Text = this.ConvertConditionToString(operationComponentType)
                },
                comboBoxOperationLocation =
                {
                    Items =
                    {
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo")
                    },
                    Text = this.ConvertConditionToString(operationLocation)
                },
                comboBoxOperationName =
                {
                    Items =
                    {
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"),
                        StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith")
                    },
                    Text = this.ConvertConditionToString(operationName)
                },
                textBoxName = { Text = componentName }
            };
        }
        #endregion

        #region Events.Set
        /// <summary>
        /// The handler unsubscribes itself so the zones are built only once, even if Loaded is
        /// raised again. BuildConditions appends, so running it twice would duplicate every
        /// condition.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= this.OnWindowLoaded;

            this.BuildConditions(this.conditions);
            // Sets the move buttons from the selection that exists right after the zones are
            // built.
            this.RefreshButtonStates();
        }

        /// <summary>
        /// Escape closes the dialog the same way Cancel does, without calling FillConditions, so
        /// the collection keeps its original contents.
        /// </summary>
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // DialogResult is never set on this path, so a ShowDialog caller gets false.
            this.Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The collection is refilled before DialogResult is set, because setting DialogResult
            // closes a modal WPF window.
            this.FillConditions(this.conditions);
            this.DialogResult = true;
        }

        /// <summary>
        /// A new zone tests placement only, with EqualTo for every operation, nested level 1, a
        /// Text component type, no location and an empty name. It is appended at the bottom, so it
        /// becomes the last condition.
        /// </summary>
        private void buttonAddConditionClick(object sender, RoutedEventArgs e)
        {
            var control = this.AddLevelCondition(
                StiStyleConditionType.Placement,
                StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo,
                StiStyleComponentPlacement.None,
                1,
                StiStyleComponentType.Text,
                StiStyleLocation.None,
                string.Empty
            );
            this.zcConditions.Children.Add(control);
            this.RefreshButtonStates();
        }

        /// <summary>
        /// The checked control is removed and put back one slot higher. With index 2 it is removed,
        /// then inserted at index 1. Its checked state moves with it, so the refresh works from the
        /// new position.
        /// </summary>
        private void buttonMoveUpClick(object sender, RoutedEventArgs e)
        {
            var selectedIndex = this.GetSelectedIndex();
            if (selectedIndex > 0)
            {
                var control = this.zcConditions.Children[selectedIndex] as Control;
                this.zcConditions.Children.RemoveAt(selectedIndex);
                selectedIndex--;
                this.zcConditions.Children.Insert(selectedIndex, control);
                this.RefreshButtonStates();
            }
        }

        private void buttonMoveDownClick(object sender, RoutedEventArgs e)
        {
            var selectedIndex = this.GetSelectedIndex();
            // Moves the checked zone down one slot; the last zone can't move. With four zones and
            // index 1 checked, the zone is removed and inserted at index 2, and the button states
            // are then recomputed.
            if ((selectedIndex >= 0) && (selectedIndex < (this.zcConditions.Children.Count - 1)) && (this.zcConditions.Children.Count > 1))
            {
                var control = this.zcConditions.Children[selectedIndex] as Control;
                this.zcConditions.Children.RemoveAt(selectedIndex);
                selectedIndex++;
                this.zcConditions.Children.Insert(selectedIndex, control);
                this.RefreshButtonStates();
            }
        }
        #endregion
    }
    #endregion
}
