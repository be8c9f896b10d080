/*
 * A label-based warning control that exposes its image through the Icon dependency property, so
 * templates can bind to it. At run time the constructor loads the Default theme and sets Icon to a
 * 64-pixel warning image. In the designer the constructor returns at once, so neither the theme
 * nor the icon is loaded there.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Accounts.Wpf;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class ErrorControl : Label, IStiAccountV2Control
    {
        #region Fields

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(ErrorControl));

        #endregion

        #region Properties

        public BitmapImage Icon
        {
            get
            {
                return (BitmapImage)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the fixed identifier for this control type.
        /// </summary>
        public StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.ErrorControl;

        #endregion

        public ErrorControl()
        {
            // Returning early means a designer instance has no theme and a null Icon.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);

            Icon = StiAccountImages.ToWpfBitmapImage(StiAccountImages.MessageBox.Warning64());
        }
    }
}
