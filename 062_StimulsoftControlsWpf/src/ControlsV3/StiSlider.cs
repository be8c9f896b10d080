/*
 * A Slider that loads its V3 theme in the constructor and reports the slider's constant V3 control
 * ID. It is unsealed, so subclasses inherit both.
 */
using System.ComponentModel;
using System.Windows.Controls;

#pragma warning disable 1591

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiSlider : Slider, IStiWpfV3Control
    {
        public StiSlider()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control
        /// <summary>
        /// Returns the same constant for every instance.
        /// </summary>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiSlider;
        }
        #endregion IStiWpfV3Control
    }
}
