/*
 * Borderless, themed base window with transparency enabled. Its background is transparent on
 * Windows 11 and white elsewhere. After the native window is created, it adds a message hook so
 * Win32 messages pass through WndProc. It holds its frame in WindowBorder.
 */
using Stimulsoft.Base.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public partial class StiWindowV2 : Window
    {
        #region Properties
        /// <summary>
        /// The StiWindowBorderV2 that frames this window. It is not set by this class.
        /// </summary>
        internal StiWindowBorderV2 WindowBorder { get; set; }
        #endregion

        #region Methods.Override
        [System.Security.SecuritySafeCritical()]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // HwndSource is available only once the source is initialized; AddHook sends every
            // window message to WndProc before WPF's own handling.
            var source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(this.WndProc);
        }
        #endregion

        #region Constructor
        public StiWindowV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.InitTheme(this);

            // Minimum size of 200 by 200 device-independent pixels. AllowsTransparency below
            // requires WindowStyle None, and both are set before the window can be shown.
            this.MinWidth = 200;
            this.MinHeight = 200;
            this.UseLayoutRounding = true;
            this.AllowsTransparency = true;
            this.WindowStyle = WindowStyle.None;

            // A transparent background on Windows 11 leaves all painting to the content, such as a
            // border with a corner radius of 9. Other systems get a white fill.
            if (StiOSVersion.IsWindows11())
                this.Background = Brushes.Transparent;
            else
                this.Background = Brushes.White;
        }
        #endregion
    }
}
