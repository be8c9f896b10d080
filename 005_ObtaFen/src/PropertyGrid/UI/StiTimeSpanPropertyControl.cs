using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// The grid's editor of a TimeSpan property (the helper makes it for every property of that type): the value shared by
    /// the selected objects as text ("d.hh:mm:ss"), applied on Enter or when the box loses the focus.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiTimeSpanPropertyControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;

        private TimeSpan? oldValue;
        #endregion

        public StiTimeSpanPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            // No value when the selected objects differ: the box starts empty.
            this.oldValue = this.GetActualValue();
            if (this.oldValue != null) this.textBox.Text = this.oldValue.Value.ToString("c", CultureInfo.InvariantCulture);

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #region Methods
        private TimeSpan? GetActualValue()
        {
            var value = (TimeSpan)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);
            for (var index = 1; index < this.objs.Length; index++)
            {
                var other = (TimeSpan)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
                if (other != value) return null;
            }
            return value;
        }

        private void ApplyNewValue()
        {
            if (!this.textBox.IsChanged) return;
            this.textBox.IsChanged = false;

            if (string.IsNullOrEmpty(this.textBox.Text) && this.oldValue == null) return;

            if (!TimeSpan.TryParse(this.textBox.Text, CultureInfo.InvariantCulture, out var newValue))
            {
                PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                this.textBox.Text = this.oldValue == null ? "" : this.oldValue.Value.ToString("c", CultureInfo.InvariantCulture);
                this.textBox.IsChanged = false;
                return;
            }

            if (this.oldValue == newValue) return;

            foreach (var obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }

            this.propertyState.Shell.UpdateReport(this.propertyState, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);

            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.ApplyNewValue();

                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this.textBox), null);
            }
            else this.textBox.IsChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.textBox.IsChanged) return;
            e.Handled = true;
            this.ApplyNewValue();
        }
        #endregion
    }
}
