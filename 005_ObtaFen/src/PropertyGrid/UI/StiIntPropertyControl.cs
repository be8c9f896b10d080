/*
 * Edits one Int32 property shared by all selected objects through a single text box in the
 * property grid. The constructor reads the property by reflection from each object and shows it
 * only when every object agrees. A key press marks the box as edited, and Enter or loss of focus
 * then runs ApplyNewValue. That method parses and range-checks the text, writes the value to every
 * object, notifies the shell, and caches the value for the next comparison.
 */
using Stimulsoft.Base.Design;
using System;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiIntPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiIntPropertyControl : System.Windows.Controls.UserControl
    {
        #region class Fields
        private PropertyGrid.StiPropertyState propertyState;
        private PropertyGrid.StiPropertyDetails property;
        private System.Object[] objs;
        /// <summary>
        /// Last value shown or applied; null when the selected objects disagree. It is used to
        /// restore the box after bad input and to skip writes that change nothing.
        /// </summary>
        private Int32? oldValue;
        #endregion

        public StiIntPropertyControl(PropertyGrid.StiPropertyState propertyState,
            PropertyGrid.StiPropertyDetails property, System.Object[] objs)
        {
            this.InitializeComponent();

            // Save properties
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            // Must run after objs and property are stored, because GetActualValue reads both.
            this.oldValue = GetActualValue();
            if (this.oldValue.HasValue)
            {
                this.textBox.Text = this.oldValue.ToString();
            }
            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        public StiIntPropertyControl(
            StiPropertyState propDetails, object value, string propName, double actualValue, PropertyGridV2UpdateDelegate method = null)
        {
        }

        #region Methods
        /// <summary>
        /// Reads the property from objs[0] and compares it with each later object, returning null
        /// at the first mismatch: values 5, 5, 7 give null, values 5, 5 give 5. objs must hold at
        /// least one object, and the property must return an Int32 for the cast to succeed.
        /// </summary>
        private Int32? GetActualValue()
        {
            Int32 value = (Int32)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0], null);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    Int32 nextValue = (Int32)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index], null);
                    if (value != nextValue) return null;
                }
            }
            return value;
        }

        private void ApplyNewValue()
        {
            // Only edits made since the last apply are handled. The flag is cleared first, so the
            // LostFocus raised after Enter clears focus finds nothing pending and does not apply
            // twice.
            if (!this.textBox.IsChanged) return;
            this.textBox.IsChanged = false;

            // A blank box over a mixed selection was left blank by the user, so there is nothing
            // to apply. A blank box over a known value goes on to the failed parse below.
            if (String.IsNullOrEmpty(this.textBox.Text) && !this.oldValue.HasValue) return;

            Int32 newValue;
            // Text such as "12a", or "3000000000" (beyond Int32), fails to parse; the error is
            // shown and the box returns to the old value, or to blank for a mixed selection.
            if (!Int32.TryParse(this.textBox.Text, out newValue))
            {
                PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                this.textBox.Text = !this.oldValue.HasValue ? "" : this.oldValue.ToString();
                this.textBox.IsChanged = false;
                return;
            }
            // A null oldValue never equals an int, so a mixed selection is always written.
            if (this.oldValue == newValue) return;

            // Only the lower bound is checked, because Int32 cannot exceed 2147483647. For
            // example, From1To2147483647 with 0 shows the error and restores the box. With no
            // details attribute, any Int32 is accepted.
            if (this.property.DetailsAttribute != null)
            {
                switch (this.property.DetailsAttribute.PermissibleNumberValues)
                {
                    case StiPermissibleNumberValues.All:
                        break;

                    case StiPermissibleNumberValues.From0To2147483647:
                        if (newValue < 0)
                        {
                            PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                            this.textBox.Text = !this.oldValue.HasValue ? "" : this.oldValue.ToString();
                            this.textBox.IsChanged = false;
                            return;
                        }
                        break;

                    case StiPermissibleNumberValues.From1To2147483647:
                        if (newValue < 1)
                        {
                            PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                            this.textBox.Text = !this.oldValue.HasValue ? "" : this.oldValue.ToString();
                            this.textBox.IsChanged = false;
                            return;
                        }
                        break;

                    case StiPermissibleNumberValues.From2To2147483647:
                        if (newValue < 2)
                        {
                            PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                            this.textBox.Text = !this.oldValue.HasValue ? "" : this.oldValue.ToString();
                            this.textBox.IsChanged = false;
                            return;
                        }
                        break;
                }
            }

            // Every selected object gets the same value, so a mixed selection becomes uniform.
            foreach (object obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue, null);
            }

            bool isPage = false;
            bool isComponent = false;
            bool isReportCache = false;
            // UpdateReport gets true flags only for Width or Height; isPage also needs the first
            // selected object to be a StiPage. Every other property passes all false.
            if (this.property.Name == "Width" || this.property.Name == "Height")
            {
                isReportCache = true;
                isComponent = true;
                if (this.objs[0] is Stimulsoft.Report.Components.StiPage)
                {
                    isPage = true;
                }
            }
            this.propertyState.Shell.UpdateReport(isPage, isComponent, false, isReportCache);
            // The old value passed here may be null for a mixed selection. Caching newValue
            // afterwards makes the next edit compare against what was just written.
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue);
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Enter applies the edit, then clears both keyboard focus and the logical focus in the
        /// box's focus scope. Any other key, even an arrow key, marks the box as edited.
        /// </summary>
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                e.Handled = true;
                this.ApplyNewValue();
                System.Windows.Input.Keyboard.ClearFocus();
                System.Windows.Input.FocusManager.SetFocusedElement(System.Windows.Input.FocusManager.GetFocusScope(this.textBox), null);
            }
            else this.textBox.IsChanged = true;
        }

        /// <summary>
        /// Applies only when an edit is pending; after Enter the flag is already cleared.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.textBox.IsChanged) return;
            e.Handled = true;
            this.ApplyNewValue();
        }
        #endregion
    }
}
