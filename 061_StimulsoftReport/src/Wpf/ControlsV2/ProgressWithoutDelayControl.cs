/*
 * A control whose Bitmap is a theme-dependent progress marker cached in one static BitmapImage.
 * The first instance created outside the designer builds the image for the current skin
 * foreground, forced to Light in WinForms mode. That same instance subscribes to SkinChanged,
 * which rebuilds the cache. Each instance copies the cached image into Bitmap only in its
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class ProgressWithoutDelayControl : Control, IStiWpfV2Control
    {
        #region DependencyProperty
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive",
            typeof(bool),
            typeof(ProgressWithoutDelayControl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty BitmapProperty = DependencyProperty.Register(
            "Bitmap",
            typeof(System.Windows.Media.Imaging.BitmapImage),
            typeof(ProgressWithoutDelayControl));
		#endregion

        #region Fields
        /// <summary>
        /// Shared by all instances. It is null until the first instance is built and is replaced on
        /// each skin change.
        /// </summary>
        private static BitmapImage source = null;
        #endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.ProgressWithoutDelayControl;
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
		#endregion

		#region Handlers
		/// <summary>
		/// Replaces only the cache, so instances that already exist keep the image they were given;
		/// instances created afterwards get the new one.
		/// </summary>
		private static void ThemeHelper_SkinChanged(object sender, EventArgs e)
		{
            source = StiReportWpfImages.ProgressMarker.GetByTheme(StiWpfSkinHelper.CurrentForeground.ToString()).ToReportWpfBitmapImage();
        }
		#endregion

		public ProgressWithoutDelayControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            // The null check means the image is built and the event subscribed only once; later
            // instances reuse the cached image.
            if (source == null)
            {
                var foreground = StiWpfSkinHelper.CurrentForeground;
                if (StiWpfSkinHelper.IsWinFormsMode)
                    foreground = StiSkinForeground.Light;

                source = StiReportWpfImages.ProgressMarker.GetByTheme(foreground.ToString()).ToReportWpfBitmapImage();
                StiWpfSkinHelper.SkinChanged += ThemeHelper_SkinChanged;
            }
            
            SetValue(BitmapProperty, source);
        }
    }
}
