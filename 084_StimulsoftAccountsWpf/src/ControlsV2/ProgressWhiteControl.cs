/*
 * Shows a white progress marker image and exposes an IsActive flag, which defaults to false, for
 * the control's template. The bitmap is built once into a static field on the first construction
 * outside the designer. Every later instance reuses that same BitmapImage. In the designer the
 * constructor returns early, so Bitmap is left unset.
 */
using Stimulsoft.Accounts.Wpf.Images;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class ProgressWhiteControl : Control, IStiAccountV2Control
    {
        public static readonly DependencyProperty IsActiveProperty = 
            DependencyProperty.Register("IsActive", typeof(bool), typeof(ProgressWhiteControl), new PropertyMetadata(false));

        public static readonly DependencyProperty BitmapProperty = 
            DependencyProperty.Register("Bitmap", typeof(BitmapImage), typeof(ProgressWhiteControl));

        /// <summary>
        /// Shared by all instances. It is filled lazily by the constructor and is never reset.
        /// </summary>
        private static BitmapImage source;

        public ProgressWhiteControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);

            if (source == null)
                source = StiAccountImages.ToWpfBitmapImage(StiAccountImages.ProgressMarker.ProgressMarkerWhite());

            Bitmap = source;
        }

        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.ProgressWhiteControl;
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public BitmapImage Bitmap
        {
            get { return (BitmapImage)GetValue(BitmapProperty); }
            set { SetValue(BitmapProperty, value); }
        }
    }
}
