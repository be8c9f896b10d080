/*
 * Displays a large progress marker drawn from ProgressMarker64, and redraws it when the theme
 * colors change. The constructor applies the control theme and hooks Loaded and Unloaded. Loaded
 * builds the image through UpdateIcon and starts listening to StiUXTheme.ActualColorChanged, and
 * Unloaded stops listening. The two cache fields remember which colors the current Bitmap was
 * drawn with, so UpdateIcon can skip work when nothing changed. Show and Hide set visibility and
 * IsActive together.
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
    public class BigProgressControl : Control, IStiWpfV3Control
    {
        #region Properties
        /// <summary>
        /// No metadata is given, so the default is null; UpdateIcon sets it to null to force a
        /// rebuild and then fills it.
        /// </summary>
        public static readonly DependencyProperty BitmapProperty = DependencyProperty.Register("Bitmap", typeof(ImageSource), typeof(BigProgressControl), null);
        public ImageSource Bitmap
        {
            get { return (ImageSource)GetValue(BitmapProperty); }
            set { SetValue(BitmapProperty, value); }
        }
        #endregion

        #region Properties
        /// <summary>
        /// No metadata is given, so IsActive starts as false, the default for bool.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(BigProgressControl), null);
        public bool IsActive
        {
            get { return (bool)this.GetValue(IsActiveProperty); }
            set { this.SetValue(IsActiveProperty, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes the control visible before setting IsActive, so through these two methods IsActive
        /// only turns true once the control is visible.
        /// </summary>
        public void Show()
        {
            this.Visibility = Visibility.Visible;
            this.IsActive = true;
        }
        
        /// <summary>
        /// Undoes Show in the opposite order: IsActive goes false before the control collapses.
        /// </summary>
        public void Hide()
        {
            this.IsActive = false;
            this.Visibility = Visibility.Collapsed;
        }
        #endregion

        /// <summary>
        /// A non-null Bitmap whose cached colors differ from the current StiUXTheme.AccentColor or
        /// ActualColor is cleared first, and a null Bitmap is then redrawn and its colors recorded.
        /// For example, after ActualColor switches, the cached color no longer matches, so Bitmap
        /// becomes null and a fresh marker is drawn in the new colors. An image assigned from
        /// outside is kept only if the cached colors already match the theme.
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

            this.Bitmap = StiControlsWpfImages.Progress.ProgressMarker64(StiImageSize.Small).ToBitmapImage();
            this.cacheAccentColor = StiUXTheme.AccentColor;
            this.cacheSystemColor = StiUXTheme.ActualColor;
        }

        /// <summary>
        /// The colors the current Bitmap was drawn with; both are written together right after each
        /// rebuild.
        /// </summary>
        StiThemeAccentColor cacheAccentColor;
        System.Drawing.Color cacheSystemColor = System.Drawing.Color.Transparent;

        public BigProgressControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            this.Loaded += this.This_Loaded;
            this.Unloaded += this.This_Unloaded;
        }

        /// <summary>
        /// Virtual so that BigProgressWithoutDelayControl can report its own id while inheriting
        /// everything else.
        /// </summary>
        virtual public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.BigProgressControl;
        }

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
