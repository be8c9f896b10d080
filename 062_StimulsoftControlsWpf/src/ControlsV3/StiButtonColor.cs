/*
 * A button that loads its theme on construction, adds its own CornerRadius dependency property and
 * reports the StiButtonColor ID. It derives from Button directly, not from StiButton, so it does
 * not match StiButton in type checks and uses a separate property key.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiButtonColor : Button, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public StiButtonColor()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiButtonColor;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The default is a CornerRadius of 0, because no metadata is supplied.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StiButtonColor));
        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }
        #endregion

        #region Methods
        #endregion
    }
}
