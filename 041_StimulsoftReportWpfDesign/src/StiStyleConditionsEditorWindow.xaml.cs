/*
 * Edits a collection of style conditions as a vertical stack of zone controls, one per condition.
 * The constructor creates one zone per existing condition through BuildConditions and
 * AddLevelCondition, and gives each zone a reference to this window. RefreshChecked keeps at most
 * one zone checked, and that checked zone drives Move Up, Move Down and the button states.
 * Operations pass through the combo boxes as localized display text: ConvertConditionToString
 * fills them, and ConvertStringToCondition reads them back. buttonOk_Click calls FillConditions,
 * which clears the passed collection and refills it from the zones in on-screen order.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using StiWindow = Stimulsoft.Report.Wpf.ControlsV2.StiWindow;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiStyleConditionsEditorWindow.xaml
    /// </summary>
    public partial class StiStyleConditionsEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// This is the collection given to the constructor. BuildConditions reads it, and
        /// buttonOk_Click overwrites it in place, so the caller sees the edits through the same
        /// reference.
        /// </summary>
        private StiStyleConditionsCollection conditions;
        #endregion

        #region Event Handlers
        private void tbAddCondition_Click(object sender, RoutedEventArgs e)
        {
            // A new zone starts with only Placement checked, every operation set to EqualTo,
            // placement None, nested level 1, type Text, location None and an empty name. It is
            // appended at the bottom.
            StiStyleConditionZoneControl zcNew = this.AddLevelCondition(StiStyleConditionType.Placement, StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo, StiStyleComponentPlacement.None,
                1, StiStyleComponentType.Text, StiStyleLocation.None, string.Empty);

            this.zcConditions.Children.Add(zcNew);
            this.RefreshButtonStates();
        }

        private void tbMoveUp_Click(object sender, RoutedEventArgs e)
        {
            // Nothing moves when no zone is checked (-1) or when the first zone is checked (0).
            // For example, with the zone at index 2 checked, it is removed and inserted again at
            // index 1, so it swaps with the zone above it.
            int index = this.GetSelectedIndex();
            if (index > 0)
            {
                Control control = this.zcConditions.Children[index] as Control;
                this.zcConditions.Children.RemoveAt(index);
                index--;
                this.zcConditions.Children.Insert(index, control);
                this.RefreshButtonStates();
            }
        }

        private void tbMoveDown_Click(object sender, RoutedEventArgs e)
        {
            int index = this.GetSelectedIndex();
            // Moving down needs a checked zone that is not the last one. For example, with 3
            // zones, index 1 moves to 2, while index 2 stays where it is.
            if (index >= 0 && index < this.zcConditions.Children.Count - 1 && this.zcConditions.Children.Count > 1)
            {
                Control control = this.zcConditions.Children[index] as Control;
                this.zcConditions.Children.RemoveAt(index);
                index++;
                this.zcConditions.Children.Insert(index, control);
                this.RefreshButtonStates();
            }
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // The zones are written back before DialogResult is set, because setting DialogResult
            // closes the window.
            this.FillConditions(this.conditions);
            this.DialogResult = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Window state is saved on every close, whatever the result, with the same 656x300
            // size that the constructor passes to LoadStateWindow.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(656, 300), true);
        }
        #endregion

        #region Methods
        /// <summary>
        /// A control that is no longer in the panel is ignored, but the button states are refreshed
        /// either way.
        /// </summary>
        internal void RemoveFilter(Control control)
        {
            int index = this.zcConditions.Children.IndexOf(control);
            if (index != -1)
            {
                this.zcConditions.Children.RemoveAt(index);
            }
            this.RefreshButtonStates();
        }

        internal void RefreshChecked(Control control)
        {
            // When the given control is a zone, every other zone is unchecked, which keeps the
            // single-selection rule. Any other control skips the loop but still refreshes the
            // buttons.
            var zcSelected = control as StiStyleConditionZoneControl;
            if (zcSelected != null)
            {
                // The foreach casts every child to StiStyleConditionZoneControl, so the panel must
                // hold only zones, or this throws InvalidCastException.
                foreach (StiStyleConditionZoneControl zc in this.zcConditions.Children)
                {
                    if (zc != control)
                    {
                        zc.IsChecked = false;
                    }
                }
            }
            this.RefreshButtonStates();
        }
        /// <summary>
        /// Returns the panel position of the first checked zone, or -1 when none is checked. The
        /// result is unambiguous only because RefreshChecked keeps at most one zone checked.
        /// </summary>
        internal int GetSelectedIndex()
        {
            int idx = 0;
            foreach (StiStyleConditionZoneControl zc in this.zcConditions.Children)
            {
                if (zc.IsChecked)
                {
                    return idx;
                }
                idx++;
            }
            return -1;
        }

        
        #endregion

        private void InitImage()
        {
            // Under the Office2013 theme the images are taken from an Office2013 subfolder;
            // otherwise the prefix is empty and the default folder is used.
            string add = StiOptions.Wpf.CurrentTheme == StiOptions.Wpf.Themes.Office2013Theme ? "Office2013/" : string.Empty;

            imageAddCondition.Source = GetBitmapImage($"/Stimulsoft.Report.WpfDesign;component/Components/Images/{add}AddCondition.png");
            imageUp.Source = GetBitmapImage($"/Stimulsoft.Report.WpfDesign;component/Images/{add}StyleDesigner/StyleUp.png");
            imageDown.Source = GetBitmapImage($"/Stimulsoft.Report.WpfDesign;component/Images/{add}StyleDesigner/StyleDown.png");
        }

        private BitmapImage GetBitmapImage(string path)
        {
            // string.Format with no arguments returns the text unchanged, but a path that contains
            // braces would throw FormatException.
            string a = string.Format(path);
            // These relative "/Assembly;component/..." URIs point to resources compiled into that
            // assembly.
            return new BitmapImage(new Uri(a, UriKind.Relative));
        }


        private void Localize()
        {
            // Every '&' is removed from the localized texts before they are shown.
            this.Title = StiLocalization.Get("FormConditions", "title").Replace("&", "");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            this.labelAddCondition.Text = StiLocalization.Get("FormConditions", "AddCondition").Replace("&", "");
        }

        /// <summary>
        /// Rebuilds the collection from the UI. It walks the children from first to last, so the
        /// first row on screen is added to the collection first.
        /// </summary>
        public void FillConditions(StiStyleConditionsCollection conditions)
        {
            conditions.Clear();
            for (int i = 0; i < this.zcConditions.Children.Count; i++)
            {
                // Children that are not zones are skipped and add no condition.
                if (this.zcConditions.Children[i] is StiStyleConditionZoneControl)
                {
                    StiStyleConditionZoneControl zc = this.zcConditions.Children[i] as StiStyleConditionZoneControl;
                    // The type starts with no flags and gains one flag per checked box. For
                    // example, Placement and Name checked give Placement | ComponentName.
                    StiStyleConditionType type = 0;
                    if (zc.checkBoxComponentType.IsChecked == true)
                    {
                        type |= StiStyleConditionType.ComponentType;
                    }
                    if (zc.checkBoxPlacement.IsChecked == true)
                    {
                        type |= StiStyleConditionType.Placement;
                    }
                    if (zc.checkBoxPlacementNestedLevel.IsChecked == true)
                    {
                        type |= StiStyleConditionType.PlacementNestedLevel;
                    }
                    if (zc.checkBoxLocation.IsChecked == true)
                    {
                        type |= StiStyleConditionType.Location;
                    }
                    if (zc.checkBoxName.IsChecked == true)
                    {
                        type |= StiStyleConditionType.ComponentName;
                    }

                    // Each operation is parsed back from its combo text, so it survives the round
                    // trip only when that text equals one of the localized labels; any other text
                    // becomes EndingWith.
                    StiStyleCondition lc = new StiStyleCondition(
                        type,
                        this.ConvertStringToCondition(zc.comboBoxOperationPlacement.Text),
                        this.ConvertStringToCondition(zc.comboBoxOperationPlacementNestedLevel.Text),
                        this.ConvertStringToCondition(zc.comboBoxOperationComponentType.Text),
                        this.ConvertStringToCondition(zc.comboBoxOperationLocation.Text),
                        this.ConvertStringToCondition(zc.comboBoxOperationName.Text),
                        zc.Placement,
                        zc.PlacementNestedLevel,
                        zc.ComponentType,
                        zc.Location,
                        zc.textBoxName.Text);

                    conditions.Add(lc);
                }
            }
        }

        public void BuildConditions(StiStyleConditionsCollection conditions)
        {
            // Zones are appended after any existing children in the collection's order; the panel
            // is not cleared first.
            foreach (StiStyleCondition condition in conditions)
            {
                Control zc = this.AddLevelCondition(condition.Type, condition.OperationPlacement, condition.OperationPlacementNestedLevel, condition.OperationComponentType, condition.OperationLocation, condition.OperationComponentName, condition.Placement, condition.PlacementNestedLevel, condition.ComponentType, condition.Location, condition.ComponentName);
                this.zcConditions.Children.Add(zc);
            }
        }

        private void RefreshButtonStates()
        {
            // Both buttons are disabled when no zone is checked. Otherwise Up is enabled unless
            // the checked zone is first, and Down unless it is last. For example, with 3 zones and
            // index 2 checked, Up is on and Down is off.
            int index = this.GetSelectedIndex();
            if (index == -1 || this.zcConditions.Children.Count == 0)
            {
                this.tbMoveUp.IsEnabled = false;
                this.tbMoveDown.IsEnabled = false;
            }
            else
            {
                this.tbMoveUp.IsEnabled = index > 0;
                this.tbMoveDown.IsEnabled = index < this.zcConditions.Children.Count - 1;
            }
        }

        private string ConvertConditionToString(StiStyleConditionOperation operation)
        {
            // Maps each of the ten listed operations to its localized label. Any other value gives
            // an empty string, which matches no combo item.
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
                default:
                    return string.Empty;
            }
        }

        private StiStyleConditionOperation ConvertStringToCondition(string operation)
        {
            // The comparisons use the same localized strings as ConvertConditionToString, so the
            // two methods invert each other for those ten operations. Text that matches none of
            // them, including an empty string, falls back to EndingWith.
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo")) return StiStyleConditionOperation.EqualTo;
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo")) return StiStyleConditionOperation.NotEqualTo;
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan")) return StiStyleConditionOperation.GreaterThan;
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo")) return StiStyleConditionOperation.GreaterThanOrEqualTo;
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan")) return StiStyleConditionOperation.LessThan;
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo")) return StiStyleConditionOperation.LessThanOrEqualTo;
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining")) return StiStyleConditionOperation.Containing;
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining")) return StiStyleConditionOperation.NotContaining;
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith")) return StiStyleConditionOperation.BeginningWith;
            if (operation == StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith")) return StiStyleConditionOperation.EndingWith;

            return StiStyleConditionOperation.EndingWith;
        }

        private StiStyleConditionZoneControl AddLevelCondition(
            StiStyleConditionType type,
            StiStyleConditionOperation operationPlacement, StiStyleConditionOperation operationPlacementNestedLevel,
            StiStyleConditionOperation operationComponentType, StiStyleConditionOperation operationLocation,
            StiStyleConditionOperation operationName,
            StiStyleComponentPlacement placement, int placementNestedLevel, StiStyleComponentType componentType,
            StiStyleLocation location, string componentName)
        {
            // Builds one zone but does not add it to the panel; the callers do that. Each type
            // flag is tested with a bitwise AND to set its checkbox.
            var zc = new StiStyleConditionZoneControl(placement, placementNestedLevel, componentType, location, this);
            zc.checkBoxPlacement.IsChecked = (type & StiStyleConditionType.Placement) > 0;
            zc.checkBoxPlacementNestedLevel.IsChecked = (type & StiStyleConditionType.PlacementNestedLevel) > 0;
            zc.checkBoxComponentType.IsChecked = (type & StiStyleConditionType.ComponentType) > 0;
            zc.checkBoxLocation.IsChecked = (type & StiStyleConditionType.Location) > 0;
            zc.checkBoxName.IsChecked = (type & StiStyleConditionType.ComponentName) > 0;

            // Each combo is filled only with the operations offered for its field. Placement,
            // component type and location get EqualTo and NotEqualTo; nested level adds the four
            // ordering comparisons; name adds the four text matches. Text is then set to the label
            // of the given operation.
            zc.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zc.comboBoxOperationPlacement.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zc.comboBoxOperationPlacement.Text = this.ConvertConditionToString(operationPlacement);

            zc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            zc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            zc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            zc.comboBoxOperationPlacementNestedLevel.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            zc.comboBoxOperationPlacementNestedLevel.Text = this.ConvertConditionToString(operationPlacementNestedLevel);

            zc.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zc.comboBoxOperationComponentType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zc.comboBoxOperationComponentType.Text = this.ConvertConditionToString(operationComponentType);

            zc.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zc.comboBoxOperationLocation.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zc.comboBoxOperationLocation.Text = this.ConvertConditionToString(operationLocation);

            zc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            zc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            zc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            zc.comboBoxOperationName.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            zc.comboBoxOperationName.Text = this.ConvertConditionToString(operationName);
            // The component name goes into the text box unchanged; FillConditions reads it back
            // from textBoxName.Text.
            zc.textBoxName.Text = componentName;

            return zc;
        }

        public StiStyleConditionsEditorWindow(StiStyleConditionsCollection conditions)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops here, leaving the collection unset and no
            // zones built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            HelpUrl = "user-manual/report_internals_appearance_style_designer_conditions.htm";

            StiThemesHelper.LoadTheme(this);
            this.InitImage();

            this.conditions = conditions;
            this.Localize();

            // The saved window state is restored with the same default size that Window_Closing
            // uses.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(656, 300), true, true);

            // Rebuilds one zone per stored condition before the move buttons are first set.
            this.BuildConditions(conditions);

            // Sets the move buttons from the checked state of the zones just built.
            this.RefreshButtonStates();
        }
    }
}
