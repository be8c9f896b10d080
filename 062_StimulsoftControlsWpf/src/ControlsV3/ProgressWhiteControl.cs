/*
 * Displays a white progress marker whose image is drawn once in the constructor from
 * ProgressMarkerWhite. Unlike the other progress controls, it has no Loaded handler and does not
 * track theme colors. IsActive is a plain flag with an explicit false default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.Images;
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public class ProgressWhiteControl : Control, IStiWpfV3Control
    {
        public ProgressWhiteControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            // SetValue is called directly on BitmapProperty, which is already registered because
            // static initializers run before the first instance constructor.
            this.SetValue(BitmapProperty, StiControlsWpfImages.Progress.ProgressMarkerWhite(StiImageSize.Small).ToBitmapImage());
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.ProgressWhiteControl;
        }

        #region Properties
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(ProgressWhiteControl), new PropertyMetadata(false));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
        #endregion
                
        #region Properties
        public static readonly DependencyProperty BitmapProperty = DependencyProperty.Register("Bitmap", typeof(BitmapImage), typeof(ProgressWhiteControl), null);

        public BitmapImage Bitmap
        {
            get { return (BitmapImage)this.GetValue(BitmapProperty); }
            set { SetValue(BitmapProperty, value); }
        }
        #endregion
    }
}
