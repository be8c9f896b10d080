/*
 * Edits a nullable float property on one or more selected objects with a check box and a text box.
 * The check box decides whether the property holds a value: unchecking writes null to all objects
 * at once, while checking only enables the text box. Typed text is committed on Enter or on losing
 * focus, and only when a keystroke has set the text box's IsChanged flag. Each commit parses the
 * text, checks sign limits from the property's details attribute, writes by reflection, refreshes
 * the report and raises a change notice.
 */
using ObtaFen.Services;
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Design;
using ObtaFen;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiNullableFloatPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Last committed value, used to skip unchanged commits, to restore the text after rejected
        /// input and as the old value in notices.
        /// </summary>
        private float? oldValue;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the shared value, or null when any object differs; the cast expects each
        /// property value to be a boxed float or null.
        /// </summary>
        float? GetActualValue()
        {
            float? value = (float?)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);

            if (this.objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    float? newValue = (float?)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
                    if (value != newValue)
                    {
                        return null;
                    }
                }
            }
            return value;
        }

        private void ApplyNewValue()
        {
            bool isPage;
            bool isWidth;
            bool isHeight;

            // This branch runs before the IsChanged check, so unchecking clears every object even
            // if nothing was typed.
            if (this.checkBoxNullable.IsChecked == false)
            {
                foreach (object obj in this.objs)
                {
                    obj.GetType().GetProperty(this.property.Name).SetValue(obj, null);
                }

                // The property name decides which parts of the report get refreshed. isHeight and
                // isPage follow the name alone, while isWidth also needs the first object to be a
                // page. For Width on a page all three are true; for Left on a non-page object only
                // isWidth is false.
                isPage =
                    this.property.Name == "Width" ||
                    this.property.Name == "Height" ||
                    this.property.Name == "Left" ||
                    this.property.Name == "Top";

                isWidth =
                    isPage && this.objs[0] is StiPage;

                isHeight = isPage;
                this.propertyState.Shell.UpdateReport(isWidth, isHeight, false, isPage, false);
                this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, null, null);
                this.oldValue = null;

                return;
            }

            // Resetting the flag here stops the LostFocus that follows an Enter commit from
            // applying the same text twice.
            if (!this.textBox.IsChanged) return;
            this.textBox.IsChanged = false;

            // An empty box over an unset value is not an error. An empty box over a set value
            // fails parsing below, and the old text comes back.
            if (string.IsNullOrEmpty(this.textBox.Text) && this.oldValue == null) return;

            float newValue;
            // float.TryParse with no culture argument follows the current culture's number format.
            if (!float.TryParse(this.textBox.Text, out newValue))
            {
                PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                // Restoring the text and clearing IsChanged keeps the rejected text from being
                // retried on the next focus loss.
                this.textBox.Text = this.oldValue == null ? "" : this.oldValue.ToString();
                this.textBox.IsChanged = false;
                return;
            }

            // Comparing a float? with a float is false while oldValue is null, so the first value
            // after enabling is always written.
            if (this.oldValue == newValue) return;

            // Without a details attribute, any parsed number is accepted, including negatives.
            if (this.property.DetailsAttribute != null)
            {
                switch (this.property.DetailsAttribute.PermissibleNumberValues)
                {
                    case StiPermissibleNumberValues.OnlyPositiveIncludingZero:
                        if (newValue < 0)
                        {
                            PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                            this.textBox.Text = this.oldValue == null ? "" : this.oldValue.ToString();
                            this.textBox.IsChanged = false;
                            return;
                        }
                        break;

                    case StiPermissibleNumberValues.OnlyPositiveNotIncludingZero:
                        if (!(newValue >= 0))
                        {
                            PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                            this.textBox.Text = this.oldValue == null ? "" : this.oldValue.ToString();
                            this.textBox.IsChanged = false;
                            return;
                        }
                        break;

                    // OnlyNegative rejects zero as well as positive numbers.
                    case StiPermissibleNumberValues.OnlyNegative:
                        if (!(newValue < 0))
                        {
                            PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                            this.textBox.Text = this.oldValue == null ? "" : this.oldValue.ToString();
                            this.textBox.IsChanged = false;
                            return;
                        }
                        break;
                }
            }

            foreach (object obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }

            isPage =
                this.property.Name == "Width" ||
                this.property.Name == "Height" ||
                this.property.Name == "Left" ||
                this.property.Name == "Top";

            isWidth =
                isPage && this.objs[0] is StiPage;

            isHeight = isPage;
            this.propertyState.Shell.UpdateReport(isWidth, isHeight, false, isPage, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Enter commits and drops keyboard focus. Any other key just marks the text as changed,
        /// including keys that leave the text as it was.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.ApplyNewValue();

                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this.textBox), null);
            }
            else
            {
                this.textBox.IsChanged = true;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.textBox.IsChanged) return;
            e.Handled = true;
            this.ApplyNewValue();
        }

        /// <summary>
        /// Enables typing only while checked, then commits. A fresh check with no pending typing
        /// reaches the IsChanged test and writes nothing.
        /// </summary>
        private void CheckBoxNullable_CheckedChanged(object sender, System.EventArgs e)
        {
            this.textBox.IsEnabled = this.checkBoxNullable.IsChecked == true;
            this.ApplyNewValue();
        }
        #endregion

        public StiNullableFloatPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            // The check box is set before its handler is attached, so building the initial state
            // does not write to the objects.
            this.oldValue = this.GetActualValue();
            if (this.oldValue != null)
            {
                this.textBox.Text = this.oldValue.ToString();
                this.checkBoxNullable.IsChecked = true;
            }
            else
            {
                this.checkBoxNullable.IsChecked = false;
                this.textBox.IsEnabled = false;
            }
            this.checkBoxNullable.CheckedChanged += this.CheckBoxNullable_CheckedChanged;

            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, propertyState.Shell);
        }
    }
}
