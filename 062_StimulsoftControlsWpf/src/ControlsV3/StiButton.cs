/*
 * The base button for most of the StiButton-family controls in this folder. It loads its theme on
 * construction, adds a CornerRadius dependency property and exposes a virtual GetV3ID that
 * subclasses override to report their own ID.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiButton : Button, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public StiButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiButton;
        }
        #endregion

        #region Properties
        /// <summary>
        /// No metadata is given, so the default is a CornerRadius of 0 on all corners.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StiButton));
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
