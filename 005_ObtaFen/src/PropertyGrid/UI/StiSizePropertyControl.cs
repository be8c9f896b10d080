/*
 * Edits a System.Drawing.Size property of one object, which the caller passes together with the
 * property name and the starting value. The value is shown as "width;height" integers.
 * TrySetNewValue parses the text, writes the new size by reflection, and notifies the shell with
 * the value read just before the write. Invalid text is replaced by the object's current size, and
 * an error is shown only when Enter triggered the attempt. Unlike the other rows, this one asks
 * the shell for no report update.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiSizePropertyControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Holds the shell used for notifications and error display.
        /// </summary>
        private StiPropertyState propDetails;
        /// <summary>
        /// Bundles the update delegate, the target object and the property name. It is also
        /// attached to the label.
        /// </summary>
        private PropertyGridV2Details details;
        #endregion

        #region Methods
        private void TrySetNewValue(bool showError = false)
        {
            this.textBox.IsChanged = false;

            // The property is looked up on the runtime type of the target object.
            PropertyInfo prop = details.Value.GetType().GetProperty(details.PropName);
            string[] tempSize = this.textBox.Text.Split(';');
            int width, height;

            if (tempSize.Length == 1)
            {
                // Integers only, so "12.5" fails and restores the current size. For example "8"
                // becomes 8 by 8 and "8;4" becomes 8 by 4.
                if (!int.TryParse(tempSize[0], out width))
                {                    
                    SetActualValue(showError);
                    return; 
                }

                // Read just before writing, so the notification carries the object's real previous
                // value rather than the constructor's starting value.
                object oldValue = prop.GetValue(details.Value);
                Size newSize = new Size(width, width);

                prop.SetValue(details.Value, newSize, null);

                this.propDetails.Shell.OnGlobalChangeValue(details.PropName, oldValue, newSize);
                return;
            }

            if (tempSize.Length == 2)
            {
                height = 0;
                
                if (!int.TryParse(tempSize[0], out width) || !int.TryParse(tempSize[1], out height))
                {
                    SetActualValue(showError);
                    return;
                }

                object oldValue = prop.GetValue(details.Value);
                Size newSize = new Size(width, height);

                prop.SetValue(details.Value, new Size(width, height), null);

                this.propDetails.Shell.OnGlobalChangeValue(details.PropName, oldValue, newSize);                
            }
        }

        private void SetActualValue(bool showError)
        {
            PropertyInfo prop = details.Value.GetType().GetProperty(details.PropName);
            // Restores from the object itself, not from any cached value.
            Size actualValue = (Size)prop.GetValue(details.Value, null);
            this.textBox.Text = actualValue.Width + ";" + actualValue.Height;
            if (showError)
                PropertyGridV2Helper.ShowError(this.propDetails.Shell);
        }
        #endregion

        #region Handlers.Events
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.textBox.IsChanged = true;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                // Enter passes true, so rejected input shows an error. Focus loss passes false and
                // restores silently.
                TrySetNewValue(true);
                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
            }
            else
            {
                this.textBox.IsChanged = true;
            }
        }

        private void TextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!this.textBox.IsChanged) return;
            e.Handled = true;
            TrySetNewValue(false);
        }
        #endregion

        #region Constructors
        public StiSizePropertyControl(StiPropertyState propDetails, object value, string propName, Size actualValue, PropertyGridV2UpdateDelegate method = null)
        {
            this.InitializeComponent();

            this.propDetails = propDetails;
            this.details = new PropertyGridV2Details(method, value, propName);

            this.textBox.Text = actualValue.Width + ";" + actualValue.Height;
            this.textBox.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);

            this.labelName.Text = PropertyGridV2Helper.GetLocalizeProperty(propName);
            this.labelName.Tag = this.details;
            // A non-null tooltip is needed for WPF to raise ToolTipOpening, so a space serves as a
            // placeholder that the handler can replace.
            this.labelName.ToolTip = " ";
            this.labelName.ToolTipOpening += StiPropertyGridUIHelper.LabelName_ToolTipOpening;
        }
        #endregion
    }
}
