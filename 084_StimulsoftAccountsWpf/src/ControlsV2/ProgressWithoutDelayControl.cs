/*
 * Shows a progress marker image whose look follows the current skin foreground. The constructor
 * applies the control's theme and picks the first image. While the control is loaded, it listens
 * for skin changes and picks the image again. Each foreground's image is converted once and kept
 * in a static cache shared by every instance, so later lookups reuse the same BitmapImage. The
 * result is published through the Bitmap dependency property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class ProgressWithoutDelayControl : Control, IStiAccountV2Control
    {
        #region Fields
        /// <summary>
        /// Cache keyed by foreground and shared by all instances. The code here adds entries but
        /// never removes them, so each converted image lives for the whole process.
        /// </summary>
        private static Dictionary<StiSkinForeground, BitmapImage> sources = new Dictionary<StiSkinForeground, BitmapImage>();

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(ProgressWithoutDelayControl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty BitmapProperty = DependencyProperty.Register("Bitmap", typeof(BitmapImage), typeof(ProgressWithoutDelayControl));
        #endregion

        #region Drawing
        public ProgressWithoutDelayControl()
        {
            // In the designer the constructor stops here, so no theme, image or Loaded/Unloaded
            // handlers are set up.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
            UpdateIcon();
            Loaded += ProgressWithoutDelayControl_Loaded;
            Unloaded += ProgressWithoutDelayControl_Unloaded;
        }
        #endregion

        #region IStiAccountV2Control
        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.ProgressWithoutDelayControl;
        }
        #endregion

        #region Properties
        public bool IsActive
        {
            get
            {
                return (bool)GetValue(IsActiveProperty);
            }
            set
            {
                SetValue(IsActiveProperty, value);
            }
        }

        public BitmapImage Bitmap
        {
            get
            {
                return (BitmapImage)GetValue(BitmapProperty);
            }
            set
            {
                SetValue(BitmapProperty, value);
            }
        }
        #endregion

        #region Methods
        private void UpdateIcon()
        {
            var foreground = StiWpfSkinHelper.CurrentForeground;
            // In WinForms mode the User foreground is always used, whatever the current skin
            // foreground is.
            if (StiWpfSkinHelper.IsWinFormsMode)
                foreground = StiSkinForeground.User;

            BitmapImage source = null;
            if (sources.ContainsKey(foreground))
                source = sources[foreground];

            // A missing key leaves source null, so the image is built and cached only on the first
            // request for that foreground.
            if (source == null)
            {
                source = StiAccountImages.ToWpfBitmapImage(StiAccountImages.ProgressMarker.GetByForeground(foreground.ToString()));
                sources.Add(foreground, source);
            }

            // Setting the dependency property is what makes the new image reach the control's
            // visuals.
            Bitmap = source;
        }
        #endregion

        #region Handlers
        private void ThemeHelper_SkinChanged(object sender, EventArgs e)
        {
            UpdateIcon();
        }

        private void ProgressWithoutDelayControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps a second Loaded, for example after the control is
            // re-parented, from subscribing the handler twice.
            StiWpfSkinHelper.SkinChanged -= ThemeHelper_SkinChanged;
            StiWpfSkinHelper.SkinChanged += ThemeHelper_SkinChanged;
            // Refreshes the image because the skin may have changed while the control was unloaded
            // and not listening.
            UpdateIcon();
        }

        private void ProgressWithoutDelayControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // SkinChanged is a static event, so unsubscribing here stops it from keeping this
            // control alive and updating it while detached.
            StiWpfSkinHelper.SkinChanged -= ThemeHelper_SkinChanged;
        }
        #endregion
    }
}
