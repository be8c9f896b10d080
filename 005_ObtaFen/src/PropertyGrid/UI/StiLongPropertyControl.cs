/*
 * Edits one Int64 property across the selected objects with the same flow as the Int32 editor. The
 * constructor shows the shared value read by reflection, or leaves the box blank when objects
 * differ. Enter or loss of focus runs ApplyNewValue, which parses, range-checks, writes to every
 * object and notifies the shell. The shell is refreshed through the UpdateReport overload that
 * takes the property state.
 */
using Stimulsoft.Base.Design;
using System;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiLongPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiLongPropertyControl : System.Windows.Controls.UserControl
    {
        #region class Fields
        private PropertyGrid.StiPropertyState propertyState;
        private PropertyGrid.StiPropertyDetails property;
        private System.Object[] objs;
        /// <summary>
        /// Shared value of the selection, or null when objects differ. It drives restoring the box
        /// after errors and the skip when nothing changed.
        /// </summary>
        private Int64? oldValue;
        #endregion

        public StiLongPropertyControl(
            PropertyGrid.StiPropertyState propertyState, PropertyGrid.StiPropertyDetails property, System.Object[] objs)
        {
            this.InitializeComponent();

            // Save properties
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = GetActualValue();
            if (this.oldValue.HasValue)
            {
                this.textBox.Text = this.oldValue.ToString();
            }
            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #region Methods
        /// <summary>
        /// Returns objs[0]'s value unless a later object differs, in which case it returns null: 8,
        /// 8 gives 8, and 8, 9 gives null. The property must return an Int64 for the unboxing cast
        /// to succeed.
        /// </summary>
        private Int64? GetActualValue()
        {
            Int64 value = (Int64)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0], null);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    Int64 nextValue = (Int64)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index], null);
                    if (value != nextValue) return null;
                }
            }
            return value;
        }

        private void ApplyNewValue()
        {
            // Clearing the flag first keeps the LostFocus that follows Enter from applying again.
            if (!this.textBox.IsChanged) return;
            this.textBox.IsChanged = false;

            // Blank text over a mixed selection means no edit; blank text over a known value fails
            // the parse below and is restored.
            if (String.IsNullOrEmpty(this.textBox.Text) && !this.oldValue.HasValue) return;

            Int64 newValue;
            // Parsing is to Int64, so "3000000000" is accepted here, while text such as "abc"
            // shows the error and restores the box.
            if (!Int64.TryParse(this.textBox.Text, out newValue))
            {
                PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                this.textBox.Text = !this.oldValue.HasValue ? "" : this.oldValue.ToString();
                this.textBox.IsChanged = false;
                return;
            }
            // A null oldValue never matches, so a mixed selection is always written.
            if (this.oldValue == newValue) return;

            if (this.property.DetailsAttribute != null)
            {
                // Only lower bounds are checked, even though the names end at 2147483647. An Int64
                // such as 5000000000 therefore passes any of these cases.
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

            // Writes the same value to all selected objects by reflection.
            foreach (object obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue, null);
            }

            this.propertyState.Shell.UpdateReport(this.propertyState);
            // Notifies with the previous value, which may be null, then caches the new one.
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue);
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Enter applies and drops keyboard and logical focus; any other key marks the box as
        /// edited.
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
        /// Ignores focus loss unless an edit is pending.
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
