/*
 * Edits a Guid-typed property shared by one or more selected objects, read and written by
 * reflection under the property's name. The constructor shows the Guid the objects share, or
 * leaves the box empty when they differ. Typing marks the box as changed, and Enter or losing
 * focus commits the edit through ApplyNewValue. ApplyNewValue parses the text, writes the Guid to
 * every object and notifies the shell. The oldValue field carries the last committed value between
 * these calls.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    #region StiGuidPropertyControl

    /// <summary>
	/// Interaction logic for StiGuidPropertyControl.xaml
	/// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiGuidPropertyControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;

        /// <summary>
        /// Lower-case string form of the Guid that all objects share, or null when their values
        /// differ; ApplyNewValue compares the new value against it to skip writes that change
        /// nothing.
        /// </summary>
        private string oldValue;
        #endregion

        public StiGuidPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = this.GetActualValue();
            if (this.oldValue != null) this.textBox.Text = this.oldValue.ToString();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #region Methods
        /// <summary>
        /// Returns the shared Guid as a string, or null as soon as one object differs from the
        /// first; for example, objects holding A, A and B give null.
        /// </summary>
        private string GetActualValue()
        {
            Guid newValue = (Guid)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);
            if (this.objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    Guid obj = (Guid)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
                    if (newValue != obj) return null;
                }
            }
            return newValue.ToString();
        }

        private void ApplyNewValue()
        {
            // Clearing the flag before any work means the LostFocus raised by Keyboard.ClearFocus
            // after Enter finds IsChanged false and does not apply the same edit twice.
            if (!this.textBox.IsChanged) return;
            this.textBox.IsChanged = false;

            // An empty box over a mixed selection is left alone; an empty box over a shared value
            // still goes to TryParse, fails and is reverted.
            if (string.IsNullOrEmpty(this.textBox.Text) && this.oldValue == null) return;
            Guid newValue;

            if (!Guid.TryParse(this.textBox.Text, out newValue))
            {
                PropertyGridV2Helper.ShowError(propertyState.Shell);
                // A bad entry is replaced by the last committed text, and the flag is reset again
                // because setting Text does not count as a user edit here.
                this.textBox.Text = (this.oldValue == null) ? "" : this.oldValue.ToString();
                this.textBox.IsChanged = false;
                return;
            }

            // Both sides use Guid.ToString's default form, so retyping the same Guid in upper case
            // or with braces is recognised as no change.
            if (this.oldValue == newValue.ToString()) return;

            foreach (var obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }

            this.propertyState.Shell.UpdateReport(this.propertyState, false);
            // Runs after UpdateReport; it receives the old string, which is null for a mixed
            // selection, and the new Guid as a boxed value.
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);

            this.oldValue = newValue.ToString();
        }
        #endregion

        #region Handlers
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the edit and drops keyboard focus, and any other key marks the text as
            // edited.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.ApplyNewValue();

                // Clearing both the keyboard focus and the logical focus in the scope takes the
                // caret out of the box after the commit.
                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this.textBox), null);
            }
            else this.textBox.IsChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // A focus loss without typing leaves the objects untouched.
            if (!this.textBox.IsChanged) return;
            e.Handled = true;
            this.ApplyNewValue();
        }
        #endregion
    }
    #endregion
}
