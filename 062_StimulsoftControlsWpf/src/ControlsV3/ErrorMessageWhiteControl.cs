/*
 * Error popup variant that shows a 32-pixel information image. It overrides GetIcon to return that
 * image, also stores a separately converted copy of it in the InfoIcon dependency property when
 * constructed, and reports its own V3 control ID.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class ErrorMessageWhiteControl : ErrorMessageControl
    {
        #region IStiWpfV3Control
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.ErrorMessageWhiteControl;
        }
        #endregion

        #region Properties
        public BitmapImage InfoIcon
        {
            get { return (BitmapImage)GetValue(InfoIconProperty); }
            set { SetValue(InfoIconProperty, value); }
        }
        public static readonly DependencyProperty InfoIconProperty =
            DependencyProperty.Register("InfoIcon", typeof(BitmapImage), typeof(ErrorMessageWhiteControl));
        #endregion

        #region Methods
        protected override BitmapImage GetIcon()
        {
            return StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Actions.Information(StiImageSize.Size32));
        }
        #endregion

        public ErrorMessageWhiteControl() : base()
        {
            // Each call to ToBitmapImage builds a new image, so InfoIcon holds its own instance,
            // not the one GetIcon returns. It is filled before any XAML or caller can set it, so a
            // value assigned later replaces it.
            SetValue(InfoIconProperty, StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Actions.Information(StiImageSize.Size32)));
        }
    }
}
