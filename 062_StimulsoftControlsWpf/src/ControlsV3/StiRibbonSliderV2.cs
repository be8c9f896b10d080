/*
 * A ribbon slider with a rectangle marker that resets Value to 100 when it is clicked.
 * OnApplyTemplate finds the marker and wires its left mouse press. OnValueChanged then keeps the
 * marker hidden while Value lies strictly between 96 and 104 and visible otherwise, remembering
 * the last visibility in a field so the part is touched only when its visibility changes.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiRibbonSliderV2 :
        System.Windows.Controls.Slider,
        IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// Rectangle part that acts as a reset button; when the template lacks it, value changes
        /// skip the visibility logic.
        /// </summary>
        private System.Windows.Shapes.Rectangle PART_Button100;
        /// <summary>
        /// Last visibility given to the marker, compared in OnValueChanged to skip repeated
        /// assignments.
        /// </summary>
        private System.Windows.Visibility button100Visibility;
        #endregion

        #region IStiWpfV3Control
        /// <summary>
        /// Gets an unique ID for current V3 control.
        /// </summary>
        /// <returns>ID of V3 control.</returns>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonSliderV2;
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            PART_Button100 = GetTemplateChild("PART_Button100") as System.Windows.Shapes.Rectangle;
            if (PART_Button100 != null)
            {
                // Removing the handler before adding it keeps a single handler when a repeated
                // template application finds the same rectangle.
                PART_Button100.MouseLeftButtonDown -= Button100_Click;
                PART_Button100.MouseLeftButtonDown += Button100_Click;

                // The bounds are exclusive: a Value of 97 hides the marker, while 96 and 104 show
                // it.
                this.button100Visibility = (Value > 96.0 && Value < 104.0) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
                PART_Button100.Visibility = this.button100Visibility;
            }
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            if (PART_Button100 != null)
            {
                // Value already equals newValue here, so the check uses the new position; for
                // example, moving from 90 to 100 switches the marker from Visible to Hidden.
                System.Windows.Visibility newButton100Visibility = (Value > 96.0 && Value < 104.0) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
                if (this.button100Visibility != newButton100Visibility)
                {
                    this.button100Visibility = newButton100Visibility;
                    PART_Button100.Visibility = this.button100Visibility;
                }
            }

            base.OnValueChanged(oldValue, newValue);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Handled keeps the press from reaching ancestor elements; setting Value to 100 runs
        /// OnValueChanged, which hides the marker.
        /// </summary>
        private void Button100_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
            Value = 100;
        }
        #endregion

        public StiRibbonSliderV2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
