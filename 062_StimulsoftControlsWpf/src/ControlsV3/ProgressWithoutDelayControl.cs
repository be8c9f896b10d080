/*
 * Displays a themed progress marker drawn from ProgressMarker and redraws it when the theme colors
 * change. It matches ProgressControl except that it is sealed, reports its own id, gives IsActive
 * an explicit false default and makes UpdateIcon internal. Loaded draws the image and subscribes
 * to StiUXTheme.ActualColorChanged, Unloaded unsubscribes, and each notification reruns UpdateIcon
 * against the cached colors.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Theme;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class ProgressWithoutDelayControl : Control, IStiWpfV3Control
    {
        StiThemeAccentColor cacheAccentColor;
        System.Drawing.Color cacheSystemColor = System.Drawing.Color.Transparent;

        public ProgressWithoutDelayControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            this.Loaded += this.This_Loaded;
            this.Unloaded += this.This_Unloaded;
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.ProgressWithoutDelayControl;
        }

        #region Properties
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(ProgressWithoutDelayControl), new PropertyMetadata(false));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
        #endregion

        #region Properties
        public static readonly DependencyProperty BitmapProperty = DependencyProperty.Register("Bitmap", typeof(ImageSource), typeof(ProgressWithoutDelayControl), null);

        public ImageSource Bitmap
        {
            get { return (ImageSource)GetValue(BitmapProperty); }
            set { SetValue(BitmapProperty, value); }
        }
        #endregion

        /// <summary>
        /// Internal, so code in the same assembly can force a check. Only ActualColorChanged is
        /// subscribed here, so other theme changes take effect on the next call. A Bitmap is
        /// dropped when either cached color differs from the theme and is then rebuilt with both
        /// colors recorded; otherwise the call returns without work.
        /// </summary>
        internal void UpdateIcon()
        {
            if (this.Bitmap != null)
            {
                if (this.cacheAccentColor != StiUXTheme.AccentColor || this.cacheSystemColor != StiUXTheme.ActualColor)
                    this.Bitmap = null;
            }

            if (this.Bitmap != null)
                return;

            this.Bitmap = StiControlsWpfImages.Progress.ProgressMarker(StiImageSize.Small).ToBitmapImage();
            this.cacheAccentColor = StiUXTheme.AccentColor;
            this.cacheSystemColor = StiUXTheme.ActualColor;
        }

        /// <summary>
        /// Draws the image before subscribing, so the first notification finds the colors already
        /// cached and does nothing unless they really changed.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateIcon();

            StiUXTheme.ActualColorChanged += this.Theme_ActualSystemColorChanged;
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            StiUXTheme.ActualColorChanged -= this.Theme_ActualSystemColorChanged;
        }

        private void Theme_ActualSystemColorChanged(object sender, EventArgs e)
        {
            this.UpdateIcon();
        }
    }
}
