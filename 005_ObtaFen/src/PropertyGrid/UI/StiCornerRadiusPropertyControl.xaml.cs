/*
 * Edits the four corners of a StiCornerRadius through four text boxes, committing a corner on
 * Enter or when its box loses focus after a keystroke. TrySetNewValue parses the text, restores
 * the stored corner on unparsable input, clamps negatives to zero and writes a changed value into
 * actualValue. It then updates the report, invokes the details update and raises a global change.
 * Each box's IsChanged flag marks a pending edit, so focus loss without typing does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiCornerRadiusPropertyControl
    {
        #region Fields
        private StiPropertyState propDetails;
        private PropertyGridV2Details details;
        /// <summary>
        /// Corner values typed by the user are written into this field, and the stored values are
        /// read from it to restore bad input.
        /// </summary>
        private StiCornerRadius actualValue;
        #endregion

        #region Methods
        private void TrySetNewValue(StiTextBox textBox, bool showError = false)
        {
            // Clearing the flag first means a LostFocus that follows an Enter commit returns early
            // instead of applying the value again.
            textBox.IsChanged = false;
            float value;
            // float.TryParse uses the current culture; text such as "abc" fails and the box gets
            // its stored corner back.
            if (!float.TryParse(textBox.Text, out value))
            {
                if (textBox == this.textBoxTopLeft)
                {
                    this.textBoxTopLeft.Text = this.actualValue.TopLeft.ToString();
                } else if (textBox == this.textBoxTopRight)
                {
                    this.textBoxTopRight.Text = this.actualValue.TopRight.ToString();
                } else if (textBox == this.textBoxBottomRight)
                {
                    this.textBoxBottomRight.Text = this.actualValue.BottomRight.ToString();
                } else if (textBox == this.textBoxBottomLeft)
                {
                    this.textBoxBottomLeft.Text = this.actualValue.BottomLeft.ToString();
                }

                // The error is shown only on the Enter path; losing focus restores the text
                // silently.
                if (showError)
                    PropertyGridV2Helper.ShowError(this.propDetails.Shell);

                return;
            }
            // For example "-3" becomes 0 with the box reset to "0", and the error is shown even
            // when showError is false.
            if (value < 0f)
            {
                value = 0f;
                textBox.Text = "0";
                PropertyGridV2Helper.ShowError(this.propDetails.Shell);
            }

            var oldValue = 0f;
            if (textBox == this.textBoxTopLeft)
            {
                oldValue = this.actualValue.TopLeft;
            } else if (textBox == this.textBoxTopRight)
            {
                oldValue = this.actualValue.TopRight;
            } else if (textBox == this.textBoxBottomRight)
            {
                oldValue = this.actualValue.BottomRight;
            } else if (textBox == this.textBoxBottomLeft)
            {
                oldValue = this.actualValue.BottomLeft;
            }

            // Entering the value a corner already holds, say 5 over 5, skips the update and
            // notification.
            if (oldValue != value)
            {
                if (textBox == this.textBoxTopLeft)
                {
                    this.actualValue.TopLeft = value;
                } else if (textBox == this.textBoxTopRight)
                {
                    this.actualValue.TopRight = value;
                } else if (textBox == this.textBoxBottomRight)
                {
                    this.actualValue.BottomRight = value;
                } else if (textBox == this.textBoxBottomLeft)
                {
                    this.actualValue.BottomLeft = value;
                }

                this.propDetails.Shell.UpdateReport(this.propDetails, false);
                this.details.InvokeUpdate();

                // Passes the current value as both the old and the new argument.
                this.propDetails.Shell.OnGlobalChangeValue(this.details.PropName, this.actualValue, this.actualValue, null);
            }
        }
        #endregion

        #region Handlers
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var textBox = (StiTextBox)sender;
            // Enter commits with error display, then clears keyboard focus and the focused element
            // of the focus scope.
            if (e.Key is Key.Return)
            {
                e.Handled = true;
                TrySetNewValue(textBox, true);
                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
            } else
            {
                // Any other key marks the box as holding an uncommitted edit for LostFocus.
                textBox.IsChanged = true;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (StiTextBox)sender;
            if (!textBox.IsChanged)
                return;

            TrySetNewValue(textBox);
        }
        #endregion

        public StiCornerRadiusPropertyControl(StiPropertyState propDetails, object value, string propName, StiCornerRadius actualValue)
        {
            this.InitializeComponent();
            this.propDetails = propDetails;
            this.details = new PropertyGridV2Details(null, value, propName);
            this.actualValue = actualValue;

            this.textBoxTopLeft.Text = actualValue.TopLeft.ToString();
            this.textBoxTopRight.Text = actualValue.TopRight.ToString();
            this.textBoxBottomRight.Text = actualValue.BottomRight.ToString();
            this.textBoxBottomLeft.Text = actualValue.BottomLeft.ToString();

            this.labelName.Text = PropertyGridV2Helper.GetLocalizeProperty(propName);
            this.labelName.Tag = this.details;
            // A single space gives the label a non-null tooltip, which WPF requires before it
            // raises ToolTipOpening.
            this.labelName.ToolTip = " ";
            this.labelName.ToolTipOpening += StiPropertyGridUIHelper.LabelName_ToolTipOpening;
        }
    }
}
