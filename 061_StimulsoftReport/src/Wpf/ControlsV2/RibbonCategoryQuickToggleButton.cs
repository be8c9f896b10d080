/*
 * Sealed push button that stores two bitmaps, one for its normal look and one for its pressed
 * look, as dependency properties that a template can bind to. When constructed outside a designer,
 * it loads its default-mode theme.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class RibbonCategoryQuickToggleButton : Button, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonCategoryQuickToggleButton;
        #endregion

        /// <summary>
        /// Defaults to null. It is registered without metadata, so setting it raises no layout or
        /// render invalidation from this class.
        /// </summary>
        public static readonly DependencyProperty ImageNormalProperty = DependencyProperty.Register("ImageNormal", typeof(BitmapImage), typeof(RibbonCategoryQuickToggleButton));
        public BitmapImage ImageNormal
        {
            get
            {
                return (BitmapImage)this.GetValue(ImageNormalProperty);
            }
            set
            {
                this.SetValue(ImageNormalProperty, value);
            }
        }

        /// <summary>
        /// Typed BitmapImage, so only bitmap images, not other ImageSource kinds, can be assigned.
        /// </summary>
        public static readonly DependencyProperty ImagePressedProperty = DependencyProperty.Register("ImagePressed", typeof(BitmapImage), typeof(RibbonCategoryQuickToggleButton));
        public BitmapImage ImagePressed
        {
            get
            {
                return (BitmapImage)this.GetValue(ImagePressedProperty);
            }
            set
            {
                this.SetValue(ImagePressedProperty, value);
            }
        }

        public RibbonCategoryQuickToggleButton()
        {
            // Skipped in a designer, so both images and the theme stay unapplied there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
