/*
 * A button that stores two bitmaps, one for the normal state and one for the pressed state, as
 * dependency properties, and loads its theme on construction. It derives from Button rather than
 * ToggleButton, so it has no IsChecked state. Nothing in the class itself switches between the two
 * images.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiQuickToggleButton : Button, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public StiQuickToggleButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiQuickToggleButton;
        }
        #endregion

        #region Properties
        public BitmapImage ImageNormal
        {
            get
            {
                return (BitmapImage)GetValue(ImageNormalProperty);
            }
            set
            {
                SetValue(ImageNormalProperty, value);
            }
        }
        /// <summary>
        /// Both image properties have no metadata and start as null.
        /// </summary>
        public static readonly DependencyProperty ImageNormalProperty =
            DependencyProperty.Register("ImageNormal", typeof(BitmapImage), typeof(StiQuickToggleButton));

        public BitmapImage ImagePressed
        {
            get
            {
                return (BitmapImage)GetValue(ImagePressedProperty);
            }
            set
            {
                SetValue(ImagePressedProperty, value);
            }
        }
        public static readonly DependencyProperty ImagePressedProperty =
            DependencyProperty.Register("ImagePressed", typeof(BitmapImage), typeof(StiQuickToggleButton));
        #endregion
    }
}
