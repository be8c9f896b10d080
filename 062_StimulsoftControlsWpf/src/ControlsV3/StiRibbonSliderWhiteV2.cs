/*
 * A ribbon slider, reporting its own control ID, with a rectangle marker that snaps Value to 100
 * on a left mouse press. The marker is found and wired in OnApplyTemplate. From then on,
 * OnValueChanged hides it while Value is strictly inside 96 to 104 and shows it outside that
 * range, caching the last visibility so the part is updated only when it differs.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiRibbonSliderWhiteV2 :
        System.Windows.Controls.Slider,
        IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// Optional reset marker from the template; while it is null, OnValueChanged does no
        /// visibility work.
        /// </summary>
        private System.Windows.Shapes.Rectangle PART_Button100;
        /// <summary>
        /// Cached marker visibility used to detect an actual change before the part is updated.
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
            return StiWpfV3ControlID.StiRibbonSliderWhiteV2;
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            PART_Button100 = GetTemplateChild("PART_Button100") as System.Windows.Shapes.Rectangle;
            if (PART_Button100 != null)
            {
                // The unsubscribe-then-subscribe pair prevents a second handler on the same
                // rectangle when the template is applied again.
                PART_Button100.MouseLeftButtonDown -= Button100_Click;
                PART_Button100.MouseLeftButtonDown += Button100_Click;

                // Exclusive range check: Value 103.5 hides the marker, while exactly 104 leaves it
                // visible.
                this.button100Visibility = (Value > 96.0 && Value < 104.0) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
                PART_Button100.Visibility = this.button100Visibility;
            }
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            if (PART_Button100 != null)
            {
                // Value already holds newValue here; for example, dragging from 100 to 110 turns
                // Hidden into Visible.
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
        /// Marks the press handled so it does not bubble further, then sets Value to 100, which
        /// lands inside the range and hides the marker.
        /// </summary>
        private void Button100_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
            Value = 100;
        }
        #endregion

        /// <summary>
        /// Loads the theme for this control when it is constructed.
        /// </summary>
        public StiRibbonSliderWhiteV2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
