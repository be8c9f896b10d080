/*
 * Displays a themed progress marker drawn from ProgressMarker and keeps its image in step with the
 * theme, the same way the big variant does with ProgressMarker64. The constructor applies the
 * control theme and hooks Loaded and Unloaded. Loaded builds the image and subscribes to
 * StiUXTheme.ActualColorChanged, Unloaded unsubscribes, and each color change reruns UpdateIcon.
 * The cache fields record which colors the current Bitmap was drawn with.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Theme;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public class ProgressControl : Control, IStiWpfV3Control
    {
        /// <summary>
        /// These are the starting values the first UpdateIcon compares against when a Bitmap is
        /// already set; a null Bitmap is rebuilt whatever they hold.
        /// </summary>
        StiThemeAccentColor cacheAccentColor;
        System.Drawing.Color cacheSystemColor = System.Drawing.Color.Transparent;

        public ProgressControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            
            this.Loaded += this.This_Loaded;
            this.Unloaded += this.This_Unloaded;
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.ProgressControl;
        }

        #region Properties
        public static readonly DependencyProperty BitmapProperty = DependencyProperty.Register("Bitmap", typeof(ImageSource), typeof(ProgressControl), null);

        public ImageSource Bitmap
        {
            get { return (ImageSource)GetValue(BitmapProperty); }
            set { SetValue(BitmapProperty, value); }
        }
        #endregion

        #region Properties
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(ProgressControl), null);

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
        #endregion

        /// <summary>
        /// Clears a Bitmap drawn with colors other than the current accent and actual colors. If
        /// Bitmap is then null, it is redrawn and both colors are recorded, so repeated calls with
        /// an unchanged theme do no work.
        /// </summary>
        private void UpdateIcon()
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

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateIcon();

            StiUXTheme.ActualColorChanged += this.Theme_ActualSystemColorChanged;
        }

        /// <summary>
        /// Unsubscribing here removes this control's handler from the theme event once the control
        /// leaves the visual tree, so the event no longer references it.
        /// </summary>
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
