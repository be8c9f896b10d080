/*
 * A ribbon slider with a clickable template part that sets the value to 100. The part is hidden
 * while the value lies strictly between 96 and 104 and shown otherwise. OnApplyTemplate finds the
 * part and sets its first visibility, OnValueChanged keeps it in step, and the click handler
 * writes 100, which in turn hides it.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonSliderV2 : Slider, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Template part looked up in OnApplyTemplate. It is null when the template lacks it, and
        /// then all visibility handling is skipped.
        /// </summary>
        private Rectangle PART_Button100;

        /// <summary>
        /// Last visibility written to the part. OnValueChanged compares against it, so the property
        /// is written only when the value enters or leaves the band.
        /// </summary>
        private Visibility button100Visibility;
        #endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonSliderV2;
        }
        #endregion

        #region Methods

        public StiRibbonSliderV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.PART_Button100 = this.GetTemplateChild("PART_Button100") as Rectangle;

            if (this.PART_Button100 != null)
            {
                // Unsubscribing first keeps a single handler when the template is applied more
                // than once.
                this.PART_Button100.MouseLeftButtonDown -= new MouseButtonEventHandler(Button100_Click);
                this.PART_Button100.MouseLeftButtonDown += new MouseButtonEventHandler(Button100_Click);

                // Example: 98.5 or 100 gives Hidden, which keeps the layout slot, while exactly 96
                // or 104 gives Visible.
                this.button100Visibility = this.Value > 96 && this.Value < 104 ? Visibility.Hidden : Visibility.Visible;
                this.PART_Button100.Visibility = this.button100Visibility;
            }
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            if (this.PART_Button100 != null)
            {
                var visibility = this.Value > 96 && this.Value < 104 ? Visibility.Hidden : Visibility.Visible;
                if (this.button100Visibility != visibility)
                {
                    this.button100Visibility = visibility;
                    this.PART_Button100.Visibility = this.button100Visibility;
                }
            }

            base.OnValueChanged(oldValue, newValue);
        }
        private void Button100_Click(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops it bubbling up to the slider and its ancestors.
            e.Handled = true;

            this.Value = 100d;
        }
        #endregion
    }
}
