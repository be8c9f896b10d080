/*
 * Edits a StiShiftMode flags property for one or more selected objects through three check boxes
 * in a drop-down. The constructor reads the shared value by reflection, ticks the matching boxes
 * and builds the header text. After that, each box change rebuilds the whole flag set, refreshes
 * the header and writes the value to all objects. oldValue holds the last value written, or null
 * when the selected objects disagreed, and it is passed to the shell's global change notification.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiEnumFlagsShiftModePropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Null when the selected objects hold different shift modes; then no box starts ticked and
        /// the first change is always applied.
        /// </summary>
        private StiShiftMode? oldValue;
        #endregion

        #region Constructors
        public StiEnumFlagsShiftModePropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.oldValue = GetActualValue();

            // With a null oldValue the lifted & yields null, the comparison is false and the box
            // stays unticked; for IncreasingSize | OnlyInWidthOfComponent the first and third
            // boxes are ticked.
            if ((oldValue & StiShiftMode.IncreasingSize) == StiShiftMode.IncreasingSize)
                checkBoxIncreasingSize.IsChecked = true;

            if ((oldValue & StiShiftMode.DecreasingSize) == StiShiftMode.DecreasingSize)
                checkBoxDecreasingSize.IsChecked = true;

            if ((oldValue & StiShiftMode.OnlyInWidthOfComponent) == StiShiftMode.OnlyInWidthOfComponent)
                checkBoxOnlyInWidthOfComponent.IsChecked = true;

            UpdateTitle();
            Localize();

            // Handlers are attached only after the initial ticks, so any CheckedChanged raised by
            // that setup does not write a value back to the objects.
            checkBoxIncreasingSize.CheckedChanged += CheckBoxs_CheckedChanged;
            checkBoxDecreasingSize.CheckedChanged += CheckBoxs_CheckedChanged;
            checkBoxOnlyInWidthOfComponent.CheckedChanged += CheckBoxs_CheckedChanged;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion

        #region Methods
        private void Localize()
        {
            checkBoxIncreasingSize.Content = StiLocalization.Get("PropertyEnum", "StiShiftModeIncreasingSize");
            checkBoxDecreasingSize.Content = StiLocalization.Get("PropertyEnum", "StiShiftModeDecreasingSize");
            checkBoxOnlyInWidthOfComponent.Content = StiLocalization.Get("PropertyEnum", "StiShiftModeOnlyInWidthOfComponent");
        }

        /// <summary>
        /// Joins the localized names of the ticked boxes with a comma and space, in box order;
        /// ticking the first and third boxes gives those two names, and with no box ticked the
        /// localized None text is shown instead of an empty header.
        /// </summary>
        private void UpdateTitle()
        {
            var title =  new StringBuilder();

            if (checkBoxIncreasingSize.IsChecked == true)
                title.Append(StiLocalization.Get("PropertyEnum", "StiShiftModeIncreasingSize"));

            if (checkBoxDecreasingSize.IsChecked == true)
            {
                if (title.Length > 0)
                    title.Append(", ");

                title.Append(StiLocalization.Get("PropertyEnum", "StiShiftModeDecreasingSize"));
            }

            if (checkBoxOnlyInWidthOfComponent.IsChecked == true)
            {
                if (title.Length > 0)
                    title.Append(", ");

                title.Append(StiLocalization.Get("PropertyEnum", "StiShiftModeOnlyInWidthOfComponent"));
            }

            dropdownButton.Header = title.Length == 0 ? StiLocalization.Get("PropertyEnum", "StiShiftModeNone") : title.ToString();
        }

        /// <summary>
        /// Reads the property named by property.Name on each object's runtime type, so objs must
        /// hold at least one object. Returns the common value, or null as soon as one object
        /// differs from the first.
        /// </summary>
        private StiShiftMode? GetActualValue()
        {
            var value = (StiShiftMode)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);

            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    var nextValue = (StiShiftMode)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    if (value != nextValue) return null;
                }
            }

            return value;
        }

        /// <summary>
        /// Skips the write when the composed value equals the last one written. Otherwise it sets
        /// the property on every object and reports old and new values to the shell, then records
        /// the new value so the next change reports against it.
        /// </summary>
        private void ApplyNewValue(StiShiftMode newValue)
        {
            if (oldValue == newValue) return;

            foreach (var control in objs)
            {
                control.GetType().GetProperty(property.Name).SetValue(control, newValue);
            }

            this.propertyState.Shell.OnGlobalChangeValue(property.Name, oldValue, newValue);
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Rebuilds the value from all three boxes rather than toggling one flag, so the result
        /// matches the visible state; only the second and third ticked gives DecreasingSize |
        /// OnlyInWidthOfComponent, and none ticked gives None.
        /// </summary>
        private void CheckBoxs_CheckedChanged(object sender, EventArgs e)
        {
            var newValue = StiShiftMode.None;
            if (checkBoxIncreasingSize.IsChecked == true) newValue |= StiShiftMode.IncreasingSize;
            if (checkBoxDecreasingSize.IsChecked == true) newValue |= StiShiftMode.DecreasingSize;
            if (checkBoxOnlyInWidthOfComponent.IsChecked == true) newValue |= StiShiftMode.OnlyInWidthOfComponent;

            UpdateTitle();
            ApplyNewValue(newValue);
        }

        private void DropdownButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are ignored while the drop-down is closed; when it is open, Enter and Escape
            // just close it and are marked handled so they go no further.
            if (this.dropdownButton.IsChecked == false) return;

            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                e.Handled = true;
                this.dropdownButton.ClosePopup();
            }
        }
        #endregion
    }
}
