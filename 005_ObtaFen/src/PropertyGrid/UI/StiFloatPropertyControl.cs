/*
 * Edits a float property of one or more selected objects in a text box. The constructor shows the
 * common value, or leaves the box empty when the values differ. Typing sets IsChanged, and Enter
 * or losing focus runs ApplyNewValue. That method parses the text, checks the range the property's
 * details attribute demands, writes the value to every object and refreshes the report. Bad input
 * shows an error and restores the previous text.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiFloatPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiFloatPropertyControl : UserControl
    {
        #region Fields
        StiPropertyState propertyState;
        StiPropertyDetails property;
        object[] objs;
        /// <summary>
        /// Last value read or applied; null when the selected objects differ.
        /// </summary>
        float? oldValue;
        #endregion

        #region Methods
        /// <summary>
        /// Reads the property from each object and returns null as soon as one differs from the
        /// first; values 10, 10, 12 give null.
        /// </summary>
        private float? GetActualValue()
        {
            var actualValue = (float)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    var value = (float)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    if (actualValue != value) return null;
                }
            }
            return actualValue;
        }

        private void ApplyNewValue()
        {
            // The flag is cleared first, so a second trigger, such as the focus loss that follows
            // Enter, does nothing.
            if (!textBox.IsChanged) return;
            textBox.IsChanged = false;
            // An empty box over a mixed selection is left as it is instead of being treated as a
            // parse error.
            if (string.IsNullOrEmpty(textBox.Text) && !oldValue.HasValue) return;

            float val;
            // float.TryParse uses the current culture, so the decimal separator depends on it.
            // With oldValue 5 and the text "abc", the error is shown and "5" is put back.
            if (!float.TryParse(textBox.Text, out val))
            {
                PropertyGridV2Helper.ShowError(propertyState.Shell);
                this.textBox.Text = !oldValue.HasValue ? "" : oldValue.ToString();
                textBox.IsChanged = false;
                return;
            }

            // When oldValue is null the lifted comparison is false, so any parsed value is
            // written.
            if (oldValue == val) return;

            var detailsAttribute = this.property.DetailsAttribute;
            if (detailsAttribute != null)
            {
                switch (detailsAttribute.PermissibleNumberValues)
                {
                    case Stimulsoft.Base.Design.StiPermissibleNumberValues.Any:
                        break;

                    case Stimulsoft.Base.Design.StiPermissibleNumberValues.ZeroOrGreaterValues:
                        if (val < 0)
                        {
                            PropertyGridV2Helper.ShowError(this.propertyState.Shell);

                            this.textBox.Text = !oldValue.HasValue ? "" : oldValue.ToString();
                            textBox.IsChanged = false;
                            return;
                        }
                        break;

                    case Stimulsoft.Base.Design.StiPermissibleNumberValues.PositiveZeroOrGreaterValues:
                        if (val >= 0) break;

                        PropertyGridV2Helper.ShowError(this.propertyState.Shell);

                        this.textBox.Text = !oldValue.HasValue ? "" : oldValue.ToString();
                        textBox.IsChanged = false;
                        return;

                    case Stimulsoft.Base.Design.StiPermissibleNumberValues.PositiveValues:
                        // Here "positive" means greater than zero, so 0 is rejected. The negated
                        // comparison also rejects NaN, which TryParse can yield.
                        if (!(val > 0))
                        {
                            PropertyGridV2Helper.ShowError(this.propertyState.Shell);

                            this.textBox.Text = !oldValue.HasValue ? "" : oldValue.ToString();
                            textBox.IsChanged = false;
                            return;
                        }
                        break;
                }
            }

            foreach (var obj in objs)
            {
                obj.GetType().GetProperty(property.Name).SetValue(obj, val);
            }

            // Only the four geometry properties request a wider report update; the page flag also
            // needs the first object to be a page.
            bool isReportChanged = this.property.Name == "Width" || this.property.Name == "Height" || this.property.Name == "Left" || this.property.Name == "Top";
            bool isPageStartReportChanged = isReportChanged && objs[0] is StiPage;
            bool isPageReportChanged = isReportChanged;
            this.propertyState.Shell.UpdateReport(isPageStartReportChanged, isPageReportChanged, false, isReportChanged, false);
            // The notification passes the previous value, which is null after a mixed selection.
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, val, null);
            this.oldValue = val;
        }
        #endregion

        #region Handlers
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.ApplyNewValue();
                // Clearing focus raises LostFocus, but ApplyNewValue has already cleared
                // IsChanged, so the value is not applied twice.
                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                return;
            }
            // Any key other than Enter, navigation keys included, marks the box as edited;
            // ApplyNewValue then drops an unchanged value at its equality check.
            textBox.IsChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.textBox.IsChanged) return;
            e.Handled = true;
            ApplyNewValue();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.textBox.IsChanged = true;
        }
        #endregion

        #region Builder
        public StiFloatPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = this.GetActualValue();
            // For a mixed selection the box stays empty.
            if (this.oldValue.HasValue)
                this.textBox.Text = this.oldValue.ToString();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion
    }
}
