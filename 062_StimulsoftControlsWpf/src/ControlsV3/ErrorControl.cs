/*
 * A templated control that holds an icon and a text as dependency properties, so a theme template
 * can bind to both. Callers set the text. The icon is filled in once, on the first Loaded event,
 * with the small warning image from StiControlsWpfImages converted to a BitmapImage.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class ErrorControl : Control, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.ErrorControl;
        }

        #endregion

        #region Properties

        #region Icon

        public static readonly DependencyProperty IconProperty =
           DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(ErrorControl));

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

        #region Text

        public static readonly DependencyProperty TextProperty =
           DependencyProperty.Register("Text", typeof(string), typeof(ErrorControl));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        #endregion

        #endregion

        #region Constructor

        public ErrorControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            // Icon stays null from construction until the first Loaded event.
            this.Loaded += this.This_Loaded;
        }

        #endregion

        #region Event Handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes the handler run only once, so unloading and reloading the
            // control does not replace an Icon that a caller set after the first load.
            this.Loaded -= this.This_Loaded;

            // Any Icon assigned before the first load is overwritten by this warning image.
            this.Icon = StiControlsWpfImages.Actions.Warning(StiImageSize.Small).ToBitmapImage();
        }

        #endregion
    }
}
